/*
 * The members of BsUtil that came after the 1.0.2 snapshot: the mismatch exception of the reference
 * readers, and the search for a byte sequence in a raw dump (the tree viewer uses it to find where a
 * Gen1 driver card file starts).
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public static partial class BsUtil
    {
        /// <summary>
        /// EF 0501 (Application_Identification) of a Gen1 driver card file: FID 05 01, tag 00 (data),
        /// length 00 0A, then the first data byte, typeOfTachographCardId (1 = driver card). In a raw
        /// dump it marks the start of the card data.
        /// </summary>
        public static readonly byte[] SequenceEF0501CardGen1 = { 0x05, 0x01, 0x00, 0x00, 0x0A, 0x01 };

        /// <summary>
        /// The exception the INTEGER_Uxx reference readers throw when the value found is not the one
        /// expected; the cursor has not moved.
        /// </summary>
        public static ApplicationException Mismatch(ulong reference, ulong found)
        {
            return new ApplicationException("expected: " + ToXString(reference) + " is:" + ToXString(found));
        }

        /// <summary>
        /// Index of the first place at or after start where seq stands in buffer, with the byte at
        /// seq[variableIndex] allowed anywhere in minValue..maxValue (a card type, for example, where
        /// the rest of the sequence is fixed). -1 when there is none.
        /// </summary>
        public static int FindSequenceVariable(byte[] buffer, int start, byte[] seq, int variableIndex, byte minValue, byte maxValue)
        {
            if (buffer == null || seq == null || seq.Length == 0)
            {
                return -1;
            }
            for (int i = Math.Max(start, 0); i <= buffer.Length - seq.Length; i++)
            {
                int j = 0;
                for (; j < seq.Length; j++)
                {
                    byte value = buffer[i + j];
                    if (j == variableIndex)
                    {
                        if (value < minValue || value > maxValue)
                        {
                            break;
                        }
                    }
                    else if (value != seq[j])
                    {
                        break;
                    }
                }
                if (j == seq.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
