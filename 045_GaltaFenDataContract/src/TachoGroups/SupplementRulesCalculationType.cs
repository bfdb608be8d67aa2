/*
 * Picks the span supplement rules count over: the whole day, shift begin or shift end.
 */
namespace GaltaFen.DataContract.TachoGroups
{
    public enum SupplementRulesCalculationType : byte
    {
        Period0To24hours = 0,
        ShiftBegin = 1,
        ShiftEnd = 2
    }
}
