/*
 * Parses one workshop card calibration record and turns it into a driver-card event for the
 * calibrated vehicle when events are collected.
 */
using System;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class WorkshopCardCalibrationRecordNode:BsNode
	{
		string name;
		WorkshopCardCalibrationRecord workshopCardCalibrationRecord;
		ReaderEvent revnt1;

		public string Name
		{ 
			get
			{
				return this.name;
			}
		}
		
		public WorkshopCardCalibrationRecord WorkshopCardCalibrationRecordVal
		{
			get
			{
				return workshopCardCalibrationRecord;
			}
		}

		
		/// <summary>
		/// name is the index text given by the parent, and it is shown in the node label.
		/// </summary>
		public WorkshopCardCalibrationRecordNode(string name):base()
		{
			this.name=name;
		}

		
		protected override void  ValidateDetails()
		{
			Text="WorkshopCardCalibrationRecordNode "+this.name+":";
			workshopCardCalibrationRecord=new WorkshopCardCalibrationRecord(this);
		}
		
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			// Unlike place and fault records, no empty-record check is made here, so every parsed
			// record produces an event.
			log.Debug2(": storing item to list: ");
			
			Event eve=new Event();
			eve.Actuator=new Actuator();
			eve.EventSource=new EventSource();
			
			eve.EventSourceName=this.workshopCardCalibrationRecord.CalibrationRecordVal.VehicleRegistrationIdentificationVal.ToString();
			eve.EventSourceIdentification=this.workshopCardCalibrationRecord.CalibrationRecordVal.VehicleRegistrationIdentificationVal.Native;
			// The event time is the calibration's old time value, and Value is the calibration
			// purpose as its byte number; the validation state is whatever the list currently
			// holds.
			eve.DateTime=this.workshopCardCalibrationRecord.CalibrationRecordVal.OldTimeValue;
			eve.ValidationState=list.CurrentValidationState;
			eve.Comment=this.workshopCardCalibrationRecord.CalibrationPurposeVal.ToString();
			eve.Reference=new ReferenceData();
			eve.EventType=EventTypes.DriverCard;
			eve.EventSubType=EventSubtypes.WorkshopCardCalibrationRecord;
			eve.Value=( (byte)this.workshopCardCalibrationRecord.CalibrationPurposeVal).ToString();
			
			revnt1=new  ReaderEvent(eve);
			list.EventList.Add(revnt1);
			
			return true;
		}
	}
}
