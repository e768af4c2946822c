/*
 * Converts parameter values from strings into typed values, one per declared parameter.
 * ConvertType walks the type names, the array-or-not flags and the values in step. Array
 * parameters go to the Array overload of ConvertValue, which builds a typed array and converts
 * each element through the string overload, while scalars go straight to the string overload.
 */
using System;
using System.Collections.Generic;

namespace Minenor.LibWeb.SoapModule
{
    public class Translator
    {
        public static object[] ConvertType(string[] paramType, ClassExtractor.ClassType[] actualTypes, object[] values)
        {
            // All three arrays must be the same length; otherwise an empty array comes back and no
            // value is converted.
            if (paramType.Length == values.Length &&
                paramType.Length == actualTypes.Length)
            {
                object[] newValues = new object[values.Length];
                for (int i = 0; i < paramType.Length; i++)
                {
                    if (actualTypes[i] == ClassExtractor.ClassType.array)
                    {
                        // Drops everything up to and including "ArrayOf": for "ArrayOfInt32" the
                        // index is 0, so Substring(7, 12 - 7) gives "Int32".
                        newValues[i] = ConvertValue(paramType[i].Substring(paramType[i].IndexOf("ArrayOf") + 7, (paramType[i].Length - (paramType[i].IndexOf("ArrayOf") + 7))), values[i]);
                    }
                    else
                    {
                        newValues[i] = ConvertValue(paramType[i], values[i].ToString());
                    }
                }

                return newValues;
            }
            else return new object[0];
        }

        /// <summary>
        /// Returns null for a non-array value. Type names match case-insensitively, int16 and int32
        /// both produce an int[], and an unknown type reuses the input array, overwriting each
        /// element with its string form.
        /// </summary>
        public static Array ConvertValue(string paramType, object aValue)
        {
            if (aValue.GetType().IsArray)
            {
                Array AnArray = (Array)aValue;

                Array newArray;

                if (paramType.ToLower() == "string")
                {
                    newArray = new string[AnArray.Length];
                }
                else if (paramType.ToLower() == "double")
                {
                    newArray = new double[AnArray.Length];
                }
                else if (paramType.ToLower() == "long")
                {
                    newArray = new long[AnArray.Length];
                }
                else if (paramType.ToLower() == "int32" || paramType.ToLower() == "int16" || paramType.ToLower() == "int")
                {
                    newArray = new int[AnArray.Length];
                }
                else if (paramType.ToLower() == "float")
                {
                    newArray = new float[AnArray.Length];
                }
                else
                {
                    newArray = AnArray;
                }

                System.Collections.IEnumerator ie = AnArray.GetEnumerator();
                int i = 0;
                while (ie.MoveNext())
                {
                    newArray.SetValue(ConvertValue(paramType, ie.Current.ToString()), i);
                    i++;
                }

                return newArray;
            }

            return null;
        }

        /// <summary>
        /// Unknown type names return the string unchanged. Float and double parse with the
        /// invariant culture, so "1.5" always means one and a half, while int and long use the
        /// current culture, and input that does not parse throws.
        /// </summary>
        public static object ConvertValue(string paramType, string aValue)
        {

            object retVal = aValue;
            if (paramType.ToLower() == "int32" || paramType.ToLower() == "int16" || paramType.ToLower() == "int")
            {
                retVal = int.Parse(aValue);
            }
            else if (paramType.ToLower() == "long")
            {
                retVal = long.Parse(aValue);
            }
            else if (paramType.ToLower() == "float")
            {
                retVal = float.Parse(aValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (paramType.ToLower() == "double")
            {
                retVal = double.Parse(aValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            return retVal;
        }

    }
}
