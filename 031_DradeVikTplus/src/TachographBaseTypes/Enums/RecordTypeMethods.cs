/*
 * Maps a raw record type byte to RecordType: values 0 to 33 are cast directly, 34 to 127 become
 * RFU, and 128 to 255 become ManufacturerSpecific. For example, 20 gives (RecordType)20, 100 gives
 * RFU and 200 gives ManufacturerSpecific.
 */
namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    public static class RecordTypeMethods
    {
        public static RecordType GetRecordType(byte value)
        {
            RecordType recordType = RecordType.Invalid;

            if (value < 34)
            {
                recordType = (RecordType)value;
            }
            else if (value >= 34 && value <= 127)
            {
                recordType = RecordType.RFU;
            }
            else if (value > 127)
            {
                recordType = RecordType.ManufacturerSpecific;
            }



            return recordType;
        }
    }
}
