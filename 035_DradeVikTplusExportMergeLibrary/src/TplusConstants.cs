/*
 * Declares two byte-backed enums. ReferenceItem uses ReferenceTypes as the meaning of the reftype
 * column: its queries select types 1 to 5, 6 and 9 by number. StoreIfNotExistInHistory casts
 * reftype to this enum to decide which events to delete before storing.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    /// <summary>
    /// Codes run without gaps from 0 to 51, then jump to 253, 254 and 255. The byte base keeps
    /// every value within one byte.
    /// </summary>
    internal enum NationNumeric : byte
    {
        UNK = 0,
        A = 1,
        AL = 2,
        AND = 3,
        ARM = 4,
        AZ = 5,
        B = 6,
        BG = 7,
        BIH = 8,
        BY = 9,
        CH = 10,
        CY = 11,
        CZ = 12,
        D = 13,
        DK = 14,
        E = 15,
        EST = 16,
        F = 17,
        FIN = 18,
        FL = 19,
        FR = 20,
        UK = 21,
        GE = 22,
        GR = 23,
        H = 24,
        HR = 25,
        I = 26,
        IRL = 27,
        IS = 28,
        KZ = 29,
        L = 30,
        LT = 31,
        LV = 32,
        M = 33,
        MC = 34,
        MD = 35,
        MK = 36,
        N = 37,
        NL = 38,
        P = 39,
        PL = 40,
        RO = 41,
        RSM = 42,
        RUS = 43,
        S = 44,
        SK = 45,
        SLO = 46,
        TM = 47,
        TR = 48,
        UA = 49,
        V = 50,
        YU = 51,
        EC = 253,
        EUR = 254,
        WLD = 255
    }

    /// <summary>
    /// Values are not contiguous: 8 has no member, and the later types start at 0x21. A reftype
    /// with no member here falls to the default branch of the switch in StoreIfNotExistInHistory.
    /// </summary>
    internal enum ReferenceTypes : byte
    {
        Reserved = 0,
        DriverCard = 1,
        WorkshopCard = 2,
        ControlCard = 3,
        CompanyCard = 4,
        ManufacturingCard = 5,
        VehicleUnit = 6,
        MotionSensor = 7,
        SvaVehicleUnit = 9,
        AnalogTachoData = 0x21,
        ScannedFormData = 0x41,
        FormData = 0x61,
        Tima = 0x81,
        Other = 0xf4,
        UndefinedType = 0xff
    }
}
