/*
 * Reads consecutive TREP blocks of vehicle unit data until the buffer ends or a child fails. Each
 * block begins with a marker byte followed by a type byte. The type byte is only peeked, and the
 * matching TREP node then reads it again as part of its own validation. A type 6 block ends the
 * list.
 */
using System;

using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// class representing the vehicle unit data
    /// </summary>
    public class FahreinheitNode : BsNode
    {

        /// <summary>
        /// Checks BfStructure for TREP blocks
        /// </summary>
        protected override void ValidateDetails()
        {
            this.Text="Fahreinheit";
            // The loop also stops as soon as a child fails, because AddChild copies the child's
            // ParseError onto this node.
            while (this.Pos < this.Buffer.Length && !ParseError)
            {
                byte sig;

                // Special Treatment of Debug Demo Daten
                if (BsNode.Debug)
                {
                    sig = (byte)new INTEGER_U8(this);
                    if (sig != 118)
                    {
                        // In debug mode a missing marker just ends the list; stepping back one
                        // byte leaves the non-marker byte unconsumed for the next parser.
                        this.Pos -= 1;
                        break;
                    }
                }
                else {
                    BsUtil.Check(this, 1, 118);
                }

                // get Type without Advance
                int posSav = this.Pos;
                byte tag = (byte)new INTEGER_U8(this);
                // Pos must be restored because every TREP node starts by checking its own type
                // byte with BsUtil.Check.
                this.Pos = posSav;

                switch (tag)
                {
                    case 0x01:
                        AddChild(new TREP01Node());
                        break;
                    case 0x02:
                        AddChild(new TREP02Node());
                        break;
                    case 0x03:
                        AddChild(new TREP03Node());
                        break;
                    case 0x04:
                        AddChild(new TREP04Node());
                        break;
                    case 0x05:
                        AddChild(new TREP05Node());
                        break;
                    case 0x06:
                        AddChild(new TREP06Node());
                        // A type 6 block is the last one, so the method returns without looking
                        // for another marker.
                        return;
                    default:
                       // An unknown type ends the list; outside debug mode it also fails this
                       // node, so DigtachoNode's AddOptionalChild drops it.
                       if (!BsNode.Debug) ParseError = true;
                        return;
                }
            }
            return;
        }
    }
}
