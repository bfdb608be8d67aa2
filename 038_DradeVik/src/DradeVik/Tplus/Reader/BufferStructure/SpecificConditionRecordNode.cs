/*
 * Parses one specific-condition record and, in the event pass, turns it into a reader event.
 * ValidateDetails reads a SpecificConditionRecord at the current position and uses its text as the
 * node message; records whose entry time falls in 1970 are marked empty. AddReaderEventDetails
 * skips those same records and otherwise adds one event with the event type passed to the
 * constructor.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// Specific Condition Record Node
    /// </summary>
    public class SpecificConditionRecordNode : BsNode
    {
        #region Attributes
        private SpecificConditionRecord specificCondition;
        /// <summary>
        /// One-based index given by the parent; it is used only in the node text.
        /// </summary>
        private int recordNr;
        /// <summary>
        /// Copied onto the stored event; TREP02Node passes EventTypes.Download.
        /// </summary>
        private EventTypes type;

        private ReaderEvent revnt;
        #endregion

        #region Properties
        /// <summary>
        /// Specific Condition Value
        /// </summary>
        public SpecificConditionRecord SpecificCondition
        {
            get { return specificCondition; }
        }
        /// <summary>
        /// record number in data
        /// </summary>
        public int RecordNr
        {
            get { return recordNr; }
        }
        #endregion


        /// <summary>
        /// returns SpecificConditionRecordNode element
        /// 
        /// also adds readereventdata to list
        /// </summary>
        public SpecificConditionRecordNode(int recordNr, EventTypes type)
            : base()
         {
            this.recordNr = recordNr;
            this.type = type;
        }

        protected override void ValidateDetails()
        {
            this.Text = "SpecificConditionRecord " + recordNr;

            specificCondition = new SpecificConditionRecord(this);
            // A 1970 entry year marks an unused record. Its bytes are still consumed, so the
            // parent's Pos moves past it, but the message is just "empty".
            if (specificCondition.EntryTime.Year == 1970)
            {
                msg = "empty";
                return;
            }
            msg = specificCondition.ToString();
        }

        /// <summary>
        /// Adds reader data to list
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            // This must match the test in ValidateDetails so that empty records produce no event.
            // Both branches return true, so the traversal goes on to the sibling nodes.
            if (specificCondition.EntryTime.Year != 1970)
            {
                log.Debug2(": storing place to list: ");
                Event ev = new Event();
                ev.Actuator = new Actuator();
                ev.EventSource = new EventSource();
                ev.DateTime = specificCondition.EntryTime;
                ev.ValidationState = list.CurrentValidationState;
                ev.Comment = msg;
                ev.Reference = new ReferenceData();
                ev.EventType = type;
                // The subtype is offset from SpecificCondition_0 by the condition type's numeric
                // value; for example, a condition type of 2 yields SpecificCondition_0 + 2.
                ev.EventSubType = (EventSubtypes)(EventSubtypes.SpecificCondition_0 + (int)specificCondition.SpecificConditionType);
                ev.Value = "-";
                revnt = new ReaderEvent(ev);
                list.EventList.Add(revnt);
                return true;
            }
            return true;
        }
    }
}
