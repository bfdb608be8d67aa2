/*
 * GeoCoordinates (Annex 1C), 6 bytes: latitude and longitude, 3 bytes each, two's complement, as
 * +-DDMM.M x 10 (degrees, minutes and tenths of a minute); 0x7FFFFF in both means unknown position.
 * GNSSPlaceRecord (11 bytes): timeStamp (TimeReal), gnssAccuracy (1 byte, metres), geoCoordinates.
 * GNSSPlaceAuthRecord (Gen2v2, 12 bytes) adds authenticationStatus (1 byte).
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public class GeoCoordinates
    {
        public const int SIZE = 6;

        private const int Unknown = 0x7FFFFF;

        public int Latitude { get; }

        public int Longitude { get; }

        public GeoCoordinates(IBsBuffer b)
        {
            Latitude = ToSigned24(new INTEGER_U24(b));
            Longitude = ToSigned24(new INTEGER_U24(b));
        }

        private static int ToSigned24(uint value)
        {
            return (value & 0x800000) != 0 ? (int)value - 0x1000000 : (int)value;
        }

        public bool IsUnknown => Latitude == Unknown && Longitude == Unknown;

        public double LatitudeDecimal => ToDecimalDegrees(Latitude);

        public double LongitudeDecimal => ToDecimalDegrees(Longitude);

        /// <summary>
        /// +-DDMM.M x 10 to decimal degrees, e.g. 48 degrees 30.6 minutes (48306) gives 48.51.
        /// </summary>
        private static double ToDecimalDegrees(int value)
        {
            int magnitude = value < 0 ? -value : value;
            int degrees = magnitude / 1000;
            double minutes = (magnitude % 1000) / 10.0;
            double result = degrees + minutes / 60.0;
            return value < 0 ? -result : result;
        }

        public override string ToString()
        {
            return IsUnknown ? "unknown" : $"{LatitudeDecimal:0.00000} {LongitudeDecimal:0.00000}";
        }
    }

    public class GNSSPlaceRecord
    {
        public const int SIZE = 11;

        public TimeReal TimeStamp { get; }

        public byte GNSSAccuracy { get; }

        public GeoCoordinates GeoCoordinates { get; }

        public GNSSPlaceRecord(IBsBuffer b)
        {
            TimeStamp = new TimeReal(b);
            GNSSAccuracy = new INTEGER_U8(b);
            GeoCoordinates = new GeoCoordinates(b);
        }

        /// <summary>
        /// No position recorded: the time stamp is empty.
        /// </summary>
        public bool IsEmpty => TimeStamp.IsEmptyOrInvalid;

        public override string ToString()
        {
            return IsEmpty ? "" : $"{TimeStamp} {GeoCoordinates} ({GNSSAccuracy} m)";
        }
    }

    public class GNSSPlaceAuthRecord : GNSSPlaceRecord
    {
        public new const int SIZE = 12;

        /// <summary>
        /// PositionAuthenticationStatus: 0 not authenticated, 1 authenticated.
        /// </summary>
        public byte AuthenticationStatus { get; }

        public GNSSPlaceAuthRecord(IBsBuffer b) : base(b)
        {
            AuthenticationStatus = new INTEGER_U8(b);
        }

        public bool IsAuthenticated => AuthenticationStatus == 1;

        public override string ToString()
        {
            return IsEmpty ? "" : base.ToString() + (IsAuthenticated ? " auth" : "");
        }
    }
}
