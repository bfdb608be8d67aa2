/*
 * ExtendedSerialNumber (Annex 1B/1C), 8 bytes: serialNumber (4 bytes), monthYear (BCD MMYY, 2 bytes),
 * type (1 byte, the equipment type; 0xFF in a certificate request) and manufacturerCode (1 byte).
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public class ExtendedSerialNumber
    {
        public const int SIZE = 8;

        public uint SerialNumber { get; }

        /// <summary>
        /// Month and year of manufacture as the BCD digits MMYY, e.g. 1023 for October 2023.
        /// </summary>
        public uint MonthYear { get; }

        public byte Type { get; }

        public byte ManufacturerCode { get; }

        public ExtendedSerialNumber(IBsBuffer b)
        {
            SerialNumber = new INTEGER_U32(b);
            MonthYear = BsUtil.BCDLoad(b, 2);
            Type = new INTEGER_U8(b);
            ManufacturerCode = new INTEGER_U8(b);
        }

        public int Month => (int)(MonthYear / 100);

        public int Year => (int)(MonthYear % 100);

        public override string ToString()
        {
            return $"{SerialNumber} {Month:00}/{Year:00} T:{Type} M:{ManufacturerCode}";
        }
    }
}
