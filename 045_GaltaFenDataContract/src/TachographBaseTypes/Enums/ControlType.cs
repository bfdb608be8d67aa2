using System;

namespace GaltaFen.DataContract.TachographBaseTypes.Enums
{
    /// <summary>
    /// Indicates different types of controls using a flagged enum. Adheres to the specification that an
    /// enum must inherit the 'byte' type. 
    /// </summary>
    [Flags]
    public enum ControlType : byte
    {
        /// <summary>
        /// Each control kind is one bit from bit 7 down to bit 3, so combined controls OR together:
        /// card plus VU download is 0b1100_0000. Bits 0-2 are not named.
        /// </summary>
        None = 0b0000_0000,
        /// <remarks>bit 7</remarks>
        Card_downloading = 0b1000_0000,
        /// <remarks>bit 6</remarks>
        VU_downloading             = 0b0100_0000,
        /// <remarks>bit 5</remarks>
        Printing                   = 0b0010_0000,
        /// <remarks>bit 4</remarks>
        Display                    = 0b0001_0000,
        /// <remarks>bit 3</remarks>
        RoadSideCalibrationChecking = 0b0000_1000,
    }
}
