/*
 * Splits MIB source text into tokens read one character at a time from an IMibCharReader. Each
 * call returns an integer code and fills a caller's buffer with the token text. A one-character
 * Lookahead and a single pushed-back token carry state between calls, and an optional capture
 * buffer copies each character read. Codes are -1 for end of input or I/O failure, 136 for a
 * quoted string, 129 for a number, 59 for other words, or the Keywords table's value.
 */
using System.Collections;
using System.IO;
using nsoftware.core.j2cs;
namespace nsoftware.core.mib
{
	internal class MibTokenizer
	{
		internal static Hashtable Keywords = MibBrowserEngine.djt;

		internal string ModuleName;

		internal int LineNumber;

		internal string PushedBackText;

		internal IMibCharReader Reader;

		internal int PushedBackToken;

		internal MibTextBuffer Capture;

		private string directory = ipn80ap.d;

		private string fileName = ipn80ap.d;

		internal MibFileList PrimaryEntries = new MibFileList();

		internal MibFileList SecondaryEntries = new MibFileList();

		/// <summary>
		/// Character already read but not consumed; a space means nothing pending, since whitespace
		/// is skipped anyway.
		/// </summary>
		internal char Lookahead = ' ';

		internal int Position = 0;

		internal MibTokenizer()
		{
			this.directory = this.fileName = ipn80ap.d;
			this.ModuleName = "RFC1155-SMI";
		}

		internal MibTokenizer(IMibCharReader reader)
		{
			this.Reader = reader;
		}

		internal virtual string GetDirectory()
		{
			string result = this.directory;
			return result;
		}

		internal virtual string GetFilePath()
		{
			string path = this.directory + this.fileName;
			return path;
		}

		internal virtual void SetFilePath(string path)
		{
			MibFilePath file = new MibFilePath(path);
			this.directory = file.e() + MibFilePath.a();
			this.fileName = file.f();
		}

		internal static bool IsWhitespace(int value)
		{
			char c = (char)value;
			return c == ' ' || c == '\t' || c == '\r' || c == '\n';
		}

		internal static int FindNonDigit(string text)
		{
			int num = 0;
			while (num < text.Length)
			{
				char c = text[num];
				if (c < '0' || c > '9')
				{
					return num;
				}
				num++;
			}
			return -1;
		}

		internal virtual void StartCapture()
		{
			this.Capture = new MibTextBuffer();
		}

		internal virtual string EndCapture()
		{
			string captured = ((this.Capture != null) ? this.Capture.f() : ipn80ap.d);
			this.Capture = null;
			return captured;
		}

		/// <summary>
		/// Reads the next token and keeps it, so the following NextToken returns the same code and
		/// text.
		/// </summary>
		internal virtual int PeekToken(MibTextBuffer token)
		{
			this.PushedBackToken = this.NextToken(token);
			this.PushedBackText = token.f();
			return this.PushedBackToken;
		}

		internal virtual int NextToken(MibTextBuffer token)
		{
			int result;
			try
			{
				token.d(0);
				if (this.PushedBackText != null)
				{
					token.g(this.PushedBackText);
					this.PushedBackText = null;
					result = this.PushedBackToken;
					return result;
				}
				char c = this.Lookahead;
				while (true)
				{
					if (c == '\uffff')
					{
						result = -1;
						return result;
					}
					if (c == '\n')
					{
						this.LineNumber++;
					}
					if (!MibTokenizer.IsWhitespace((int)c))
					{
						break;
					}
					c = (char)this.Reader.k();
					if (this.Capture != null)
					{
						this.Capture.a(c);
					}
					this.Position++;
				}
				// A quoted string may span lines and is returned without its quotes; input ending
				// before the closing quote gives -1.
				if (c == '"')
				{
					while (true)
					{
						c = (char)this.Reader.k();
						if (this.Capture != null)
						{
							this.Capture.a(c);
						}
						this.Position++;
						if (c == '\uffff')
						{
							result = -1;
							return result;
						}
						if (c == '\n')
						{
							this.LineNumber++;
						}
						if (c == '"')
						{
							this.Lookahead = ' ';
							result = 136;
							return result;
						}
						token.a(c);
					}
				}
				else if (c == '-')
				{
					token.a(c);
					c = (char)this.Reader.k();
					if (this.Capture != null)
					{
						this.Capture.a(c);
					}
					this.Position++;
					// Two dashes start a comment running to end of line, after which the next
					// token is returned; a single dash stays at the start of the token, so "-5"
					// scans as a number.
					if (c == '-')
					{
						while (c != '\n')
						{
							c = (char)this.Reader.k();
							if (this.Capture != null)
							{
								this.Capture.a(c);
							}
							this.Position++;
							if (c == '\uffff')
							{
								result = -1;
								return result;
							}
							if (c == '\n')
							{
								this.LineNumber++;
								this.Lookahead = ' ';
								result = this.NextToken(token);
								return result;
							}
						}
					}
				}
				// A token starting with ':' ends only on the character after '=', so "::=x" yields
				// "::=" with 'x' pending; elsewhere ':' is a delimiter, so "a::=" yields "a".
				bool flag = c == ':';
				while (true)
				{
					if (c == '\n')
					{
						this.LineNumber++;
					}
					if (MibTokenizer.IsWhitespace((int)c) || c == '(' || c == ')' || c == '{' || c == '}' || c == ',' || c == ';' || (flag ? (this.Lookahead == '=') : (c == ':')))
					{
						// A delimiter met with an empty token becomes a one-character token such
						// as "{"; otherwise it stays in Lookahead, except a newline, which is
						// already counted.
						if (MibTokenizer.IsWhitespace((int)c) || token.e() != 0)
						{
							if (c == '\n')
							{
								this.Lookahead = ' ';
							}
							else
							{
								this.Lookahead = c;
							}
						}
						else
						{
							token.a(c);
							this.Lookahead = ' ';
						}
						object obj = MibTokenizer.Keywords[token.f()];
						if (obj != null)
						{
							int num = (int)obj;
							// A keyword with code 60 does not end the token; reading continues and
							// later characters join the same token.
							if (num != 60)
							{
								result = num;
								return result;
							}
						}
						else
						{
							string text = token.f();
							// A leading '-' is dropped before the digit test, so "-12" gives 129
							// and "ab" gives 59.
							if (text.StartsWith("-"))
							{
								text = SnmpBytes.j(text, 1);
							}
							result = ((MibTokenizer.FindNonDigit(text) == -1) ? 129 : 59);
							return result;
						}
					}
					else
					{
						token.a(c);
					}
					this.Lookahead = c;
					c = (char)this.Reader.k();
					if (this.Capture != null)
					{
						this.Capture.a(c);
					}
					this.Position++;
					// Input ending inside a token discards it and returns -1.
					if (c == '\uffff')
					{
						result = -1;
						return result;
					}
				}
			}
			catch (IOException)
			{
				result = -1;
			}
			return result;
		}
	}
}
