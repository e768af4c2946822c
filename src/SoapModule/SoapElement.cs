/*
 * Represents one node of a parsed SOAP message tree: an element with a name, namespace and text
 * value, plus ordered lists of child elements and attributes. Children are added one at a time and
 * found by name, optionally narrowed by namespace. The attribute list is replaced as a whole and
 * searched the same way.
 */
using System;
using System.Collections;

namespace Minenor.LibWeb.SoapModule
{
	public class SoapElement
	{
		#region Private Data Definition
		/// <summary>
		/// Both lists are untyped ArrayLists whose items the lookups cast back, so only SoapElement
		/// objects belong in the child list and only SoapAttribute objects in the attribute list.
		/// </summary>
		private ArrayList childElementCol; 
		private ArrayList attributeCol; 

		private string accessorName;
		private string namespaceName;
		private string elementValue;
		#endregion

		#region Public Properties
		public string AccessorName
		{
			get
			{
				return accessorName;
			}
			set
			{
				accessorName = value;
			}
		}

		public string NamespaceName
		{
			get
			{
				return namespaceName;
			}
			set
			{
				namespaceName = value;
			}
		}

		public string ElementValue
		{
			get
			{
				return elementValue;
			}
			set
			{
				elementValue = value;
			}
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Name, namespace and value start as empty strings rather than null, so a default-built
		/// element is compared against empty strings.
		/// </summary>
		public SoapElement()
		{
			childElementCol = new ArrayList(); 
            attributeCol = new ArrayList();

			accessorName = "";
			namespaceName = "";
			elementValue = "";
		}

		public SoapElement(string accessorName, string namespaceName, string elementValue)
		{
			childElementCol = new ArrayList(); 
            attributeCol = new ArrayList();

			this.accessorName = accessorName;
			this.namespaceName = namespaceName;
			this.elementValue = elementValue;
		}
		#endregion

		#region Public Methods
		public void AddChildElement(SoapElement childElement)
		{
			childElementCol.Add(childElement);
		}

		public SoapElement GetChildElement(string elementName)
		{
			return GetChildElement("", elementName);
		}

		public SoapElement[] GetAllChildElement()
		{
			// Copies into a new array, so callers can reorder it without touching this element's
			// list; the child objects themselves stay shared.
			SoapElement[] allChilds = new SoapElement[childElementCol.Count];
			childElementCol.CopyTo(allChilds, 0);
			return allChilds;
		}

		/// <summary>
		/// Returns the first child, in insertion order, whose name matches exactly. An empty
		/// namespaceVal matches any namespace; otherwise the namespace must match as well. Returns
		/// null when nothing matches.
		/// </summary>
		public SoapElement GetChildElement(string namespaceVal, string elementName)
		{
			IEnumerator elementEnum = childElementCol.GetEnumerator();
			while(elementEnum.MoveNext())
			{
                if (elementName == ((SoapElement)elementEnum.Current).accessorName)
				{
					if(namespaceVal != "")
					{
                        if (namespaceVal == ((SoapElement)elementEnum.Current).namespaceName)
						{
							return (SoapElement)elementEnum.Current;
						}
					}
					else if(namespaceVal == "")
					{
						return (SoapElement)elementEnum.Current;
					}
				}
			}
			return null;
		}

        public void SetAttribute(ArrayList attributeCol)
        {
			// Keeps the caller's list itself rather than a copy, so later changes to that list
			// show up in this element.
			this.attributeCol = attributeCol;
        }

		public SoapAttribute GetAttribute(string attributeName)
		{
			return GetAttribute("", attributeName);
		}

		public SoapAttribute[] GetAllAttribute()
		{
			SoapAttribute[] allChilds = new SoapAttribute[attributeCol.Count];
			attributeCol.CopyTo(allChilds, 0);
			return allChilds;
		}

		public SoapAttribute GetAttribute(string namespaceVal, string attributeName)
		{
			IEnumerator elementEnum = attributeCol.GetEnumerator();
			while(elementEnum.MoveNext())
			{
                if (attributeName == ((SoapAttribute)elementEnum.Current).accessorName)
				{
					if(namespaceVal != "")
					{
                        if (namespaceVal == ((SoapElement)elementEnum.Current).namespaceName)
						{
							return (SoapAttribute)elementEnum.Current;
						}
					}
					else if(namespaceVal == "")
					{
						return (SoapAttribute)elementEnum.Current;
					}
				}
			}
			return default(SoapAttribute);
		}

		#endregion
	}
}
