using System;
using System.Collections;

namespace DradeVik.Collections
{
    /// <summary>
    /// Hashtable with functions to find a key based on it's value
    /// </summary>
    public class Hashtable : System.Collections.Hashtable
    {
        #region Public Functions

        /// <summary>
        /// Gets the value of a key
        /// </summary>
        /// <param name="key">Key to retrieve value of</param>
        /// <returns>The value associated with the key, null if key doesn't exist</returns>
        public object GetValueOf(object key)
        {
            // Scans every entry instead of hashing, so lookup is linear in Count; a missing key
            // and a key stored with a null value both return null.
            foreach (DictionaryEntry entry in this)
            {
                // Calls Equals on each stored key with the argument, so a null key argument simply
                // never matches.
                if (entry.Key.Equals(key)) return entry.Value;
            }
            return null;
        }

        /// <summary>
        /// Gets the key with value equal to val
        /// </summary>
        /// <param name="val">Value to look for</param>
        /// <returns>A key for which the value is val, null if such key doesn't exist</returns>
        public object GetKeyOf(object val)
        {
            // Hashtable order is unspecified, so when several keys share the value, which key
            // comes back is not fixed.
            foreach (DictionaryEntry entry in this)
            {
                // Uses object.Equals, which compares values, so an equal but distinct value
                // (for example a separately built string) is found.
                if (object.Equals(entry.Value, val)) return entry.Key;
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// SortedList with functions to find a key based on it's value
    /// </summary>
    public class SortedHashtable : System.Collections.SortedList
    {
        #region Public Functions

        /// <summary>
        /// Gets the value of a key
        /// </summary>
        /// <param name="key">Key to retrieve value of</param>
        /// <returns>The value associated with the key, null if key doesn't exist</returns>
        public object GetValueOf(object key)
        {
            // Walks entries in sorted key order, linear in Count rather than using the list's
            // binary search.
            foreach (DictionaryEntry entry in this)
            {
                if (entry.Key.Equals(key)) return entry.Value;
            }
            return null;
        }

        /// <summary>
        /// Gets the key with value equal to val
        /// </summary>
        /// <param name="val">Value to look for</param>
        /// <returns>A key for which the value is val, null if such key doesn't exist</returns>
        public object GetKeyOf(object val)
        {
            foreach (DictionaryEntry entry in this)
            {
                // Value comparison as above; with duplicate values the key that sorts lowest
                // is returned.
                if (object.Equals(entry.Value, val)) return entry.Key;
            }
            return null;
        }
        #endregion
    }

    /// <summary>
    /// The exception to be thrown when a key is not found
    /// </summary>
    public class KeyNotFoundException : System.Exception
    {
        #region Constructors

        /// <summary>
        /// Separate from the framework's own KeyNotFoundException; callers must catch this
        /// namespace's type.
        /// </summary>
        public KeyNotFoundException(string message)
            : base(message)
        {
        }

        public KeyNotFoundException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
