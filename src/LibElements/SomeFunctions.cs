/*
 * Small static helpers for a settings front end: they build range strings, test bits, convert
 * numbers and flags, parse text into typed values within limits, map severities to levels and pack
 * characters into an int. The parse helpers write the out value only on success and return false
 * for bad, out-of-range or null input.
 */
using System;
using System.Windows.Forms;

namespace Minenor.LibElements
{
	internal static partial class SomeFunctions
	{
		#region Reusable functions

		#region "range converts"
		public static string TrueFalseRange(bool def)
		{
			return("True/False ("+def.ToString()+")");
		}

		/// <summary>
		/// Builds "min/max (default)". The float branch is taken only when all three arguments are
		/// boxed floats; otherwise each value is shown with its own ToString.
		/// </summary>
		public static string Range(object min, object max, object defa)
		{
			if(defa.GetType()==typeof(float) && min.GetType()==typeof(float) && max.GetType()==typeof(float))
			{
				//make sure the float range is in the correct format
				return(((float)min).ToString(MinenorStaticVars.theNumberFormat)+"/"+((float)max).ToString()+" ("+((float)defa).ToString()+")");
			}
			else return(min.ToString()+"/"+max.ToString()+" ("+defa.ToString()+")");
		}
		#endregion

		/// <summary>
		/// A bit number outside 0..31 gives false. Example: the_int 5 and bit 2 give mask 4, and
		/// 5&amp;4 is 4, so true.
		/// </summary>
		public static bool GetBitOfInt(int the_int, int bitnumber)
		{
			if(bitnumber>=0 && bitnumber<32)
			{
				int theBit=(1<<bitnumber);	//set the selected bit
				//then we and with the integer, to see if the selected bit has same value
				if((the_int&theBit) == theBit)
				{
					return(true);
				}
				else
				{
					return(false);
				}
			}
			return(false);
		}

		#region convert functions

		public static int BoolToInt(bool a)
		{
			if(a==true)
			{
				return(1);
			}
			else
			{
				return(0);
			}
		}

		/// <summary>
		/// Reads the low 16 bits as signed. Values above 32767 wrap negative: 65535 gives
		/// -(65536-65535) = -1, and 32768 gives -32768.
		/// </summary>
		public static int ConvertUint16ToInt(UInt32 temp)
		{
			if(temp>Int16.MaxValue)
			{
				return( -(UInt16.MaxValue+1-(int)temp) );
			}
			else
			{
				return((int)temp);
			}
		}
		public static bool byteToBool(int temp)
		{
			if(temp==0)
			{
				return(false);
			}
			else
			{
				return(true);
			}
		}
		public static bool byteToBool(UInt32 temp)
		{
			if(temp==0)
			{
				return(false);
			}
			else
			{
				return(true);
			}
		}

 		#endregion

		#region try-parse-and-write functions

		/// <summary>
		/// An empty string counts as valid. Null or unparsable text makes IPAddress.Parse throw, so
		/// the result is false.
		/// </summary>
		public static bool CheckIP(this string anIP)
		{
			if(anIP=="")	return(true);
			try
			{
				//check if we only have numbers and proper dots
				System.Net.IPAddress.Parse(anIP);
			}
			catch(Exception)
			{
				return(false);
			}

			return(true);
		}

		/// <summary>
		/// refToInt is left unchanged unless the parsed value lies within minvalue..maxvalue
		/// inclusive. Parse errors and overflow are caught and give false.
		/// </summary>
		public static bool TryParseAndWriteInt(string astring, ref int refToInt, bool allow_sign, int minvalue, int maxvalue)
		{
			int tempint=0;
			try
			{
				if(allow_sign)
				{
					//tell the parse method to check for sign
					tempint=int.Parse(astring, System.Globalization.NumberStyles.AllowLeadingSign, MinenorStaticVars.theNumberFormat);
				}
				else
				{
					tempint=int.Parse(astring, MinenorStaticVars.theNumberFormat);
				}
				if(tempint>=minvalue && tempint<=maxvalue)
				{
					refToInt=tempint;
					return(true);
				}
				return(false);
			}
			catch(Exception)
			{
				return(false);
			}
		}

		/// <summary>
		/// Uses the current culture's parser. Out-of-range or unparsable input gives false and
		/// leaves refToUInt unchanged.
		/// </summary>
		public static bool TryParseAndWriteUInt(string astring, ref UInt32 refToUInt, UInt32 minvalue, UInt32 maxvalue)
		{
			UInt32 tempuint=0;
			try
			{
				tempuint=UInt32.Parse(astring);
				if(tempuint>=minvalue && tempuint<=maxvalue)
				{
					refToUInt=tempuint;
					return(true);
				}
				return(false);
			}
			catch(Exception)
			{
				return(false);
			}
		}

		public static bool TryParseAndWriteUShort(string astring, ref UInt16 refToUInt, UInt16 minvalue, UInt16 maxvalue)
		{
			UInt16 tempuint=0;
			try
			{
				tempuint=UInt16.Parse(astring);
				if(tempuint>=minvalue && tempuint<=maxvalue)
				{
					refToUInt=tempuint;
					return(true);
				}
				return(false);
			}
			catch(Exception)
			{
				return(false);
			}
		}

		public static bool TryParseAndWriteFloat(string astring, ref float refToFloat, bool allow_sign, float minvalue, float maxvalue)
		{
			float tempfl=0;
			try
			{
				if(allow_sign)
				{
					tempfl=float.Parse(astring, MinenorStaticVars.theNumberFormat);
				}
				else
				{
					tempfl=float.Parse(astring, MinenorStaticVars.theNumberFormat);
				}
				if(tempfl>=minvalue && tempfl<=maxvalue)
				{
					refToFloat=tempfl;
					return(true);
				}
				return(false);
			}
			catch(Exception)
			{
				return(false);
			}
		}

		/// <summary>
		/// Matches "true" or "false" in any letter case. Other text gives false, and a null string
		/// throws inside the try, which also gives false.
		/// </summary>
		public static bool TryParseAndWriteBoolean(string astring, ref bool refToBool)
		{
			try
			{
				if(astring.ToUpper()=="TRUE")
				{
					refToBool=true;
					return(true);
				}
				if(astring.ToUpper()=="FALSE")
				{
					refToBool=false;
					return(true);
				}
				return(false);
			}
			catch(Exception)
			{
				return(false);
			}
		}

		#endregion
		/// <summary>
		/// Maps warning, minor, major and critical to 2, 4, 6 and 8. Any other value gives 0.
		/// </summary>
		public static int DefaultConvertSeverityTypeToLevel(SomeEnum.severity_type asevtype)
		{
			if(asevtype == SomeEnum.severity_type.warning)
			{
				return(2);
			}
			if(asevtype == SomeEnum.severity_type.minor)
			{
				return(4);
			}
			if(asevtype == SomeEnum.severity_type.major)
			{
				return(6);
			}
			if(asevtype == SomeEnum.severity_type.critical)
			{
				return(8);
			}
			return(0);
		}

		/// <summary>
		/// Packs up to four chars with a in the lowest byte. Example: 'A','B' gives 66*256+65 =
		/// 16961. A char above 255 carries into the next byte.
		/// </summary>
		public static int Convert4Chars(this char a, char b = '\0', char c = '\0', char d = '\0')
		{
			int results= ((d*256 + c)*256 + b)*256 + a;
			return results;
		}
	}

	#endregion
}
