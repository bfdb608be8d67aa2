/*
 * Parses a STREP 1b block of multi-purpose records. After checking the 0x1B tag, it reads a count
 * of field descriptors, the descriptors themselves and a record count, then adds one
 * MultiPurposeDataNode per record, all sharing the same descriptor array.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser
{
    public class STREP1bNode : Nodes.BsNode
    {
        public SIntB NumberOfDataTypesInARecord { get; private set; }
        public MultiPurposeDataStructure[] DataStructures { get; private set; }
        public string DataStructuresText { get; private set; }

        public SIntW NumberOfRecords { get; private set; }

        protected override bool ValidateDetails()
        {
            Text = "STREP 1b: Multi Purpose Data Records";

            if (!BsUtil.Check(this, 1, 0x1B))
            {
                return false;
            }

            NumberOfDataTypesInARecord = new SIntB(this);

            DataStructures = new MultiPurposeDataStructure[NumberOfDataTypesInARecord];
            DataStructuresText = "";
            for (int i = 0; i < DataStructures.Length; i++)
            {
                // Init is called on the array element itself, so the struct is filled in place.
                DataStructures[i].Init(this);
                DataStructuresText += DataStructures[i].ToString() + "; ";
            }

            NumberOfRecords = new SIntW(this);

            // Record indexes start at 1, and adding stops once ParseError is set.
            for (uint i = 1; i <= NumberOfRecords; i++)
            {
                if (ParseError)
                {
                    break;
                }
                AddChild(new MultiPurposeDataNode(i, DataStructures));
            }

            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Marks the scan as card data.
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.Card;

            return true;
        }
    }
}
