/*
 * Parses elementary file 0506, the places records: a one-byte newest-record pointer followed by
 * PlaceRecordNode children until the file size is used. Each non-empty place record becomes one
 * event whose subtype is offset from PlaceBegin by its entry type.
 */
using System;
using System.Windows.Forms;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class EF0506Node:FidBsNode
	{
		byte last;
		public byte PlacePointerNewestRecord
		{
			get
			{
				return last;
			}
		}
		
		protected  override void  ValidateFidDetails()
		{
			this.Text="EF 0506: Places";
			// The end is computed before the pointer byte is read, so that byte counts toward the
			// file size.
			int recordEnd = Pos + (ushort)header.Size;
			last=(byte)new INTEGER_U8(this);
			int nr=0;
			while (Pos<recordEnd  && ! ParseError)
			{
				AddChild(new PlaceRecordNode(nr++));
			}
		}
		
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			return VerifySignature(list);
		}
		
		public ValidationStates SignatureValidationState
		{
			get
			{
				return signatureValidationState;
			}
		
		}		
	}
	
	
	public class PlaceRecordNode:BsNode
	{
		PlaceRecord place;
		int recordNr;
		ReaderEvent revnt;
		public PlaceRecord Place
		{
			get
			{
				return place;
			}
		}
		
		public int RecordNr
		{
			get
			{
				return recordNr;
			}
		}
		
		public PlaceRecordNode(int recordNr):base()
		{
			this.recordNr=recordNr;
		}
		
		
		protected override void  ValidateDetails()
		{
			Text="PlaceRecord "+recordNr;
			place=new PlaceRecord(this);
			// An entry time in 1970 marks an empty record; it gets the message empty and adds no
			// event.
			if (place.EntryTime.Year==1970)
			{
				msg="empty";
			}
			else
			{
				msg=place.ToString();
			}
		}
		
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			if(place.EntryTime.Year!=1970)
			{
				log.Debug2(": storing place to list: ");
				
				Event eve=new Event();
				eve.Actuator=new Actuator();
				eve.EventSource=new EventSource();
				eve.DateTime=place.EntryTime;
				eve.ValidationState=list.CurrentValidationState;
				eve.Comment=msg;
				eve.Reference=new ReferenceData();
				eve.EventType= EventTypes.DriverCard;
				// An entry type value of 1 yields the subtype one after PlaceBegin, so the enum
				// order has to follow the entry type values.
				eve.EventSubType=(EventSubtypes)((int)EventSubtypes.PlaceBegin+(int)place.EntryTypeDailyWorkPeriod);
				eve.Value=place.VehicleOdometerValue.ToString();
				
				revnt=new  ReaderEvent(eve);
				list.EventList.Add(revnt);
			}
			return true;
		}
	}
}
