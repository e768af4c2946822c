using System;

using Minenor.LibElements;

namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        // alarms decided by their rules, severity and status of the equipment (absent when not present)
        public void UpdateAlarmTableAndStatus_Default()
        {
            foreach (ElementAlarm ea in TableAlarm)
            {
                if (ea.myActivationRules != null)
                {
                    try
                    {
                        DecideOfAlarmState(ea.myActivationRules(), ea);
                    }
                    catch (Exception E)
                    {
                        minenorMonitoringGlobals.debug.AddToList_Exceptions(E);
                    }
                }
            }
            myAlarmSeverityType = Alarms.GetHighestAlarmSeverityType(TableAlarm);
            myAlarmSeverityLevel = Alarms.GetHighestAlarmSeverityLevel(TableAlarm);

            if (!Present)
                myStatus = SomeEnum.Status.absent;
            else if (myAlarmSeverityType != SomeEnum.severity_type.none)
                myStatus = SomeEnum.Status.alarms;
            else
                myStatus = SomeEnum.Status.normal;
        }
    }
}
