/*
 * Holds three predefined battery configurations, each a capacity in Ah paired with a current limit
 * in A, and converts them to and from text of the form "BAT-<capacity>Ah-<limit>A".
 * GetConfigString joins the active entries with commas, stopping at the first limit of -1.
 * SetConfigString parses such a list back and replaces the table only when every part is valid.
 * ApplyNewConfig matches one entry string against the table and records its index in
 * new_minenor_requested_config. Predefined mode counts as on only when enabled is set and the
 * first limit is not -1.
 */
using System;
using Minenor.LibCanOpen;
using Minenor.LibElements;

namespace Minenor.LibEquipment
{
    public class battery_predefined_configurations
    {
        // this class implements a simple way to manage a simple battery 
        // pre defined configuration system included in newer dc controllers

        public bool enabled;
        public int new_minenor_requested_config;        
        public int actual_lvd_requested_config;
        public float[] imax;
        public UInt32[] batcapacity;

        public bool IsInPredefinedMode
        {
            get
            {
                return (this.enabled && (this.imax[0] != -1));
            }
        }

        /// <summary>
        /// Uses exact float equality on the limit, so ima must equal the stored value exactly (for
        /// example 0.7f); returns -1 when no entry matches.
        /// </summary>
        public int GetIdForConf(uint batcap, float ima)
        {
            for (int i = 0; i < this.imax.Length; i++)
            { 
                
                if (this.imax[i] == ima && (batcap == this.batcapacity[i]))
                {                                                                          
                    // ok config found                                                    
                    return i;
                }
            }

            return -1;
        }

        public string GetBatConfString(int id)
        {
            // An out-of-range id gives an empty string; the limit is formatted with one decimal
            // using the shared number format, so the defaults give "BAT-0Ah-1000.0A" and
            // "BAT-7Ah-0.7A".
            if (id >= 0 && id < imax.Length)
                return "BAT-" + batcapacity[id].ToString() + "Ah-" + imax[id].ToString("F1", MinenorStaticVars.theNumberFormat) + "A";
            else
                return "";
        }

        public string GetConfigString()
        {
            string astring = "";
            for (int i = 0; i < this.imax.Length; i++)
            {
                // A limit of -1 marks the end of the used entries; later entries are not listed
                // even if they are set.
                if (this.imax[i] == -1)
                    break;
                if (i > 0)
                    astring += ",";

                astring += GetBatConfString(i);
            }
            return astring;
        }

        public string[] GetConfigStringList()
        {
            string astring = GetConfigString();
            // When no entry is active the string is empty, and Split then returns one empty
            // element rather than an empty array.
            return astring.Split(',');
        }

        public SomeEnum.SetValueCode ApplyNewConfig(string config)
        {
            if (config == "")
            {
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }

            // Only indexes 0 to 2 are compared, matching the three-entry table; an empty config
            // has already been rejected above.
            if (config == GetBatConfString(0))
            {
                this.new_minenor_requested_config = 0;
            }
            else if (config == GetBatConfString(1))
            {
                this.new_minenor_requested_config = 1;
            }
            else if (config == GetBatConfString(2))
            {
                this.new_minenor_requested_config = 2;
            }
            else
            {
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }

            return SomeEnum.SetValueCode.OK;

        }

        public SomeEnum.SetValueCode SetConfigString(string astring)
        {
            // Parsed values go into fresh arrays, so the stored table stays unchanged if any part
            // fails; the arrays are sized three, matching the constructor's table.
            float[] newimax = {-1, -1 , -1};
            UInt32[] newbatcapacity = {0, 0 , 0};
            string[] bats = astring.Split(',');

            // The text must contain exactly as many comma-separated entries as the table, which is
            // three here.
            if (bats.Length != this.imax.Length)
            {
                // bad configurations number
                return SomeEnum.SetValueCode.BAD_ARGUMENT;
            }

            
            for (int i = 0; i < bats.Length; i++)
            {
                // Splitting on '-' means a negative number or an extra dash gives more than three
                // parts, and the entry is rejected.
                string[] batparameters = bats[i].Split(new char[]{'-'});

                if (batparameters.Length != 3)
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }

                if (batparameters[0] != "BAT")
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }

                if (!batparameters[1].EndsWith("Ah"))
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }

                if (!batparameters[2].EndsWith("A"))
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }

                // The two-character "Ah" and one-character "A" suffixes are stripped before
                // parsing, with bounds 0 and 1000 passed to the helpers, so "BAT-14Ah-1.4A" yields
                // capacity 14 and limit 1.4.
                if (!SomeFunctions.TryParseAndWriteUInt(batparameters[1].Substring(0, batparameters[1].Length-2), ref newbatcapacity[i], 0, 1000))
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }

                if (!SomeFunctions.TryParseAndWriteFloat(batparameters[2].Substring(0, batparameters[2].Length - 1), ref newimax[i], false, 0, 1000))
                {
                    return SomeEnum.SetValueCode.BAD_ARGUMENT;
                }
            }

            // The table is overwritten only after every entry has parsed.
            for (int i = 0; i < this.imax.Length; i++)
            {
                this.imax[i] = newimax[i];
                this.batcapacity[i] = newbatcapacity[i];
            }


            return SomeEnum.SetValueCode.OK;

        }


        /// <summary>
        /// Starts disabled with no requested configuration (-1) and three default entries: 0 Ah
        /// with 1000 A, 7 Ah with 0.7 A, and 14 Ah with 1.4 A.
        /// </summary>
        public battery_predefined_configurations()
        {

            this.enabled = false;

            this.new_minenor_requested_config = -1;            
            this.actual_lvd_requested_config = -1;                    

            this.imax = new float[3];
            this.batcapacity = new uint[3];

            this.imax[0] = 1000.0f;
            this.imax[1] = 0.7f;
            this.imax[2] = 1.4f;
            this.batcapacity[0] = 0;
            this.batcapacity[1] = 7;
            this.batcapacity[2] = 14;

        }


    
    }


}
