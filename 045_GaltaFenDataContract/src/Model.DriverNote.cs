/*
 * Carries one note, optionally tied to a driver and a vehicle, with author, type, date span, text,
 * creation and change stamps and a template flag.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace GaltaFen.DataContract
{
	[Serializable()]
	[DataContract]
	public class DriverNote
	{
		[DataMember]
		public Int32 NoteId { get; set; }

		/// <summary>
		/// DriverId and VehicleId are both nullable, and nothing here requires either to be set.
		/// </summary>
		[DataMember]
		public Int64? DriverId { get; set; }

		[DataMember]
		public Int64? VehicleId { get; set; }

		[DataMember]
		public Int64 UserId { get; set; }

		[DataMember]
		public string LastUserName { get; set; }

		[DataMember]
		public NoteTypes NoteType { get; set; }

		[DataMember]
		public DateTime StartDate { get; set; }

		[DataMember]
		public DateTime EndDate { get; set; }

		[DataMember]
		public string Text { get; set; }

		[DataMember]
		public DateTime CreationDate { get; set; }

		[DataMember]
		public DateTime ChangeDate { get; set; }

		[DataMember]
		public Boolean IsTemplate { get; set; }
	}
}
