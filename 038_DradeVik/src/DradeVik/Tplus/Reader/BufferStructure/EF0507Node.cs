/*
 * Parses elementary file 0507, the current usage, into a CardCurrentUse record shown as the node
 * message; collecting events only verifies the file's signature.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0507Node:FidBsNode
	{
		
		CardCurrentUse cardCurrentUse;

		
		public CardCurrentUse CardCurrentUse
		{
			get
			{
				return cardCurrentUse;
			}
		}

		
		protected override void ValidateFidDetails()
		{
			this.Text="EF 0507: Current_Usage";
			cardCurrentUse=new CardCurrentUse(this);
			msg=cardCurrentUse.ToString();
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
