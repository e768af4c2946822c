/*
 * Models one remote DC site fed by a power-feeding system. It publishes the site's description,
 * data, alarm, config and control tables to the monitoring framework. Most readings are decoded
 * from a single packed AlarmVector word, and the decoding depends on RemoteType. RefreshSlow turns
 * RemoteMonitoringAvailable on or off according to the parent system's monitored-site list. When
 * it flips, all tables are rebuilt, so the monitoring-only rows appear or disappear.
 * UpdateAlarmTableAndStatus then evaluates every alarm rule and derives the site's overall
 * severity and status.
 */
using System;
using System.Windows.Forms;

using Minenor.LibElements;
using static Minenor.LibElements.SomeEnum;



namespace Minenor.LibEquipment
{
  /// <summary>
  /// A child of a Remote_Power_Feeding_System. The parent is held both by the base class and by the
  /// private field below, so that code here can reach the parent's site lists.
  /// </summary>
  public class Remote_Site : Equipment
  {
    #region RemoteUPConverter System thigs

    /// <summary>
    /// Set once by the constructor and never reassigned. Alarm 5 and RefreshSlow read the parent's
    /// ListOfPoweredSiteIdWithPossibleFeedProblem and ListOfMonitoredSites through it, so it must
    /// not be null after construction.
    /// </summary>
    private Remote_Power_Feeding_System myUPConverterSystem = null;
    
    #endregion //Remote UP Converter System           

    #region Fields

    public Description_user the_description_user = new Description_user();


    /// <summary>
    /// Controls which rows exist in every table. InitTableAlarm, InitTableConfig and most of
    /// InitTableData add their rows only when this is true. Changing it therefore means the tables
    /// must be rebuilt, which RefreshSlow does.
    /// </summary>
    public bool RemoteMonitoringAvailable = false;
    /// <summary>
    /// Kept as fields so that InitTableConfig can read and rename the digital-input alarms. They
    /// are assigned only by InitTableAlarm while monitoring is available, so InitTableConfig must
    /// run after it.
    /// </summary>
    public ElementAlarm
      EA_25_DigitalInput1,
      EA_26_DigitalInput2,
      EA_27_DigitalInput3,
      EA_28_DigitalInput4,
      EA_29_DigitalInput5,
      EA_30_DigitalInput6;
    
    /// <summary>
    /// Selects the bit layout used by the alarm properties and the Remote Type text: 1, 2 and 3 are
    /// the three hardware variants named in the switch comments. Any other value makes every
    /// type-specific alarm false and shows "Error".
    /// </summary>
    public uint   RemoteType = 0;
    public int    InputVoltage = 0;               /// [V]
    public int    InputCommonModeVoltage = 0;     /// [V]
    public float  OutputVoltage = 0;              /// [V]
    public float  Temperature = 0;                /// [°C]
    /// <summary>
    /// A packed status word read bit by bit. Bits 0-2 are down converters (types 1 and 3), bits 3-8
    /// are digital inputs, bits 9-14 are fan, line and relay flags, bits 19-21 are declared down
    /// converters, and bit 24 is the communication failure flag.
    /// </summary>
    public uint   AlarmVector = 0;
    public uint   NumberOfConfiguredPowerLine;    /// Number of power line

    #endregion


    #region Functions equipment specific

    /// <summary>
    /// The base relative SNMP OID extends the parent's with "26." plus this site's id and a
    /// trailing dot. For example, id 3 under a parent OID ending in "5." gives "...5.26.3.". The
    /// level is the parent's level plus one.
    /// </summary>
    public Remote_Site(MinenorMonitoringGlobals _minenorMonitoringGlobals, Remote_Power_Feeding_System _myUPConverterSystem, uint anid)
      : base(_minenorMonitoringGlobals, _myUPConverterSystem, "Remote DC System", "remote_site", anid, _myUPConverterSystem.myLevel + 1,
        _myUPConverterSystem.SNMP_relOID + "26." + anid.ToString() + ".", _myUPConverterSystem.GetAbolutePath(), _myUPConverterSystem.GetAboluteXPath(), "rs")
    {
      myUPConverterSystem = _myUPConverterSystem;
    }

    /// <summary>
    /// Left empty because the shown code never creates sub-equipment for a site.
    /// </summary>
    public override void ExecuteOnSubEquipmentListChanged()
    {
    } // fin ExecuteOnSubEquipmentListChanged


    public override void RefreshSubElements(bool recursive)
    {
    }

    /// <summary>
    /// static delegates for use with data table
    /// </summary>
    static ElementData.MyGetObjectDelegate pe = () =>
    {
      return 0;
    };
    static ElementData.MyGetObjectDelegate pf = () =>
    {
      return 0;
    };
    static ElementData.MyGetObjectDelegate pg = () =>
    {
      return 0;
    };
    static ElementData.MyGetObjectDelegate ph = () =>
    {
      return 0;
    };
    static ElementData.MyGetObjectDelegate pi = () =>
    {
      return 0;
    };
    static ElementData.MyGetObjectDelegate pj = () =>
    {
      return 0;
    };
    static ElementData.MyGetObjectDelegate pk = () =>
    {
      return 0;
    };


    #region InitTable

    /// <summary>
    /// Rebuilds the site description rows from the_description_user. Ids 2-4 are site text, 11-16
    /// are address parts and 31-33 are GPS coordinates. The clear comes first, so repeated calls do
    /// not duplicate rows.
    /// </summary>
    public override void InitTableDescription()
    {
      TableDescription.Clear();

      // Each ElementDescription adds itself to the table passed in. Text setters store the value
      // unchanged and always report OK.
      new ElementDescription(TableDescription, 2,
        "Site Name", "Site", 
        "",
        () =>
        {
          return the_description_user.name;
        }, 
        (string value) =>
        {
          the_description_user.name = value;
          return SetValueCode.OK;
        },
        "The name of the site");

      new ElementDescription(TableDescription, 3,  
        "Short Description", "Site", 
        "", () =>
        {
          return the_description_user.short_description;
        }, 
        (string value) =>
        {
          the_description_user.short_description = value;
          return SetValueCode.OK;
        },
        "A short description of the site");

      new ElementDescription(TableDescription, 4, "Info", "Site", 
        "", () =>
        {
          return the_description_user.info;
        },
        (string value) =>
        {
          the_description_user.info = value;
          return SetValueCode.OK;
        },
        "Some more information about the site");

      new ElementDescription(TableDescription, 11, "Street", "Address", "",
        () =>
        {
          return the_description_user.the_address.street;
        },
        (string value) =>
        {
          the_description_user.the_address.street = value;
          return SetValueCode.OK;
        },
        "Street part of the site address");

      new ElementDescription(TableDescription, 12, "City", "Address", "",
        () =>
        {
          return the_description_user.the_address.city;
        },
        (string value) =>
        {
          the_description_user.the_address.city = value;
          return SetValueCode.OK;
        },
        "City part of the site address");

      new ElementDescription(TableDescription, 13, "Province", "Address", "",
        () =>
        {
          return the_description_user.the_address.province;
        },
        (string value) =>
        {
          the_description_user.the_address.province = value;
          return SetValueCode.OK;
        },
        "Province part of the site address");

      new ElementDescription(TableDescription, 14, "Postal Code", "Address", "",
        () =>
        {
          return the_description_user.the_address.postal_code;
        },
        (string value) =>
        {
          the_description_user.the_address.postal_code = value;
          return SetValueCode.OK;
        },
        "Postal Code part of the site address");

      new ElementDescription(TableDescription, 15, "Region", "Address", "",
        () =>
        {
          return the_description_user.the_address.region;
        },
        (string value) =>
        {
          the_description_user.the_address.region = value;
          return SetValueCode.OK;
        },
        "Region part of the site address");

      new ElementDescription(TableDescription, 16, "Country", "Address", "",
        () =>
        {
          return the_description_user.the_address.country;
        },
        (string value) =>
        {
          the_description_user.the_address.country = value;
          return SetValueCode.OK;
        },
        "Country part of the site address");
      
      new ElementDescription(TableDescription, 31, "Latitude", "GPS Position", "",
        () =>
        {
          // Formatted with the shared number format so that the same string parses back in the
          // setter, whatever the current culture.
          return the_description_user.the_gps_position.latitude.ToString(MinenorStaticVars.theNumberFormat);
        },
        (string value) =>
        {
          // The parse writes straight into the field through ref and is bounded to -90..90.
          // Longitude uses -180..180 and altitude -6000..10000. TrySet turns the outcome into the
          // returned SetValueCode.
          return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref the_description_user.the_gps_position.latitude, true, -90.0f, 90.0f));
        },
        "The latitude of the site", LicOptions.Asset);

      new ElementDescription(TableDescription, 32, "Longitude", "GPS Position", "",
        () =>
        {
          return the_description_user.the_gps_position.longitude.ToString(MinenorStaticVars.theNumberFormat);
        },
        (string value) =>
        {
          return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref the_description_user.the_gps_position.longitude, true, -180.0f, 180.0f));
        },
        "The longitude of the site", LicOptions.Asset);

      new ElementDescription(TableDescription, 33, "Altitude", "GPS Position", "",
        () =>
        {
          return the_description_user.the_gps_position.altitude.ToString(MinenorStaticVars.theNumberFormat);
        },
        (string value) =>
        {
          return TrySet(SomeFunctions.TryParseAndWriteFloat(value, ref the_description_user.the_gps_position.altitude, true, -6000.0f, 10000.0f));
        },
        "The altitude of the site", LicOptions.Asset);
      
    }
    #region Alarm




    /// <summary>
    /// In the expressions below, shift binds tighter than &amp;, so "AlarmVector &gt;&gt; n &amp;
    /// 0x01" is bit n. For types 1 and 3, the set bits among 0-2 are counted and exactly one means
    /// this alarm. For example, AlarmVector = 0b100 gives a count of 1 (true). Type 2 instead has a
    /// dedicated flag at bit 10.
    /// </summary>
    private bool OneDownConverterFailure
    {
      get
      {
        switch (RemoteType)
        {
          case 1: //Sub-rack 3x120W
            uint i = (((AlarmVector >> (int) (0) & 0x01))) + 
                     (((AlarmVector >> (int) (1) & 0x01))) + 
                     (((AlarmVector >> (int) (2) & 0x01)));
            return i == 1;

          case 2: //Module(s) 60W
            return ((AlarmVector >> (int) (10) & 0x01)) != 0;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = (((AlarmVector >> (int) (0) & 0x01))) + 
                      (((AlarmVector >> (int) (1) & 0x01))) + 
                      (((AlarmVector >> (int) (2) & 0x01)));
            return i2 == 1;

          default:
            return false;
        }

      }
    }
    /// <summary>
    /// Uses the same bits 0-2 count as above, so for types 1 and 3 the two alarms never fire
    /// together. For example, 0b101 gives a count of 2, so this is true and the single-failure
    /// alarm is false. For type 1, the test "not 0 and not 1" equals "more than 1" because the
    /// count is 0-3. Type 2 uses bit 11.
    /// </summary>
    private bool MoreThanOneDownConverterFailure
    {
      get
      {
        switch (RemoteType)
        {
          case 1://Sub-rack 3x120W
            uint i = (((AlarmVector >> (int) (0) & 0x01))) + 
                     (((AlarmVector >> (int) (1) & 0x01))) + 
                     (((AlarmVector >> (int) (2) & 0x01)));
            return (i != 0 && i!=1);

          case 2: //Module(s) 60W
            return ((AlarmVector >> (int) (11) & 0x01)) != 0;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = (((AlarmVector >> (int) (0) & 0x01))) +
                       (((AlarmVector >> (int) (1) & 0x01))) +
                       (((AlarmVector >> (int) (2) & 0x01)));
            return i2 > 1;

          default:
            return false;
        }

      }
    }
    /// <summary>
    /// Type 1 counts bits 9 and 10 and needs exactly one set. Type 3 treats bit 10 as one fan
    /// failure but yields to bit 9, so only the stronger alarm shows when both bits are set. Type 2
    /// has no fan alarm.
    /// </summary>
    private bool OneFanFailure
    {
      get
      {
        switch (RemoteType)
        {
          case 1: //Sub-rack 3x120W
            uint i = (((AlarmVector >> (int) (9) & 0x01))) +
                     (((AlarmVector >> (int) (10) & 0x01)));
            return i == 1;

          case 2: //Module(s) 60W
            return false;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = (((AlarmVector >> (int) (10) & 0x01)));
            return (i2 == 1 && !MoreThanOneFanFailure);

          default:
            return false;
        }

      }
    }
    /// <summary>
    /// For type 3, bit 9 alone means more than one fan failed. For type 1, both bits 9 and 10 must
    /// be set.
    /// </summary>
    private bool MoreThanOneFanFailure
    {
      get
      {
        switch (RemoteType)
        {
          case 1://Sub-rack 3x120W
            uint i = (((AlarmVector >> (int) (9) & 0x01))) +
                     (((AlarmVector >> (int) (10) & 0x01)));
            return (i > 1);

          case 2: //Module(s) 60W
            return false;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = (((AlarmVector >> (int) (9) & 0x01)));
            return (i2 == 1);

          default:
            return false;
        }

      }
    }
    /// <summary>
    /// Types 1 and 3 share bit 12 for one line default, and bit 13 below for more than one. Type 2
    /// reports neither.
    /// </summary>
    private bool OneLineDefault
    {
      get
      {
        switch (RemoteType)
        {
          case 1://Sub-rack 3x120W
            uint i = ((AlarmVector >> (int) (12) & 0x01));
            return (i == 1);

          case 2: //Module(s) 60W
            return false;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = ((AlarmVector >> (int) (12) & 0x01));
            return (i2 == 1);

          default:
            return false;
        }

      }
    }
    private bool MoreThanOneLineDefault
    {
      get
      {
        switch (RemoteType)
        {
          case 1://Sub-rack 3x120W
            uint i = ((AlarmVector >> (int) (13) & 0x01));
            return (i ==1);

          case 2: //Module(s) 60W
            return false;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = ((AlarmVector >> (int) (13) & 0x01));
            return (i2 == 1);

          default:
            return false;
        }

      }
    }
    /// <summary>
    /// The sense differs by type. Type 1 alarms when bit 18 is clear, so an all-zero AlarmVector
    /// raises it. Type 3 alarms when bit 14 is set.
    /// </summary>
    private bool OutputRelay1Alarm
    {
      get
      {
        switch (RemoteType)
        {
          case 1://Sub-rack 3x120W
            uint i = ((AlarmVector >> (int)(18) & 0x01));
            return (i != 1);

          case 2: //Module(s) 60W
            return false;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = ((AlarmVector >> (int) (14) & 0x01));
            return (i2 == 1);

          default:
            return false;
        }

      }
    }
    /// <summary>
    /// Only type 3 has a second output flag, at bit 11. For type 3, bit 10 belongs to the fan, so
    /// there is no overlap.
    /// </summary>
    private bool OutputRelay2Alarm
    {
      get
      {
        switch (RemoteType)
        {
          case 1://Sub-rack 3x120W
            return false;

          case 2: //Module(s) 60W
            return false;

          case 3: //Sub-rack 3x500W/600W
            uint i2 = ((AlarmVector >> (int) (11) & 0x01));
            return (i2 == 1);

          default:
            return false;
        }

      }
    }





    /// <summary>
    /// Builds the alarm rows only while monitoring is available; otherwise the table stays empty.
    /// Each row's lambda is its activation rule, evaluated later by UpdateAlarmTableAndStatus.
    /// </summary>
    public override void InitTableAlarm()
    {

      TableAlarm.Clear();
      if (RemoteMonitoringAvailable)
      {        

        ElementAlarm a;
        a = new ElementAlarm(TableAlarm, 1, "One Down Converter Failure", severity_type.major, () =>
        {
          return OneDownConverterFailure;
        });
        // The down-converter alarms get a set delay of 10 and the fan alarms get 30.
        a.delay_set = 10;

        ElementAlarm b;
        b = new ElementAlarm(TableAlarm, 2, "More Than One Down Converter Failure", severity_type.urgent, () =>
        {
          return MoreThanOneDownConverterFailure; 
        });
        b.delay_set = 10;

        ElementAlarm c;
        c = new ElementAlarm(TableAlarm, 3, "One Fan Failure", severity_type.major, () =>
        {
          return OneFanFailure;
        });
        c.delay_set = 30;

        ElementAlarm d;
        d = new ElementAlarm(TableAlarm, 4, "More Than One FAN Failure", severity_type.urgent, () =>
        {
          return MoreThanOneFanFailure;
        });
        d.delay_set = 30;

        new ElementAlarm(TableAlarm, 5, "Possible Power Feed Reduced", severity_type.minor, () =>
        {
          // Evaluated on the parent each time, so this alarm follows the parent's list without any
          // state kept here.
          return myUPConverterSystem.ListOfPoweredSiteIdWithPossibleFeedProblem.Contains(id);
        });

        new ElementAlarm(TableAlarm, 9, "Output 1 Off", severity_type.urgent, () =>
        {
          return OutputRelay1Alarm;
        });
        new ElementAlarm(TableAlarm, 10, "Output 2 Off", severity_type.urgent, () =>
        {
          return OutputRelay2Alarm;
        });

        new ElementAlarm(TableAlarm, 15, "Communication Failure", severity_type.urgent, () =>
        {
          return CommunicationFailure;
        });

        // The results are stored in the EA_ fields so that InitTableConfig can bind the name
        // settings to these same alarm objects.
        EA_25_DigitalInput1 = new ElementAlarm(TableAlarm, 25, "Digital Input 1", severity_type.urgent, () =>
        {
          return DiginAlarm(1);
        }, "This alarm is related to digital input 1");

        EA_26_DigitalInput2 = new ElementAlarm(TableAlarm, 26, "Digital Input 2", severity_type.urgent, () =>
        {
          return DiginAlarm(2);
        }, "This alarm is related to digital input 2");

        EA_27_DigitalInput3 = new ElementAlarm(TableAlarm, 27, "Digital Input 3", severity_type.urgent, () =>
        {
          return DiginAlarm(3);
        }, "This alarm is related to digital input 3");

        EA_28_DigitalInput4 = new ElementAlarm(TableAlarm, 28, "Digital Input 4", severity_type.major, () =>
        {
          return DiginAlarm(4);
        }, "This alarm is related to digital input 4");

        EA_29_DigitalInput5 = new ElementAlarm(TableAlarm, 29, "Digital Input 5", severity_type.major, () =>
        {
          return DiginAlarm(5);
        }, "This alarm is related to digital input 5");

        EA_30_DigitalInput6 = new ElementAlarm(TableAlarm, 30, "Digital Input 6", severity_type.major, () =>
        {
          return DiginAlarm(6);
        }, "This alarm is related to digital input 6");
      }
    }

    /// <summary>
    /// Bit 24 is read whatever RemoteType is. The property is public, unlike the type-specific
    /// flags.
    /// </summary>
    public bool CommunicationFailure
    {
      get
      {
        return ((AlarmVector >> (int)(24) & 0x01)) != 0;
      }

    }

    /// <summary>
    /// Takes the byte at bits 3-10, then shifts it right by 6 - num. Input n is therefore
    /// AlarmVector bit 9 - n: input 1 is bit 8 and input 6 is bit 3. Any num outside 1-6 returns
    /// false instead of reading other bits.
    /// </summary>
    public bool DiginAlarm(int num)
    {
      if ((num>0) && (num <=6))
        return ((((AlarmVector >> (int)(3) & 0xff)) >> (6 - num)) & 0x01) == 1;
      else       
        return false;

    }
    
    #endregion


    /// <summary>
    /// Rows 1 and 2 are always present; rows 11-15 and 21 exist only while monitoring is available.
    /// Each row has a string getter for display and an object getter.
    /// </summary>
    public override void InitTableData()
    {
      TableData.Clear();

      new ElementData(TableData, elementDataRecords, 1, "Number of Configured Power Lines", "Lines", "", Unit.None,
        () =>
        {
          return NumberOfConfiguredPowerLine.ToString();
        },
        () =>
        {
          return NumberOfConfiguredPowerLine;
        });

      new ElementData(TableData, elementDataRecords, 2, "Line Configured for Monitoring", "Lines", "", Unit.None,
        () =>
        {
          // Shows the monitoring flag as "True" or "False". Its object value comes from pf and is
          // always 0.
          return RemoteMonitoringAvailable.ToString();
        },
        pf);

      if (RemoteMonitoringAvailable)
      {       
        new ElementData(TableData, elementDataRecords, 11, "Remote Type", "Remote DC System", "", Unit.None,
          () =>
          {
            // Maps the three known RemoteType codes to their hardware names. Any other code,
            // including the initial 0, shows "Error".
            switch (RemoteType)
            {
              case 1: //Sub-rack 3x120W
                return "Sub-rack 3x120W";

              case 2: //Module(s) 60W
                return "Module(s) 60W";

              case 3: //Sub-rack 3x500W/600W
                return "Sub-rack 3x500W/600W";

              default:
                return ("Error");
            }
          }, 
          pg);
        new ElementData(TableData, elementDataRecords, 12, "Input Voltage", "Remote DC System", "", Unit.V,
          () =>
          {
            // The integer readings use "F0" without the shared number format. Output Voltage keeps
            // one decimal with the shared format, for example 48.25 becomes "48.3" or "48.2"
            // depending on rounding.
            return InputVoltage.ToString("F0");
          },
          ph);

        new ElementData(TableData, elementDataRecords, 13, "Input Common Mode Voltage", "Remote DC System", "", Unit.V,
          () =>
          {
            return InputCommonModeVoltage.ToString("F0");
          },
          pi, false, "Input Common Mode Voltage with respect to ground");

        new ElementData(TableData, elementDataRecords, 14, "Output Voltage", "Remote DC System", "", Unit.V,
          () =>
          {
            return OutputVoltage.ToString("F1", MinenorStaticVars.theNumberFormat);
          },
          ph);

        new ElementData(TableData, elementDataRecords, 15, "Temperature", "Remote DC System", "", Unit.Celsius,
          () =>
          {
            // Temperature is a float rounded to whole degrees, for example 23.6 shows as "24".
            return Temperature.ToString("F0");
          },
        pk);
        
        new ElementData(TableData, elementDataRecords, 21, "Number Of Declared Down Converters", "Remote DC System", "", Unit.None,
          () =>
          {
            return NumberOfDeclaredDownConverters.ToString();
          },
        pe);

      } // end  if(RemoteMonitoringAvailable)
        
    } //END InitTableData

    /// <summary>
    /// Counts bits 19, 20 and 21, so the result is 0-3. For example, with bits 19 and 21 set the
    /// count is 2.
    /// </summary>
    uint NumberOfDeclaredDownConverters
    {
      get
      {
        uint numbOfDC = (uint) ((AlarmVector >> (int) (19) & 0x01));
        numbOfDC += ((uint) ((AlarmVector >> (int) (20) & 0x01)));
        numbOfDC += ((uint) ((AlarmVector >> (int) (21) & 0x01)));
        return numbOfDC;
      }
    }

    /// <summary>
    /// Rows exist only while monitoring is available. They read the EA_ alarm fields, which
    /// InitTableAlarm must already have set, or every getter would dereference null.
    /// </summary>
    public override void InitTableConfig()
    {
      TableConfig.Clear();

      if (RemoteMonitoringAvailable)
      {         
        // Renaming writes straight to the alarm object, so the new name shows in the alarm table
        // without a rebuild. The last argument passes the name current at build time.
        new ElementConfig(TableConfig, 91, "Digital Input 1 Name", 
          "Digital Inputs", "", Unit.None, 
          () =>
          {
            return EA_25_DigitalInput1.name;
          }, 
          (string value) =>
          {
            EA_25_DigitalInput1.name = value;
            return SetValueCode.OK;
          },"The name of the digital input 1", EA_25_DigitalInput1.name);

        new ElementConfig(TableConfig, 93, "Digital Input 2 Name", 
          "Digital Inputs", "", Unit.None, 
          () =>
          {
            return EA_26_DigitalInput2.name;
          }, 
          (string value) =>
          {
            EA_26_DigitalInput2.name = value;
            return SetValueCode.OK;
          }, "The name of the digital input 2", EA_26_DigitalInput2.name);
        
        new ElementConfig(TableConfig, 95, "Digital Input 3 Name",
          "Digital Inputs", "", Unit.None,  
          () =>
          {
            return EA_27_DigitalInput3.name;
          }, 
          (string value) =>
          {
            EA_27_DigitalInput3.name = value;
            return SetValueCode.OK;
          }, "The name of the digital input 3", EA_27_DigitalInput3.name);
       
        new ElementConfig(TableConfig, 97, "Digital Input 4 Name",
          "Digital Inputs", "", Unit.None,  
          () =>
          {
            return EA_28_DigitalInput4.name;
          }, 
          (string value) =>
          {
            EA_28_DigitalInput4.name = value;
            return SetValueCode.OK;
          }, "The name of the digital input 4", EA_28_DigitalInput4.name);
        
        new ElementConfig(TableConfig, 99, "Digital Input 5 Name",
          "Digital Inputs", "", Unit.None, 
          () =>
          {
            return EA_29_DigitalInput5.name;
          }, (string value) =>
          {
            EA_29_DigitalInput5.name = value;
            return SetValueCode.OK;
          }, "The name of the digital input 5", EA_29_DigitalInput5.name);
        
        new ElementConfig(TableConfig, 101, "Digital Input 6 Name", 
          "Digital Inputs", "", Unit.None, 
          () =>
          {
            return EA_30_DigitalInput6.name;
          }, 
          (string value) =>
          {
            EA_30_DigitalInput6.name = value;
            return SetValueCode.OK;
          }, "The name of the digital input 6", EA_30_DigitalInput6.name);
        
      } // end RemoteMonitoringAvailable
    } //END InitTableConfig

    /// <summary>
    /// Only the standard equipment controls; the site adds no controls of its own.
    /// </summary>
    public override void InitTableControl()
    {
      AddStandardEquipmentControl();
    }
    #endregion InitTable

    
    #region to handle only this equipment




    /// <summary>
    /// Compares the parent's monitored-site list with the current flag and acts only on a
    /// transition. On each change the tables are rebuilt first, because the Init methods clear
    /// their tables, and then the saved config and alarm delays are loaded into the new rows.
    /// </summary>
    public override void RefreshSlow()
    {
      if (myUPConverterSystem.ListOfMonitoredSites.Contains(id))
      {
        if (RemoteMonitoringAvailable == false)
        {
          RemoteMonitoringAvailable = true; 
          InitTableAll(); //To refresh Info and Alarm columns
          LoadMyXMLFileConfig();//TO LOAD LOCATIONS AND TABLECONFIG AND LEDS
          LoadMyFileXMLEvents(); //LOAD ALARM DELAY
        }
      }
      else 
        if (RemoteMonitoringAvailable == true)
        {
          RemoteMonitoringAvailable = false;
          InitTableAll(); //To refresh Info and Alarm columns
          LoadMyXMLFileConfig();//TO LOAD LOCATIONS AND TABLECONFIG AND LEDS
          LoadMyFileXMLEvents(); //LOAD ALARM DELAY 
      }
    }


    /// <summary>
    /// this routine returns the status 
    /// the status is a copy of the Alarm field if exists
    /// look whether you have priority applied, if so take it into account
    /// </summary>
    public override void UpdateAlarmTableAndStatus()
    {
      // Reused for each alarm; it is overwritten before every use.
      bool alarmFlag = false;
      foreach (ElementAlarm ea in TableAlarm)
      {
        // if there is a trigger to evaluate, do it 
        if (ea.myActivationRules != null)
        {
          // Each rule is guarded separately, so one throwing rule is logged and the remaining
          // alarms are still evaluated.
          try
          {
            alarmFlag = ea.myActivationRules();
            // if there is a state change
            DecideOfAlarmState(alarmFlag, ea);
          }
          catch (Exception e)
          {
            minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
          }
        }
      }

      // copy the result in corresponding fields
      myAlarmSeverityType = Alarms.GetHighestAlarmSeverityType(TableAlarm);
      // The highest severity across all alarms drives the status: anything other than normal gives
      // Status.alarms.
      myAlarmSeverityLevel = Alarms.GetHighestAlarmSeverityLevel(TableAlarm);
      // based on alarm state, set status
      if (myAlarmSeverityType != SomeEnum.severity_type.normal)
        myStatus = Status.alarms;
      else
        myStatus = Status.normal;
    }

    #endregion

    #endregion
  }
}
