/*
 * Parses one day of vehicle unit activity data. ValidateDetails checks the type byte, then reads
 * the signed range: the day's date, the odometer value at midnight, and four counted lists of card
 * insertion/withdrawal, activity change, place and specific condition records, each built as child
 * nodes. A 128-byte signature follows. In the event pass, AddReaderEventDetails verifies the
 * signature against the TREP01 sibling's certificate, widens the buffer's logged date range and
 * adds an odometer event. Each child then adds its own events; the activity change children take
 * their timestamps from this node's date.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Security;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// class representing the Vu Activity data
    /// </summary>
    public class TREP02Node : TrepBsNode
    {
        #region Attributes
        private DateTime currentDateTime;
        /// <summary>
        /// This is read as a three-byte unsigned integer.
        /// </summary>
        private uint odometerValueMidnight;
        /// <summary>
        /// Count of card insertion/withdrawal records, read as two bytes.
        /// </summary>
        private int vuCardIWs;
        private int vuActivityChanges;
        private int vuPlaceDailyWorkPeriods;
        private int vuSpecificConditions;
        private ReaderEvent revnt;
        #endregion

        #region Properties

        #region CurrentDateTime
        /// <summary>
        /// Current Date Time Value
        /// </summary>
        public DateTime CurrentDateTime
        {
            get { return currentDateTime; }
        }
        #endregion

        #region OdometerValueMidnight
        /// <summary>
        /// Odometer Value Midnight Value
        /// </summary>
        public uint OdometerValueMidnight
        {
            get { return odometerValueMidnight; }
        }
        #endregion

        #region VuCardInsertionsWithdrawals
        /// <summary>
        /// VuCard Insertions Withdrawals Value count
        /// </summary>
        public int VuCardInsertionsWithdrawals
        {
            get { return vuCardIWs; }
        }
        #endregion

        #region VuActivityChanges
        /// <summary>
        /// Vu Activity Changes Value count
        /// </summary>
        public int VuActivityChanges
        {
            get { return vuActivityChanges; }
        }
        #endregion

        #region VuPlaceDailyWorkPeriods
        /// <summary>
        /// Place Daily Work Periods Value count
        /// </summary>
        public int VuPlaceDailyWorkPeriods
        {
            get { return vuPlaceDailyWorkPeriods; }
        }
        #endregion

        #region VuSpecificConditions
        /// <summary>
        /// Vu Specific Conditions Value
        /// </summary>
        public int VuSpecificConditions
        {
            get { return vuSpecificConditions; }
        }
        #endregion

        #region SignatureValidationState
        /// <summary>
        /// Signature Validation State Value
        /// </summary>
        public ValidationStates SignatureValidationState
        {
            get { return signatureValidationState; }
        }
        #endregion

        #region Signature
        /// <summary>
        /// Signature Value
        /// </summary>
        public OCTET_STRING Signature
        {
            get { return signature; }
        }
        #endregion
        #endregion

        /// <summary>
        /// DD_T_2_0030.FIN.09
        /// </summary>
        protected override void ValidateDetails()
        {
            // TREP type
            BsUtil.Check(this, 1, 2);

            // Verification 2
            this.signDataOffset = this.Pos;

            // The signed range starts here, after the type byte, so the type byte is not covered
            // by the signature.
            currentDateTime = (DateTime)new TimeReal(this);
            odometerValueMidnight = (uint)new INTEGER_U24(this);

            // Set Number
            this.Text="TREP 02: Activities " + currentDateTime.ToShortDateString() + " km:" + odometerValueMidnight;

            // Two-byte count, so up to 65535 records. The cast through UInt16 keeps the value
            // unsigned when it is widened to int.
            vuCardIWs = (int)(UInt16)new INTEGER_U16(this);
            for (int i = 1; i <= vuCardIWs && !ParseError; i++)
            {
                AddChild(new VuCardIWRecordNode(i.ToString()));
            }

            vuActivityChanges = (int)(UInt16)new INTEGER_U16(this);
            for (int i = 1; i <= vuActivityChanges && !ParseError; i++)
            {
                // Activity change children carry no index. Each one later reads this node's
                // CurrentDateTime through Parent, so it must stay a direct child of a TREP02Node.
                AddChild(new VuActivityChangeInfoNode());
            }
            // Place records use a one-byte count, unlike the two-byte counts around them.
            vuPlaceDailyWorkPeriods = (byte)new INTEGER_U8(this);
            for (int i = 1; i <= vuPlaceDailyWorkPeriods && !ParseError; i++)
            {
                AddChild(new VuPlaceDailyWorkPeriodRecordNode(i.ToString()));
            }


            vuSpecificConditions = (int)(UInt16)new INTEGER_U16(this);
            for (int i = 1; i <= vuSpecificConditions && !ParseError; i++)
            {
                // EventTypes.Download is passed down so the specific condition events share the
                // type of the other events in this block.
                AddChild(new SpecificConditionRecordNode(i, EventTypes.Download));
            }

            // End Verification 2
            this.signDataLength = this.Pos - signDataOffset;
            // A fixed 128-byte signature follows, outside the signed range.
            signature = new OCTET_STRING(this, 0x80);
        }

        /// <summary>
        /// Add Activity data
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            // This runs before any event is built, so the CurrentValidationState copied into the
            // odometer event and into all child events belongs to this block.
            VerifySignature(list);

            log.Debug2(": storing logged date range to list: ");
            ReferenceData crw = list.RefData;
            // The range is widened to include this day. For example, with a range of 3 to 5 May
            // and this node's 7 May, the first date stays 3 May and the last moves to 7 May.
            crw.FirstDateTime = this.currentDateTime < crw.FirstDateTime ? currentDateTime : crw.FirstDateTime;
            crw.LastDateTime = this.currentDateTime > crw.LastDateTime ? currentDateTime : crw.LastDateTime;
            // The type is set on each TREP02 visit, marking the reference as a logged data date
            // range.
            crw.Type = ReferenceTypes.LoggedDataDateRange;
            list.RefData = crw;
            log.Debug2(":  date range: " + list.RefData.FirstDateTime + " - " + list.RefData.LastDateTime);


            log.Debug2(": storing activity to list: ");
            Event ev = new Event();
            ev.Actuator = new Actuator();
            ev.EventSource = new EventSource();
            ev.DateTime = this.currentDateTime;
            ev.ValidationState = list.CurrentValidationState;
            // The odometer value is stored as text in both the comment and the value.
            ev.Comment = this.odometerValueMidnight.ToString();
            ev.Reference = new ReferenceData();
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.VuOdometerValueAtMidnight;
            ev.Value = this.odometerValueMidnight.ToString();
            revnt = new ReaderEvent(ev);
            list.EventList.Add(revnt);

            return true;
        }
    }
}
