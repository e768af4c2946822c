/*
 * Exposes single bits of one 32-bit settings word as boolean properties, each getter masking the
 * public boolean_settings field, bits 0 through 6 in order.
 */
using System;

namespace Minenor.LibCanOpen
{
    public class Cordex_Boolean_Settings
    {
        // this class defines an easy way of reading
        // various cordex boolean settings.

        public UInt32 boolean_settings;

        /// <summary>
        /// Bit 0 (mask 0x1); for example, 0x5 reads true here, false for CL_PL_ALARM_ENABLE (0x2)
        /// and true for SOFT_START_RAMP_RATE_FAST (0x4).
        /// </summary>
        public bool RAMP_TEST_ENABLE
        {
            get
            {
                // Comparing the masked value with the mask keeps other set bits from changing the
                // result.
                return ((boolean_settings & 0x1)==0x1);
            }
            set
            {
            }
        } 
        public bool CL_PL_ALARM_ENABLE
        {
            get
            {
                return ((boolean_settings & 0x2) == 0x2);
            }
            set
            {
            }
        }  
        public bool SOFT_START_RAMP_RATE_FAST
        {
            get
            {
                return ((boolean_settings & 0x4) == 0x4);
            }
            set
            {
            }
        }   
        public bool TEMP_DISPLAY_SCALE_C
        {
            get
            {
                return ((boolean_settings & 0x8) == 0x8);
            }
            set
            {
            }
        }   
       public bool LOCAL_ACCESS_ALARM_ENABLE
        {
            get
            {
                return ((boolean_settings & 0x10) == 0x10);
            }
            set
            {
            }
        }       
       public bool REMOTE_SHUTDOWN_ENABLE
        {
            get
            {
                return ((boolean_settings & 0x20) == 0x20);
            }
            set
            {
            }
        }   
        /// <summary>
        /// Bit 6 (0x40) is the highest flag read; higher bits affect no property.
        /// </summary>
        public bool REMOTE_EQ_ALARM_ENABLE
        {
            get
            {
                return ((boolean_settings & 0x40) == 0x40);
            }
            set
            {
            }
        }
    }
}
