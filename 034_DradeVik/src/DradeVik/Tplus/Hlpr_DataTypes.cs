/*
 * Shared enums: change reasons as combinable bit flags, tachograph and vehicle type codes stored
 * as ushort, and byte-sized reference filters.
 */
using System;
using System.Xml.Serialization;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus
{
    [Flags]
    public enum MasterdataChangeReason
    {
        None = 0,
        TarifChange = 0x0001,
        TimaChange = 0x0002,
        StartCalculation = 0x0010,
        DateStart = 0x0020,
        TargetTime = 0x0080,
        SaldoIntern = 0x0100,
        SaldoLaw = 0x0200,
        SaldoVacation = 0x0400,
        VehicleInternalFlagChanged = 0x0800,
        ActuatorMovedOut = 0x1000,
        ActuatorMovedIn = 0x2000,
        ForcedByOperator = 0x8000,
        /// <summary>
        /// Uses bit 16, above the 16-bit range of the other reasons.
        /// </summary>
        VersionUpdate_2_13_19 = 0x0001_0000,
    }

    public enum TachographTypes : ushort
    {
        Undefined = 0,
        DigitalTacho = 0x0001,
        AnalogTacho = 0x0002,
        Others = 0x00f4,
    }
    public enum VehicleTypes : ushort
    {
        Truck = 0,
        Bus = 0x0001,
        Coach = 0x0002,
        Taxi = 0x0003,
    }

    [Flags]
    public enum ReferenceTypesFilters : byte
    {
        /// <summary>
        /// All is zero, so it means no filter bit set; HasFlag(All) is true for any value.
        /// </summary>
        All = 0x00,
        DUMMY = 0x01,
        TACHO = 0x02,
        TIME = 0x04,
        DRIVERCARD = 0x08,
        DRIVERCARDCONTROL = 0x10,
        OTHERS = 0x20,
        // Filters of ActuatorsIdentificationsLoader (033) with no older name: identifications whose
        // validity has ended, and the 'CTICS' (VU membership) identifications.
        Expired = 0x40,
        VUMembership = 0x80,
    }
}
