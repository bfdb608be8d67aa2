using System;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Entities
{
    public enum SlotTypes
    {
        Undefined = 0,
        NoCard = 1,
        Inserted = 2,
        Driver = 3,
        CoDriver = 4,
        // A vehicle unit period with the card in use in both slots (015's usage periods: above Driver).
        Both = 5,
    }

    [Flags]
    public enum SpeedInfoType : byte
    {
        Unknown = 0x00,
        StartOfData = 1,
        EndOfData = 2,
        /// <summary>
        /// The Pre and Post variants share the base bit, so testing with HasFlag on the base
        /// matches all three.
        /// </summary>
        HiResSpeedZero = 16, // 0x10
        HiResSpeedZeroPre = 17,
        HiResSpeedZeroPost = 18, // 0x12
        SpeedExtended = 32, // 0x20
        SpeedSigned = 64, // 0x40
        HiResSpeedAcc = 128, // 0x80
        HiResSpeedAccPre = 129,
        HiResSpeedAccPost = 130,

        /// <summary>
        /// Combined mask of the extended and signed bits, 0x60.
        /// </summary>
        Speed = SpeedExtended + SpeedSigned,

        // Names the tree uses that have no counterpart above: members of their own.
        DataFromSourceId = 3,
        DownloadVehicleSpeed = 4,
        DriverCardSpeedHigh = 5,
        DriverCardSpeedLow = 6,
        FalderVehicleSpeed = 7,
        NoDataAvailable = 8,
        ValueUnderlimit = 9,
        Vehicle = 10,
        VehicleSpeedHigh = 11,
        VehicleSpeedLow = 12
    }
}
