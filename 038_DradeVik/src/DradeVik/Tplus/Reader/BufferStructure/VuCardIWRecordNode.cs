/*
 * Parses one card insertion/withdrawal record from a TREP02 block. In the event pass it becomes
 * two download events, one at insertion time and one at withdrawal time. Both use a driver
 * actuator built from the record's card number and holder name, and both subtypes are offset by
 * the card slot number.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// Vu Card Insertion/Withdrawal Record Node
    /// </summary>
    public class VuCardIWRecordNode : BsNode
    {
        #region Attributes
        /// <summary>
        /// Index label given by the parent; it is used only in the node text.
        /// </summary>
        private string name;
        private VuCardIWRecord vuCardIWRecord;
        private ReaderEvent revnt1;
        private ReaderEvent revnt2;
        #endregion

        #region Properties

        #region Name
        /// <summary>
        /// Record Name
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        #endregion

        #region VuCardIWRecord
        /// <summary>
        /// Vehicle Unit Card Insertion Withdrawal Value
        /// </summary>
        public VuCardIWRecord VuCardIWRecordVal
        {
            get { return vuCardIWRecord; }
        }
        #endregion

        #endregion

        /// <summary>
        /// returns VuCardIWRecordNode element
        /// 
        /// also adds readereventdata to list
        /// </summary>
        public VuCardIWRecordNode(string name)
            : base()
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            this.Text = "VuCardInsertion/WithdrawalRecordNode " + name + ":";
            this.vuCardIWRecord = new VuCardIWRecord(this);
        }

        /// <summary>
        /// CSV form of the full card number. It reads the record parsed in ValidateDetails, so it
        /// is usable only after validation.
        /// </summary>
        public string Csv
        {
            get
            {
                return this.vuCardIWRecord.FullCardNumberVal.ToCSV();
            }
        }

        /// <summary>
        /// Add ReaderEventss
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            // reader insertion/withdrawal
            log.Debug2(": storing Vu card inserition/withdrawal to list: ");
            // The actuator is built once and assigned to both events.
            Actuator choAct = new Actuator();
            choAct.IdentityNumber = vuCardIWRecord.FullCardNumberVal.Native;
            choAct.Name = vuCardIWRecord.CardHolderName.ToString();
            choAct.Type = ActuatorTypes.Driver;

            Event ev = new Event();
            ev.EventSource = new EventSource();
            ev.Reference = new ReferenceData();
            ev.Actuator = choAct;
            // This is the state set by the parent TREP02's signature check, which runs before its
            // children are visited.
            ev.ValidationState = list.CurrentValidationState;
            ev.DateTime = vuCardIWRecord.CardInseritionTime;
            ev.Comment =  "Card inserted " +vuCardIWRecord.ToString();
            ev.EventType = EventTypes.Download;
            // The slot number is added to the base subtype; for example, slot 1 gives CardInserted
            // + 1, so each slot has its own subtype.
            ev.EventSubType = EventSubtypes.CardInserted + (ushort)vuCardIWRecord.CardSlotNumberVal;
            ev.Value = vuCardIWRecord.VehicleOdometerValueAtInsertion.ToString();
            revnt1 = new ReaderEvent(ev);
            list.EventList.Add(revnt1);


            ev = new Event();
            ev.EventSource = new EventSource();
            ev.Reference = new ReferenceData();
            ev.Actuator = choAct;
            ev.ValidationState = list.CurrentValidationState;
            ev.DateTime = vuCardIWRecord.CardWithdrawalTime;
            ev.Comment = "Card widthdrawal " + vuCardIWRecord.ToString();
            ev.EventType = EventTypes.Download;
            // This uses the same slot offset as the insertion event, applied to the withdrawal
            // subtype.
            ev.EventSubType = EventSubtypes.CardWidthdrawn + (ushort)vuCardIWRecord.CardSlotNumberVal;
            // The withdrawal event carries the odometer value read at withdrawal.
            ev.Value = vuCardIWRecord.VehicleOdometerValueAtWithdrawal.ToString();
            
            revnt2 = new ReaderEvent(ev);
            list.EventList.Add(revnt2);
            
            // Returning true lets the traversal continue with the sibling records.
            return true;
        }
    }
}
