/*
 * Names nations by one-byte numeric codes, with UNK at zero as the default value. The attributes
 * mark the enum serializable and silence the analyzer note about non-Int32 storage.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace GaltaFen.DataContract.TachoGroups
{
    [DataContract, System.Serializable]
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32", Justification = "<Pending>")]
    public enum NationNumeric : byte
    {
        UNK = 0x00,
        A,
        AL,
        AND,
        ARM,
        AZ,
        B,
        BG,
        BIH,
        BY,
        CH,
        CY,
        CZ,
        D,
        DK,
        E,
        EST,
        F,
        FIN,
        FL,
        FO,
        UK,
        GE,
        GR,
        H,
        HR,
        I,
        IRL,
        IS,
        KZ,
        L,
        LT,
        LV,
        M,
        MC,
        MD,
        MK,
        N,
        NL,
        P,
        PL,
        RO,
        RSM,
        RUS,
        S,
        SK,
        SLO,
        TM,
        TR,
        UA,
        V,
        /// <summary>
        /// Members without values count up from UNK: A is 0x01 and V is 0x32, so these explicit
        /// values start at 0x34 and no member holds 0x33.
        /// </summary>
        MNE = 0x34,
        SRB = 0x35,
        UZ = 0x36,
        TJ = 0x37,
        UNK2 = 0xFC,
        EC = 0xFD,
        EUR = 0xFE,
        WLD = 0xFF,

        // Names the tree uses that have no counterpart above: members of their own.
        America = 0xF0
    }
}
