/*
 * Ushort codes for an event's origin; Undefined is 0, so an unset field reads as Undefined, and
 * Others sits apart at 0x00F4.
 */
using System;

namespace DradeVik.Tplus
{
    [Serializable()]
    public enum EventSourceTypes 
        : ushort
    {
        Undefined = 0x0000,
        DigitalTacho = 0x0001,
        AnalogTacho = 0x0002,
        ExtManualEntry = 0x0003,
        IntManualEntry = 0x0004,
        ScannerSystem = 0x0005,
        TimeRecodSystem = 0x0006,

        Others = 0x00F4
    }
}
