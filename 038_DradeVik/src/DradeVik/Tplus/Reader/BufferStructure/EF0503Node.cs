/*
 * Parses elementary file 0503 as two FaultRecordsNode children named 1 and 2, each given half of
 * the file size (a 600-byte file gives 300 each), and stops once ParseError is set; collecting
 * events only verifies the signature.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0503Node:FidBsNode 
	{
		protected override void ValidateFidDetails()
		{
			this.Text = "EF 0503: Faults_Data";
			for(int i=1; i<=2 && ! this.ParseError; i++)
			{
				AddChild(new FaultRecordsNode(i.ToString(),(ushort)header.Size/2));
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
