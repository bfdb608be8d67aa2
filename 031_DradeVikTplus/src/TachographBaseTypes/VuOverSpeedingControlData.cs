/*
 * Reads the overspeed control block from an IBsBuffer and formats it as CSV or text. The block
 * holds the last control time, the first overspeed time and the overspeed count, in that order.
 * The record array lets the RecordArray base read these blocks one after another from a shared
 * buffer.
 */
using System;
using System.Linq;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// OverSpeeding Control, as a record type 04 in VU_Overspeed_Control EF_VU_OVERSPEED_ControlDATA
    /// </summary>
    public class VuOverSpeedingControlData
    {
        /// <summary>
        /// Date of the last overspeed control executed
        /// </summary>
        public TimeReal LastOverspeedControlTime { get; }
        public TimeReal FirstOverspeedSince { get; }

        /// <summary>
        /// Number of overspeed since last overspeed control
        /// </summary>
        public byte NumberOfOverspeedSince { get; }

        public VuOverSpeedingControlData(IBsBuffer b)
        {
            this.LastOverspeedControlTime = new TimeReal(b);
            this.FirstOverspeedSince = new TimeReal(b);
            this.NumberOfOverspeedSince = (byte)new INTEGER_U8(b);
        }
        /// <summary>
        /// Gives the count followed by the first overspeed time, for example "3;&lt;time&gt;". The
        /// last control time is not included.
        /// </summary>
        public string ToCSV()
        {
            return string.Join(";", new string[]
            {
                this.NumberOfOverspeedSince.ToString(),
                this.FirstOverspeedSince.ToCSV()
            });
        }
        public override string ToString()
        {
            // Prints dates only, through ToShortDateString, so the output follows the current
            // culture and drops the time of day.
            return string.Format("since {0}: {1} overspeeds, first at {2}", this.LastOverspeedControlTime.DateValue.ToShortDateString(), this.NumberOfOverspeedSince.ToString(), this.FirstOverspeedSince.DateValue.ToShortDateString());
        }
    }

    public sealed class VuOverSpeedingControlDataRecordArray : RecordArray<VuOverSpeedingControlData>
    {
        public VuOverSpeedingControlDataRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return
                  new Tuple<VuOverSpeedingControlData, bool>(new VuOverSpeedingControlData(bsBuffer), true);
            })
        {
            ReadRecords();
        }
    }
}
