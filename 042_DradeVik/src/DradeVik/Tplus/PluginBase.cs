/*
 * Groups small shared declarations: flag bits that filter reference types, a byte buffer with a
 * settable position, build revision constants, and the user id, section and name that locate the
 * global program options setting.
 */
using System;

namespace DradeVik.Tplus
{
    [Flags]
    public enum ReferenceTypesFilters : byte
    {
        /// <summary>
        /// All is 0 and so sets no bit; HasFlag(All) is true for every value.
        /// </summary>
        All = 0x0,
        DUMMY = 0x1,
        TACHO = 0x2,
        TIME = 0x4,
        DRIVERCARD = 0x8,
        DRIVERCARDCONTROL = 0x10,
        OTHERS = 0x20
    }

    public interface IBsBuffer
    {
        int Pos { get; set; }

        byte[] Buffer { get; }
    }

    public static class SvnInfo
    {
        public const ushort Revision = 26315;
        public const Boolean Modified = false;
        public const string Date = "2024/08/22 10:38:19";
        public const string RevRange = "26316";
        public const Boolean Mixed = false;
        public const string URL = "https://svn.devhost.example:2021/svn/rep02/Tplus_devl/branches/4.0";

        public const string Version = ".26315";
        public const string ExtendedVersion = ".26315";
        public const string Info = "26316 (2024/08/22 10:38:19)";
    }

    public static class GlobalProgOptionsValues
    {
        public const int GsettingsUserId = 2;
        public const string GsettingsSection = "Global_ProgOptions";
        public const string GsettingsName = "programOptions";

        public const string GlobalInhibitCLRMirroringValue = "10001";
    }
}
