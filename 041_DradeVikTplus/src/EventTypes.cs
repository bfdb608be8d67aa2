/*
 * Ushort codes for top-level event kinds, running 0x0000 to 0x0007 without gaps, with NoOperation
 * as the zero default.
 */
using System;

namespace DradeVik.Tplus
{
    [Serializable()]
    public enum EventTypes 
        : ushort
    {
        NoOperation = 0x0000,
        DriverCard = 0x0001,
        Vehicle = 0x0002,
        TachoDisc = 0x0003,
        TachoMan = 0x0004,
        AutomaticCorrection = 0x0005,
        ManualCorrection = 0x0006,
        CompanyCard = 0x0007
    }
}
