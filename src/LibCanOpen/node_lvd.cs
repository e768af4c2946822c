/*
 * Represents a CANopen node whose ID is in the range 121 to 124 and exposes its object dictionary
 * entries. The constructor creates three float readings, a status word and a writable battery
 * configuration entry. GetBatConfigId decodes the status word into a configuration index from 0 to
 * 2, and ApplyNewBatConfig writes that index back as the matching raw code.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Web.Services;
using System.Resources;


using Minenor;
using Minenor.Properties;

using Minenor.Languages;
using Minenor.LibElements;

using Minenor.LibCanOpen;

namespace Minenor.LibCanOpen
{
	public class Node_LVD : CanOpenNode
	{
		public static bool Node_IsOfMyType(CanOpenNode anode)
		{
			// True only for IDs 121 to 124: 120 and 125 both give false.
			return (((anode.myNodeId <= 120)||(anode.myNodeId > 124))?false:true);
		}

		public ODEnt_Float		CO_VBUS;
		public ODEnt_Float		CO_VBAT;
		public ODEnt_Float		CO_IBAT;
		
		public ODEnt_UInt		CO_SET_BATTERY_CONFIG;
		public ODEnt_UInt		CO_STATUS;
		
		public Node_LVD (MinenorMonitoringGlobals _minenorMonitoringGlobals, uint aNodeID) : base (_minenorMonitoringGlobals, aNodeID, true)
		{
			NodeFullyCreated = true;
			myCanOpenNodeType = CanOpenNodeType.LVDs;

			// The three readings share index 0x2002 (subindexes 2 to 4), and each is converted by
			// its own delegate.
			CO_VBUS						= new ODEnt_Float(this, 0x2002, 2, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);
			CO_VBAT						= new ODEnt_Float(this, 0x2002, 3, 2, 5000, SomeDelegates.FloatDivideBy100FromUINT16);
			CO_IBAT						= new ODEnt_Float(this, 0x2002, 4, 2, 5000, SomeDelegates.FloatFromSINT16_DivBy10);
			CO_STATUS					= new ODEnt_UInt (this, 0x2000, 1, 2, 5000, SomeDelegates.OD_UIntDelegate_Nothing);

			CO_SET_BATTERY_CONFIG		= new ODEnt_UInt (this, 0x2008, 2, 1, 0, SomeDelegates.OD_UIntDelegate_Nothing);
		}

		public int GetBatConfigId()
		{
			if (CO_STATUS.valid)
			{
				// Keeps every bit from bit 12 upward. For example, status 0x3000 gives 3, which
				// returns 2. Raw 2 maps to 1, and raw 0 maps to 0.
				int aValue = (int)(CO_STATUS.value >> 12);
				if (aValue == 0x00)
					return (0);
				else if (aValue == 0x03)
					return (2);
				else if (aValue == 0x02)
					return (1);
			}
			// Reached when the status is invalid or the decoded value is not 0, 2 or 3.
			return (-1);
		}

		/// <summary>
		/// Inverse of GetBatConfigId: index 0 writes 0, 1 writes 2, and 2 writes 3. Any other index
		/// returns false without writing.
		/// </summary>
		public bool ApplyNewBatConfig(int conf)
		{
			if (conf == (int)0)
			{
				return (CO_SET_BATTERY_CONFIG.Write(0));
				
			}
			else if (conf == (int)1)
			{
				return (CO_SET_BATTERY_CONFIG.Write(2));
				
			}
			else if (conf == (int)2)
			{
				return (CO_SET_BATTERY_CONFIG.Write(3));
				
			}
			
			return (false);
		}
		
		/// <summary>
		/// These overrides are empty, so this node adds nothing to any table during slow refresh.
		/// </summary>
		public override void RefreshSlow()
		{

		}
		public override void AddToDescriptionTable(List<ElementDescription> TableDescription)
		{
		}
		public override void AddToAlarmTable(List<ElementAlarm> TableAlarm)
		{

		}
		public override void AddToDataTable(List<ElementData> TableData)
		{
		}
		public override void AddToConfigTable(List<ElementConfig> TableConfig)
		{
		}
		public override void AddToControlTable(List<ElementControl> TableControl)
		{
		}
	}
}
