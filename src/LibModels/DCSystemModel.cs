/*
 * Builds complete configuration sets for DC power systems: DCSystemModel bundles five kinds of
 * settings, each as a working value plus a MIN and a MAX companion. ConfigVBus and
 * ConfigTempCompensation hold bus-voltage and temperature-compensation settings and expose static
 * presets for 24, 54, 96, 110 and 125 V. The DCSystemModel static properties choose one preset
 * triple per section and pass all fifteen objects to the constructor in a fixed order. The 96 and
 * 125 V figures are mostly the 54 V figures times a scale coefficient, while the 110 V and 24 V
 * figures are written out directly. Every getter allocates new objects on each read.
 */
namespace Minenor.LibModels
{
    /// <summary>
    /// Each configuration section sits in three fields: the working value, a _MIN object and a _MAX
    /// object of the same type. Where the types are shown, the working value lies between its MIN
    /// and MAX companions field by field.
    /// </summary>
    public class DCSystemModel
    {

        /// <summary>
        /// These four fields are not constructor parameters, so every instance, whichever preset
        /// built it, starts with 30, 8, 1 and 1 until a caller overwrites them.
        /// </summary>
        public float Cordex_EQ_Timetout;
        public float Cordex_BT_Timeout;
        public uint Cordex_Module_Start_Delay;
        public uint Cordex_System_Start_Delay;

        /// <summary>
        /// The model holds these objects by reference with no copy, so writing to a field of
        /// MyConfig_Vbus changes the object passed in.
        /// </summary>
        public ConfigVBus MyConfig_Vbus; //MODEL
        public ConfigVBus MyConfig_Vbus_MAX;

        public ConfigVBus MyConfig_Vbus_MIN;

        public ConfigTempCompensation MyConfig_TempCompensation;//MODEL
        public ConfigTempCompensation MyConfig_TempCompensation_MAX;
        public ConfigTempCompensation MyConfig_TempCompensation_MIN;

        public ConfigBattery MyConfig_Battery;
        public ConfigBattery MyConfig_Battery_MIN;
        public ConfigBattery MyConfig_Battery_MAX;

        public ConfigTestBat MyConfig_TestBat;
        public ConfigTestBat MyConfig_TestBat_MAX;
        public ConfigTestBat MyConfig_TestBat_MIN;

        public ConfigBoost MyConfig_Boost;
        public ConfigBoost MyConfig_Boost_MIN;
        public ConfigBoost MyConfig_Boost_MAX;



        /// <summary>
        /// Scale factors used by the 96 V and 125 V presets. Worked: 46 * 1.75 = 80.5 and 46 * 2.3
        /// = 105.8. They are evaluated at each getter call.
        /// </summary>
        private static float coeff54to96 = 1.75f;
        private static float coeff54to125 = 2.3f;

        /// <summary>
        /// Arguments come in section order (VBus, TempCompensation, Battery, TestBat, Boost), each
        /// as value, MIN, MAX; the fields, however, are declared MAX before MIN for Vbus and
        /// TempCompensation. No argument is checked for null.
        /// </summary>
        public DCSystemModel(ConfigVBus _MyConfig_Vbus, ConfigVBus _MyConfig_Vbus_MIN, ConfigVBus _MyConfig_Vbus_MAX,
            ConfigTempCompensation _MyConfig_TempCompensation, ConfigTempCompensation _MyConfig_TempCompensation_MIN, ConfigTempCompensation _MyConfig_TempCompensation_MAX,
            ConfigBattery _MyConfig_Battery, ConfigBattery _MyConfig_Battery_MIN, ConfigBattery _MyConfig_Battery_MAX,
            ConfigTestBat _MyConfig_TestBat, ConfigTestBat _MyConfig_TestBat_MIN, ConfigTestBat _MyConfig_TestBat_MAX,
            ConfigBoost _MyConfig_Boost, ConfigBoost _MyConfig_Boost_MIN, ConfigBoost _MyConfig_Boost_MAX)
        {


            // Fixed starting values for the timing fields, applied before any of the passed-in
            // objects are stored.
            Cordex_EQ_Timetout = 30;
            Cordex_BT_Timeout = 8;
            Cordex_Module_Start_Delay = 1;
            Cordex_System_Start_Delay = 1;
            
            // Each argument is stored unchanged; no bounds check ties the value objects to their
            // MIN and MAX companions.
            MyConfig_Vbus = _MyConfig_Vbus;
            MyConfig_Vbus_MIN = _MyConfig_Vbus_MIN;
            MyConfig_Vbus_MAX = _MyConfig_Vbus_MAX;
            
            MyConfig_TempCompensation = _MyConfig_TempCompensation;
            MyConfig_TempCompensation_MIN = _MyConfig_TempCompensation_MIN;
            MyConfig_TempCompensation_MAX = _MyConfig_TempCompensation_MAX;

            MyConfig_Battery = _MyConfig_Battery;
            MyConfig_Battery_MIN = _MyConfig_Battery_MIN;
            MyConfig_Battery_MAX = _MyConfig_Battery_MAX;
            
            MyConfig_TestBat = _MyConfig_TestBat;
            MyConfig_TestBat_MIN = _MyConfig_TestBat_MIN;
            MyConfig_TestBat_MAX = _MyConfig_TestBat_MAX;
            
            MyConfig_Boost = _MyConfig_Boost;
            MyConfig_Boost_MIN = _MyConfig_Boost_MIN;
            MyConfig_Boost_MAX = _MyConfig_Boost_MAX;
           
           
        }


        /// <summary>
        /// Each read builds a new model, and the ConfigVBus and ConfigTempCompensation presets
        /// inside it are also new, so a caller can change the result without affecting later reads.
        /// </summary>
        public static DCSystemModel DCSystem4x850W //850W/4
        {


            get
            {
                return (new DCSystemModel(
                    ConfigVBus.Std_54V,    ConfigVBus.Std_54V_MIN,    ConfigVBus.Std_54V_MAX,
                    ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX, 
                    ConfigBattery.conf_std(1000, 100, 2, 0.5f, 100), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,   
                    new ConfigTestBat(0, 0, 46, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 60, 100, 90, 5000, 5000),
                    new ConfigBoost(false,  46, 56.4f, 2, 120,  20), new ConfigBoost(false, 43, 50, 0, 10, 0), new ConfigBoost(false, 50, 58, 100, 240, 240)));
                
            }
        }

        /// <summary>
        /// Passes the same arguments as DCSystem4x850W, so both properties yield models with equal
        /// values.
        /// </summary>
        public static DCSystemModel DCSystem4x500W //500W/4
        {


            get
            {
                return (new DCSystemModel(
                    ConfigVBus.Std_54V,    ConfigVBus.Std_54V_MIN,    ConfigVBus.Std_54V_MAX,
                    ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX, 
                    ConfigBattery.conf_std(1000, 100, 2, 0.5f, 100), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,   
                    new ConfigTestBat(0, 0, 46, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 60, 100, 90, 5000, 5000),
                    new ConfigBoost(false,  46, 56.4f, 2, 120,  20), new ConfigBoost(false, 43, 50, 0, 10, 0), new ConfigBoost(false, 50, 58, 100, 240, 240)));
                
            }
        }



        /// <summary>
        /// Differs from the 4x500W set only in the battery call conf_std(1000, 100, 0.5f, 0.2f, 20)
        /// and in the TestBat MIN, whose fourth and fifth arguments are 0.5f and 0.2f instead of 3
        /// and 2.
        /// </summary>
        public static DCSystemModel DCSystem_250W //250W
        {


            get
            {
                return (new DCSystemModel(
                    ConfigVBus.Std_54V,    ConfigVBus.Std_54V_MIN,    ConfigVBus.Std_54V_MAX,
                    ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX, 
                    ConfigBattery.conf_std(1000, 100, 0.5f, 0.2f, 20), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,   
                    new ConfigTestBat(0, 0, 46, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30, 0.5f, 0.2f, 1, 0), new ConfigTestBat(3000, 100, 60, 100, 90, 5000, 5000),
                    new ConfigBoost(false,  46, 56.4f, 2, 120,  20), new ConfigBoost(false, 43, 50, 0, 10, 0), new ConfigBoost(false, 50, 58, 100, 240, 240)));
                
            }
        }


        /// <summary>
        /// Compared with the four-module sets, the battery call becomes conf_std(1000, 100, 3, 1,
        /// 250) and the fourth Boost argument becomes 4 instead of 2.
        /// </summary>
        public static DCSystemModel DCSystem6x1800W //1800W/6
        { 
        
        
            get
            {
               
                 return (new DCSystemModel(
                    ConfigVBus.Std_54V,ConfigVBus.Std_54V_MIN,ConfigVBus.Std_54V_MAX,

                    ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX,
                    ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,
                    new ConfigTestBat(0, 0, 46, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 60, 100, 90, 5000, 5000),
                    new ConfigBoost(false, 46, 56.4f, 4, 120, 20), new ConfigBoost(false, 43, 50, 0, 10, 0), new ConfigBoost(false, 50, 58, 100, 240, 240)));
        
             }
        }


        /// <summary>
        /// Same as DCSystem6x1800W except for the battery MAX, which is built directly with new
        /// ConfigBattery(...) instead of conf_std_max, and the fourth TestBat MAX argument, which
        /// is 5000 instead of 100.
        /// </summary>
        public static DCSystemModel DCSystem6x2600W //2600W/6
        {


            get
            {
               
                 return (new DCSystemModel(
                    ConfigVBus.Std_54V,ConfigVBus.Std_54V_MIN,ConfigVBus.Std_54V_MAX,

                    ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX,
                    ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min,
                    new ConfigBattery(3250, 6500, 20, 100, 10, 5000f, 500f, 5000f),

                    new ConfigTestBat(0, 0, 46, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 60, 5000, 90, 5000, 5000),
                    new ConfigBoost(false, 46, 56.4f, 4, 120, 20), new ConfigBoost(false, 43, 50, 0, 10, 0), new ConfigBoost(false, 50, 58, 100, 240, 240)));
        
             }
        }


        /// <summary>
        /// Uses the ALPHA bus presets, TestBat MIN/MAX third arguments of 44 and 52 instead of 30
        /// and 60, and Boost bounds of 49.8 and 60.2. It then changes two bus fields after
        /// construction.
        /// </summary>
        public static DCSystemModel DCSystem6x4KW48V_ALPHA //4000W/6 48
        {


            get
            {
                // Built in a local first because the bus fields are written before the model is
                // returned. The ALPHA bus getters return new objects, so these writes never reach
                // other models.
                DCSystemModel aux = new DCSystemModel(
                   ConfigVBus.Std_54V_ALPHA, ConfigVBus.Std_54V_MIN_ALPHA, ConfigVBus.Std_54V_MAX_ALPHA,
                   ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX,
                   ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min,
                   new ConfigBattery(3250, 6500, 20, 100, 10, 5000f, 500f, 5000f),

                   new ConfigTestBat(0, 0, 46, 0, 2, 10, 1440), new ConfigTestBat(0, 0, 44, 0, 2, 1, 0), new ConfigTestBat(3000, 100, 52, 6000, 90, 5000, 5000),
                   new ConfigBoost(false, 46, 56.4f, 4, 120, 20), new ConfigBoost(false, 43, 49.8f, 0, 10, 0), new ConfigBoost(false, 50, 60.2f, 100, 240, 240));


                

                // ConfigVBus sets Cordex_OVP to 60 in a field initializer, so without these writes
                // the MIN and MAX objects would also hold 60. Here the working value stays 60 and
                // the bounds become 0 and 63.
                aux.MyConfig_Vbus.Cordex_OVP = 60;
                aux.MyConfig_Vbus_MIN.Cordex_OVP = 0;
                aux.MyConfig_Vbus_MAX.Cordex_OVP = 63;


                // Likewise the initializer gives 51.4 to all three objects; after these writes the
                // working value stays 51.4 and the MIN and MAX become 46 and 56.
                aux.MyConfig_Vbus.Cordex_Safe_Voltage = 51.4f;
                aux.MyConfig_Vbus_MAX.Cordex_Safe_Voltage = 56;
                aux.MyConfig_Vbus_MIN.Cordex_Safe_Voltage = 46;

              



                return (aux);
                

            }
        }


        /// <summary>
        /// Identical to DCSystem6x1800W except that the last conf_std argument is 150 instead of
        /// 250.
        /// </summary>
        public static DCSystemModel DCSystem3x1800W //1800W/3
        {


            get
            {
                return (new DCSystemModel(
                   ConfigVBus.Std_54V, ConfigVBus.Std_54V_MIN, ConfigVBus.Std_54V_MAX,
                   ConfigTempCompensation.Std_54V, ConfigTempCompensation.Std_54V_MIN, ConfigTempCompensation.Std_54V_MAX,
                   ConfigBattery.conf_std(1000, 100, 3, 1, 150), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,
                   new ConfigTestBat(0, 0, 46, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 60, 100, 90, 5000, 5000),
                   new ConfigBoost(false, 46, 56.4f, 4, 120, 20), new ConfigBoost(false, 43, 50, 0, 10, 0), new ConfigBoost(false, 50, 58, 100, 240, 240)));
            }
        }


        /// <summary>
        /// Every TestBat and Boost voltage-position argument is the 54 V figure times coeff54to96.
        /// Worked: Boost 56.4 * 1.75 = 98.7 and TestBat MAX 60 * 1.75 = 105. The scaling keeps each
        /// value between its scaled MIN and MAX.
        /// </summary>
        public static DCSystemModel DCSystem_6x3KW_96V //3000W/6 96V



        {


            get
            {
                return (new DCSystemModel(
                   ConfigVBus.Std_96V, ConfigVBus.Std_96V_MIN, ConfigVBus.Std_96V_MAX,
                   ConfigTempCompensation.Std_96V, ConfigTempCompensation.Std_96V_MIN, ConfigTempCompensation.Std_96V_MAX,
                   ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,
                   new ConfigTestBat(0, 0, 46 * coeff54to96, 2000, 2, 10, 1440), new ConfigTestBat(0, 0, 30 * coeff54to96, 10, 2, 1, 0), new ConfigTestBat(3000, 100, 60 * coeff54to96, 5000, 90, 5000, 5000),
                   new ConfigBoost(false, 46 * coeff54to96, 56.4f * coeff54to96, 4, 120, 20), new ConfigBoost(false, 43 * coeff54to96, 50 * coeff54to96, 0, 10, 0), new ConfigBoost(false, 50 * coeff54to96, 58 * coeff54to96, 100, 240, 240)));

            }
        }



        /// <summary>
        /// Uses literal figures that are double the 54 V ones: Boost 46 → 92 and 56.4 → 112.8,
        /// Boost MIN 43 → 86, TestBat 30 → 60 and 60 → 120. The TestBat fourth arguments 2000, 10
        /// and 5000 match the 96 V set.
        /// </summary>
        public static DCSystemModel DCSystem_6x3KW_110V //3000W/6 110V



        {


            get
            {
                return (new DCSystemModel(
                   ConfigVBus.Std_110V, ConfigVBus.Std_110V_MIN, ConfigVBus.Std_110V_MAX,
                   ConfigTempCompensation.Std_110V, ConfigTempCompensation.Std_110V_MIN, ConfigTempCompensation.Std_110V_MAX,
                   ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,
                   new ConfigTestBat(0, 0, 92, 2000, 2, 10, 1440), new ConfigTestBat(0, 0, 60, 10, 2, 1, 0), new ConfigTestBat(3000, 100, 120, 5000, 90, 5000, 5000),
                   new ConfigBoost(false, 92, 112.8f, 4, 120, 20), new ConfigBoost(false, 86, 100, 0, 10, 0), new ConfigBoost(false, 100, 116, 100, 240, 240)));
            }
        }


        /// <summary>
        /// Scales the 54 V TestBat and Boost voltages by coeff54to125. Worked: 56.4 * 2.3 = 129.72,
        /// 30 * 2.3 = 69 and 60 * 2.3 = 138. The unscaled TestBat arguments match the 54 V sets.
        /// </summary>
        public static DCSystemModel DCSystem_6x3KW_125V //3000W/6 125V



        {


            get
            {
                return (new DCSystemModel(
                   ConfigVBus.Std_125V, ConfigVBus.Std_125V_MIN, ConfigVBus.Std_125V_MAX,
                   ConfigTempCompensation.Std_125V, ConfigTempCompensation.Std_125V_MIN, ConfigTempCompensation.Std_125V_MAX,
                   ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,
                   new ConfigTestBat(0, 0, 46 * coeff54to125, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 30 * coeff54to125, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 60 * coeff54to125, 100, 90, 5000, 5000),
                   new ConfigBoost(false, 46 * coeff54to125, 56.4f * coeff54to125, 4, 120, 20), new ConfigBoost(false, 43 * coeff54to125, 50 * coeff54to125, 0, 10, 0), new ConfigBoost(false, 50 * coeff54to125, 58 * coeff54to125, 100, 240, 240)));

            }
        }




        /// <summary>
        /// Voltages are written out, mostly at half the 54 V figures: 46 → 23, 56.4 → 28.2, 60 →
        /// 30, 58 → 29. The Boost MIN uses 21 rather than 21.5.
        /// </summary>
        public static DCSystemModel DCSystem_6x1500W_24V //1500W/6 24V NEW



        {


            get
            {
                return (new DCSystemModel(
                   ConfigVBus.Std_24V, ConfigVBus.Std_24V_MIN, ConfigVBus.Std_24V_MAX,
                   ConfigTempCompensation.Std_24V, ConfigTempCompensation.Std_24V_MIN, ConfigTempCompensation.Std_24V_MAX,
                   ConfigBattery.conf_std(1000, 100, 3, 1, 250), ConfigBattery.conf_std_min, ConfigBattery.conf_std_max,
                   new ConfigTestBat(0, 0, 23, 1000, 2, 10, 1440), new ConfigTestBat(0, 0, 15, 3, 2, 1, 0), new ConfigTestBat(3000, 100, 30, 100, 90, 5000, 5000),
                   new ConfigBoost(false, 23, 28.2f, 4, 120, 20), new ConfigBoost(false, 21, 25.0f, 0, 10, 0), new ConfigBoost(false, 25, 29, 100, 240, 240)));
            }
        }
    }








    /// <summary>
    /// Argument order is Float_25, Extra_Low, Extra_Low_Hyst, Low, Low_Hyst, High, High_Hyst,
    /// Extra_High, Extra_High_Hyst, LVD voltage, LVD delay. In the working presets the thresholds
    /// rise in the order LVD &lt; Extra_Low &lt; Low &lt; Float_25 &lt; High &lt; Extra_High.
    /// </summary>
    public class ConfigVBus
    {
        public float Float_25;
        public float Extra_Low;
        public float Extra_Low_Hyst;
        public float Low;
        public float Low_Hyst;
        public float High;
        public float High_Hyst;
        public float Extra_High;
        public float Extra_High_Hyst;
        public float LVD_DisconnectVoltage;
        public uint LVD_DisconnectDelaySeconds;

        /// <summary>
        /// Neither initialized field is a constructor parameter, so every preset, at any bus
        /// voltage, carries 51.4 and 60 unless a caller assigns them, as DCSystem6x4KW48V_ALPHA
        /// does.
        /// </summary>
        public float Cordex_Safe_Voltage = 51.4f;

        public float Cordex_OVP = 60;

        /// <summary>
        /// Private copies of the coefficients held in DCSystemModel; changing one class's copy
        /// leaves the others' unchanged.
        /// </summary>
        private static float coeff54to96 = 1.75f;
        private static float coeff54to125 = 2.3f;

        /// <summary>
        /// Stores the eleven arguments in parameter order with no range or ordering checks.
        /// </summary>
        public ConfigVBus(float _Float_25, float _Extra_Low, float _Extra_Low_Hyst, float _Low, float _Low_Hyst, float _High, float _High_Hyst, float _Extra_High, float _Extra_High_Hyst, float _LVD_DisconnectVoltage, uint _LVD_DisconnectDelaySeconds)
        {
            Float_25 = _Float_25;
            Extra_Low = _Extra_Low;
            Extra_Low_Hyst = _Extra_Low_Hyst;
            Low = _Low;
            Low_Hyst = _Low_Hyst;
            High = _High;
            High_Hyst = _High_Hyst;
            Extra_High = _Extra_High;
            Extra_High_Hyst = _Extra_High_Hyst;
            LVD_DisconnectVoltage=_LVD_DisconnectVoltage;
            LVD_DisconnectDelaySeconds=_LVD_DisconnectDelaySeconds;
        }


        /// <summary>
        /// Worked order: LVD 43.2 &lt; Extra_Low 45 &lt; Low 48 &lt; Float 54 &lt; High 56.5 &lt;
        /// Extra_High 58. Each hysteresis is 0.5 except Extra_Low's, which is 1.
        /// </summary>
        public static ConfigVBus Std_54V
        {

            get
            {
                return new ConfigVBus(54, 45, 1, 48, 0.5f, 56.5f, 0.5f, 58, 0.5f, 43.2f, 1);
            }
        }

        /// <summary>
        /// Lower companion of Std_54V: all thresholds are 40, hystereses and LVD voltage are 0, and
        /// the LVD delay floor is 1.
        /// </summary>
        public static ConfigVBus Std_54V_MIN
        {

            get
            {
                return new ConfigVBus(40, 40, 0, 40, 0f, 40, 0, 40, 0, 0, 1);
            }
        }

        public static ConfigVBus Std_54V_MAX
        {

            get
            {
                return new ConfigVBus(60, 60, 5, 60, 5, 60, 5, 60, 5, 50, 2000);
            }
        }



        /// <summary>
        /// Holds the same values as Std_54V; only the ALPHA MIN and MAX differ from their standard
        /// counterparts.
        /// </summary>
        public static ConfigVBus Std_54V_ALPHA
        {

            get
            {
                return new ConfigVBus(54, 45, 1, 48, 0.5f, 56.5f, 0.5f, 58, 0.5f, 43.2f, 1);
            }
        }

        /// <summary>
        /// Differs from Std_54V_MIN only in Float_25, 47.5 instead of 40.
        /// </summary>
        public static ConfigVBus Std_54V_MIN_ALPHA
        {

            get
            {
                return new ConfigVBus(47.5f, 40, 0, 40, 0f, 40, 0, 40, 0, 0, 1);
            }
        }

        public static ConfigVBus Std_54V_MAX_ALPHA
        {

            get
            {
                // Differs from Std_54V_MAX only in Float_25, 58.2 instead of 60.
                return new ConfigVBus(58.2f, 60, 5, 60, 5, 60, 5, 60, 5, 50, 2000);
            }
        }




        /****96***/


        public static ConfigVBus Std_96V

        {

            // Thresholds are the 54 V ones times 1.75 (54 → 94.5, 48 → 84, 43.2 → 75.6), while
            // hystereses are fixed at 2 and 1 rather than scaled.
            get
            {
                return new ConfigVBus(54 * coeff54to96, 45 * coeff54to96, 2, 48 * coeff54to96, 1, 56.5f * coeff54to96, 1, 58 * coeff54to96, 1, 43.2f * coeff54to96, 1);
            }
        }

        public static ConfigVBus Std_96V_MIN
        {

            get
            {
                // Mixes literals and scaled figures: Float_25, Low, Extra_Low and LVD floors are
                // 65, while High and Extra_High floors are 40 * 1.75 = 70.
                return new ConfigVBus(65f, 65, 0.5f, 65f, 0.5f, 40 * coeff54to96, 0.5f, 40 * coeff54to96, 0.5f, 65, 1);
            }
        }

        public static ConfigVBus Std_96V_MAX
        {

            get
            {
                // Scaled ceilings: 60 * 1.75 = 105 for thresholds, 50 * 1.75 = 87.5 for LVD, with
                // hystereses up to 10 and an LVD delay up to 4000.
                return new ConfigVBus(60 * coeff54to96, 60 * coeff54to96, 10, 60 * coeff54to96, 10, 60 * coeff54to96, 10, 60 * coeff54to96, 10, 50 * coeff54to96, 4000);
            }
        }


/***110****/

        public static ConfigVBus Std_110V
        {

            get
            {
                // Literals at twice the 54 V figures (54 → 108, 56.5 → 113, 43.2 → 86.4), with the
                // same hystereses as the 96 V preset.
                return new ConfigVBus(108, 90, 2, 96, 1, 113, 1, 116, 1, 86.4f, 1);
            }
        }

        public static ConfigVBus Std_110V_MIN
        {

            get
            {
                return new ConfigVBus(60, 60, 0, 60, 0, 60, 0, 60, 0, 0, 1);
            }
        }

        public static ConfigVBus Std_110V_MAX
        {

            get
            {
                return new ConfigVBus(120, 120, 10, 120, 10, 120, 10, 120, 10, 100, 4000);
            }
        }

        

        public static ConfigVBus Std_125V

        {

            get
            {
                // Float_25 is the literal 125 rather than 54 * 2.3 = 124.2; the other thresholds
                // are scaled, e.g. 48 * 2.3 = 110.4.
                return new ConfigVBus(125, 45 * coeff54to125, 2, 48 * coeff54to125, 1, 56.5f * coeff54to125, 1, 58 * coeff54to125, 1, 43.2f * coeff54to125, 1);
            }
        }

        public static ConfigVBus Std_125V_MIN
        {

            get
            {
                // Every threshold floor is 40 * 2.3 = 92; hysteresis and LVD floors are 0.
                return new ConfigVBus(40 * coeff54to125, 40 * coeff54to125, 0, 40 * coeff54to125, 0, 40 * coeff54to125, 0, 40 * coeff54to125, 0, 0, 1);
            }
        }

        public static ConfigVBus Std_125V_MAX
        {

            get
            {
                return new ConfigVBus(60 * coeff54to125, 60 * coeff54to125, 10, 60 * coeff54to125, 10, 60 * coeff54to125, 10, 60 * coeff54to125, 10, 50 * coeff54to125, 4000);
            }
        }



        public static ConfigVBus Std_24V
        {

            get
            {
                // Mostly half the 54 V figures (54 → 27, 56.5 → 28.25, 43.2 → 21.6), but Extra_Low
                // is 22 rather than 22.5 and its hysteresis is 0.
                return new ConfigVBus(27, 22, 0, 24, 0.25f, 28.25f , 0.25f, 29, 0.25f, 21.6f , 1);
            }
        }

        public static ConfigVBus Std_24V_MIN
        {

            get
            {
                return new ConfigVBus(20f, 20, 0, 20f, 0f, 20, 0, 20, 0, 0, 1);
            }
        }

        public static ConfigVBus Std_24V_MAX
        {

            get
            {
                // Ceilings: 30 for thresholds, 2 for hystereses, 25 for LVD and 1000 for the LVD
                // delay.
                return new ConfigVBus(30f, 30f, 2f, 30f, 2f, 30f, 2f, 30f, 2f, 25f, 1000);
            }
        }







    }







    /// <summary>
    /// Slope is an int, so scaled presets truncate toward zero. In each preset Slope is negative or
    /// zero, the positive limit non-negative and the negative limit non-positive.
    /// </summary>
    public class ConfigTempCompensation
    {
        public int Slope;
        public float Max_Positive_Temp_Compensation;
        public float Max_Negative_Temp_Compensation;

        private static float coeff54to96 = 1.75f;
        private static float coeff54to125 = 2.3f;
      

        /// <summary>
        /// Stores the three arguments without checking sign or range.
        /// </summary>
        public ConfigTempCompensation(int _Slope, float _Max_Positive_Temp_Compensation, float _Max_Negative_Temp_Compensation)
        {
            Slope = _Slope;
            Max_Positive_Temp_Compensation = _Max_Positive_Temp_Compensation;
            Max_Negative_Temp_Compensation = _Max_Negative_Temp_Compensation;
           

        }


        public static ConfigTempCompensation Std_54V
        {

            get
            {
                // Slope -72 sits within [-1000, 0] and the ±3 limits within the MIN and MAX
                // companions' 0 to ±10.
                return new ConfigTempCompensation(-72, 3, -3);
            }
        }

        public static ConfigTempCompensation Std_54V_MIN
        {

            get
            {
                return new ConfigTempCompensation(-1000, 0, -10);
            }
        }

        public static ConfigTempCompensation Std_54V_MAX
        {

            get
            {
                return new ConfigTempCompensation(0, 10, 0);
            }
        }







        public static ConfigTempCompensation Std_96V
        {

            get
            {
                // -72 * 1.75 = -126 exactly, so the cast loses nothing here.
                return new ConfigTempCompensation((int)(-72 * coeff54to96), 6, -6);
            }
        }

        public static ConfigTempCompensation Std_96V_MIN {

            get
            {
                return new ConfigTempCompensation(-2000,0,-20);
            }
        }

        public static ConfigTempCompensation Std_96V_MAX
        {

            get
            {
                return new ConfigTempCompensation(0, 20, 0);
            }
        }



        public static ConfigTempCompensation Std_110V
        {

            get
            {
                // Written as the literal -144, twice the 54 V slope, instead of being computed
                // from a coefficient.
                return new ConfigTempCompensation(-144, 6, -6);
            }
        }

        public static ConfigTempCompensation Std_110V_MIN
        {

            get
            {
                return new ConfigTempCompensation(-2000, 0, -20);
            }
        }

        public static ConfigTempCompensation Std_110V_MAX
        {

            get
            {
                return new ConfigTempCompensation(0, 20, 0);
            }
        }


        public static ConfigTempCompensation Std_125V
        {

            get
            {
                // -72 * 2.3f is about -165.6 in float arithmetic, and the int cast truncates it to
                // -165 rather than rounding to -166.
                return new ConfigTempCompensation((int)(-72 * coeff54to125), 6, -6);
            }
        }

        public static ConfigTempCompensation Std_125V_MIN
        {

            get
            {
                return new ConfigTempCompensation(-2000, 0, -20);
            }
        }

        public static ConfigTempCompensation Std_125V_MAX
        {

            get
            {
                return new ConfigTempCompensation(0, 20, 0);
            }
        }



       

        public static ConfigTempCompensation Std_24V
        {

            get
            {
                // Half the 54 V slope (-36) with ±1 limits, inside the MIN (-500, 0, -5) and MAX
                // (0, 5, 0) companions.
                return new ConfigTempCompensation(-36, 1, -1);
            }
        }

        public static ConfigTempCompensation Std_24V_MIN
        {

            get
            {
                return new ConfigTempCompensation(-500, 0, -5);
            }
        }

        public static ConfigTempCompensation Std_24V_MAX
        {

            get
            {
                return new ConfigTempCompensation(0, 5, 0);
            }
        }

    }
}
