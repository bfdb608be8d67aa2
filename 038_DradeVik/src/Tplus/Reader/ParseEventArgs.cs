using System;
using TachoPlus.Parser.Nodes;

namespace Tplus.Reader
{
    /// <remarks>
    /// Parametresine geçilen olay <paramref name="node"/> bilgisi, okuduğu satır veya olayın bayt karşılığı <paramref name="rawBytes"/>
    /// içinde tam olarak okum belgesinde geçtiği şekli ile korunur.
    /// </remarks>
    public struct ParseEventArgs
    {
        /// <summary>
        /// Holds one parsed event node with its exact raw bytes and file id.
        /// </summary>
        BsNode _node;
        byte[] _rawBytes;

        int _isSigned;
        int _fid;

        public BsNode Node { get { return _node; } }

        /// <returns>Okunan olayın geçtiği haliyle tam okunmamış bayt karşılığıdır.</returns>
        public byte[] ToByteArray()
        {
            return _rawBytes;
        }
        /// <summary>
        /// Flags a package is signed. 
        /// </summary>
        public int Signed { get { return _isSigned; } }
        /// <summary>
        /// File id exactly as passed to the constructor.
        /// </summary>
        public int Fid { get { return _fid; } }

        public ParseEventArgs(BsNode node, byte[] rawBytes, int fid, bool withSignature)
        {
            _node = node;
            _rawBytes = rawBytes;
            _fid = fid;
            // Stored as 1 or 0 rather than bool, so Signed exposes a number.
            _isSigned = withSignature ? 1 : 0;
        }
    }
}
