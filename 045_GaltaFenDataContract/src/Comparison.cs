/*
 * Lists six comparison operators; Equal is 0, so an unset Comparison defaults to Equal.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    public enum Comparison
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterEqualThan,
        LessThan,
        LessEqualThan
    }
}
