/*
 * Carries a delete request as three id lists, for drivers, vehicles and groups, plus a cleanup
 * switch and a subscription start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;
using System.Xml.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
	public class DeleteDriversVehiclesGroups
	{
		[DataMember]
		public List<long> Drivers { get; set; }

		[DataMember]
		public List<long> Vehicles { get; set; }

		[DataMember]
		public List<long> Groups { get; set; }
        
        [DataMember]
        public bool CleanupOrphanDriverVehicles { get; set; }
        
        /// <summary>
        /// CurrentSubscriptionBegin is a non-nullable DateTime, so an unset value is
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CurrentSubscriptionBegin { get; set; }
    }
}
