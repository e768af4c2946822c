/*
 * Formats a chain of named numbers, linked through Next, as a comma-separated list of Name(Value)
 * entries.
 */
namespace nsoftware.core
{
	internal class MibNamedNumber
	{
		public virtual string Format()
		{
			MibNamedNumber current = this;
			string text = "";
			while (current != null)
			{
				if (text.Length > 0)
				{
					text += ", ";
				}
				string text2 = text;
				text = string.Concat(new object[]
				{
					text2,
					current.Name,
					"(",
					current.Value,
					")"
				});
				// Two links a=1 then b=2 give "a(1), b(2)".
				current = current.Next;
			}
			string result = text;
			return result;
		}

		internal int Value;

		internal string Name;

		internal MibNamedNumber Next;
	}
}
