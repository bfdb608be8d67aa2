/*
 * Byte-sized bit flags with one bit each for Drive, Work, Standby, ShortPause and
 * IsOnlyInternalActivity; All sets all eight bits.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Flags]
    public enum ActivityMap : byte
    {
        None = 0,
        Drive = 1,
        Work = 2,
        Standby = 4,
        ShortPause = 8,
        IsOnlyInternalActivity = 16,
        All = 255   // allow up to 8 activities
    }
}
