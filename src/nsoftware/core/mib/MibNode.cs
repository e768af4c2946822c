/*
 * Builds a MIB object tree in which each node records the module and file it came from. AddChild
 * links children by sub-identifier and pushes dotted qualified names down the subtree. GetOid
 * walks Parent links to the root to build the numeric identifier. GetDescription returns stored
 * text or rereads one token from the node's first source file at a saved offset.
 */
using nsoftware.core.j2cs;
using System;
using System.IO;
namespace nsoftware.core.mib
{
	internal class MibNode
	{
		/// <summary>
		/// Parent name as given; GetOid falls back to it while Parent is still unset.
		/// </summary>
		internal string ParentName;

		internal MibTypeInfo TypeInfo;

		internal int SubId;

		internal MibNode Parent;

		internal MibFileList Children;

		internal string Description;

		internal string SyntaxName = ipn80ap.d;

		internal string Name = ipn80ap.d;

		internal string QualifiedName = ipn80ap.d;

		internal MibFileList SourceFiles = new MibFileList();

		internal MibFileList ModuleNames = new MibFileList();

		internal long DescriptionOffset = -1L;

		internal int Access = 6;

		internal string Status = ipn80ap.d;

		internal string DefaultValue = ipn80ap.d;

		internal int Flags = 0;

		internal int Kind = 1;

		internal string IndexText = ipn80ap.d;

		internal bool Marked = false;

		/// <summary>
		/// Records the tokenizer's module and file path; GetDescription later rereads from the
		/// first SourceFiles entry.
		/// </summary>
		private MibNode(MibTokenizer tokenizer, string name)
		{
			this.Name = name;
			bool flag = tokenizer != null;
			if (flag)
			{
				this.ModuleNames.f(tokenizer.ModuleName);
				this.SourceFiles.f(tokenizer.GetFilePath());
			}
		}

		internal MibNode(MibTokenizer tokenizer, string name, string parentName, int subId) : this(tokenizer, name)
		{
			this.ParentName = parentName;
			this.SubId = subId;
			// A node with no parent name is a root, so its qualified name is its own name.
			bool flag = parentName == null || parentName.Length == 0;
			if (flag)
			{
				this.QualifiedName = name;
			}
		}

		internal MibNode(MibTokenizer tokenizer, string name, int kind) : this(tokenizer, name)
		{
			this.Kind = kind;
		}

		internal virtual void AddChild(MibNode node)
		{
			if (this.Children == null)
			{
				this.Children = new MibFileList();
			}
			else
			{
				// Children are unique by SubId: a node whose SubId is already present is dropped
				// without getting a Parent.
				for (int i = 0; i < this.Children.d(); i++)
				{
					MibNode child = (MibNode)this.Children.b(i);
					if (child.SubId == node.SubId)
					{
						return;
					}
				}
			}
			this.Children.f(node);
			node.Parent = this;
			// Rewrites the qualified names of the new node and all its descendants from this
			// node's qualified name.
			node.SetQualifiedPrefix(this.QualifiedName);
		}

		internal virtual MibNode FindChild(string name)
		{
			MibNode result;
			if (this.Children == null)
			{
				result = null;
			}
			else
			{
				for (int i = 0; i < this.Children.d(); i++)
				{
					MibNode child = (MibNode)this.Children.b(i);
					if (child.Name.Equals(name))
					{
						result = child;
						return result;
					}
				}
				result = null;
			}
			return result;
		}

		internal virtual MibNode FindChild(int subId)
		{
			MibNode result;
			if (this.Children == null)
			{
				result = null;
			}
			else
			{
				for (int i = 0; i < this.Children.d(); i++)
				{
					MibNode child = (MibNode)this.Children.b(i);
					if (child.SubId == subId)
					{
						result = child;
						return result;
					}
				}
				result = null;
			}
			return result;
		}

		internal virtual void SetName(string name)
		{
			this.Name = name;
			if (this.Children == null)
			{
			}
			else
			{
				// Children keep this node's name as their ParentName, so it is updated here;
				// qualified names are not recomputed.
				for (int i = 0; i < this.Children.d(); i++)
				{
					MibNode child = (MibNode)this.Children.b(i);
					child.ParentName = name;
				}
			}
		}

		internal virtual void SetQualifiedPrefix(string prefix)
		{
			// A null or empty prefix changes nothing in the subtree; prefix "iso.org" on node
			// "dod" gives "iso.org.dod".
			if (prefix != null && prefix.Length > 0)
			{
				this.QualifiedName = prefix + "." + this.Name;
				if (this.Children == null)
				{
					return;
				}
				for (int i = 0; i < this.Children.d(); i++)
				{
					MibNode child = (MibNode)this.Children.b(i);
					child.SetQualifiedPrefix(this.QualifiedName);
				}
			}
		}

		public virtual string GetParentName()
		{
			bool flag = this.Parent != null;
			string result;
			if (flag)
			{
				result = this.Parent.Name;
			}
			else
			{
				result = this.ParentName;
			}
			return result;
		}

		public virtual string GetOid()
		{
			// A node not yet linked under a parent returns its parent name as given instead of
			// numbers.
			bool flag = this.Parent == null && this.ParentName != null && this.ParentName.Length > 0;
			string result;
			if (flag)
			{
				result = this.ParentName;
			}
			else
			{
				MibTextBuffer buffer = new MibTextBuffer();
				this.AppendOid(buffer, this);
				result = buffer.f();
			}
			return result;
		}

		/// <summary>
		/// Recurses to the root first so numbers come out root to leaf; a dot follows only existing
		/// text, and an empty Name adds no number. For iso(1), org(3), dod(6) the result is
		/// "1.3.6".
		/// </summary>
		private void AppendOid(MibTextBuffer buffer, MibNode node)
		{
			bool flag = node.Parent != null;
			if (flag)
			{
				this.AppendOid(buffer, node.Parent);
				bool flag2 = buffer.e() > 0;
				if (flag2)
				{
					buffer.a('.');
				}
			}
			bool flag3 = node.Name.Length > 0;
			if (flag3)
			{
				buffer.h((object)node.SubId);
			}
		}

		internal virtual string GetDescription()
		{
			bool flag = this.Description != null;
			string result;
			if (flag)
			{
				result = SnmpBytes.t(this.Description);
			}
			else
			{
				bool flag2 = this.DescriptionOffset == -1L;
				if (flag2)
				{
					result = ipn80ap.d;
				}
				else
				{
					MibFileReader reader = null;
					MibTextBuffer buffer = new MibTextBuffer();
					try
					{
						// The reader seeks to the saved offset and one token is read; if that
						// offset is at a quoted string, its text comes back without quotes.
						reader = new MibFileReader((string)this.SourceFiles.b(0));
						reader.n(this.DescriptionOffset);
						MibTokenizer tokenizer = new MibTokenizer(reader);
						tokenizer.NextToken(buffer);
					}
					catch (IOException)
					{
					}
					// After an I/O failure the reader, if opened, is still closed and the partly
					// filled buffer is returned.
					bool flag3 = reader != null;
					if (flag3)
					{
						try
						{
							reader.ak();
						}
						catch (IOException)
						{
						}
					}
					result = SnmpBytes.t(buffer.f());
				}
			}
			return result;
		}
	}
}
