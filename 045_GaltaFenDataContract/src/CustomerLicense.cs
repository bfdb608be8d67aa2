/*
 * Carries one customer's licence limits: an expiry moment with offset plus counts of drivers,
 * users, archiving years and databases, each marked as a required data member.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class CustomerLicense
    {

        /// <summary>
        /// Required only rejects null, so on these non-nullable members validation passes even when
        /// a value was never sent and stays at its default, such as 0 for the counts.
        /// </summary>
        [DataMember()]
        [Required()]
        public Guid CustomerId { get; set; }
        [DataMember()]
        [Required()]
        public DateTimeOffset ExpirationDate { get; set; }
        [DataMember()]
        [Required()]
        public int NumberOfDrivers { get; set; }
        [DataMember()]
        [Required()]
        public int NumberOfUsers { get; set; }
        [DataMember()]
        [Required()]
        public int NumberOfArchivingYears { get; set; }
        [DataMember()]
        [Required()]
        public int NumberOfDatabases { get; set; }

    }
}
