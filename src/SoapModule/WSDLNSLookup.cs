/*
 * Maps built-in type names to the facts used for WSDL schema entries: a namespace, a schema type
 * name, and minOccurs and maxOccurs bounds. The table is filled once in the constructor from
 * allDataTypes. Each lookup lowercases its argument, so names match regardless of case. A name not
 * in the table falls back to the web-service namespace, its own spelling and bounds of "1".
 */
using System;
using System.Collections;

namespace Minenor.LibWeb.SoapModule
{
	public class WSDLNSLookup
	{
		/// <summary>
		/// The bounds are kept as strings so that a value such as "unbounded" fits alongside
		/// numbers.
		/// </summary>
		public struct DataTypes
		{
			public string minOccurs;
			public string maxOccurs;
			public string namespaceVal;
			public string name;
		}

		#region Private Global Declaration
		private string stdNamespace;
		private string wsNamespace;
		/// <summary>
		/// Keyed by the lowercase names in allDataTypes; the values are boxed DataTypes structs, so
		/// reading one yields a copy.
		/// </summary>
		private Hashtable dataColl;

		#region Buildin DataTypes
		// If you include any new buildin datatypes, please insert it in this array.
		private string[] allDataTypes = new string[]{"string", "int32", "int16", "int", "long", "double", "float", "single", "array"};
		#endregion
		#endregion

		#region Constructors and Destructors
		public WSDLNSLookup(string stdNamespace, string wsNamespace)
		{
			this.stdNamespace = stdNamespace;
			this.wsNamespace = wsNamespace;

			// This Hashtable data structure (dataColl) used, for number of datatypes is unknown and undefined.
			dataColl = new Hashtable();
			InitializeData();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Hashtable.Add throws on a key that is already present, so this must run only once per
		/// instance, as the constructor does. An entry in allDataTypes with no matching branch is
		/// stored with every field null.
		/// </summary>
		public void InitializeData()
		{
			// This part can be handled by using reflection technique and LocalMember in BindingFlag as
			// an optimized way.

			for(int i = 0; i < allDataTypes.Length; i++)
			{
				DataTypes dt = new DataTypes();
				if(allDataTypes[i].ToLower() == "string")
				{
					dt.minOccurs = "0";
					dt.maxOccurs = "1";
					dt.namespaceVal = stdNamespace;
					dt.name = "string";
				}
				else if((allDataTypes[i].ToLower() == "int") || (allDataTypes[i].ToLower() == "int32") || (allDataTypes[i].ToLower() == "int16"))
				{
					dt.minOccurs = "1";
					dt.maxOccurs = "1";
					dt.namespaceVal = stdNamespace;
					// int32 and int16 also map to the schema name "int", just as single maps to
					// "float" further down.
					dt.name = "int";
				}
				else if(allDataTypes[i].ToLower() == "long")
				{
					dt.minOccurs = "1";
					dt.maxOccurs = "1";
					dt.namespaceVal = stdNamespace;
					dt.name = "long";
				}
				else if(allDataTypes[i].ToLower() == "double")
				{
					dt.minOccurs = "1";
					dt.maxOccurs = "1";
					dt.namespaceVal = stdNamespace;
					dt.name = "double";
				}
				else if((allDataTypes[i].ToLower() == "float") || (allDataTypes[i].ToLower() == "single"))
				{
					dt.minOccurs = "1";
					dt.maxOccurs = "1";
					dt.namespaceVal = stdNamespace;
					dt.name = "float";
				}
				else if(allDataTypes[i].ToLower() == "array")
				{
                    dt.minOccurs = "0";
					dt.maxOccurs = "unbounded";
					dt.namespaceVal = stdNamespace;
					dt.name = "";
				}
				dataColl.Add(allDataTypes[i], dt);
			}
		}

		public string GetNSType(string type)
		{
			string nsVal = wsNamespace;

			if(dataColl.Contains(type.ToLower()))
			{
				nsVal = ((DataTypes)dataColl[type.ToLower()]).namespaceVal;
			}

			return nsVal;
		}

		public string GetDefaultNS()
		{
			return wsNamespace;
		}


		public string GetActualName(string type)
		{
			string actualName = type;
			if(dataColl.Contains(type.ToLower()))
			{
				actualName = ((DataTypes)dataColl[type.ToLower()]).name;
			}
			return actualName;
		}

		/// <summary>
		/// Works like GetActualName but capitalises the first letter: "Int32" is lowercased, found,
		/// and yields "int", then "Int". The array entry has an empty name, so the length check
		/// skips capitalising and the result is empty.
		/// </summary>
		public string GetActualName2(string type)
		{
			string actualName = type;
			if(dataColl.Contains(type.ToLower()))
			{
				actualName = ((DataTypes)dataColl[type.ToLower()]).name;
				if(actualName.Length > 0)
					actualName = actualName[0].ToString().ToUpper() + actualName.Substring(1, actualName.Length - 1);
			}
			return actualName;
		}


		public string GetMinOccurs(string type)
		{
			string actualName = "1";
			if(dataColl.Contains(type.ToLower()))
			{
				actualName = ((DataTypes)dataColl[type.ToLower()]).minOccurs;
			}
			return actualName;
		}

		public string GetMaxOccurs(string type)
		{
			string actualName = "1";
			if(dataColl.Contains(type.ToLower()))
			{
				actualName = ((DataTypes)dataColl[type.ToLower()]).maxOccurs;
			}
			return actualName;
		}

		public bool CheckContains(string type)
		{
			return dataColl.Contains(type.ToLower());
		}

		#endregion
	}
}
