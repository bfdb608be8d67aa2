/*
 * Splits the EF 0522 card file into specific-condition record children until header.Size bytes are
 * used; during event collection it only checks its signature.
 */
using System.Windows.Forms;

using DradeVik.Tplus.Common;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF0522Node : FidBsNode
	{
        protected override void ValidateFidDetails()
        {
            Text = "EF 0522: Specific_Conditions";
            int endPos = Pos + header.Size;
            int ctr = 0;
            while (Pos < endPos && ParseError == false)
            {
                // Each child gets a zero-based integer index and the SpecificCondition event type;
                // the loop ends once Pos reaches endPos or ParseError is set.
                AddChild(new SpecificConditionRecordNode(ctr++, EventTypes.SpecificCondition));
            }
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            return VerifySignature(list);
        }

        public ValidationStates SignatureValidationState { get { return signatureValidationState; } }
    }
}
