/*
 * Parses elementary file 0505, the vehicles-used records. It reads the newest-record pointer, then
 * reads vehicle records until the file size is used, and decides from the VU data block counters
 * whether the cyclic buffer has wrapped. Each VehicleRecordNode then turns a non-empty record into
 * first-use and last-use events, but only for records up to the newest pointer unless the buffer
 * wrapped.
 */
using System;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class EF0505Node:FidBsNode
	{
		ushort last=0;
		/// <summary>
		/// This is 0 while undecided, -1 when not wrapped and 1 when wrapped; IsWrapped is true
		/// only for 1.
		/// </summary>
		int isWrapped=0;
		
		public ushort VehiclePointerNewestRecord
		{ 
			get
			{
				return last;
			}
		}
		
		public bool IsWrapped
		{
			get
			{
				return isWrapped>0;
			}
		}
		
		protected override void  ValidateFidDetails()
		{
			Text="EF 0505: Vehicles_Used";
			int recordEnd = Pos + (ushort)header.Size;
			last=(ushort)new INTEGER_U16(this);
			int nr=0;
			ushort first=0;
			ushort lastCounter=0;
			isWrapped=0;
			while (Pos<recordEnd  && ! ParseError)
			{
				VehicleRecordNode vn=new VehicleRecordNode(nr++);
				AddChild(vn);
				
				// nr has already been incremented, so nr==1 is the first record, and nr>last+2
				// means the records after the one that follows the newest; each of those must
				// continue its predecessor's counter, and a gap means the buffer did not wrap.
				if(isWrapped==0)
				{				
					if (nr==1)
					{
						CardVehicleRecord cvr=vn.Vehicle;
						first=cvr.VuDataBlockCounter;
					}
					else if(nr>last+2)
					{
						if(!IsConsecutive(lastCounter,vn.Vehicle.VuDataBlockCounter))
						{
							isWrapped=-1;
						}
					}
				}
				
				lastCounter=vn.Vehicle.VuDataBlockCounter;
			}
			// If no gap was found, the buffer counts as wrapped only when the last record's
			// counter runs on into the first record's, for example 57 followed by 58.
			if(isWrapped==0)
			{
				if(IsConsecutive(lastCounter,first))
				{					
					isWrapped=1;
				}
				else
				{
					isWrapped=-1;
				}	
			}
		}
		
		
		/// <summary>
		/// 9999 followed by 0 is treated as consecutive, as is 41 followed by 42.
		/// </summary>
		private bool IsConsecutive(ushort a,ushort b)
		{
			return	a+1==b || (a==9999 && b==0);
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
	
	
	public class  VehicleRecordNode:BsNode
	{
		CardVehicleRecord vehicle;
		int recordNr;
		EventSourceID eventSource;
		ReaderEvent revnt1;
		ReaderEvent revnt2;
		public CardVehicleRecord Vehicle
		{
			get
			{
				return vehicle;
			}
		}
		
		public int RecordNr
		{
			get
			{
				return recordNr;
			}
		}
		
		public EventSourceID EventSource
		{
			get
			{
				return eventSource;
			}
		}
		
		public VehicleRecordNode(int recordNr):base()
		{
			this.recordNr=recordNr;
		}

		protected override void ValidateDetails()
		{
			Text="VehicleRecord "+recordNr;
			vehicle=new CardVehicleRecord(this);
			eventSource=new EventSourceID(vehicle.VehicleRegistration);
			// A first use before 2000 marks an empty slot.
			if (vehicle.VehicleFirstUse.Year<2000)
			{
				msg="empty";
			}
			else
			{
				msg=vehicle.ToString();
			}
		}
		
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			EF0505Node parent=(EF0505Node)Parent;
			
			// Records past the newest pointer produce events only when the parent found the buffer
			// wrapped.
			if(this.recordNr<=parent.VehiclePointerNewestRecord || parent.IsWrapped)
			{
				DateTime  d=vehicle.VehicleFirstUse;
				if(d.Year>=2000)
				{
					log.Debug2(": storing item to list: ");
					
					Event eve=new Event();
					eve.Actuator=new Actuator();
					eve.EventSource=new DradeVik.Tplus.Entities.EventSource();
					eve.EventSourceName=vehicle.VehicleRegistration.ToString();
					eve.EventSourceIdentification=vehicle.VehicleRegistration.Native;
					// A first use at 12:30:45 is stored as 12:29:59, and a last use at 12:30:45 is
					// stored as 12:30:01.
					eve.DateTime=vehicle.VehicleFirstUse.AddSeconds(-vehicle.VehicleFirstUse.Second-1);
					eve.ValidationState=list.CurrentValidationState;
					eve.Comment="start "+msg;
					eve.Reference=new ReferenceData();
					eve.EventType= EventTypes.DriverCard;
					eve.EventSubType=EventSubtypes.VehicleFirstUse;
					eve.Value=vehicle.VehicleOdometerBegin.ToString();
					
					revnt1=new  ReaderEvent(eve);
					list.EventList.Add(revnt1);
					
					eve=new Event();
					eve.Actuator=new Actuator();
					eve.EventSource=new DradeVik.Tplus.Entities.EventSource();
					
					eve.EventSourceName=vehicle.VehicleRegistration.ToString();
					eve.EventSourceIdentification=vehicle.VehicleRegistration.Native;
					eve.DateTime=vehicle.VehicleLastUse.AddSeconds(-vehicle.VehicleLastUse.Second+1);
					eve.ValidationState=list.CurrentValidationState;
					eve.Comment="end "+msg;
					eve.Reference=new ReferenceData();
					eve.EventType= EventTypes.DriverCard;
					eve.EventSubType=EventSubtypes.VehicleLastUse;
					eve.Value=vehicle.VehicleOdometerEnd.ToString();
					
					revnt2=new  ReaderEvent(eve);
					list.EventList.Add(revnt2);
				}	
			}
			return true;
		}
	}	
}
