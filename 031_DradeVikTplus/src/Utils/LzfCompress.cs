/*
 * LZF compression (the liblzf format): a control byte below 32 starts a run of ctrl+1 literal
 * bytes; otherwise its top three bits give a match length (7 = one more length byte follows) and
 * its low five bits with the next byte a back offset, and length+2 bytes are copied from
 * offset+1 bytes back. Both methods return the number of bytes written, or 0 when the output
 * buffer is too small (StringUtils.Decompress then retries with a bigger buffer).
 */
namespace DradeVik.Tplus.Utils
{
    public class LzfCompress
    {
        private const int HashLog = 14;
        private const int HashSize = 1 << HashLog;
        private const int MaxLiteral = 1 << 5;
        private const int MaxOffset = 1 << 13;
        private const int MaxBackRef = (1 << 8) + (1 << 3);

        private readonly int[] _hashTable = new int[HashSize];

        private static int Hash(byte[] data, int pos)
        {
            int v = (data[pos] << 16) | (data[pos + 1] << 8) | data[pos + 2];
            return ((v >> (24 - HashLog)) ^ (v * 0x9E37)) & (HashSize - 1);
        }

        public int Compress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            for (int i = 0; i < HashSize; i++)
                _hashTable[i] = -1;

            int iIdx = 0;
            int oIdx = 0;
            int lit = 0;            // literals in the open run
            int litCtrl = oIdx++;   // place of the open run's control byte
            if (outputLength < 1 && inputLength > 0) return 0;

            while (iIdx < inputLength)
            {
                int reference = -1;
                if (iIdx + 2 < inputLength)
                {
                    int h = Hash(input, iIdx);
                    reference = _hashTable[h];
                    _hashTable[h] = iIdx;
                }

                int off = reference >= 0 ? iIdx - reference - 1 : -1;
                if (reference >= 0 && off < MaxOffset
                    && input[reference] == input[iIdx] && input[reference + 1] == input[iIdx + 1] && input[reference + 2] == input[iIdx + 2])
                {
                    int maxLen = inputLength - iIdx - 2;
                    if (maxLen > MaxBackRef - 2) maxLen = MaxBackRef - 2;
                    // len counts the matched bytes after the first two (at most 7 + 255)
                    int len = 1;
                    while (len < maxLen && input[reference + len + 2] == input[iIdx + len + 2])
                        len++;

                    // close the open literal run (drop its control byte when empty)
                    if (lit == 0) oIdx--;
                    else output[litCtrl] = (byte)(lit - 1);

                    if (oIdx + 3 + 1 > outputLength) return 0;
                    if (len < 7)
                    {
                        output[oIdx++] = (byte)((off >> 8) + (len << 5));
                    }
                    else
                    {
                        output[oIdx++] = (byte)((off >> 8) + (7 << 5));
                        output[oIdx++] = (byte)(len - 7);
                    }
                    output[oIdx++] = (byte)off;

                    iIdx += len + 2;
                    lit = 0;
                    litCtrl = oIdx++;
                }
                else
                {
                    if (oIdx + 1 > outputLength) return 0;
                    output[oIdx++] = input[iIdx++];
                    lit++;
                    if (lit == MaxLiteral)
                    {
                        output[litCtrl] = MaxLiteral - 1;
                        lit = 0;
                        if (oIdx + 1 > outputLength) return 0;
                        litCtrl = oIdx++;
                    }
                }
            }

            if (lit == 0) oIdx--;
            else output[litCtrl] = (byte)(lit - 1);
            return oIdx < 0 ? 0 : oIdx;
        }

        public int Decompress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            int iIdx = 0;
            int oIdx = 0;
            while (iIdx < inputLength)
            {
                int ctrl = input[iIdx++];
                if (ctrl < MaxLiteral)
                {
                    ctrl++;
                    if (oIdx + ctrl > outputLength || iIdx + ctrl > inputLength) return 0;
                    System.Array.Copy(input, iIdx, output, oIdx, ctrl);
                    iIdx += ctrl;
                    oIdx += ctrl;
                }
                else
                {
                    int len = ctrl >> 5;
                    if (len == 7)
                    {
                        if (iIdx >= inputLength) return 0;
                        len += input[iIdx++];
                    }
                    if (iIdx >= inputLength) return 0;
                    int reference = oIdx - ((ctrl & 0x1f) << 8) - input[iIdx++] - 1;
                    len += 2;
                    if (oIdx + len > outputLength || reference < 0) return 0;
                    // byte by byte: the source may overlap what is being written
                    for (int i = 0; i < len; i++)
                        output[oIdx++] = output[reference++];
                }
            }
            return oIdx;
        }
    }
}
