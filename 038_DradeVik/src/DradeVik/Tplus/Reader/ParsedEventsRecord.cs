/*
 * ParseEventArgs carries a parsed node with its raw bytes, file identifier and a signed flag.
 * ParsedEventsRecord tracks a fixed set of integer keys, each starting as not yet parsed.
 */
using System;
using System.Collections;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.BufferStructure;


namespace DradeVik.Tplus.Reader
{
    public struct ParseEventArgs
    {
        private BsNode _node;
        
        private byte[] _rawBytes;

        private int _isSigned; //1 -> signed, 0 -> unsigned

        private int _fid; //filesystem identifier

        public BsNode Node { get { return _node; } }

        /// <summary>
        /// Returns the stored array itself, so changes made by the caller are seen through this
        /// struct.
        /// </summary>
        public byte[] ToByteArray()
        {
            return _rawBytes;
        }

        public int Signed { get { return _isSigned; } }

        public int Fid { get { return _fid; } }

        public ParseEventArgs(BsNode node, byte[] rawBytes, int fid, bool withSignature)
        {
            _node = node;
            _rawBytes = rawBytes;
            _fid = fid;
            _isSigned = (withSignature == true) ? 1 : 0;
        }
    }

    public class ParsedEventsRecord
    {

        private Hashtable _hashTbl;

        /// <summary>
        /// Gets a value that specifies if event is already parsed.
        /// </summary>
        public bool this[int key]
        {
            get
            {
                // Reading an unknown key throws ArgumentOutOfRangeException, but setting one adds
                // it to the table.
                if(!_hashTbl.Contains(key)) throw new ArgumentOutOfRangeException("key");
                return (bool)_hashTbl[key];
            }
            set { _hashTbl[key] = value; }
        }


        public ParsedEventsRecord(int[] keys)
        {
            _hashTbl = new Hashtable(keys.Length);

            for(int i = 0; i < keys.Length; i++)
            {
                // Hashtable.Add throws ArgumentException if the keys array holds a duplicate.
                _hashTbl.Add(keys[i], false);
            }
        }
    }
}
