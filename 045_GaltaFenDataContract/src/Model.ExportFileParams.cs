/*
 * Carries the selection for an export: id lists for references, drivers, vehicles and company
 * cards, a date range, a CountrySpec and switches that shape the output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ExportFileParams
    {
        [DataMember]
        public List<Int64> IxReferences { get; set; }

        [DataMember]
        public List<Int64> DriverIds { get; set; }

        [DataMember]
        public List<Int64> VehicleIds { get; set; }

		/// <summary>
		/// CompanyCardIds are strings, matching CompanyCard.CompanyCardId, while the other id lists
		/// hold Int64 values.
		/// </summary>
		[DataMember]
		public List<string> CompanyCardIds { get; set; }

		/// <summary>
		/// StartDate and EndDate are non-nullable, and this class does not check that StartDate
		/// comes before EndDate.
		/// </summary>
		[DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public CountrySpec CountrySpec { get; set; }

        [DataMember]
        public Boolean CreateSubfolders { get; set; }

        [DataMember]
        public Boolean WithoutSpeedControl { get; set; }

        [DataMember]
        public Boolean SFile { get; set; }

        [DataMember]
        public Boolean LimitVehicleData { get; set; }

		[DataMember]
		public Boolean IgnoreAdditionalFiles { get; set; }
	}
}
