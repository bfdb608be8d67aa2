/*
 * Reads the DIR file as a fixed 20-byte octet string without storing its value.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes.EF
{
    public class EF2F00DIR : FidBsNode
    {
        public const int Size = 20;

        protected override void ValidateFidDetails()
        {
            Text = "EF DIR";
            new OCTET_STRING(this, EF2F00DIR.Size);
        }
    }
}
