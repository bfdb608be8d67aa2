using System;
using System.Linq;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Tacho
{
    /// <summary>
    /// A SQL Server rowversion value: eight bytes, read from and written to the database as byte[].
    /// </summary>
    [Serializable]
    [DataContract]
    public class Timestamp
    {
        [DataMember]
        public byte[] Value { get; set; }

        public static implicit operator Timestamp(byte[] value)
        {
            return value == null ? null : new Timestamp { Value = value };
        }

        public static explicit operator byte[](Timestamp stamp)
        {
            return stamp?.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is Timestamp other && (Value ?? new byte[0]).SequenceEqual(other.Value ?? new byte[0]);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : BitConverter.ToString(Value).GetHashCode();
        }
    }
}
