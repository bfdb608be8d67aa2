/*
 * Fault record with a fault type and an optional duration in seconds.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Entities
{
    public interface IFaultRecordSimple
    {
        EventFaultType FaultType { get; set; }
        int? DurationSeconds { get; set; }
    }
}
