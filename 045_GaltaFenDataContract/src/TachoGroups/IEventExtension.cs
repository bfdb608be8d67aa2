/*
 * Contract for types that carry a 64-bit event id marked as a data member.
 */
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    public interface IEventExtension
    {
        [DataMember]
        long EventId { get; set; }
    }
}
