/*
 * Holds compile-time constants that describe the source-control revision of a build, so the code
 * can report its version without any runtime lookup.
 */
using System;

namespace DradeVik.Melrilin
{
    public static class SvnInfo
    {
        /// <summary>
        /// UInt16 holds revision numbers up to 65535 only.
        /// </summary>
        public const UInt16 Revision = 5125;
        public const Boolean Modified = false;
        public const string Date = @"2008/07/18 15:27:32";
        public const string RevRange = @"5129";
        public const Boolean Mixed = false;
        public const string URL = @"https://svn.example:2021/rep02/Melrilin_devl/branches/1.23.9";
        public const string Version = @"5125";               // for compatibility

        public const string ExtendedVersion = @".5125";      // extensions for the version numbering

        /// <summary>
        /// Joins RevRange with Date in parentheses into one display string.
        /// </summary>
        public const string Info = @"5129 (2008/07/18 15:27:32)";
    }
}
