/*
 * Carries the filter for a service log query: a date window, the customer databases to include,
 * and the service and log types to match. The three lists are reference types, so a receiver has
 * to handle a null list as well as an empty one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Enums;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class ServiceLogParams
    {
        [DataMember]
        public DateTime DataRangeStart { get; set; }

        [DataMember]
        public DateTime DataRangeEnd { get; set; }

        [DataMember]
        public List<Guid> CustomerDatabaseIds { get; set; }

        [DataMember]
        public List<ServiceType> ServiceTypes { get; set; }

        [DataMember]
        public List<LogType> LogTypes { get; set; }
    }
}
