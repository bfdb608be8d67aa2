using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Represents a EventGnssPlaces DM_GROUP
    /// </summary>
    [Serializable]
    [DataContract]
    public class EventGnssPlaces : IEventExtension
    {
        /// <summary>
        /// The column-name constants have to match the table's column names exactly, because rows
        /// are read and written through these strings.
        /// </summary>
        public const string EventIdColumn = "event_id";
        public const string GnssTimeColumn = "gnss_time";
        public const string LatitudeColumn = "latitude";
        public const string LongitudeColumn = "longitude";
        public const string IsUnknownPositionColumn = "is_unknown_position";
        public const string GnssAccuracyColumn = "gnss_accuracy";
        public const string VehicleOdometerColumn = "vehicle_odometer";
        public const string MapsCountriesIdColumn = "maps_countries_id";
        public const string MapsCitiesIdColumn = "maps_cities_id";
        public const string MapsProvincesIdColumn = "maps_provinces_id";
        public const string PlaceDescriptionColumn = "place_description";
        public const string DistanceToCityColumn = "distance_to_city";
        public const string IsPreciseColumn = "is_precise";
        public const string ShortestDistanceToBorderColumn = "shortest_distance_to_border";
        public const string AuthenticationStatusColumn = "authentication_status";


        /// <summary>
        /// Key for the CONVERT_EVENTS TACHO_GENERIC event
        /// </summary>
        [DataMember]
        public long EventId { get; set; }

        /// <summary>
        /// When IsUnknownPosition is true this time is still kept, and only the position fields
        /// carry no meaning.
        /// </summary>
        [DataMember]
        public DateTime GnssTime { get; set; }

        /// <summary>
        /// TRUE if Latitude, Longitude, VehicleOdometer and GnssAccuracy are unknown  
        /// </summary>
        [DataMember]
        public bool IsUnknownPosition { get; set; }

        /// <summary>
        /// Ignore this value whenever IsUnknownPosition is set, since the double cannot be null and
        /// so holds a leftover value.
        /// </summary>
        [DataMember]
        public double Latitude { get; set; }

        [DataMember]
        public double Longitude { get; set; }

        [DataMember]
        public byte GnssAccuracy { get; set; }

        /// <summary>
        /// Nullable, so a missing odometer reading stays distinct from a reading of zero.
        /// </summary>
        [DataMember]
        public long? VehicleOdometer { get; set; }

        [DataMember]
        public string MapsCountriesId { get; set; }

        [DataMember]
        public int? MapsCitiesId { get; set; }

        [DataMember]
        public int? MapsProvincesId { get; set; }

        [DataMember]
        public string PlaceDescription { get; set; }

        /// <summary>
        /// Not nullable, so when no city is resolved this holds the default of 0 rather than null.
        /// </summary>
        [DataMember]
        public double DistanceToCity { get; set; }

        [DataMember]
        public bool IsPrecise { get; set; }

        /// <summary>
        /// Distance from position to nearest Border(s) in kilometers.
        /// In case of crossing a border, only shortest one is considered.
        /// </summary>
        [DataMember]
        public double? ShortestDistanceToBorder { get; set; }

        /// <summary>
        /// 0b11 = authenticated; 0b10 = detected manipulation; 0b01 = no rights; 0b00 = not monitored
        /// </summary>
        [DataMember]
        public byte? AuthenticationStatus { get; set; }



        /// <summary>
        /// Prints "UNK" in place of the coordinates for unknown positions, so that placeholder
        /// values are not shown as a real place.
        /// </summary>
        public override string ToString()
        {
            // Uses the current culture, so the decimal separator of the coordinates follows the
            // thread locale.
            return String.Format("{0}, {1} ", GnssTime,
                IsUnknownPosition ? "UNK" : String.Format("lat{0},lon{1}", Latitude, Longitude));
        }
    }
}
