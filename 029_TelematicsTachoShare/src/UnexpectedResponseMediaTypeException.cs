/*
 * Thrown when a response's media type differs from the expected one; the message names both types.
 */
using System;

namespace Telematics.TachoShare
{
    public class UnexpectedResponseMediaTypeException : Exception
    {
        public UnexpectedResponseMediaTypeException(String expected, String current) : base("Expected media type '" + expected + "' but got '" + current + "'") { }
    }
}
