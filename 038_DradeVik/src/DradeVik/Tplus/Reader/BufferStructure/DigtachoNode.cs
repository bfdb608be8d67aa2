/*
 * Validates a whole download as an optional vehicle unit block, an optional card block and, if
 * anything was consumed, another vehicle unit block. It fails when nothing parsed or, outside
 * debug mode, when bytes remain.
 */
using System;

using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// complte digitacho downloads of vehicle units
    /// </summary>
    public class DigtachoNode : BsNode
    {
        protected override void ValidateDetails()
        {
            this.Text="DigiTacho";
            int posSav = this.Pos;

            AddOptionalChild(new FahreinheitNode());
            AddOptionalChild(new CardNode());

            if (this.Pos > posSav)
            {
                AddOptionalChild(new FahreinheitNode());
            }

            if (posSav == this.Pos)
            {
                 ParseError = true;
            }

            // no additional data in buffer?
            if (this.Pos < this.Buffer.Length && !BsNode.Debug)
            {
                // Debug mode allows trailing bytes after the last block.
                this.ParseError = true;
            }
        }
    }
}
