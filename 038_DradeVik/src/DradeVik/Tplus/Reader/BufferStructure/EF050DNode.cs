/*
 * Parses the EF 050D card file into a 16-bit pointer and then a run of company activity records up
 * to header.Size, one child per record named by its position. The file node itself contributes
 * only its signature check. Each record child turns its record into a CompanyActivity event keyed
 * by vehicle registration and appends it to the buffer.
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
	public class EF050DNode : FidBsNode
	{
	    private ushort last;
	    public ushort CompanyPointerNewestRecord { get { return last; } }

        protected override void ValidateFidDetails()
        {
            Text = "EF 050D: CompanyActivityNode";
            // Computing endPos first means the pointer is included in the header's size.
            int endPos = Pos + header.Size;
            last = new INTEGER_U16(this);
            
            int ctr = 0;
            // Stops when Pos reaches endPos or ParseError is set; the first record is named "0".
            while (Pos < endPos && ParseError == false)
            {
                AddChild(new CompanyActivityNode((ctr++).ToString()));
            }
        }
		
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            return VerifySignature(list);
        }

        public ValidationStates SignatureValidationState { get { return signatureValidationState; } }
	}


    public class CompanyActivityNode : BsNode
    {
        private string name;
        public string Name { get { return name; } }

        private CompanyActivityRecord companyActivityRecord;
        public CompanyActivityRecord CompanyActivityRecord { get { return companyActivityRecord; } }

        ReaderEvent revnt;

        public CompanyActivityNode(string name)
        {
            this.name = name;
        }

        protected override void ValidateDetails()
        {
            Text = "CompanyActivityNode " + name + ":";
            companyActivityRecord = new CompanyActivityRecord(this);
            msg = companyActivityRecord.ToString();
        }

        /// <summary>
        /// The event time is the record's activity time, and its comment reads like "&lt;type&gt;
        /// Download: &lt;begin&gt; - &lt;end&gt;". A non-null EventSourceIdentification means
        /// DBBuffer will not overwrite the fresh EventSource set here. The method never reports
        /// failure.
        /// </summary>
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            log.Debug2(": storing Control_Activity to list: ");

            DradeVik.Tplus.Entities.Event sDBEvent = new DradeVik.Tplus.Entities.Event();

            // always set actuator and eventsource
            sDBEvent.Actuator = new Actuator();
            sDBEvent.EventSource = new EventSource();

            sDBEvent.EventSourceName = companyActivityRecord.VehicleRegistrationInformation.ToString();
            sDBEvent.EventSourceIdentification = companyActivityRecord.VehicleRegistrationInformation.Native;
            sDBEvent.DateTime = companyActivityRecord.CompanyActivityTime;
            sDBEvent.ValidationState = list.CurrentValidationState;

            sDBEvent.Comment = companyActivityRecord.CompanyActivityType.ToString() + " Download: " +
                                companyActivityRecord.DownloadPeriodBegin + " - " +
                                companyActivityRecord.DownloadPeriodEnd;

            sDBEvent.Reference = new ReferenceData();

            sDBEvent.EventType = EventTypes.CompanyActivity;
            // The subtype combines two flags, so it matches none of the exact-value cases in
            // DBBuffer's switch.
            sDBEvent.EventSubType = EventSubtypes.CompanyActivity | EventSubtypes.PeriodIndividual;
            sDBEvent.Value = ((byte)companyActivityRecord.CompanyActivityType).ToString();

            revnt = new ReaderEvent(sDBEvent);
            list.EventList.Add(revnt);

            return true;
        }
    }
}
