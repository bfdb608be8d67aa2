/*
 * Base for signed TREP blocks. During validation a subclass records the start and length of its
 * signed bytes and reads the signature. VerifySignature later checks that byte range of the shared
 * Buffer against the equipment certificate of the sibling TREP01Node, and stores the outcome on
 * the node and on the DBBuffer.
 */
using System;

using DradeVik.Tplus.Security;
using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// base class for Trep nodes with signature 
    /// </summary>
    public class TrepBsNode : BsNode
    {
        #region Attributes
        protected ValidationStates signatureValidationState;
        protected OCTET_STRING signature;

        // Range for signature verification
        protected int signDataOffset;
        /// <summary>
        /// Number of bytes from signDataOffset up to the start of the signature.
        /// </summary>
        protected int signDataLength;
        #endregion

        /// <summary>
        /// verifies signature of sub class
        /// </summary>
        /// <param name="list">buffer receiving the validation state</param>
        protected bool VerifySignature(DBAdapter.DBBuffer list)
        {
            log.Debug2("Checking Signature for: " + Text);
            // This default applies when no TREP01 sibling is found, so a stale state from an
            // earlier call never remains.
            signatureValidationState = ValidationStates.NotSignedWithEquipment;

            //search TREP01 and use its certificate 
            TREP01Node TREP01=(TREP01Node)this.GetNodeAtTypePath("../TREP01Node");
            // The path "../TREP01Node" goes up to the parent and then to its first TREP01Node
            // child, so TREP01 checks its own signature the same way.
            if (TREP01 != null)
            {
                signatureValidationState = TREP01.EquipmentCertificate.VerifyData(signature.Native,
                    Buffer, signDataOffset, signDataLength);
                // States ordered below NoValidityInformation count as failures. Only a warning is
                // logged, and the state is still stored.
                if (signatureValidationState < ValidationStates.NoValidityInformation)
                {
                    log.Warning("Signature Verification failed for:" + Text); 
                }
                 else
                {
                    log.Debug2("Signature OK for:" + Text);
                }
            }
            else
            {
                log.Warning("No Certificate (TREP01) Node found");
            }
            if (list != null)
            {
                list.CurrentValidationState = signatureValidationState;
                // The buffer's overall state keeps the lowest state seen across all blocks, while
                // CurrentValidationState holds only this block's state.
                list.ValidationState = list.ValidationState < signatureValidationState ? list.ValidationState : signatureValidationState;
            }
            return true;
        }
    }
}
