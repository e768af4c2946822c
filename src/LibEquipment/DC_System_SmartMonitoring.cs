/*
 * Decides, on each call to SmartMonitoring, which rectifiers of the DC system to switch off
 * automatically, and records their ids in ListAutomaticRectifierOffId. A condition is evaluated
 * first. When it is false, the list is cleared. When it is true, the spare power is compared with
 * thresholds, and the counters and WaitForTicks timers must all agree before a single rectifier is
 * added to or removed from the list. SetOneRectifierOff and SetOneRectifierOn first choose a phase
 * by counting rectifiers, then pick a random rectifier on that phase. The file also refreshes the
 * alarm states and the equipment status, and parses a "start-end" node id range.
 */
namespace Minenor.LibEquipment
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Minenor.ExpressionEvaluation;
    using Minenor.LibElements;
    using Minenor.LibModels;
    using Minenor.LibTime;
    public partial class DC_System : Equipment
    {
        private void SmartMonitoring()
        {
            try
            {
                // A true result turns on automatic switching. A false result leads to the list
                // being cleared below.
                this.smartRectOn = this.GetBoolFromEval(ref this.SmartRectOffCondition);
            }
            catch (Exception e)
            {
                this.minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                // If the evaluation throws, the exception is logged and smart mode counts as off,
                // so every automatic switch-off is undone on this call.
                this.smartRectOn = false;
            }

            if (this.smartRectOn == false)
            {
                // NoRectifierOff
                this.SetNoRectifierOff();
            }
            else
            {
                // Spare capacity is active rectifiers times nominal power minus output power. For
                // example, 4 active rectifiers at 2000 nominal with an output of 3000 give 8000 -
                // 3000 = 5000.
                float delta_power_asked = (this.NumberRect_Active * this.theRectifierModel.NominalPower) - this.the_output.power;

                // When the present or active count differs from the previous values, both counters
                // restart, so a pending switch-off or switch-on cannot fire right after the count
                // changes.
                if ((this.NumberRect_Present_Previous != this.NumberRect_Present) || (this.NumberRect_Active != this.NumberRect_Active_Previous))
                {
                    // if the user change the number of rectifier, then reinit the counters to start from scratch and avoid instantaneous setoff
                    this.counter_setoff = 0;
                    this.counter_seton = 0;
                }

                // setoff a rectifier
                if ((delta_power_asked > (this.theRectifierModel.NominalPower * 1.3)) && (this.NumberRect_Active > 1) && (this.NumberRect_EfficiencyOptimised < this.NumberRect_Active))
                {
                    // Reached when spare exceeds 1.3 × nominal (2600 for 2000, so 5000 qualifies),
                    // more than one rectifier is active, and NumberRect_EfficiencyOptimised is
                    // below the active count. Any call that lands here breaks a run of switch-on
                    // requests.
                    this.counter_setoff++;
                    this.counter_seton = 0;

                    // The sixth consecutive qualifying call is the first that can act, and only
                    // once the previous wait reports TimeIsUp. After that, a fresh 10-second wait
                    // must finish before the next switch-off.
                    if (this.Wait_ToSetOff.TimeIsUp && (this.counter_setoff > 5))
                    {
                        this.SetOneRectifierOff();
                        this.counter_setoff = 0;
                        this.Wait_ToSetOff = new WaitForTicks(TimeSpan.FromSeconds(10));
                    }
                }
                else if (delta_power_asked < (this.theRectifierModel.NominalPower * 0.1)) //set on a rectifier
                {
                    // Spare below 0.1 × nominal (200 for 2000) counts toward bringing a rectifier
                    // back. The fifth consecutive call can act once the 4-second wait is over.
                    this.counter_setoff = 0;
                    this.counter_seton++;

                    if (this.Wait_ToSetOn.TimeIsUp && (this.counter_seton > 4))
                    {
                        this.SetOneRectifierOn();
                        this.counter_seton = 0;
                        this.Wait_ToSetOn = new WaitForTicks(TimeSpan.FromSeconds(4));
                    }
                }
                else
                {
                    // Spare between the two thresholds resets both counters, so only an unbroken
                    // run of calls can trigger a change.
                    this.counter_setoff = 0;
                    this.counter_seton = 0;
                }
            }
        }

        /// <summary>
        /// Counts, per phase, the present rectifiers that are not already switched off. Any
        /// phaseNumber other than 1 or 2 is counted as phase 3.
        /// </summary>
        private void SetOneRectifierOff()
        {
            int numberOfRectOn1phase = 0;
            int numberOfRectOn2phase = 0;
            int numberOfRectOn3phase = 0;
            int selectedPhase = 0;

            foreach (uint idRect in this.DicoOfRectifiers.Keys)
            {
                if (this.DicoOfRectifiers[idRect].phaseNumber == 1)
                {
                    if (this.DicoOfRectifiers[idRect].Present && !this.ListAutomaticRectifierOffId.Contains(idRect))
                    {
                        numberOfRectOn1phase++;
                    }
                }
                else if (this.DicoOfRectifiers[idRect].phaseNumber == 2)
                {
                    if (this.DicoOfRectifiers[idRect].Present && !this.ListAutomaticRectifierOffId.Contains(idRect))
                    {
                        numberOfRectOn2phase++;
                    }
                }
                else
                {
                    if (this.DicoOfRectifiers[idRect].Present && !this.ListAutomaticRectifierOffId.Contains(idRect))
                    {
                        numberOfRectOn3phase++;
                    }
                }
            }

            // Picks the phase with the most candidates. Phase 2 wins a tie with phase 1, and phase
            // 3 wins only when strictly larger. For example, counts 3,3,3 select phase 2, and
            // counts 4,2,4 select phase 1.
            if (numberOfRectOn1phase > numberOfRectOn2phase)
            {
                if (numberOfRectOn3phase > numberOfRectOn1phase)
                {
                    selectedPhase = 3;
                }
                else
                {
                    selectedPhase = 1;
                }
            }
            else
            {
                if (numberOfRectOn3phase > numberOfRectOn2phase)
                {
                    selectedPhase = 3;
                }
                else
                {
                    selectedPhase = 2;
                }
            }

            List<uint> lesOptions = new List<uint>();

            foreach (uint idRect in this.DicoOfRectifiers.Keys)
            {
                if (this.DicoOfRectifiers[idRect].Present && !this.ListAutomaticRectifierOffId.Contains(idRect))
                {
                    if (this.DicoOfRectifiers[idRect].phaseNumber == selectedPhase)
                    {
                        lesOptions.Add(idRect);
                    }
                }
            }

            // With no candidate on the selected phase, for instance when all counts are zero and
            // phase 2 is chosen, nothing is switched off. Sorting keeps the id list in ascending
            // order.
            if (lesOptions.Count > 0)
            {
                uint RectToSetOff = lesOptions[this.rand.Next(lesOptions.Count)];
                this.ListAutomaticRectifierOffId.Add(RectToSetOff);
                this.ListAutomaticRectifierOffId.Sort();
            }
        }

        /// <summary>
        /// Mirror of SetOneRectifierOff. It counts, per phase, the present rectifiers that are in
        /// the switched-off list, and chooses the phase holding the most of them. It then removes
        /// one random id of that phase from the list, which brings that rectifier back.
        /// </summary>
        private void SetOneRectifierOn()
        {
            int numberOfRectOn1phase_inList = 0;
            int numberOfRectOn2phase_inList = 0;
            int numberOfRectOn3phase_inList = 0;

            int selectedPhase = 0;

            foreach (uint idRect in this.ListAutomaticRectifierOffId)
            {
                if (this.DicoOfRectifiers[idRect].phaseNumber == 1)
                {
                    if (this.DicoOfRectifiers[idRect].Present)
                    {
                        numberOfRectOn1phase_inList++;
                    }
                }
                else if (this.DicoOfRectifiers[idRect].phaseNumber == 2)
                {
                    if (this.DicoOfRectifiers[idRect].Present)
                    {
                        numberOfRectOn2phase_inList++;
                    }
                }
                else
                {
                    if (this.DicoOfRectifiers[idRect].Present)
                    {
                        numberOfRectOn3phase_inList++;
                    }
                }
            }

            if (numberOfRectOn1phase_inList > numberOfRectOn2phase_inList)
            {
                if (numberOfRectOn3phase_inList > numberOfRectOn1phase_inList)
                {
                    selectedPhase = 3;
                }
                else
                {
                    selectedPhase = 1;
                }
            }
            else
            {
                if (numberOfRectOn3phase_inList > numberOfRectOn2phase_inList)
                {
                    selectedPhase = 3;
                }
                else
                {
                    selectedPhase = 2;
                }
            }

            List<uint> lesOptions = new List<uint>();

            foreach (uint idRect in this.DicoOfRectifiers.Keys)
            {
                // Candidates must still be present. An id in the list whose rectifier is no longer
                // present is never chosen here.
                if (this.DicoOfRectifiers[idRect].Present && this.ListAutomaticRectifierOffId.Contains(idRect))
                {
                    if (this.DicoOfRectifiers[idRect].phaseNumber == selectedPhase)
                    {
                        lesOptions.Add(idRect);
                    }
                }
            }

            if (lesOptions.Count > 0)
            {
                uint RectToSetOn = lesOptions[this.rand.Next(lesOptions.Count)];
                this.ListAutomaticRectifierOffId.Remove(RectToSetOn);
                this.ListAutomaticRectifierOffId.Sort();

            }
        }

        /// <summary>
        /// Clearing the list cancels every automatic switch-off at once.
        /// </summary>
        private void SetNoRectifierOff()
        {
            this.ListAutomaticRectifierOffId.Clear();
        }

        /// <summary>
        /// Each alarm whose activation-rule delegate is set is re-evaluated. Alarms without a
        /// delegate keep their state. An exception from one rule is logged and the loop goes on to
        /// the next alarm, and the summary is refreshed afterwards.
        /// </summary>
        public override void UpdateAlarmTableAndStatus()
        {
            foreach (ElementAlarm singleAlarm in TableAlarm)
            {
                if (singleAlarm.myActivationRules != null)
                {
                    try
                    {
                        this.DecideOfAlarmState(singleAlarm.myActivationRules(), singleAlarm);
                    }
                    catch (Exception e)
                    {
                        this.minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                    }
                }
            }

            this.UpdateEquSeverityAndStatus();
        }

        public void UpdateEquSeverityAndStatus()
        {
            // The equipment shows the alarms status whenever the highest severity type in the
            // table is anything other than none.
            this.myAlarmSeverityType = Alarms.GetHighestAlarmSeverityType(this.TableAlarm);
            this.myAlarmSeverityLevel = Alarms.GetHighestAlarmSeverityLevel(this.TableAlarm);

            if (this.myAlarmSeverityType != SomeEnum.severity_type.none)
            {
                this.myStatus = SomeEnum.Status.alarms;
            }
            else
            {
                this.myStatus = SomeEnum.Status.normal;
            }
        }

        public bool SetRectifierNodeIdRangeFromString(string value)
        {
            // Expects exactly one '-', as in "1-80", which sets 1 and 80. Inputs such as "1-2-3",
            // "5-5" or "10-3", or a part that fails parsing with the bounds 1 and 100, return
            // false. The stored range is written only on success, so on failure the previous range
            // is kept.
            string[] strings = value.Split('-');
            uint newStartValue = 1;
            uint newEndValue = 80;

            if (strings.Length == 2)
            {
                bool firstValueCorrect = SomeFunctions.TryParseAndWriteUInt(strings[0], ref newStartValue, 1, 100);
                bool secondValueCorrect = SomeFunctions.TryParseAndWriteUInt(strings[1], ref newEndValue, 1, 100);

                if (firstValueCorrect && secondValueCorrect)
                {
                    if (newStartValue < newEndValue)
                    {
                        this.first_rect_node_id = newStartValue;
                        this.last_rect_node_id = newEndValue;
                        return true;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }
    }
}
