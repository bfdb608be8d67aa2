/*
 * Carries one driver card of the kind held in Driver.Cards: card number and names, validity
 * window, last collection, barring date, group and identity fields.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class DriverCard
    {
        /// <summary>
        /// DriverCardId is an int, while DriverId is a long like Driver.DriverId.
        /// </summary>
        [DataMember]
        public int DriverCardId { get; set; }

        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public string LongName { get; set; }

        [DataMember]
        public string CardNumber { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// ValidFrom and ValidUntil are both nullable, so either end of the window can be open, and
        /// nothing here orders them.
        /// </summary>
        [DataMember]
        public DateTime? ValidFrom { get; set; }

		[DataMember]
		public DateTime? ValidUntil { get; set; }

        [DataMember]
        public DateTime? LastCollection { get; set; }

        [DataMember]
        public DateTime? BarredSince { get; set; }

        [DataMember]
        public long GroupId { get; set; }

        [DataMember]
        public string IdentityNumber { get; set; }

        [DataMember]
        public string IdentityCard { get; set; }

        [DataMember]
        public string NodeType { get; set; }
    }
}
