/*
 * Parses elementary file 0508, the control activity data, into one record, and when events are
 * collected turns it into one control event for the controlled vehicle.
 */
using System;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class EF0508Node:FidBsNode
	{
		
		CardControlActivityDataRecord cardControlActivityDataRecord;
		ReaderEvent revnt;


		public CardControlActivityDataRecord CardControlActivityDataRecord
		{
			get
			{
				return cardControlActivityDataRecord;
			}
		}

		
		protected override void ValidateFidDetails()
		{
			this.Text="EF 0508: Control_Activity_Data";
			cardControlActivityDataRecord=new CardControlActivityDataRecord(this);
			msg=cardControlActivityDataRecord.ToString();
		}
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			// This is called first because it sets list.CurrentValidationState, which the event
			// below copies; its result is ignored, and the event is added whatever the signature
			// state.
			VerifySignature(list);
			log.Debug2(": storing Control_Activity to list: ");
			Event eve=new Event();
			eve.Actuator=new Actuator();
			eve.EventSource=new EventSource();
			eve.EventSourceName=this.cardControlActivityDataRecord.ControlVehicleRegistration.ToString();
			eve.EventSourceIdentification=this.cardControlActivityDataRecord.ControlVehicleRegistration.Native;
			eve.DateTime=this.cardControlActivityDataRecord.ControlTime;
			eve.ValidationState=list.CurrentValidationState;
			// The comment joins the control type and the download period, while Value holds the
			// control type as its byte number.
			eve.Comment=this.cardControlActivityDataRecord.ControlType.ToString()+" Download: "
				+this.cardControlActivityDataRecord.ControlDownloadPeriodBegin+" - "
				+this.cardControlActivityDataRecord.ControlDownloadPeriodEnd;
			eve.Reference=new ReferenceData();
			eve.EventType= EventTypes.DriverCard;
			eve.EventSubType=EventSubtypes.CardConrol;
			eve.Value=((byte)cardControlActivityDataRecord.ControlType).ToString();
			
			revnt=new  ReaderEvent(eve);
			list.EventList.Add(revnt);
			return true;
		}
		
		
		public ValidationStates SignatureValidationState
		{
			get
			{
				return signatureValidationState;
			}
			
		}	
	}
}
