using System;
using Galvira;

namespace Galvira.SmartCard.PcSc
{
    public class SCardPinBlock {
        public SCardPinAttributes Attributes;
        public int PINBlockLength;
        public int NbCharMin;
        public int NbCharMax;
        public int PINBitOffset;
        public int NbCharBitLength;
        public int NbCharBitOffset;

        // Format byte of the PIN block:
        //  bit 7    is 1 if the PIN offset is given in bytes, 0 if in bits
        //  bits 6-3 are the offset to the PIN field
        //  bit 2    is 1 if right-justified, 0 if left-justified
        //  bits 1-0 are 01 for BCD, 10 for ASCII
        internal byte GetPinFormatString() {
            byte bPinFormatString;
            // A byte-aligned offset is stored in bytes with bit 7 set, so it can reach 15 bytes.
            // For example, PINBitOffset 16 gives 0x80 + (2 << 3) = 0x90.
            if ((PINBitOffset & 0x7) == 0) {
                int nbOffset = PINBitOffset >> 3;
                if (nbOffset > 15) {
                    throw new NotSupportedException("SCardPinBlock.PINBitOffset");
                }
                bPinFormatString = (byte) (0x80 + (nbOffset << 3));
            } else {
                // An unaligned offset stays in bits and must fit the 4-bit field. For example, 5
                // gives 0x28.
                if (PINBitOffset > 15) {
                    throw new NotSupportedException("SCardPinBlock.PINBitOffset");
                }
                bPinFormatString = (byte) (PINBitOffset << 3);
            }

            if ((Attributes & SCardPinAttributes.RightJustified) != 0) {
                bPinFormatString |= 4;
            }

            // BCD is tested first, so it wins when both BCD and Ascii are set. If neither is set,
            // no encoding can be chosen.
            if ((Attributes & SCardPinAttributes.BCD) != 0) {
                bPinFormatString |= 1;
            } else if ((Attributes & SCardPinAttributes.Ascii) != 0) {
                bPinFormatString |= 2;
            } else {
                throw new NotSupportedException("SCardPinBlock.Attributes");
            }

            return bPinFormatString;
        }

        //
        // Get the byte containing length info of the PIN block:
        //  the high nibble is the size of the PIN length field in bits,
        //  the low nibble is the size of the PIN block in bytes
        //
        internal byte GetPinBlockString() {
            if (NbCharBitLength > 15) {
                throw new NotSupportedException("SCardPinBlock.NbCharBitLength");
            }

            if (PINBlockLength > 15) {
                throw new NotSupportedException("SCardPinBlock.PINBlockLength");
            }

            // For example, a length field of 4 bits in an 8-byte block gives 0x48.
            return (byte) ((NbCharBitLength << 4) | (PINBlockLength));
        }

        //
        // Get the byte containing the offset to the PIN length, in bits
        //
        internal byte GetPinLengthFormat() {
            if (NbCharBitOffset > 15) {
                throw new NotSupportedException("SCardPinBlock.NbCharBitOffset");
            }

            return (byte) NbCharBitOffset;
        }

    }
}
