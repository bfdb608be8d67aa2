/*
 * STAND-IN for the decoder of the personal update code (the vendor's key format is not in the
 * tree). It decodes nothing and grants nothing: every code yields licence number -1 and version
 * 0.0, so Form_checkPersonalUpdateCode's check always refuses. A real decoder must replace it.
 */
using System;

namespace shared_dialogs
{
    public class VersionAuthorization
    {
        public VersionAuthorization(string versionKey)
        {
        }

        /// <summary>The licence number the code is for; -1: none.</summary>
        public int LicenceNumber
        {
            get { return -1; }
        }

        /// <summary>The highest program version the code allows; 0.0: none.</summary>
        public Version ToVersion
        {
            get { return new Version(0, 0); }
        }
    }
}
