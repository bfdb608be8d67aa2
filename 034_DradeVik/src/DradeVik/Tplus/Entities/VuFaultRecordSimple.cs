/*
 * Holds a fault type, a purpose and an optional duration in seconds; the constructor casts the raw
 * bytes to the enums without a range check, so a byte with no named member keeps its number.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Entities
{
	public class VuFaultRecordSimple : IFaultRecordSimple
	{

		public EventFaultType FaultType { get; set; }
		public EventFaultRecordPurpose FaultPurpose { get; set; }
		public int? DurationSeconds { get; set; }

		public VuFaultRecordSimple(byte faultType, byte faultPurpose, int? duration)
		{
			FaultType = (EventFaultType)faultType;
			FaultPurpose = (EventFaultRecordPurpose)faultPurpose;
			DurationSeconds = duration;
		}
	}
}
