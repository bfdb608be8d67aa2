/*
 * Numbers nations in one byte: 0 is UNK, 1 to 55 follow one another without 51, and 252 to 255 sit
 * apart at the top of the byte.
 */
using System;


namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    public enum NationNumeric : byte
    {
        /// <summary>
        /// 0 is the default, so an unset field of this type reads as UNK.
        /// </summary>
        UNK =   0,
        A =     1,
        AL =    2,
        AND =   3,
        ARM =   4,
        AZ =    5,
        B =     6,
        BG =    7,
        BIH =   8,
        BY =    9,
        
        CH =    10,
        CY =    11,
        CZ =    12,
        D =     13,
        DK =    14,
        E =     15,
        EST =   16,
        F =     17,
        FIN =   18,
        FL =    19,

        FO =    20,
        UK =    21,
        GE =    22,
        GR =    23,
        H =     24,
        HR =    25,
        I =     26,
        IRL =   27,
        IS =    28,
        KZ =    29,
        
        L =     30,
        LT =    31,
        LV =    32,
        M =     33,
        MC =    34,
        MD =    35,
        MK =    36,
        N =     37,
        NL =    38,
        P =     39,
    
        PL =    40,
        RO =    41,
        RSM =   42,
        RUS =   43,
        S =     44,
        SK =    45,
        SLO =   46,
        TM =    47,
        TR =    48,
        UA =    49,
    
        V =     50,
        /// <summary>
        /// 51 has no member, so casting 51 to this type gives an unnamed value.
        /// </summary>
        MNE =   52,
        SRB =   53,
        UZ =    54,
        TJ =    55,
        UNK2 =  252,
        EC =    253,
        EUR =   254,
        WLD =   255,
    }
}
