/*
 * Handles the record block tagged 0x1a, which holds five groups of records in a fixed order. Each
 * group is a one-byte count followed by that many records. Each record becomes a named
 * AdditionalDataToIMSRecordNode child, numbered from 1 within its group. AddNodeDetails only tags
 * the scan data's reference type as BS.
 */
namespace TachoPlus.Parser
{
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;

    /// <summary>
    /// Additional Data To IMS
    /// </summary>
    public class STREP1aNode : TachoPlus.Parser.Nodes.BsNode
    {
        public byte NoOfMotionConflictRecords { get; set; }
        public byte NoOfIMSisMissingRecords { get; set; }
        public byte NoOfFerryTrainCrossingRecords { get; set; }
        public byte NoOfADRconditionRecords { get; set; }
        public byte NoOfIgnitionStateRecords { get; set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 1a: Additional Data To IMS";
            if (!this.Check(1, 0x1a))
            {
                return false;
            }
            // Each group's count is read only after the previous group's children have been added.
            // The five count-then-children sections must therefore stay in this order.
            this.NoOfMotionConflictRecords = new INTEGER_U8(this);
            // The numbering runs from 1 to the count inclusive. A count of 3 adds children
            // numbered 1, 2 and 3, and a count of 0 adds none.
            for (int i = 1; i <= this.NoOfMotionConflictRecords && !this.ParseError; i++)
            {
                this.AddChild(new AdditionalDataToIMSRecordNode(string.Format("MotionConflictRecord {0}", i)));
            }
            // If ParseError was set earlier, the previous loop adds nothing, but this count is
            // still read.
            this.NoOfIMSisMissingRecords = new INTEGER_U8(this);
            for (int i = 1; i <= this.NoOfIMSisMissingRecords && !this.ParseError; i++)
            {
                this.AddChild(new AdditionalDataToIMSRecordNode(string.Format("IMSisMissingRecords {0}", i)));
            }
            this.NoOfFerryTrainCrossingRecords = new INTEGER_U8(this);
            for (int i = 1; i <= this.NoOfFerryTrainCrossingRecords && !this.ParseError; i++)
            {
                this.AddChild(new AdditionalDataToIMSRecordNode(string.Format("FerryTrainCrossingRecords {0}", i)));
            }
            this.NoOfADRconditionRecords = new INTEGER_U8(this);
            for (int i = 1; i <= this.NoOfADRconditionRecords && !this.ParseError; i++)
            {
                this.AddChild(new AdditionalDataToIMSRecordNode(string.Format("ADRconditionRecords {0}", i)));
            }
            this.NoOfIgnitionStateRecords = new INTEGER_U8(this);
            for (int i = 1; i <= this.NoOfIgnitionStateRecords && !this.ParseError; i++)
            {
                this.AddChild(new AdditionalDataToIMSRecordNode(string.Format("NoOfIgnitionStateRecords {0}", i)));
            }

            // Validation returns true even when ParseError cut a group short.
            return true;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }
    }
}
