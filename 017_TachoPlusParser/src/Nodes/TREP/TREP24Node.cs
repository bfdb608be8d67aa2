/*
 * Parses the detailed speed block tagged 0x24, whose generation is passed in by the caller instead
 * of being fixed to G2. ValidateDetails reads one speed block array as the signed range, followed
 * by the signature record.
 */
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP24Node : TrepBsNode, ITrepX4
    {
        public TREP24Node(DataStructureVersion gen) : base(gen) { }

        public VuDetailedSpeedBlockRecordArray VuDetailedSpeedBlockRecordArray { get; private set; }
        public List<VuDetailedSpeedBlockRecord> VuDetailedSpeedBlockRecordList => VuDetailedSpeedBlockRecordArray.Records;

        protected override bool ValidateDetails()
        {
            Text = "TREP 24: Detailed Speed";
            if (!BsUtil.Check(this, 1, 0x24)) return false;
            SignDataOffset = Pos;

            VuDetailedSpeedBlockRecordArray = new VuDetailedSpeedBlockRecordArray(this);
            
            SignDataLength = Pos - SignDataOffset;
            SignatureRecordArray = new SignatureRecordArray(this);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Hands each speed block to the buffer in stored order before the signature is
            // verified, relying on ValidateDetails having filled the array.
            foreach (VuDetailedSpeedBlockRecord record in VuDetailedSpeedBlockRecordArray.Records)
            {
                buffer.AddSpeeds(record);
            }
            VerifySignature(buffer);
            return true;
        }
    }
}
