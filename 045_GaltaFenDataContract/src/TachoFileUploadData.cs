/*
 * Describes one uploaded tachograph file: its file and display names, numeric ids, a short
 * reference type, four timestamps and an identification string, plus six further properties with
 * person and registration details.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachoFileUploadData
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public short RefType { get; set; }

        [DataMember]
        public DateTime FirstTime { get; set; }

        [DataMember]
        public DateTime LastTime { get; set; }

        [DataMember]
        public DateTime CollectionTime { get; set; }

        [DataMember]
        public DateTime ValidationTime { get; set; }

        [DataMember]
        public string Identification { get; set; }

        [DataMember]
        public long IxReference { get; set; }

        /// <summary>
        /// From here down no property has [DataMember], so DataContractSerializer neither writes
        /// nor reads these, and they come out null after a round trip through it.
        /// </summary>
        public string FirstName { get; set; }

        public string SurName { get; set; }

        public string CardName { get; set; }

        /// <summary>
        /// Kept as raw bytes rather than a string, so any text decoding is up to the reader.
        /// </summary>
        public byte[] RegistrationNumber { get; set; }

        public string IdentificationNumber { get; set; }

        public string Labeling { get; set; }
    }
}
