/*
 * Parses elementary file 0504, a cyclic buffer of daily activity records. It reads the oldest and
 * newest offsets, copies the data into a new array that starts at the oldest record, and lets
 * CardActivityDailyRecordBufferNode parse that array into daily records up to the newest one. The
 * first and last record dates then go into the list's reference data.
 */
using System;
using System.Windows.Forms;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class EF0504Node:FidBsNode
	{
		
		INTEGER_U16 first;
		INTEGER_U16 last;

		
		public INTEGER_U16 ActivityPointerOldestDayRecord
		{ 
			get
			{
				return first;
			}
		}
		
		
		public INTEGER_U16 ActivityPointerNewestRecord
		{ 
			get
			{
				return last;
			}
		}


		protected override void  ValidateFidDetails()
		{
			Text="EF 0504: Driver_Activity_Data";
			// recordEnd is taken before the two pointers are read, so the data range is the file
			// size minus the pointer bytes.
			int recordEnd = Pos + (ushort)header.Size;
			first=new INTEGER_U16(this);
			last=new INTEGER_U16(this);
			
			int validDataRange=recordEnd-Pos;
			// A negative range, a pointer beyond the range, or a file end past the buffer stops
			// parsing with ParseError.
			if(validDataRange<0
			   || (ushort)first>validDataRange
			   || (ushort)last>validDataRange
			   || recordEnd>((Array)Buffer).Length)
			{
				ParseError=true;
				return;
			}
			// Example with range 100, oldest 30 and newest 10: bytes 0..29 go to tmp[70..99] and
			// bytes 30..99 go to tmp[0..69], so the oldest record starts at 0 and the newest at
			// 100+10-30 = 80.
			int trailingDataLength=validDataRange-(ushort)first;
			int movementDistance=(((ushort)last>=(ushort)first)?
			                      (ushort)last-(ushort)first
			                      :validDataRange+(ushort)last-(ushort)first);

			byte[] tmp=new byte[validDataRange];
			Array.Copy((Array)Buffer,Pos,(Array)tmp,trailingDataLength,(ushort)first);
			Pos+=(ushort)first;
			Array.Copy((Array)Buffer,Pos,(Array)tmp,0,trailingDataLength);
			Pos=recordEnd;

			// The newest record's offset in tmp bounds the child's parsing, and the child is
			// attached only if its Validate returns true.
			CardActivityDailyRecordBufferNode caDailyBufNode=new CardActivityDailyRecordBufferNode(tmp,movementDistance);
			if(caDailyBufNode.Validate())
			{
				Nodes.Add(caDailyBufNode);
				log.Debug2("Added Node: "+caDailyBufNode.GetType());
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
	
	public class CardActivityDailyRecordBufferNode:BsNode
	{
		int validDataRange;
		public int ValidDataRange
		{
			get
			{
				return validDataRange;
			}
		}
		public CardActivityDailyRecordBufferNode(byte[] buffer,int validDataRange):base(buffer)
		{
			this.validDataRange=validDataRange;
		}

		protected override void  ValidateDetails()
		{
			Text="CardActivityDailyRecordBuffer";
			
			// Using <= means a record is also started at exactly the newest offset, so the newest
			// record is parsed too.
			while(Pos<=validDataRange && ! ParseError)
			{
				AddChild(new CardActivityDailyRecordNode());
			}
			// A failed record only ends the loop; the error is cleared and does not stay on this
			// node.
			ParseError=false;
		}
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			//Add ref data
			log.Debug2(": storing logged date range to list: ");
			ReferenceData refData=list.RefData;
			// Records are in oldest-to-newest order, so the first and last children give the date
			// range; with no records, both dates are 1 January 1970.
			if(Nodes.Count>0)
			{
				refData.FirstDateTime=((CardActivityDailyRecordNode)Nodes[0]).RecordDate;
				refData.LastDateTime=((CardActivityDailyRecordNode)Nodes[Nodes.Count-1]).RecordDate;
			}
			else
			{
				log.Debug2(":  no Day activities");
				refData.FirstDateTime=new DateTime(1970,1,1);
				refData.LastDateTime=new DateTime(1970,1,1);
			}
			
			list.RefData=refData;
			log.Debug2(":  date range: "+list.RefData.FirstDateTime+" - "+list.RefData.LastDateTime);
			return true;
		}
	}
	
	
	public class CardActivityDailyRecordNode:BsNode
	{
		INTEGER_U16 previousRecordLength;
		INTEGER_U16 recordLength;
		TimeReal recordDate;
		BCDString_16 dailyPresenceCounter;
		INTEGER_U16 dayDistance;

		public INTEGER_U16 PreviousRecordLength
		{
			get
			{
				return previousRecordLength;
			}
		}
		
		public INTEGER_U16  RecordLength
		{
			get
			{
				return recordLength;
			}
		}
		
		public DateTime RecordDate
		{
			get
			{
				return (DateTime)recordDate;
			}
		}
		
		public BCDString_16 DailyPresenceCounter
		{
			get
			{
				return dailyPresenceCounter;
			}
		}
		
		public INTEGER_U16 DayDistance
		{
			get
			{
				return dayDistance;
			}
		}

		protected override void  ValidateDetails()
		{
			Text="CardActivityDailyRecord";
			int recordStart= Pos;
			
			previousRecordLength= new INTEGER_U16(this);
			recordLength=new INTEGER_U16(this);
			recordDate=new TimeReal(this);
			dailyPresenceCounter=new BCDString_16(this);
			dayDistance=new INTEGER_U16(this);
			msg=RecordDate.ToString();
			
			// A stated length shorter than the fixed fields just read is a parse error; the
			// remaining bytes up to that length become activity changes.
			if(Pos>recordStart+(ushort)recordLength)
			{
				ParseError=true;
			}
			
			while(Pos<recordStart+(ushort)recordLength  && ! ParseError)
			{
				AddChild(new ActivityChangeInfoNode());
			}
		}
	}
}
