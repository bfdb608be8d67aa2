/*
 * Parses the EF 050C card file as a 16-bit pointer followed by as many controller activity records
 * as fit in the header's size, each becoming a child node named by its index. When events are
 * collected, the file node only checks its signature. Each record child adds one ControlActivity
 * event for the controlled vehicle to the buffer's event list.
 */
using System;
using System.Windows.Forms;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Reader.FileStructure;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    public class EF050CNode : FidBsNode
    {
        private ushort last;
        public ushort ControlPointerNewestRecord { get { return last; } }
            

        protected override void ValidateFidDetails()
        {
            Text = "EF 050C: ControllerActivityDataNode";
            // The end is fixed before the pointer is read, so the pointer's bytes count against
            // header.Size.
            int endPos = Pos + header.Size;
            last = new INTEGER_U16(this);
            
            int ctr = 0;
            // The loop ends only when Pos reaches endPos or ParseError is set, so each added child
            // must advance Pos or flag an error; children are named "0", "1", "2" and so on.
            while (Pos < endPos && ParseError == false)
            {
                AddChild(new ControllerActivityDataNode((ctr++).ToString()));
            }
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            return VerifySignature(list);
        }

        public ValidationStates SignatureValidationState { get { return signatureValidationState; } }
	}


    public class ControllerActivityDataNode : BsNode
    {
        private string name;
        public string Name { get { return name; } }

        private CardControlActivityDataRecord cardControlActivityDataRecord;
        public CardControlActivityDataRecord CardControlActivityDataRecord { get { return cardControlActivityDataRecord; } }

        ReaderEvent revnt;

        public ControllerActivityDataNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            Text = "WorkshopCardCalibrationRecordNode " + name + ":";
            cardControlActivityDataRecord = new CardControlActivityDataRecord(this);
            msg = cardControlActivityDataRecord.ToString();
        }

        /// <summary>
        /// Builds one event from the parsed record, using the vehicle registration as both source
        /// name and identification. Because the identification is non-null, DBBuffer's actor
        /// assignment keeps this source instead of filling in the current one. The validation state
        /// is whatever the buffer holds at this moment, and the method always returns true.
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing Control_Activity to list: ");

            DradeVik.Tplus.Entities.Event sDBEvent = new DradeVik.Tplus.Entities.Event();

            // always set actuator and eventsource
            sDBEvent.Actuator = new Actuator();
            sDBEvent.EventSource = new EventSource();

            sDBEvent.EventSourceName = cardControlActivityDataRecord.ControlVehicleRegistration.ToString();
            sDBEvent.EventSourceIdentification = cardControlActivityDataRecord.ControlVehicleRegistration.Native;
            sDBEvent.DateTime = cardControlActivityDataRecord.ControlTime;
            sDBEvent.ValidationState = list.CurrentValidationState;

            sDBEvent.Comment = cardControlActivityDataRecord.ControlType.ToString() + " Download: " +
                        cardControlActivityDataRecord.ControlDownloadPeriodBegin + " - " +
                        cardControlActivityDataRecord.ControlDownloadPeriodEnd;

            sDBEvent.Reference = new ReferenceData();

            sDBEvent.EventType = EventTypes.ControlActivity;
            sDBEvent.EventSubType = EventSubtypes.ControlActivity | EventSubtypes.PeriodIndividual;
            // Value is the control type's numeric byte as a decimal string, so a type of 3 gives
            // "3".
            sDBEvent.Value = ((byte)cardControlActivityDataRecord.ControlType).ToString();

            revnt = new ReaderEvent(sDBEvent); // Event-Insert (Control Card insertion / remove)
            list.EventList.Add(revnt);

            return true;
        }
    }
}
