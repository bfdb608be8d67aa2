/*
 * Serializable export row for one driver event with its subtype, start and end times and an
 * optional code; nothing checks that EventEndTime is not before EventStartTime.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;

#nullable enable
namespace GaltaFen.DataContract.Export
{
    [Serializable]
    [DataContract]
    public class EventExport
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public EventSubtypes EventSubtype { get; set; }

        [DataMember]
        public DateTime EventStartTime { get; set; }

        [DataMember]
        public DateTime EventEndTime { get; set; }

        [DataMember]
        public string? EventCode { get; set; }
    }
}
