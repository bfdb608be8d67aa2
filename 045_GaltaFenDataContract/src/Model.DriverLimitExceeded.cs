/*
 * Carries the outcome of a driver limit check: a Result flag and two driver counts. This class
 * does not set how NumberOfDrivers and ClassicCountOfDrivers relate to Result.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.TachoGroups;
using System.Xml.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
	public class DriverLimitExceeded
	{
		
		[DataMember]
		[Required]
		public bool Result { get; set; }

		[DataMember]
		[Required]
		public int NumberOfDrivers { get; set; }

		[DataMember]
		[Required]
		public int ClassicCountOfDrivers { get; set; }

	}
}
