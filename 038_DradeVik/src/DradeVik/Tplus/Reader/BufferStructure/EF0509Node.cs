/*
 * Parses elementary file 0509 as a single 16-bit count of calibrations since the last download,
 * shown as the node message; collecting events only verifies the signature.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0509Node:FidBsNode
	{
		
		ushort noOfCalibrationsSinceDownload;

		
		public ushort NoOfCalibrationsSinceDownload
		{
			get
			{
				return noOfCalibrationsSinceDownload;
			}
		}
		
		
		protected override void ValidateFidDetails()
		{
			this.Text="EF0509: Workshop_Card_Download";
			noOfCalibrationsSinceDownload= (ushort) new INTEGER_U16(this);
			msg=noOfCalibrationsSinceDownload.ToString();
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
