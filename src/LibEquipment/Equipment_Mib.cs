/*
 * Builds SMIv2 MIB text (object identifiers, OBJECT-TYPE scalars and tables, one notification and
 * the conformance groups) for one piece of equipment and appends it to a StringBuilder the caller
 * supplies. GetMyMib writes a fixed layout under objIdentifier: three global scalars, then the
 * description, alarm, event, data, config and control subtrees, then the notification and the
 * compliance statements. The alarm and event subtrees are written unconditionally. The
 * description, data, config and control subtrees appear only when the matching equipment table has
 * entries, and their per-item leaves are built from each item's name, help text and id. While
 * writing, it records the name of each object it declares with an access other than
 * not-accessible, and at the end replays that list as the GlobalGroup OBJECTS clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Minenor.LibEquipment
{
    public abstract partial class Equipment
    {
        #region General Use
        #region MIB
        // Appends the component of the MIB relevant to this equipment.
        public void GetMyMib(ref StringBuilder mib, String objIdentifier, String parentIdentifier, int SubOIDNumber)
        {
            // Holds the suffix of each accessible object declared below, without the objIdentifier
            // prefix. Table, entry and index objects are declared not-accessible and are not
            // added. The loop at the end prefixes each suffix to build GlobalGroup, so a new
            // readable or writable OBJECT-TYPE added to this method needs a matching l.Add, or the
            // group will not list it.
            List<String> l = new List<String>();
            // mib is passed by ref but is only appended to and never reassigned, so the text lands
            // in the caller's builder in the order written here. The equipment node hangs under
            // parentIdentifier at SubOIDNumber. For example, objIdentifier "pump1",
            // parentIdentifier "site" and SubOIDNumber 4 give "pump1   OBJECT IDENTIFIER ::= {site
            // 4}". Every later descriptor is objIdentifier joined to a fixed suffix, such as
            // pump1GlobalStatus.
            mib.Append(objIdentifier + "   OBJECT IDENTIFIER ::= {" + parentIdentifier + " " + SubOIDNumber.ToString() + "}\n");
            // Sub-ids 1 to 3 under the equipment node hold the three global scalars. The subtrees
            // below take the fixed sub-ids 10, 11, 12, 13, 15, 16, 18 and 19, so each subtree
            // keeps its number whether or not the optional ones before it are emitted.
            mib.Append(objIdentifier + "GlobalStatus      OBJECT-TYPE \n");
            mib.Append("              SYNTAX  DisplayString (SIZE (0..255)) \n");
            mib.Append("              MAX-ACCESS  read-only \n");
            mib.Append("              STATUS  current \n");
            // DisplayName is placed verbatim inside the quoted DESCRIPTION, so this text differs
            // between equipments only by that name.
            mib.Append("              DESCRIPTION \"A textual string (alarms, normal or unknown) containing the status of the " + this.DisplayName + "\" \n");
            mib.Append("              ::={" + objIdentifier + " 1 } \n\n");
            // Only the suffix is stored. The objIdentifier prefix is added when GlobalGroup is
            // written at the end.
            l.Add("GlobalStatus");
            // Severity type and level are declared as free DisplayString with no enumeration or
            // range. The allowed words and the 0-9 range appear only inside the DESCRIPTION text.
            mib.Append(objIdentifier + "GlobalAlarmSeverityType  OBJECT-TYPE \n");
            mib.Append("              SYNTAX DisplayString\n");
            mib.Append("              MAX-ACCESS  read-only \n");
            mib.Append("              STATUS  current \n");
            mib.Append("              DESCRIPTION \"The alarm severity type (major, minor, warning, none) of the " + this.DisplayName + "\" \n");
            mib.Append("              ::= { " + objIdentifier + " 2 }\n\n");
            l.Add("GlobalAlarmSeverityType");
            mib.Append(objIdentifier + "GlobalAlarmSeverityLevel  OBJECT-TYPE \n");
            mib.Append("              SYNTAX DisplayString\n");
            mib.Append("              MAX-ACCESS  read-only \n");
            mib.Append("              STATUS  current \n");
            mib.Append("              DESCRIPTION \"The alarm severity level (0-9) of the " + this.DisplayName + "\" \n");
            mib.Append("              ::= { " + objIdentifier + " 3 }\n\n");
            l.Add("GlobalAlarmSeverityLevel");
            // The Description subtree (sub-id 10) is emitted only when TableDescription has
            // entries. With an empty table none of its descriptors exist and none of its names
            // reach l, so GlobalGroup does not mention them.
            if (this.TableDescription.Count > 0)
            {
                // Inside this subtree, the row count is node 1, the table is node 2, and the
                // per-item list is node 3.
                mib.Append(objIdentifier + "Description     OBJECT IDENTIFIER ::= { " + objIdentifier + " 10 }\n");
                mib.Append(objIdentifier + "DescriptionNumber      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Integer32\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The number of entries in the " + this.DisplayName + " Description table\"\n");
                mib.Append("              ::= { " + objIdentifier + "Description 1 }\n");
                l.Add("DescriptionNumber");

                // Each table follows the same three-part pattern: a table typed as SEQUENCE OF a
                // type name, an entry object with that type as SYNTAX, and the SEQUENCE definition
                // itself. The type name is TurnFirstToUpper(objIdentifier) plus
                // "DescriptionEntry", and it must be spelled the same way here, at the entry's
                // SYNTAX and at the SEQUENCE definition.
                mib.Append(objIdentifier + "DescriptionTable      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          SEQUENCE OF " + TurnFirstToUpper(objIdentifier) + "DescriptionEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Description table of the " + this.DisplayName + "\" \n");
                mib.Append("              ::= { " + objIdentifier + "Description 2 }\n");

                // The entry sits at node 1 under the table. Its columns are numbered 1 to 4
                // beneath the entry.
                mib.Append(objIdentifier + "DescriptionEntry      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          " + TurnFirstToUpper(objIdentifier) + "DescriptionEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"A Description entry\"\n");
                // The row index names the DescriptionIndex column defined below as column 1.
                mib.Append("              INDEX {" + objIdentifier + "DescriptionIndex}\n");
                mib.Append("              ::= { " + objIdentifier + "DescriptionTable 1 }\n");

                // The members of the SEQUENCE are listed in the same order as the column sub-ids 1
                // to 4 of the OBJECT-TYPEs that follow. Adding a column means changing both
                // places.
                mib.Append(TurnFirstToUpper(objIdentifier) + "DescriptionEntry ::= \n");
                mib.Append("              SEQUENCE{ \n");
                mib.Append("              " + objIdentifier + "DescriptionIndex    Unsigned32,  \n");
                mib.Append("              " + objIdentifier + "DescriptionName     DisplayString,\n");
                mib.Append("              " + objIdentifier + "DescriptionValue    DisplayString, \n");
                mib.Append("              " + objIdentifier + "DescriptionEntryStatus RowStatus \n");
                mib.Append("              }\n");

                // The index column is not-accessible, so no l.Add follows it. This is the rule
                // every table in this method follows.
                mib.Append(objIdentifier + "DescriptionIndex      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Unsigned32\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"Description Index\"\n");
                mib.Append("              ::= { " + objIdentifier + "DescriptionEntry 1 }\n");

                mib.Append(objIdentifier + "DescriptionName      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"Description Name\"\n");
                mib.Append("              ::= { " + objIdentifier + "DescriptionEntry 2 }\n");
                l.Add("DescriptionName");

                mib.Append(objIdentifier + "DescriptionValue      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                // The Value column is read-create. Each per-item leaf written in the loop below
                // gets its own access, based on that item.
                mib.Append("              MAX-ACCESS      read-create\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"Description Value\"\n");
                mib.Append("              ::= { " + objIdentifier + "DescriptionEntry 3 }\n");
                l.Add("DescriptionValue");

                // The RowStatus column is declared read-create and, unlike the index, is added to
                // l.
                mib.Append(objIdentifier + "DescriptionEntryStatus      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          RowStatus\n");
                mib.Append("              MAX-ACCESS      read-create\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The status of this table entry\"\n");
                mib.Append("              ::= { " + objIdentifier + "DescriptionEntry 4 }\n");
                l.Add("DescriptionEntryStatus");

                // The list node is the parent of one scalar per TableDescription item. Each scalar
                // is numbered by the item's own id, not by its position in the list, so the ids
                // alone decide the OIDs. Nothing here checks that ids are unique.
                mib.Append(objIdentifier + "DescriptionList         OBJECT IDENTIFIER ::= { " + objIdentifier + "Description 3 }\n");

                for (int i = 0; i < this.TableDescription.Count; i++)
                {
                    // The descriptor removes spaces and colons from the item name and nothing
                    // else. For example, name "Serial No:" with objIdentifier "pump1" gives
                    // "pump1DescriptionSerialNo". Two names that are equal after this stripping
                    // produce the same descriptor twice.
                    mib.Append(objIdentifier + "Description" + TableDescription[i].name.Replace(" ", "").Replace(":", "") + "     OBJECT-TYPE\n");
                    mib.Append("              SYNTAX          DisplayString\n");
                    // An item whose set is non-null is advertised as read-write. An item whose set
                    // is null is advertised as read-only.
                    if (TableDescription[i].set != null)
                    {
                        mib.Append("              MAX-ACCESS      read-write\n");
                    }
                    else
                    {
                        mib.Append("              MAX-ACCESS      read-only\n");
                    }
                    mib.Append("              STATUS          current\n");
                    // The help text goes verbatim between the DESCRIPTION quotes.
                    mib.Append("              DESCRIPTION    \"" + TableDescription[i].help + "\"\n");
                    // For example, an item with id 7 becomes "{ pump1DescriptionList 7}".
                    mib.Append("              ::= { " + objIdentifier + "DescriptionList " + TableDescription[i].id.ToString() + "}\n");
                    // This uses the same stripping as the descriptor above, so the GlobalGroup
                    // entry names the object exactly as it was declared.
                    l.Add("Description" + TableDescription[i].name.Replace(" ", "").Replace(":", ""));
                }
            }
            // The Alarm subtree (sub-id 11) is written whether or not TableAlarm has entries.
            // NotificationOfEvent below lists AlarmSummary from this subtree, so that reference
            // always has a definition.
            mib.Append(objIdentifier + "Alarm          OBJECT IDENTIFIER ::= { " + objIdentifier + " 11 }\n");
            mib.Append(objIdentifier + "AlarmNumber      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          Integer32\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The number of entries in the " + this.DisplayName + " Alarm table\"\n");
            mib.Append("              ::= { " + objIdentifier + "Alarm 1 }\n");
            l.Add("AlarmNumber");

            // The Alarm table is node 2 and AlarmSummary is node 3, both under the Alarm node.
            // AlarmNumber is node 1.
            mib.Append(objIdentifier + "AlarmTable      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          SEQUENCE OF " + TurnFirstToUpper(objIdentifier) + "AlarmEntry\n");
            mib.Append("              MAX-ACCESS      not-accessible\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The table of Alarm entries\"\n");
            mib.Append("              ::= { " + objIdentifier + "Alarm 2 }\n");

            // The alarm row is indexed by AlarmIndex, column 1, which is not-accessible and so is
            // not added to l.
            mib.Append(objIdentifier + "AlarmEntry      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          " + TurnFirstToUpper(objIdentifier) + "AlarmEntry\n");
            mib.Append("              MAX-ACCESS      not-accessible\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"An alarm entry\"\n");
            mib.Append("              INDEX {" + objIdentifier + "AlarmIndex}\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmTable 1 }\n");

            // There are eight columns, in the same order as their sub-ids 1 to 8 below.
            mib.Append(TurnFirstToUpper(objIdentifier) + "AlarmEntry ::= \n");
            mib.Append("             SEQUENCE{ \n");
            mib.Append("             " + objIdentifier + "AlarmIndex         Unsigned32,  \n");
            mib.Append("             " + objIdentifier + "AlarmName          DisplayString,\n");
            mib.Append("             " + objIdentifier + "AlarmActive        DisplayString, \n");
            mib.Append("             " + objIdentifier + "AlarmSeverityType  DisplayString, \n");
            mib.Append("             " + objIdentifier + "AlarmSeverityLevel DisplayString, \n");
            mib.Append("             " + objIdentifier + "AlarmStartTime      DisplayString, \n");
            mib.Append("             " + objIdentifier + "AlarmStopTime       DisplayString, \n");
            mib.Append("              " + objIdentifier + "AlarmEntryStatus  RowStatus \n");
            mib.Append("             }\n");

            mib.Append(objIdentifier + "AlarmIndex      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          Unsigned32\n");
            mib.Append("              MAX-ACCESS      not-accessible\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Alarm Index\"\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 1 }\n");

            mib.Append(objIdentifier + "AlarmName      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Alarm Name\"\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 2 }\n");
            l.Add("AlarmName");

            mib.Append(objIdentifier + "AlarmActive   OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Is the Alarm active ? 'true' for active, 'false' for not-active\"\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 3 }\n");
            l.Add("AlarmActive");

            // The per-alarm severity type and level are declared read-write. The global severity
            // scalars at sub-ids 2 and 3 of the equipment node are read-only.
            mib.Append(objIdentifier + "AlarmSeverityType      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-write\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The alarm severity type (major, minor, warning, none) of this alarm entry\" \n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 4 }\n");
            l.Add("AlarmSeverityType");

            mib.Append(objIdentifier + "AlarmSeverityLevel      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-write\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The alarm severity level (0-9) of this alarm entry\" \n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 5 }\n");
            l.Add("AlarmSeverityLevel");

            // The start and stop times are DisplayString, not a time type. Their format is
            // therefore whatever text the agent supplies.
            mib.Append(objIdentifier + "AlarmStartTime      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The last start time of this alarm entry (null if never active)\"\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 6 }\n");
            l.Add("AlarmStartTime");

            mib.Append(objIdentifier + "AlarmStopTime      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The last stop time of this alarm entry (null if alarm active)\"\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 7 }\n");
            l.Add("AlarmStopTime");

            mib.Append(objIdentifier + "AlarmEntryStatus      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          RowStatus\n");
            mib.Append("              MAX-ACCESS      read-create\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The status of this table entry - not used, only for MIB compliance \"\n");
            mib.Append("              ::= { " + objIdentifier + "AlarmEntry 8 }\n");
            l.Add("AlarmEntryStatus");

            // AlarmSummary is a BITS scalar with one named bit per TableAlarm item, written inside
            // the braces opened on the next line.
            mib.Append(objIdentifier + "AlarmSummary      OBJECT-TYPE\n");
            mib.Append("              SYNTAX BITS{\n");
            // With no alarms, one placeholder bit "none (0)" is written so the BITS list is never
            // empty.
            if (this.TableAlarm.Count == 0)
            {
                mib.Append("                  none (0)\n");
            }
            else
            {
                for (int i = 0; i < this.TableAlarm.Count; i++)
                {
                    // Bit positions come from id - 1, not from the loop position. For example, an
                    // alarm with id 1 named "High Temp:" is written as
                    // TurnFirstToLower("HighTemp") followed by " (0)", and an alarm with id 5
                    // becomes bit 4. Gaps in the ids therefore leave gaps in the bit numbering.
                    mib.Append("                  " + TurnFirstToLower(this.TableAlarm[i].name.Replace(" ", "").Replace(":", "")) + " (" + (this.TableAlarm[i].id - 1).ToString() + ")");
                    // A comma separates the bits and none follows the last one. The comma is
                    // written before the trailing "--" text, because "--" starts an ASN.1 comment
                    // that runs to the end of the line.
                    if (i < this.TableAlarm.Count - 1)
                    {
                        mib.Append(",");
                    }
                    // The comment shows the unstripped name, with its spaces and colons, next to
                    // the bit label.
                    mib.Append("          -- Alarm : " + this.TableAlarm[i].name + "\n");
                }
            }
            mib.Append("              }\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Summary bit vector with all the alarms state of the " + this.DisplayName + ". A '1' means alarm active, '0' means not active. Unimplemented alarms are always '0'.\" \n");
            mib.Append("              ::= { " + objIdentifier + "Alarm 3 }\n");
            // AlarmSummary is added after the alarm columns, so in GlobalGroup it follows
            // AlarmEntryStatus.
            l.Add("AlarmSummary");


            // The Event subtree (sub-id 12) is written unconditionally. The notification below
            // lists five of its columns.
            mib.Append(objIdentifier + "Event          OBJECT IDENTIFIER ::= { " + objIdentifier + " 12 }\n");
            mib.Append(objIdentifier + "EventNumber      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          Integer32\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The number of entries in the Event Table related to the " + this.DisplayName + "\" \n");
            mib.Append("              ::= { " + objIdentifier + "Event 1 }\n");
            l.Add("EventNumber");

            // This follows the same table, entry and SEQUENCE naming pattern as the other tables,
            // with the type name built from TurnFirstToUpper(objIdentifier) plus "EventEntry".
            mib.Append(objIdentifier + "EventTable      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          SEQUENCE OF " + TurnFirstToUpper(objIdentifier) + "EventEntry\n");
            mib.Append("              MAX-ACCESS      not-accessible\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The Event table related to the " + this.DisplayName + "\" \n");
            mib.Append("              ::= { " + objIdentifier + "Event 2 }\n");

            mib.Append(objIdentifier + "EventEntry      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          " + TurnFirstToUpper(objIdentifier) + "EventEntry\n");
            mib.Append("              MAX-ACCESS      not-accessible\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \".\"\n");
            mib.Append("              INDEX {" + objIdentifier + "EventIndex}\n");
            mib.Append("              ::= { " + objIdentifier + "EventTable 1 }\n");

            // There are seven columns, matching sub-ids 1 to 7 below. EventId at column 2 is
            // separate from the row index at column 1.
            mib.Append(TurnFirstToUpper(objIdentifier) + "EventEntry ::= \n");
            mib.Append("             SEQUENCE{ \n");
            mib.Append("             " + objIdentifier + "EventIndex           Unsigned32,  \n");
            mib.Append("             " + objIdentifier + "EventId              Unsigned32,  \n");
            mib.Append("             " + objIdentifier + "EventName            DisplayString,\n");
            mib.Append("             " + objIdentifier + "EventDateTime        DisplayString, \n");
            mib.Append("             " + objIdentifier + "EventSeverityType    DisplayString, \n");
            mib.Append("             " + objIdentifier + "EventSeverityLevel   DisplayString,\n");
            mib.Append("              " + objIdentifier + "EventEntryStatus    RowStatus \n");
            mib.Append("             }\n");

            mib.Append(objIdentifier + "EventIndex      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          Unsigned32\n");
            mib.Append("              MAX-ACCESS      not-accessible\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Event Index\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 1 }\n");

            // EventId is readable and is one of the notification's OBJECTS, so it is added to l.
            // EventIndex above is not added.
            mib.Append(objIdentifier + "EventId      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          Unsigned32\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Event Index\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 2 }\n");
            l.Add("EventId");

            mib.Append(objIdentifier + "EventName      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"Event Name\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 3 }\n");
            l.Add("EventName");

            mib.Append(objIdentifier + "EventDateTime      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The date and time of the event\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 4 }\n");
            l.Add("EventDateTime");

            mib.Append(objIdentifier + "EventSeverityType      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The event severity type ('major', 'minor', 'warning' or 'none')\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 5 }\n");
            l.Add("EventSeverityType");

            mib.Append(objIdentifier + "EventSeverityLevel      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          DisplayString\n");
            mib.Append("              MAX-ACCESS      read-only\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The event severity level (0-9)\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 6 }\n");
            l.Add("EventSeverityLevel");

            // Every event column except the index is read-only, apart from this RowStatus column,
            // which is read-create.
            mib.Append(objIdentifier + "EventEntryStatus      OBJECT-TYPE\n");
            mib.Append("              SYNTAX          RowStatus\n");
            mib.Append("              MAX-ACCESS      read-create\n");
            mib.Append("              STATUS          current\n");
            mib.Append("              DESCRIPTION    \"The status of this table entry\"\n");
            mib.Append("              ::= { " + objIdentifier + "EventEntry 7 }\n");
            l.Add("EventEntryStatus");

            // The Data subtree (sub-id 13) is emitted only when TableData has entries.
            if (this.TableData.Count > 0)
            {
                mib.Append(objIdentifier + "Data            OBJECT IDENTIFIER ::= { " + objIdentifier + " 13 }\n");
                mib.Append(objIdentifier + "DataNumber      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Integer32\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The number of entries in the Data Table related to the " + this.DisplayName + "\" \n");
                mib.Append("              ::= { " + objIdentifier + "Data 1 }\n");
                l.Add("DataNumber");

                // The Data table is node 2 and the per-item DataList is node 3, both under the
                // Data node.
                mib.Append(objIdentifier + "DataTable      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          SEQUENCE OF " + TurnFirstToUpper(objIdentifier) + "DataEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The table of Data entries\"\n");
                mib.Append("              ::= { " + objIdentifier + "Data 2 }\n");

                mib.Append(objIdentifier + "DataEntry      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          " + TurnFirstToUpper(objIdentifier) + "DataEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"A data entry\"\n");
                mib.Append("              INDEX {" + objIdentifier + "DataIndex}\n");
                mib.Append("              ::= { " + objIdentifier + "DataTable 1 }\n");

                mib.Append(TurnFirstToUpper(objIdentifier) + "DataEntry ::= \n");
                mib.Append("             SEQUENCE{ \n");
                mib.Append("             " + objIdentifier + "DataIndex       Unsigned32,  \n");
                mib.Append("             " + objIdentifier + "DataName        DisplayString,\n");
                mib.Append("             " + objIdentifier + "DataValue       DisplayString, \n");
                mib.Append("              " + objIdentifier + "DataEntryStatus  RowStatus \n");
                mib.Append("             }\n");

                // Unlike the other column definitions, this one ends with a blank line. This only
                // affects spacing in the output.
                mib.Append(objIdentifier + "DataIndex      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Unsigned32\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The data index\"\n");
                mib.Append("              ::= { " + objIdentifier + "DataEntry 1 }\n\n");

                mib.Append(objIdentifier + "DataName      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The data name\"\n");
                mib.Append("              ::= { " + objIdentifier + "DataEntry 2 }\n");
                l.Add("DataName");

                mib.Append(objIdentifier + "DataValue     OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The data value\"\n");
                mib.Append("              ::= { " + objIdentifier + "DataEntry 3 }\n");
                l.Add("DataValue");

                mib.Append(objIdentifier + "DataEntryStatus      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          RowStatus\n");
                mib.Append("              MAX-ACCESS      read-create\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The status of this table entry - not used, only present for compliance\"\n");
                mib.Append("              ::= { " + objIdentifier + "DataEntry 4 }\n");
                l.Add("DataEntryStatus");

                // DataList is the parent of one scalar per TableData item, numbered by the item's
                // id, as with the description items.
                mib.Append(objIdentifier + "DataList         OBJECT IDENTIFIER ::= { " + objIdentifier + "Data 3 }\n");

                for (int i = 0; i < this.TableData.Count; i++)
                {
                    // The name is stripped in the same way as for description items. For example,
                    // "Flow Rate:" becomes pump1DataFlowRate.
                    mib.Append(objIdentifier + "Data" + TableData[i].name.Replace(" ", "").Replace(":", "") + "     OBJECT-TYPE\n");
                    // SYNTAX is chosen from the runtime type of the object returned by
                    // getObject(), which is called up to twice per item. An exact float or int
                    // gives Integer32. Any other type, including double or long, gives
                    // DisplayString.
                    if (TableData[i].getObject().GetType() == typeof(float) || TableData[i].getObject().GetType() == typeof(int))
                    {
                        mib.Append("              SYNTAX          Integer32\n");
                    }
                    else
                    {
                        mib.Append("              SYNTAX          DisplayString\n");
                    }

                    // Data leaves are always read-only. Unlike the description items, there is no
                    // per-item access check.
                    mib.Append("              MAX-ACCESS      read-only\n");
                    mib.Append("              STATUS          current\n");
                    mib.Append("              DESCRIPTION    \"" + TableData[i].help + "\"\n");
                    mib.Append("              ::= { " + objIdentifier + "DataList " + TableData[i].id.ToString() + "}\n");
                    l.Add("Data" + TableData[i].name.Replace(" ", "").Replace(":", ""));
                }
            }
            // The Config subtree uses sub-id 15. This method assigns nothing to sub-id 14. The
            // subtree is emitted only when TableConfig has entries.
            if (this.TableConfig.Count > 0)
            {
                mib.Append(objIdentifier + "Config          OBJECT IDENTIFIER ::= { " + objIdentifier + " 15 }\n");
                mib.Append(objIdentifier + "ConfigNumber      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Integer32\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The number of entries in the Config table related to the " + this.DisplayName + "\" \n");
                mib.Append("              ::= { " + objIdentifier + "Config 1 }\n");
                l.Add("ConfigNumber");

                // The Config type name is built from TurnFirstToUpper(objIdentifier) plus
                // "ConfigEntry", and it must match the entry SYNTAX and the SEQUENCE definition
                // below.
                mib.Append(objIdentifier + "ConfigTable      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          SEQUENCE OF " + TurnFirstToUpper(objIdentifier) + "ConfigEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The table of Config entries related to the " + this.DisplayName + "\" \n");
                mib.Append("              ::= { " + objIdentifier + "Config 2 }\n");

                mib.Append(objIdentifier + "ConfigEntry      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          " + TurnFirstToUpper(objIdentifier) + "ConfigEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"A Config entry\"\n");
                mib.Append("              INDEX {" + objIdentifier + "ConfigIndex}\n");
                mib.Append("              ::= { " + objIdentifier + "ConfigTable 1 }\n");

                mib.Append(TurnFirstToUpper(objIdentifier) + "ConfigEntry ::= \n");
                mib.Append("             SEQUENCE{ \n");
                mib.Append("             " + objIdentifier + "ConfigIndex       Unsigned32,  \n");
                mib.Append("             " + objIdentifier + "ConfigName        DisplayString,\n");
                mib.Append("             " + objIdentifier + "ConfigValue       DisplayString, \n");
                mib.Append("              " + objIdentifier + "ConfigEntryStatus  RowStatus \n");
                mib.Append("             }\n");

                mib.Append(objIdentifier + "ConfigIndex      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Unsigned32\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Config entry Index\"\n");
                mib.Append("              ::= { " + objIdentifier + "ConfigEntry 1 }\n");

                mib.Append(objIdentifier + "ConfigName      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Config entry name\"\n");
                mib.Append("              ::= { " + objIdentifier + "ConfigEntry 2 }\n");
                l.Add("ConfigName");

                mib.Append(objIdentifier + "ConfigValue     OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                // The Value column of the config table is read-write, while the Name column is
                // read-only.
                mib.Append("              MAX-ACCESS      read-write\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Config entry value\"\n");
                mib.Append("              ::= { " + objIdentifier + "ConfigEntry 3 }\n");
                l.Add("ConfigValue");

                mib.Append(objIdentifier + "ConfigEntryStatus      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          RowStatus\n");
                mib.Append("              MAX-ACCESS      read-create\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The status of this table entry - not used, only for compliance\"\n");
                mib.Append("              ::= { " + objIdentifier + "ConfigEntry 4 }\n");
                l.Add("ConfigEntryStatus");

                // ConfigList is node 3 under Config, and each config item's id becomes its sub-id.
                mib.Append(objIdentifier + "ConfigList         OBJECT IDENTIFIER ::= { " + objIdentifier + "Config 3 }\n");
                for (int i = 0; i < this.TableConfig.Count; i++)
                {
                    mib.Append(objIdentifier + "Config" + TableConfig[i].name.Replace(" ", "").Replace(":", "") + "     OBJECT-TYPE\n");
                    mib.Append("              SYNTAX          DisplayString\n");
                    // Every config item is advertised as read-write, without looking at the item
                    // itself.
                    mib.Append("              MAX-ACCESS      read-write\n");
                    mib.Append("              STATUS          current\n");
                    mib.Append("              DESCRIPTION    \"" + TableConfig[i].help + "\"\n");
                    mib.Append("              ::= { " + objIdentifier + "ConfigList " + TableConfig[i].id.ToString() + "}\n");
                    // This keeps the GlobalGroup entry in step with the stripped descriptor
                    // written at the top of the loop.
                    l.Add("Config" + TableConfig[i].name.Replace(" ", "").Replace(":", ""));
                }
            }
            // The Control subtree (sub-id 16) is emitted only when TableControl has entries, and
            // it mirrors the Config layout.
            if (this.TableControl.Count > 0)
            {
                mib.Append(objIdentifier + "Control          OBJECT IDENTIFIER ::= { " + objIdentifier + " 16 }\n");
                mib.Append(objIdentifier + "ControlNumber      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Integer32\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The number of entries in the Control table related to the " + this.DisplayName + "\" \n");
                mib.Append("              ::= { " + objIdentifier + "Control 1 }\n");
                l.Add("ControlNumber");

                mib.Append(objIdentifier + "ControlTable      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          SEQUENCE OF " + TurnFirstToUpper(objIdentifier) + "ControlEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The table of Control entries related to the " + this.DisplayName + "\" \n");
                mib.Append("              ::= { " + objIdentifier + "Control 2 }\n");

                mib.Append(objIdentifier + "ControlEntry      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          " + TurnFirstToUpper(objIdentifier) + "ControlEntry\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"A Control entry\"\n");
                mib.Append("              INDEX {" + objIdentifier + "ControlIndex}\n");
                mib.Append("              ::= { " + objIdentifier + "ControlTable 1 }\n");

                mib.Append(TurnFirstToUpper(objIdentifier) + "ControlEntry ::= \n");
                mib.Append("             SEQUENCE{ \n");
                mib.Append("             " + objIdentifier + "ControlIndex       Unsigned32,  \n");
                mib.Append("             " + objIdentifier + "ControlName        DisplayString,\n");
                mib.Append("             " + objIdentifier + "ControlValue       DisplayString, \n");
                mib.Append("              " + objIdentifier + "ControlEntryStatus  RowStatus \n");
                mib.Append("             }\n");

                mib.Append(objIdentifier + "ControlIndex      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          Unsigned32\n");
                mib.Append("              MAX-ACCESS      not-accessible\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Control entry Index\"\n");
                mib.Append("              ::= { " + objIdentifier + "ControlEntry 1 }\n");

                mib.Append(objIdentifier + "ControlName      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                mib.Append("              MAX-ACCESS      read-only\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Control entry name\"\n");
                mib.Append("              ::= { " + objIdentifier + "ControlEntry 2 }\n");
                l.Add("ControlName");

                mib.Append(objIdentifier + "ControlValue     OBJECT-TYPE\n");
                mib.Append("              SYNTAX          DisplayString\n");
                mib.Append("              MAX-ACCESS      read-write\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The Control entry value\"\n");
                mib.Append("              ::= { " + objIdentifier + "ControlEntry 3 }\n");
                l.Add("ControlValue");

                mib.Append(objIdentifier + "ControlEntryStatus      OBJECT-TYPE\n");
                mib.Append("              SYNTAX          RowStatus\n");
                mib.Append("              MAX-ACCESS      read-create\n");
                mib.Append("              STATUS          current\n");
                mib.Append("              DESCRIPTION    \"The status of this table entry - not used, only for compliance\"\n");
                mib.Append("              ::= { " + objIdentifier + "ControlEntry 4 }\n");
                l.Add("ControlEntryStatus");

                // ControlList is node 3 under Control, and each control item's id becomes its
                // sub-id.
                mib.Append(objIdentifier + "ControlList         OBJECT IDENTIFIER ::= { " + objIdentifier + "Control 3 }\n");
                for (int i = 0; i < this.TableControl.Count; i++)
                {
                    mib.Append(objIdentifier + "Control" + TableControl[i].name.Replace(" ", "").Replace(":", "") + "     OBJECT-TYPE\n");
                    mib.Append("              SYNTAX          DisplayString\n");
                    // Every control item is advertised as read-write, just like the config items.
                    mib.Append("              MAX-ACCESS      read-write\n");
                    mib.Append("              STATUS          current\n");
                    mib.Append("              DESCRIPTION    \"" + TableControl[i].help + "\"\n");
                    mib.Append("              ::= { " + objIdentifier + "ControlList " + TableControl[i].id.ToString() + "}\n");
                    // Control item names are stripped the same way as in the other lists. For
                    // example, "Reset:" becomes pump1ControlReset in both the definition and
                    // GlobalGroup.
                    l.Add("Control" + TableControl[i].name.Replace(" ", "").Replace(":", ""));
                }
            }
            // The notification branch is sub-id 18. Its prefix node 0 holds the notification at 1,
            // which gives the SNMPv2 layout where the notification OID ends in 18.0.1 under the
            // equipment node.
            mib.Append(objIdentifier + "Notifications           OBJECT IDENTIFIER ::= { " + objIdentifier + " 18 }\n");
            mib.Append(objIdentifier + "NotificationPrefix      OBJECT IDENTIFIER ::= { " + objIdentifier + "Notifications 0 }\n");

            // All of the listed OBJECTS come from the Event and Alarm subtrees. Those subtrees are
            // emitted unconditionally, so these references resolve even when every optional table
            // is empty.
            mib.Append(objIdentifier + "NotificationOfEvent NOTIFICATION-TYPE\n");
            mib.Append("          OBJECTS {\n");
            mib.Append("          " + objIdentifier + "EventId,\n");
            mib.Append("          " + objIdentifier + "EventName,\n");
            mib.Append("          " + objIdentifier + "EventDateTime,\n");
            mib.Append("          " + objIdentifier + "EventSeverityType,\n");
            mib.Append("          " + objIdentifier + "EventSeverityLevel,\n");
            mib.Append("          " + objIdentifier + "AlarmSummary\n");
            mib.Append("          }\n");
            mib.Append("          STATUS current\n");
            mib.Append("          DESCRIPTION  \"Notification generated when a new event appears\"\n");
            mib.Append("          ::= { " + objIdentifier + "NotificationPrefix 1 }\n\n");

            // Conformance is sub-id 19. The groups node is 1 under it and FullCompliance is 2.
            // GlobalGroup and NotificationGroup are 1 and 2 under the groups node.
            mib.Append(objIdentifier + "Compliance OBJECT IDENTIFIER ::= { " + objIdentifier + " 19}\n");
            mib.Append(objIdentifier + "ComplianceGroups OBJECT IDENTIFIER ::={ " + objIdentifier + "Compliance 1}\n");
            mib.Append(objIdentifier + "FullCompliance MODULE-COMPLIANCE\n");
            mib.Append("    STATUS current\n");
            mib.Append("    DESCRIPTION \" The compliance statement for SNMPV2 entities which implement the SNMPV2 MIB. \"\n");
            mib.Append("    MODULE\n");
            // Both mandatory group names refer to groups defined just below in this same block.
            mib.Append("        MANDATORY-GROUPS { " + objIdentifier + "GlobalGroup, " + objIdentifier + "NotificationGroup }\n");
            mib.Append("    ::= { " + objIdentifier + "Compliance 2 }\n\n");

            mib.Append(objIdentifier + "GlobalGroup OBJECT-GROUP\n");
            mib.Append("     OBJECTS{");
            // This writes every collected name except the last, each prefixed and followed by ",
            // ". l is never empty here, because three names are added before any condition, so
            // l[l.Count - 1] always exists. For example, with objIdentifier "pump1" the clause
            // starts "OBJECTS{pump1GlobalStatus, pump1GlobalAlarmSeverityType, " and ends with the
            // last name added, followed by "}".
            for (int i = 0; i < l.Count-1; i++)
            {
                mib.Append(objIdentifier + l[i] + ", ");
            }
            // The last name closes the OBJECTS brace with no trailing comma. The order is the
            // order of the l.Add calls above.
            mib.Append(objIdentifier + l[l.Count - 1] + "}\n");
            mib.Append("     STATUS       current\n");
            mib.Append("     DESCRIPTION  \"text\"\n");
            mib.Append("     ::= { " + objIdentifier + "ComplianceGroups 1 }\n\n");

            // NotificationGroup lists the single notification defined above under the notification
            // prefix.
            mib.Append(objIdentifier + "NotificationGroup NOTIFICATION-GROUP\n");
            mib.Append("     NOTIFICATIONS {" + objIdentifier + "NotificationOfEvent}\n");
            mib.Append("     STATUS       current\n");
            mib.Append("     DESCRIPTION  \"text\"\n");
            mib.Append("     ::= { " + objIdentifier + "ComplianceGroups 2 }\n\n");

            // The trailing blank lines separate this equipment's block from whatever is appended
            // next to the same builder.
            mib.Append("\n\n");
        }
        #endregion MIB
        #endregion General Use
    }
}
