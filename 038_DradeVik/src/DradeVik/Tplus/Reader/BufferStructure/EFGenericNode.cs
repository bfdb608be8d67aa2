/*
 * Holds any elementary file without its own node as the raw bytes from the base parse; its
 * signature is checked without changing any list's state.
 */
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EFGenericNode:FidBsNode
	{
		

		public OCTET_STRING Val
		{
			get
			{
				return val;
			}
		}
		
		public ValidationStates SignatureValidationState
		{
			get
			{
				return signatureValidationState;
			}
		
		}
		
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			VerifySignature(null);
			return true;
		}
	}
}
