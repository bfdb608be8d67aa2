/*
 * Reads overspeeding event records from an IBsBuffer and renders them as CSV or text. Each record
 * is read field by field in a fixed order. VuOverSpeedingEventRecordArray lets the RecordArray
 * base read them one after another from the shared buffer, always in Gen2 layout.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Linq;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial class VuOverSpeedingEventRecord
    {

        public bool IsGen2 { get; }
        public EventFaultType FaultType { get; }
        public EventFaultRecordPurpose FaultPurpose { get; }
        public TimeReal FaultBeginTime { get; }
        public TimeReal FaultEndTime { get; }
        public byte MaxSpeedValue { get; }
        public byte AverageSpeedValue { get; }
        public FullCardNumberAndGeneration CardNumberDriverSlotBegin { get; }
        public byte SimilarEventsNumber { get; }
        /// <summary>
        /// Only the driver card number depends on isGen2; every other field is read the same way.
        /// Unlike a fault record, there is a single card slot, and the similar-events count is
        /// always read, as the last field.
        /// </summary>
        public VuOverSpeedingEventRecord(IBsBuffer b, bool isGen2)
        {
            this.IsGen2 = isGen2;
            this.FaultType = (EventFaultType)(byte)new INTEGER_U8(b);
            this.FaultPurpose = (EventFaultRecordPurpose) (byte)new INTEGER_U8(b);
            this.FaultBeginTime = new TimeReal(b);
            this.FaultEndTime = new TimeReal(b);
            this.MaxSpeedValue = (byte)new INTEGER_U8(b);
            this.AverageSpeedValue = (byte)new INTEGER_U8(b);
            this.CardNumberDriverSlotBegin = new FullCardNumberAndGeneration(b, isGen2);
            this.SimilarEventsNumber = (byte)new INTEGER_U8(b);
        }

        /// <summary>
        /// Produces five semicolon-separated values: the type as its numeric byte, begin, end,
        /// maximum speed and average speed. Purpose, card and similar-events count are left out.
        /// </summary>
        public string ToCSV()
        {
            return string.Join(";", new string[]{
                ((byte)this.FaultType).ToString(),
                this.FaultBeginTime.ToCSV(),
                this.FaultEndTime.ToCSV(),
                this.MaxSpeedValue.ToString(),
                this.AverageSpeedValue.ToString()
                });
        }

        public override string ToString()
        {
            return this.FaultBeginTime.ToString() + " " + this.FaultType.ToString() + " MaxSpeed: " + this.MaxSpeedValue.ToString() + " AvgSpeed: " + this.AverageSpeedValue.ToString();
        }
    }

    public sealed partial class VuOverSpeedingEventRecordArray : RecordArray<VuOverSpeedingEventRecord>
    {
        public VuOverSpeedingEventRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                // Every entry is built with isGen2 true, and the size argument is ignored.
                return new Tuple<VuOverSpeedingEventRecord, bool>(new VuOverSpeedingEventRecord(bsBuffer, true), true);
            })
        {
            ReadRecords();
        }
    }
}
