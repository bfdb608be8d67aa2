/*
 * An exception type that only forwards a message, and optionally an inner exception, to Exception.
 */
#region Using Directives

using System;

#endregion

namespace TachoPlus.Licensing
{
    public class LicenseNotFoundException : Exception
    {
        public LicenseNotFoundException(string msg) : base(msg) { }

        public LicenseNotFoundException(string msg, Exception innerException) : base(msg, innerException) { }
    }



}
