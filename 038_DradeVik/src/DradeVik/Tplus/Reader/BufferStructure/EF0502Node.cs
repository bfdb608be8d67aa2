/*
 * Parses elementary file 0502 as six FaultRecordsNode children named 1 to 6, each given a sixth of
 * the file size (a 1200-byte file gives 200 each), and stops once ParseError is set; collecting
 * events only verifies the signature.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0502Node:FidBsNode
	{
		
		protected override void ValidateFidDetails()
		{
			this.Text = "EF 0502: Events_Data";
			for(int i=1; i<=6 && ! this.ParseError; i++)
			{
				AddChild(new FaultRecordsNode(i.ToString(),(ushort)header.Size/6));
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
