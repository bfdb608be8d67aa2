/*
 * Parses a STREP 1c block. After checking the 0x1C tag, it reads a one-byte count and adds that
 * many ConfigurationRecordNode children, named by their 0-based index, stopping early once
 * ParseError is set. AddNodeDetails marks the scan as card data.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser
{
    public class STREP1cNode : Nodes.BsNode
    {
        public byte NoOfConfigurationRecords { get; private set; }// by 2.3.1: 64 records

        protected override bool ValidateDetails()
        {
            Text = "STREP 1c: Configuration Records";
            if (!BsUtil.Check(this, 1, 0x1C))
            {
                return false;
            }
            NoOfConfigurationRecords = (byte)new SIntB(this);

            //There could be different amounts in different versions.
            for (int i = 0; i < NoOfConfigurationRecords && !ParseError; i++)
            {
                AddChild(new ConfigurationRecordNode(i.ToString()));
            }

            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.Card;

            return true;
        }
    }
}
