/*
 * Thrown when the token endpoint answers 400 with an invalid_grant error whose description
 * mentions credentials.
 */
using System;
using System.Runtime.Serialization;

namespace Telematics.TachoShare
{
    [Serializable]
    public class InvalidUserCredentialsException : Exception
    {
        public InvalidUserCredentialsException() { }

        public InvalidUserCredentialsException(SerializationInfo info, StreamingContext context) { }
    }
}
