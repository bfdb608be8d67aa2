/*
 * Raised when an authenticated call or a token refresh finds no token stored in the connection
 * settings.
 */
using System;

namespace Telematics.TachoShare
{
    [Serializable]
    public class TokenNotPresentException : Exception
    {
        public TokenNotPresentException() { }
        public TokenNotPresentException(string message) : base(message) { }
    }
}
