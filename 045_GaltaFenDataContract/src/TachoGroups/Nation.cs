using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// There is no parameterless constructor. DataContractSerializer does not need one, but
    /// serializers that do need one cannot build this class.
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("{AlphaCode} {NationNumericString}")]
    public class Nation
    {
        /// <summary>
        /// Id is taken from the NationNumeric enum cast to byte, so enum values above 255 would be
        /// cut off.
        /// </summary>
        public Nation(string name, string alphaCode, string isoCode3, NationNumeric nationNumeric)
        {
            Id = (byte) nationNumeric;
            Name = name;
            AlphaCode = alphaCode;
            IsoCode3 = isoCode3;
        }

        /// <summary>
        /// The id represents CountryCode tacho globals
        /// </summary>
        [DataMember]
        public byte Id { get; set; }

        /// <summary>
        /// The Name of the nation
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// A 2 character unique key, the alpha code for the nation.
        /// </summary>
        [DataMember]
        public string AlphaCode { get; set; }

        /// <summary>
        /// The three-letter ISO code, kept next to the two-character AlphaCode.
        /// </summary>
        [DataMember]
        public string IsoCode3 { get; set; }

        /// <summary> A numeric code from Globals </summary>
        public string NationNumericString => ((NationNumeric) Id).ToString();
    }
}
