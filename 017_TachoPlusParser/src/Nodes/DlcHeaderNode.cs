/*
 * Reads a fixed 54-byte DLC header as raw bytes and leaves the message empty.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes
{
    public class DlcHeaderNode : BsNode
    {
        public OCTET_STRING Val { get { return val; } }
        private OCTET_STRING val;
        protected override bool ValidateDetails()
        {
            Text = "DlcHeader";

            val = new OCTET_STRING(this, 54);

	        Message = "";

            return true;

        }
    }
}
