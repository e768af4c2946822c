/*
 * Steps of a numbered LSS sequence from 0 to 9; Nothing_to_do is an alias of LSS_Disabled, so both
 * equal 0.
 */
namespace Minenor.LibCanOpen
{
	public enum LLS_State { LSS_Disabled = 0, 
		LSS_Reset_AllNodesTo_0xFF = 1, 
		LSS_InquireNodeId = 2,
		LSS_SearchingIfSlaveToAssign = 3, 
		LSS_SearchingWithSelective = 4,
		LSS_UniqueSlaveFoundToGiveID = 5,
		LSS_WaitingAckSwitchMode = 6,
		LSS_InquiringNodeID = 7,
		LSS_ConfiguringNodeIDSuccess = 8,
		LSS_SettingNewNodeToOperational = 9,
		Nothing_to_do = LSS_Disabled,
	}
}
