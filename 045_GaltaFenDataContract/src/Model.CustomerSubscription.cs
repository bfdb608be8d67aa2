/*
 * Carries a customer's subscription: test and demo flags, demo range period, expiry, counts of
 * drivers, users, archive years and databases, and three feature switches.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Enums;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class CustomerSubscription
    {
        [DataMember]
        [Required]
        public Guid CustomerId { get; set; }
        [DataMember]
        public bool IsTest { get; set; }
        [DataMember]
        public bool IsDemo { get; set; }
        /// <summary>
        /// DemoDateRangePeriod has no Required mark and no unit fixed here, and it defaults to 0.
        /// </summary>
        [DataMember]
        public int DemoDateRangePeriod { get; set; }
        /// <summary>
        /// ExpirationDate is a DateTimeOffset, so it keeps its UTC offset, unlike the DateTime
        /// fields in the other contracts.
        /// </summary>
        [DataMember]
        [Required]
        public DateTimeOffset ExpirationDate { get; set; }
        [DataMember]
        [Required]
        public int NumberOfDrivers { get; set; }
        [DataMember]
        [Required]
        public int NumberOfUsers { get; set; }
        [DataMember]
        [Required]
        public int NumberOfArchivingYears { get; set; }
        [DataMember]
        [Required]
        public int NumberOfDatabases { get; set; }
        [DataMember]
        [Required]
        public bool AutoReport { get; set; }
        [DataMember]
        [Required]
        public bool Expert { get; set; }
        [DataMember]
        [Required]
        public bool DlCheck { get; set; }
    }
}
