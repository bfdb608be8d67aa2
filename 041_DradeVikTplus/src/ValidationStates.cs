/*
 * Ushort validation outcomes; values skip 0x0006 to 0x0008 and 0x000A to 0x000F, so Valid and
 * ValidStored start at 0x0010.
 */
namespace DradeVik.Tplus
{
    public enum ValidationStates : ushort
    {
        NotVerfified = 0x0000,
        NotResolved = 0x0001,
        NotSupported = 0x0002,
        OpeningFailed = 0x0003,
        Invalid = 0x0004,
        Elapsed = 0x0005,
        DataVerifyFailed = 0x0009,
        Valid = 0x0010,
        ValidStored = 0x0011,
    }
}
