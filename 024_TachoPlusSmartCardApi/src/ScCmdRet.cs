/*
 * Holds the outcome of one card command: the return code of the command layer, the two ISO 7816
 * status bytes and the response body. When IsResponseDataObject is set, the body is treated as a
 * BER-TLV data object. GetData, DataLength and DataObjectSize then strip its tag and length
 * header; otherwise they use the body as it is. IsOk is the single success test that callers rely
 * on.
 */
using System;
using System.Text;

namespace TachoPlus.SmartCardApi
{
    public class ScCmdRet
    {
        public int Retval { get; set; }
        public byte[] RawData { get; set; }

        /// <summary>
        /// get the size in bytes of the data object header containing this command's return data
        /// </summary>
        /// <returns></returns>
        public int GetDataObjectHeaderSize()
        {
            int l = RawData?.Length ?? 0;
            // The header size follows the BER-TLV length forms. It is one tag byte plus one length
            // byte, or three bytes when the second byte is 0x81 and the length sits in the third.
            // Example: 53 81 C8 ... gives 3, 53 40 ... gives 2, a single byte gives 1, and an
            // empty or non-data-object reply gives 0.
            return IsResponseDataObject && l > 0
                ? (l > 1 ? ((RawData?[1] == 0x81) ? 3 : 2) : 1)
                : 0;
        }

        /// <summary>
        /// returns the index of the byte containing the length of the data object containted in this command's return data
        /// </summary>
        private int DataObjectSizeByteIndex => (GetDataObjectHeaderSize() > 0 && GetDataObjectHeaderSize() == 2) ? 1 : 2;

        /// <summary>
        /// returns the size in bytes of the data object containted in this command's return data; returns 0 if this command doesn't return a data object
        /// </summary>
        public byte DataObjectSize => IsResponseDataObject
            ? (byte)((RawData?.Length - GetDataObjectHeaderSize()) ?? 0)
            : (byte)0;

        /// <summary>
        /// returns the data type of the data object containted in this command's return data; returns 0 if this command doesn't return a data object
        /// </summary>
        public byte DataObjectTag => (IsResponseDataObject && RawData?.Length > 0) ? RawData[0] : (byte)0;

        /// <summary>
        /// Set by the sender before the reply arrives. It decides whether the length, tag and data
        /// members strip a TLV header. DataObjectSize is cast to byte, so only the low eight bits
        /// of the payload length are kept.
        /// </summary>
        public bool IsResponseDataObject { get; set; }
        public byte SW1 { get; set; }
        public byte SW2 { get; set; }

        /// <summary>
        /// Accepts 9000, any 61xx (more bytes available) and 6282 (end of file reached before the
        /// requested length). A short final read therefore still counts as success.
        /// </summary>
        public bool IsOk => IsNormalProcessing || IsNormalProcessingWarning || Is6282;

        public bool IsNormalProcessing => (SW1 == 0x90 && SW2 == 0);

        public bool IsNormalProcessingWarning => SW1 == 0x61;

        public bool Is6282 => (SW1 == 0x62 && SW2 == 0x82);

        public int DataLength
        {
            get
            {
                if (RawData != null)
                {
                    if (!IsResponseDataObject)
                        return RawData.Length;
                    else
                        return RawData.Length - GetDataObjectHeaderSize();
                }
                else
                    return 0;
            }
        }

        public byte[] GetData()
        {
            // A new headerless array is built only for a data object with a non-empty payload. In
            // every other case the RawData reference itself is returned, which may be null.
            if (IsResponseDataObject && RawData != null)
            {
                var dataLength = RawData.Length - GetDataObjectHeaderSize();
                if (dataLength > 0)
                {
                    var headerlessData = new byte[dataLength];
                    Buffer.BlockCopy(RawData, GetDataObjectHeaderSize(), headerlessData, 0, dataLength);
                    return headerlessData;
                }
            }
            return RawData;
        }
        public override string ToString()
        {
            return RawData != null
                ? Encoding.Default.GetString(RawData)
                : "";
        }
        /// <summary>
        /// Trims trailing CR and LF characters before splitting on CRLF, so a final line break does
        /// not add an empty last entry.
        /// </summary>
        internal string[] ToStringLines() => System.Text.RegularExpressions.Regex.Split(ToString().TrimEnd("\r\n".ToCharArray()), "\r\n");
    }
}
