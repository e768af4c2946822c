/*
 * Value type with three public string fields, so each assignment copies all three.
 */
namespace Minenor.LibWeb.SoapModule
{
	public struct SoapAttribute
	{
		public string namespaceName;
		public string accessorName;
		public string elementValue;
	}
}
