/*
 * Reads power supply interruption events from an IBsBuffer and renders them as text.
 * VuPowerSupplyInterruptionRecordArray lets the RecordArray base read them one after another from
 * one shared buffer. Card numbers are always read in Gen2 layout; there is no Gen1 path.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Linq;
using System.Text;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class VuPowerSupplyInterruptionRecord
    {
        public EventFaultType EventType { get; }
        public EventFaultRecordPurpose EventRecordPurpose { get; }
        public TimeReal EventBeginTime { get; }
        public TimeReal EventEndTime { get; }
        public FullCardNumberAndGeneration CardNumberDriverSlotBegin { get; }
        public FullCardNumberAndGeneration CardNumberDriverSlotEnd { get; }
        public FullCardNumberAndGeneration CardNumberCodriverSlotBegin { get; }
        public FullCardNumberAndGeneration CardNumberCodriverSlotEnd { get; }
        public byte SimilarEventsNumber { get; }
        /// <summary>
        /// Reads in wire order: type, purpose, begin, end, then the card slots, then the
        /// similar-events count. The card slots are read as driver begin, codriver begin, driver
        /// end, codriver end, which is not the order in which the properties are declared.
        /// </summary>
        public VuPowerSupplyInterruptionRecord(IBsBuffer b)
        {
            this.EventType = (EventFaultType)(byte)new INTEGER_U8(b);
            this.EventRecordPurpose = (EventFaultRecordPurpose) (byte)new INTEGER_U8(b);
            this.EventBeginTime = new TimeReal(b);
            this.EventEndTime = new TimeReal(b);
            this.CardNumberDriverSlotBegin = new FullCardNumberAndGeneration(b, true);
            this.CardNumberCodriverSlotBegin = new FullCardNumberAndGeneration(b,true);
            this.CardNumberDriverSlotEnd = new FullCardNumberAndGeneration(b, true);
            this.CardNumberCodriverSlotEnd = new FullCardNumberAndGeneration(b, true);
            this.SimilarEventsNumber = (byte)new INTEGER_U8(b);
        }
        public override string ToString()
        {
            // Each label is followed directly by its value, and the groups are appended one after
            // another without a space between them.
            var buf = new System.Text.StringBuilder();
            buf.Append($"{EventType} {EventRecordPurpose} " +
                $"EventBeginTime{EventBeginTime}" +
                $" EventEndTime{EventEndTime} ");
            buf.Append($"CardNumberDriverSlotBegin{CardNumberDriverSlotBegin}" +
                $" CardNumberDriverSlotEnd{CardNumberDriverSlotEnd}");
            buf.Append($"CardNumberCodriverSlotBegin{CardNumberCodriverSlotBegin}"+
                $" CardNumberCodriverSlotEnd{CardNumberCodriverSlotEnd}");
            buf.Append($"SimilarEventsNumber {SimilarEventsNumber}");

            return buf.ToString();
        }
    }

    public sealed partial class VuPowerSupplyInterruptionRecordArray : RecordArray<VuPowerSupplyInterruptionRecord>
    {
        public VuPowerSupplyInterruptionRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return new Tuple<VuPowerSupplyInterruptionRecord, bool>(new VuPowerSupplyInterruptionRecord(bsBuffer), true);
            })
        {
            ReadRecords();
        }
    }
}
