/*
 * Turns parallel arrays of submitted parameter names and values into a RequestedParam whose
 * entries line up with the declared parameter list. DisectParameters first groups values under
 * their names, keeping repeated names as lists in arrival order. ConvertToParameterArray then uses
 * the name-to-type table from WrapClassType to keep either a whole list or only its first value.
 * OrganizeParameters finally reorders the result into the declared order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Minenor.LibWeb.SoapModule
{
    public class ParameterOrganizer
    {
        /// <summary>
        /// For example, names {a, b, a} with args {1, 2, 3} group as a → [1, 3] and b → [2]. When
        /// names and args differ in length nothing is grouped, and the result holds arrays sized to
        /// actualParameterNames that contain only nulls.
        /// </summary>
        public static SoapDetails.RequestedParam DisectParameters(string[] names, object[] args, string[] actualParameterNames, ClassExtractor.ClassType[] ct)
        {
            Hashtable values = new Hashtable();

            if (names.Length == args.Length)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    if (values.ContainsKey(names[i]))
                    {
                        ArrayList arr = (ArrayList)values[names[i]];
                        arr.Insert(arr.Count, args[i]);
                    }
                    else
                    {
                        ArrayList arr = new ArrayList();
                        arr.Insert(0, args[i]);
                        values.Add(names[i], arr);
                    }
                }
            }

            SoapDetails.RequestedParam data = ConvertToParameterArray(values, WrapClassType(actualParameterNames, ct));
            OrganizeParameters(actualParameterNames, ref data);

            return data;
        }

        /// <summary>
        /// Pairs names and types by position. A repeated name makes Hashtable.Add throw, and ct
        /// must be at least as long as actualParameterNames.
        /// </summary>
        public static Hashtable WrapClassType(string[] actualParameterNames, ClassExtractor.ClassType[] ct)
        {
            Hashtable newTable = new Hashtable();

            for (int i = 0; i < actualParameterNames.Length; i++)
            {
                newTable.Add(actualParameterNames[i], ct[i]);
            }

            return newTable;
        }

        private static SoapDetails.RequestedParam ConvertToParameterArray(Hashtable paramNames, Hashtable classTypesCol)
        {


            // Hashtable enumeration does not follow insertion order, which is why
            // OrganizeParameters reorders afterwards. Every collected value must be a string for
            // CopyTo into a String[], and every name must appear in classTypesCol, since a missing
            // key yields null and the enum cast then throws.
            IDictionaryEnumerator ide = paramNames.GetEnumerator();

            SoapDetails.RequestedParam retVal = new SoapDetails.RequestedParam();
            retVal.paramName = new String[paramNames.Count];
            retVal.paramValue = new Object[paramNames.Count];

            int i = 0;
            while (ide.MoveNext())
            {
                retVal.paramName[i] = (String)ide.Key;
                String[] arr = new String[((ArrayList)ide.Value).Count];
                ((ArrayList)ide.Value).CopyTo(arr, 0);

                if (((ClassExtractor.ClassType)classTypesCol[retVal.paramName[i]]) == ClassExtractor.ClassType.array)
                    retVal.paramValue[i] = arr;
                else
                    retVal.paramValue[i] = arr[0];

                i++;
            }

            return retVal;
        }

        private static void OrganizeParameters(string[] actualParameterNames, ref SoapDetails.RequestedParam requestedParameters)
        {
            string[] retNameVal = new string[actualParameterNames.Length];
            object[] retValVal = new object[actualParameterNames.Length];

            // Declared names absent from the request stay null, requested names that are not
            // declared are dropped, and the first match wins.
            for (int i = 0; i < actualParameterNames.Length; i++)
            {
                for (int j = 0; j < requestedParameters.paramName.Length; j++)
                {
                    if (actualParameterNames[i] == requestedParameters.paramName[j])
                    {
                        retNameVal[i] = requestedParameters.paramName[j];
                        retValVal[i] = requestedParameters.paramValue[j];
                        break;
                    }
                }
            }

            requestedParameters.paramName = retNameVal;
            requestedParameters.paramValue = retValVal;
        }
    }
}
