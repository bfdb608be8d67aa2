/*
 * Archive state of none, partial or full; data-contract serialization writes these members by
 * their names because each carries EnumMember.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;


namespace GaltaFen.DataContract.WeekValues
{
    /// <summary>
    /// The members carry EnumMember.
    /// </summary>
    [DataContract, System.Serializable]
    public enum ArchivedState
    {
        [EnumMember] NotArchived = 0x00,
        [EnumMember] PartiallyArchived = 0x01,
        [EnumMember] FullyArchived = 0x02
    }
}
