/*
 * Base for elementary file nodes: it parses the file header, lets a subclass parse the body, and
 * then adds an optional signature child. VerifySignature checks that signature against the
 * certificate in a sibling EFC100Node and records the outcome on the event list.
 */
using System;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class FidBsNode:BsNode
	{
		protected uint fid;
		protected string name;
		protected EFHeaderNode header;
		protected ValidationStates signatureValidationState;
		protected OCTET_STRING val;

		
		protected override void ValidateDetails()
		{
			header=new EFHeaderNode();
			AddChild(header);
			fid=(uint) header.Id;
			Text=string.Format("EF {0}: ",fid.ToString("X"));
			ValidateFidDetails();
			AddOptionalChild(new CardSignatureNode(fid));
		}

		
		/// <summary>
		/// The default body parse reads the whole file size as raw bytes.
		/// </summary>
		protected virtual void ValidateFidDetails()
		{
			val = new OCTET_STRING(this,(ushort)header.Size);
		}

		
		protected bool VerifySignature(DBBuffer list)
		{
			log.Debug2("Checking Signature for FID: "+fid.ToString("X"));
			
			// The state starts as Invalid, so a missing signature or certificate leaves it
			// Invalid.
			signatureValidationState=ValidationStates.Invalid;
			CardSignatureNode signatureNode=(CardSignatureNode)GetNodeAtTypePath("CardSignatureNode");
			if(signatureNode==null)
			{
				log.Warning("No Signature Node found for FID: "+fid.ToString("X"));
			}
			
			CertificateNode certificateNode=(CertificateNode) GetNodeAtTypePath("../EFC100Node/CertificateNode");
			if(certificateNode==null)
			{
				log.Warning("No Certificate Node found");
			}
			
			if(signatureNode!=null && certificateNode!=null)
			{
				signatureValidationState=certificateNode.CertificateContentVal.
					VerifyData((byte[])signatureNode.Signature,Buffer,header.Pos,(ushort)header.Size);
				
				// Any state ordered below OKCA counts as a failure.
				if((int)signatureValidationState<(int)ValidationStates.OKCA)
				{
					log.Warning("Signature Verification failed for FID:"+fid.ToString("X"));
				}
				else
				{
					log.Debug2("Signature OK for FID:"+fid.ToString("X"));
				}
			}
			
			if(list!=null)
			{
				list.CurrentValidationState=signatureValidationState;
				// ValidationState keeps the lower of its old and new values (3 and 1 give 1),
				// while CurrentValidationState holds this file's result alone.
				list.ValidationState=((int)list.ValidationState<(int)signatureValidationState
				                      ?list.ValidationState:signatureValidationState);
			}
			return true;
		}
	}
}
