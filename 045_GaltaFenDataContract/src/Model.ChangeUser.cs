/*
 * Carries a request to change a user's login, names and groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.TachoGroups;
using System.Xml.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
	public class ChangeUser
	{
		[DataMember]
		[Required]
		public long UserId { get; set; }

		/// <summary>
		/// Required on these strings fails validation for null, empty or whitespace-only values.
		/// </summary>
		[DataMember]
		[Required]
		public string CurrentLogin { get; set; }

		[DataMember]
		[Required]
		public string NewLogin { get; set; }

		[DataMember]
		[Required]
		public string FirstName { get; set; }

		[DataMember]
		[Required]
		public string LastName { get; set; }

		[DataMember]
		public List<long> GroupIds { get; set; }

		[DataMember]
		public long NewGroupId { get; set; }

		/// <summary>
		/// Rebuilt from FirstName and LastName on each read, and the empty setter drops any
		/// incoming value; a null name adds nothing, so A and null give "A ".
		/// </summary>
		[DataMember]
		public string FullName { get { return FirstName + " " + LastName; } private set { } }
	}
}
