/*
 * A node with a settable OCTET_STRING Val, which no code here assigns.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes.EF
{
    public class EFGenericNode : FidBsNode
    {
        #region Properties
        public OCTET_STRING Val { get; set; }
        #endregion
    }
}
