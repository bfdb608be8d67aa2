/*
 * An ArgumentException subtype raised with a caller-supplied message.
 */
using System;

namespace DradeVik.Tplus.Exceptions
{
    class NotDbMappedException : ArgumentException
    {
        internal NotDbMappedException(string message) : base(message)
        { }
    }
}
