/*
 * Describes a MIB type's syntax, kind, constraint and named numbers; entries chain through Next.
 */
namespace nsoftware.core
{
	internal class MibTypeInfo
	{
		internal string Name;

		internal string ModuleName;

		internal string Syntax;

		internal int Kind;

		internal string Constraint;

		internal MibNamedNumber NamedNumbers;

		internal MibTypeInfo Next;
	}
}
