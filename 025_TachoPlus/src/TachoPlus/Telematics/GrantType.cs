using System;
using System.Collections.Generic;
using System.Linq;

namespace TachoPlus.Telematics
{
    /// <summary>
    /// Defines the various Grant Types supported by Lytx
    /// </summary>
    public class GrantType
    {
        public static readonly GrantType CLIENT_CREDENTIALS = new GrantType("client_credentials");

        private readonly string _value;

        /// <summary>
        /// Private so the static fields are the only instances; callers cannot create a grant type
        /// from arbitrary text.
        /// </summary>
        private GrantType(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Convert the grant type to a string - overriden from default behaviour
        /// </summary>
        /// <returns>string form (what Lytx expects)</returns>
        public override string ToString()
        {
            return _value;
        }

        /// <summary>
        /// Convert the GrantType to a key/value pair, what is needed for Lytx compliant JSON payload.
        /// </summary>
        /// <returns>KeyValuePair where "grant_type" is the key and the value is the actual text of this instance of the GrantType</returns>
        public KeyValuePair<string, string> ToKeyValue()
        {
            // The key is fixed and only the value varies, so each instance gives a pair ready to
            // add to the token request body.
            return new KeyValuePair<string, string>("grant_type", _value);
        }
    }
}
