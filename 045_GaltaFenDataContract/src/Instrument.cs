/*
 * Describes an instrument tied to a group and a vehicle by long ids, with its own int id, name,
 * label, identification and legislation country code.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.AspNetCore.Http;


namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class Instrument
    {

        [DataMember()]
        public int InstrumentID { get; set; }

        [DataMember()]
        public long GroupId { get; set; }

        [DataMember()]
        public long VehicleId { get; set; }

        /// <summary>
        /// Both validity bounds are nullable, so either end can be absent; set values are plain
        /// DateTime with no offset.
        /// </summary>
        [DataMember()]
        public DateTime? ValidFrom { get; set; }

        [DataMember()]
        public DateTime? ValidUntil { get; set; }

        [DataMember()]
        public string Name { get; set; }

         [DataMember()]
        public string Label { get; set; }

        [DataMember()]
        public string Identification { get; set; }

        /// <summary>
        /// legislation countrycode
        /// </summary>
        [DataMember()]
        public string CountryCode { get; set; }
    }
}
