/*
 * Holds build-identification values as constants; being const, each value is copied into any
 * calling assembly when it compiles, so callers keep the old value until they are rebuilt.
 */
#pragma warning disable

namespace DradeVik.Tplus {
    public static class SvnInfo {
        public const System.UInt16 Revision = 5125;
        public const System.Boolean Modified = false;
        public const System.String Date = "2008/07/18 15:27:32";
        public const System.String RevRange = "5129";
        public const System.Boolean Mixed = false;
        public const System.String URL = "https://svn.vendor.example:2021/rep02/Tplus_devl/branches/1.23.9";
        public const System.String Version = "5125";
        public const System.String ExtendedVersion = ".5125";
        public const System.String Info = "5129 (2008/07/18 15:27:32)";
    }
}
