/*
 * Records one attestation by a driver as a serializable record: the driver id, the covered range
 * from FromDate to ToDate, the date of attesting, its text and type, and plain string fields for
 * languages, company and city.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class DriverAttestationInfo
    {
        [DataMember]
        public Int64 DriverId { get; set; }

        [DataMember]
        public DateTime FromDate { get; set; }

        [DataMember]
        public DateTime ToDate { get; set; }

        [DataMember]
        public DateTime AttestDate { get; set; }

        [DataMember]
        public String Text { get; set; }

        [DataMember]
        public AttestTypes AttestType { get; set; }

        [DataMember]
        public String Languages { get; set; }

        [DataMember]
        public String Company { get; set; }

        [DataMember]
        public String EmptyCity { get; set; }
    }
}
