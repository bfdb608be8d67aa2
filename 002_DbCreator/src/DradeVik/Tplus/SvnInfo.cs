/*
 * Build revision constants. Being const, their values are copied into every assembly that
 * references them, so callers must be recompiled to pick up a change.
 */
namespace DradeVik.Tplus
{
    public static class SvnInfo
    {
        /// <summary>
        /// Stored as ushort, so the revision cannot exceed 65535.
        /// </summary>
        public const ushort Revision = 26315;
        public const bool Modified = false;
        public const string Date = "2024/08/22 10:38:19";
        public const string RevRange = "26316";
        public const bool Mixed = false;
        public const string URL = "https://svn.example:2021/svn/rep02/Tplus_devl/branches/4.0";
        public const string Version = ".26315";
        public const string ExtendedVersion = ".26315";
        public const string Info = "26316 (2024/08/22 10:38:19)";
    }
}
