/*
 * Serializable contract that groups one driver's numeric id and first and last name with a list of
 * infraction summaries. The class never creates the list, so it starts null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Infringements
{
    [DataContract]
    [Serializable]
    public class DriverInfractions
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public List<InfractionSummary> Infractions { get; set; }
    }
}
