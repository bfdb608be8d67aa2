/*
 * Parses elementary file 050E as the time of the last card download, shown as the node message.
 */
using System;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	
	public class EF050ENode:FidBsNode
	{
		
		DateTime lastCardDownload;

		
		public DateTime LastCardDownload
		{
			get
			{
				return lastCardDownload;
			}
		}

		
		protected override void ValidateFidDetails()
		{
			Text="EF050E: Card_Download";
			lastCardDownload=(DateTime) new TimeReal(this);
			msg=lastCardDownload.ToString();
		}
		
		
		protected override bool AddReaderEventDetails(DBBuffer list)
		{
			// Without a signature child, this returns without calling VerifySignature, so the
			// list's validation states stay unchanged rather than being lowered to Invalid.
			CardSignatureNode signatureNode=(CardSignatureNode)GetNodeAtTypePath("CardSignatureNode");
			if(signatureNode==null)
			{
				log.Warning("No Signature Node found for FID: "+fid.ToString("X"));
				return true;
			}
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
