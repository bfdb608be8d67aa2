/*
 * Flattens the driver, vehicle and event details of one place-of-entry event into a single data
 * contract, with two event-extension objects embedded in it. Most members have no default beyond
 * null or zero.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class DriverPlaceOfEntries
    {
        [DataMember]
        public Int64 DriverId { get; set; }
        [DataMember]
        public String PersonalId { get; set; } 
        [DataMember]
        public String DriverCardName { get; set; }
        [DataMember]
        public String FullPath { get; set; }


        [DataMember]
        public Int64 VehicleId { get; set; }  
        [DataMember]
        public Int64 EventId { get; set; }
        [DataMember]
        public String VehiclePlate { get; set; }
        [DataMember]
        public String EventValue { get; set; }
        /// <summary>
        /// EDateTime and ELocalDateTime are separate values, and nothing here links one to the
        /// other.
        /// </summary>
        [DataMember]
        public DateTime EDateTime { get; set; }
        [DataMember]
        public DateTime ELocalDateTime { get; set; }
        [DataMember]
        public String PlaceOfEntry { get; set; }
        [DataMember]
        public EventSubtypes EventSubType { get; set; }


        /// <summary>
        /// BorderCrossing is the EventBorderCrossing class, so it stays null unless a caller
        /// assigns it.
        /// </summary>
        [DataMember]
        public EventGnssPlaces GnssPlaces { get; set; }
        [DataMember]
        public EventBorderCrossing BorderCrossing { get; set; }
        /// <summary>
        /// OperationType is the only nullable value-type member here, so "no operation" can be told
        /// apart from the enum's zero value.
        /// </summary>
        [DataMember]
        public OperationType? OperationType { get; set; }

        [DataMember]
        public String Description1 { get; set; }
        [DataMember]
        public String Description2 { get; set; }
    }
}
