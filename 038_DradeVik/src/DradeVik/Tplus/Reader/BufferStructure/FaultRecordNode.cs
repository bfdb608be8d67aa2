/*
 * Parses one fault record and, if it is not empty, adds a driver-card event whose subtype depends
 * on which file node sits above it.
 */
using System;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class FaultRecordNode:BsNode
	{
		private FaultRecord fault;
		private ReaderEvent revnt1;
		public FaultRecord Fault
		{
			get
			{
				return fault;
			}
		}
		
		protected override void ValidateDetails()
		{
			Text="FaultRecord";
			fault=new FaultRecord(this);
			// A begin time in 1970 marks an empty slot, which is shown as empty and produces no
			// event.
			if(fault.FaultBeginTime.Year==1970)
			{
				msg="empty";
			}
			else
			{
				msg=fault.ToString();
			}
		}
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			if(fault.FaultBeginTime.Year!=1970)
			{
				log.Debug2(": storing item to list: ");
				EventSubtypes eventSubType=EventSubtypes.WorkshopFault;
				// The grandparent's type decides the subtype: EF0502Node gives DriverFault,
				// EF0503Node gives WorkshopFault, and any other type keeps WorkshopFault and logs
				// a warning.
				if(this.Parent.Parent.GetType()==typeof(EF0502Node))
				{
					eventSubType=EventSubtypes.DriverFault;
				}
				else if(this.Parent.Parent.GetType()==typeof(EF0503Node))
				{
					eventSubType=EventSubtypes.WorkshopFault;
				}
				else
				{
					log.Warning(": could not map: "+this.Parent.Parent.GetType()+" to EventSubType, using default");
				}
				
				Event eve=new Event();
				eve.Actuator=new Actuator();
				eve.EventSource=new EventSource();
				eve.EventSourceName=fault.FaultVehicleRegistration.ToString();
				eve.EventSourceIdentification=fault.FaultVehicleRegistration.Native;
				eve.DateTime=fault.FaultBeginTime;
				eve.ValidationState=list.CurrentValidationState;
				eve.Comment=eventSubType.ToString()+" "+fault.FaultType;
				eve.Reference=new ReferenceData();
				eve.EventType= EventTypes.DriverCard;
				eve.EventSubType=eventSubType;
				// Value carries the whole fault as CSV, while the comment holds the subtype and
				// the fault type.
				eve.Value=fault.ToCSV();
				
				revnt1=new  ReaderEvent(eve);
				list.EventList.Add(revnt1);
			}
			return true;
		}
	}
}
