/*
 * Parses the record block tagged 0x19 into detailed speed blocks. A 16-bit count is followed by
 * that many VuDetailedSpeedBlockRecord entries, read one after another from this node's buffer.
 * AddNodeDetails only tags the scan data's reference type as BS.
 */
namespace TachoPlus.Parser
{
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;
    using DradeVik.Tplus.Entities;

    /// <summary>
    /// VuDetailedSpeed
    /// </summary>
    public class STREP19Node : TachoPlus.Parser.Nodes.BsNode
    {
        public int VuDetailedSpeedBlocks { get; private set; }
        public List<VuDetailedSpeedBlockRecord> VuDetailedSpeedBlockRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 19: Detailed Speed";
            if (!this.Check(1, 0x19))
            {
                return false;
            }
            // The count comes from a 16-bit field, so it ranges from 0 to 65535.
            this.VuDetailedSpeedBlocks = new INTEGER_U16(this);
            this.VuDetailedSpeedBlockRecordList = new List<VuDetailedSpeedBlockRecord>(this.VuDetailedSpeedBlocks);
            // Reading stops at the first ParseError, and validation still returns true with the
            // blocks read so far.
            for (int i = 0; i < this.VuDetailedSpeedBlocks && !this.ParseError; i++)
            {
                this.VuDetailedSpeedBlockRecordList.Add(new VuDetailedSpeedBlockRecord(this));

            }
            return true;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }
    }
}
