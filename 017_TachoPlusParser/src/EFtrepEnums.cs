/*
 * Declares two enums. The first is a [Flags] uint bit set of record occurrence triggers, where
 * each named trigger owns one bit and the Rfu members fill the others. The second is a byte code
 * for kinds of data identification, valued 0x00 to 0x07.
 */
using System;

namespace TachoPlus.Parser
{
    /// <summary>
    /// BS3(R) from doc.
    /// </summary>
    [Flags]
    public enum MultiPurposeRecordOccurences : uint
    {
        /// <summary>
        /// This value covers bits 31 down to 18, which are exactly RfuA2 through RfuG combined.
        /// HasFlag(Reserved) is therefore true only when all fourteen of those bits are set.
        /// </summary>
        Reserved = 0xFFFC0000, //reserved for future use (=0)
        RfuA2 = 0x80000000,
        RfuA = 0x40000000,
        RfuB2 = 0x20000000,
        RfuB = 0x10000000,
        RfuC2 = 0x08000000,
        RfuC = 0x04000000,
        RfuD2 = 0x02000000,
        RfuD = 0x01000000,
        RfuE2 = 0x00800000,
        RfuE = 0x00400000,
        RfuF2 = 0x00200000,
        RfuF = 0x00100000,
        RfuG2 = 0x00080000,
        RfuG = 0x00040000,
        D2Input = 0x00000800,
        D1Input = 0x00000400,
        RfuH2 = 0x00020000,
        Periodic = 0x00010000,
        RfuI2 = 0x00008000,
        IgnitionOn = 0x00004000,
        RfuJ2 = 0x00002000,
        IgnitionOff = 0x00001000,
        RfuL2 = 0x00000200,
        FerryTrain = 0x00000100,
        RfuM2 = 0x00000080,
        OutOfScope = 0x00000040,
        RfuN2 = 0x00000020,
        DriveChange = 0x00000010,
        RfuO2 = 0x00000008,
        RecordOff = 0x00000004,
        RfuP2 = 0x00000002,
        RecordOn = 0x00000001,

        /// <summary>
        /// Because None is zero, HasFlag(None) is true for every value. Compare with == None to
        /// test that no trigger bit is set.
        /// </summary>
        None = 0x00000000,
    }

    public enum SDataIdentification : byte
    {
        Rfu0 = 0x00,
        TimeStamp = 0x01,
        AssignedOccurences = 0x02,
        VehicleOdometer = 0x03,
        VehiclePosition = 0x04,
        Rfu5 = 0x05,
        Rfu6 = 0x06,
        Rfu7 = 0x07
    }
}
