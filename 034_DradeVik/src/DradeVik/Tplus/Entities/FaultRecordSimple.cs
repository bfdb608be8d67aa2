/*
 * Pairs an event or fault type with a nullable duration in seconds.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Entities
{
	public class FaultRecordSimple : IFaultRecordSimple
	{
		public EventFaultType FaultType { get; set; }

		public int? DurationSeconds { get; set; }

		public FaultRecordSimple(EventFaultType faultType, int? duration)
		{
			FaultType = faultType;
			DurationSeconds = duration;
		}

		/// <summary>
		/// The byte is cast without a range check, so a code with no named EventFaultType member is
		/// still stored as that raw value.
		/// </summary>
		public FaultRecordSimple(byte faultType, int? duration)
		{
			FaultType = (EventFaultType)faultType;
			DurationSeconds = duration;
		}
	}
}
