/*
 * Parses the first-generation detailed speed transfer: a two-byte count of speed blocks, then the
 * blocks, then a 128-byte signature. Each block is handed to the scan buffer before the signature
 * is verified.
 */
using TachoPlus.Security;
using DradeVik.Tplus.TachographBaseTypes;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Security.Gen2;

namespace TachoPlus.Parser.Nodes.TREP
{
    //TREP[04] VuDetailedSpeedData
    public class TREP04Node : TrepBsNode, ITrepX4
    {
        public TREP04Node()
            : base(DataStructureVersion.ASN_1_Gen1)
        { }

        public int VuDetailedSpeedBlocks { get; private set; }
        public List<VuDetailedSpeedBlockRecord> VuDetailedSpeedBlockRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            Text = "TREP 04: Detailed Speed";
            if (!BsUtil.Check(this, 1, TREP_DetailedSpeedNode))
                return false;

            SignDataOffset = Pos;
            VuDetailedSpeedBlocks = (ushort)new INTEGER_U16(this);
            VuDetailedSpeedBlockRecordList = new List<VuDetailedSpeedBlockRecord>(VuDetailedSpeedBlocks);
            // There can be up to 65535 blocks; reading stops early once ParseError is set, which
            // leaves fewer records than VuDetailedSpeedBlocks.
            for (var i = 0; i < VuDetailedSpeedBlocks && !ParseError; i++)
            {
                VuDetailedSpeedBlockRecordList.Add(new VuDetailedSpeedBlockRecord(this));
            }
            SignDataLength = Pos - SignDataOffset;
            Signature = new OCTET_STRING(this, 128);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Blocks reach AddSpeeds in the order they were read; the list must have been filled
            // by ValidateDetails.
            foreach (VuDetailedSpeedBlockRecord rec in VuDetailedSpeedBlockRecordList)
            {
                buffer.AddSpeeds(rec);
            }

            VerifySignature(buffer);
            return true;
        }

    }
}
