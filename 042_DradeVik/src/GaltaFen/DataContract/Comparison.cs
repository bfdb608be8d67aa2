/*
 * Six comparison operators, numbered 0 to 5 in this order.
 */
namespace GaltaFen.DataContract
{
    public enum Comparison
    {
        Equal = 0,
        NotEqual = 1,
        GreaterThan = 2,
        GreaterEqualThan = 3,
        LessThan = 4,
        LessEqualThan = 5
    }
}
