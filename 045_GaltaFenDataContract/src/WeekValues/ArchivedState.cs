using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;


namespace GaltaFen.DataContract.WeekValues
{
    /// <summary>
    /// The members carry DataMember rather than EnumMember.
    /// </summary>
    [DataContract, System.Serializable]
    public enum ArchivedState
    {
        /// <summary>
        /// Zero means nothing is archived, and values increase with how much is archived.
        /// </summary>
        [DataMember] NotArchived = 0x00,
        [DataMember] PartiallyArchived = 0x01,
        [DataMember] FullyArchived = 0x02
    }
}
