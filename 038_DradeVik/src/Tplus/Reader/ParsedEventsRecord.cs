using System;
using System.Linq;

namespace Tplus.Reader
{
    /// <remarks>
    /// DDD dosyasındaki olay tiplerinin okuma son bitmeden okuma durumları...
    /// </remarks>
    public class ParsedEventsRecord
    {
        /// <summary>
        /// Keys are fixed at construction; each maps to a bool parse state that starts at false.
        /// </summary>
        System.Collections.Hashtable _hashTbl;

        public bool this[int key] 
        {
            set 
            {
                // The setter adds keys that were never registered, and the getter accepts them
                // afterwards.
                _hashTbl[key] = value;
            }
            get
            {
                // Reading an unknown key throws instead of returning false.
                if (!_hashTbl.Contains(key))
                    throw new ArgumentOutOfRangeException("key");
                return (bool)_hashTbl[key];
            }
        }
        /// <summary>
        /// This method is used to fill in the list required for your application to inform you passed keys.
        /// </summary>
        public ParsedEventsRecord(int[] keys)
        {
            // A duplicate key makes Hashtable.Add throw, and a null array throws when its Length
            // is read.
            _hashTbl = new System.Collections.Hashtable(keys.Length);
            for (int i = 0; i < keys.Length; i++)
                _hashTbl.Add(keys[i], false);
        }
    }
}
