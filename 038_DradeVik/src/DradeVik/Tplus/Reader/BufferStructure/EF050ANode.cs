/*
 * Parses the calibration elementary file: a 16-bit total count, a one-byte newest-record pointer,
 * and then WorkshopCardCalibrationRecordNode children numbered from 0 until the file size is used.
 * Collecting events only verifies the signature.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF050ANode:FidBsNode
	{
		
		ushort calibrationTotalNumber;
		ushort last;

		
		public ushort CalibrationTotalNumber
		{
			get
			{
				return calibrationTotalNumber;
			}
		}	
		
		
		public ushort CalibrationPointerNewestRecord
		{
			get
			{
				return last;
			}
		}

		
		protected override void ValidateFidDetails()
		{
			Text="EF 050B: Calibration";
			// The end is taken before the count and the pointer are read, so both count toward the
			// file size.
			int recordEnd = Pos + (ushort)header.Size;
			calibrationTotalNumber=(ushort)new INTEGER_U16(this);
			last=(byte)new INTEGER_U8(this);
			int nr=0;
			while (Pos<recordEnd  && ! ParseError)
			{
				this.AddChild(new WorkshopCardCalibrationRecordNode(nr++.ToString()));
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
}
