/*
 * "Additional data to IMS" of the manufacturer S-block STREP 1A (017's AdditionalDataToIMSRecordNode): after
 * entry time, odometer and the IMS source byte comes one sub-structure chosen by that byte. The S-blocks are
 * manufacturer-specific and their layout is not in the regulation nor in this repository; the sub-structures
 * here are read from their names: the DTCO-independent odometer as an odometer value (3 bytes, like the
 * record's own VehicleOdometer), the odometer via positions as GeoCoordinates (6 bytes), and the reserved
 * variant as 6 raw bytes. Not checked against a real file.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    namespace Enums
    {
        /// <summary>The IMS source byte: other(0), position(2), independent_odometer_DTCO3(3).</summary>
        public enum IMSsource : byte
        {
            Other = 0,
            Position = 2,
            DTCO3 = 3,
        }
    }

    public class AdditionalDataToIMSOdometer
    {
        public uint Odometer { get; }

        public AdditionalDataToIMSOdometer(IBsBuffer b)
        {
            Odometer = new INTEGER_U24(b);
        }

        public override string ToString()
        {
            return $"DTCO odometer: {Odometer}";
        }
    }

    public class AdditionalDataToIMSVehiclePosition
    {
        public GeoCoordinates Position { get; }

        public AdditionalDataToIMSVehiclePosition(IBsBuffer b)
        {
            Position = new GeoCoordinates(b);
        }

        public override string ToString()
        {
            return $"Position: {Position}";
        }
    }

    public class AdditionalDataToIMSRFU
    {
        public const int SIZE = 6;

        public OCTET_STRING Data { get; }

        public AdditionalDataToIMSRFU(IBsBuffer b)
        {
            Data = new OCTET_STRING(b, SIZE);
        }

        public override string ToString()
        {
            return $"RFU: {Data.ToCSV()}";
        }
    }
}
