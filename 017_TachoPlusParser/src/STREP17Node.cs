/*
 * Keeps a STREP 17 block undecoded: after a one-byte id, it takes as Data every byte up to the
 * next 0x76 followed by a byte below 32 other than 0x14, or up to the end of the buffer.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser
{
    public class STREP17Node : Nodes.BsNode
    {
        /// <summary>
        ///Not implemented
        /// </summary>
        private OCTET_STRING _data;
        public OCTET_STRING Data
        {
            get { return _data; }
        }

        protected override bool ValidateDetails()
        {
            var Id = (string)new OCTET_STRING(this, 1);
            Text = "STREP " + Id + ": not implemented ";

            var TempPos = Pos;
            while (++TempPos < Buffer.Length)
            {
                if (TempPos < Buffer.Length - 1
                    && Buffer[TempPos] == 0x76 && Buffer[TempPos + 1] < 32 && Buffer[TempPos + 1] != 0x14)
                {
                    break;
                }
            }
            // Example: Pos 100 and a marker at 140 give 40 bytes, and the marker is left for the
            // next node.
            _data = new OCTET_STRING(this, TempPos - Pos);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            return true;
        }
    }
}
