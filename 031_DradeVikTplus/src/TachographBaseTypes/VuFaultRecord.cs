/*
 * Parses vehicle unit fault and event records from an IBsBuffer and formats them as CSV or text.
 * Each constructor reads its fields in a fixed order, so the buffer position after one record is
 * where the next one starts. VuFaultRecordArray gives the shared buffer to the RecordArray base,
 * and ReadRecords builds the records one after another. isGen2 changes how the four card numbers
 * are read and whether manufacturer data follows at the end. isEvent decides whether a
 * similar-events count is present.
 */
using System;
using System.Linq;
using System.Text;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// Vu Faults Type as a record in VuFaultsRecords In EF_FaultData
    /// </summary>
    public partial class VuFaultRecord
    {
        #region public properties   

        public bool IsGen2 { get; }

        public bool IsEvent { get; }

        public EventFaultType FaultType { get; }

        public EventFaultRecordPurpose FaultPurpose { get; }

        public TimeReal FaultBeginTime { get; }

        public TimeReal FaultEndTime { get; }

        public FullCardNumberAndGeneration CardNumberDriverSlotBegin { get; }

        public FullCardNumberAndGeneration CardNumberCodriverSlotBegin { get; }

        public FullCardNumberAndGeneration CardNumberDriverSlotEnd { get; }

        public FullCardNumberAndGeneration CardNumberCodriverSlotEnd { get; }

        /// <summary>
        /// Only exists for events
        /// </summary>
        public byte SimilarEventsNumber { get; }

        public ManufacturerSpecificEventFaultData ManufacturerSpecificEventFaultData { get; }
        #endregion
        /// <summary>
        /// Fields are read in wire order, so moving any read shifts every later field. The card
        /// slots are read as driver begin, codriver begin, driver end, codriver end. For a fault
        /// (isEvent false) no similar-events byte is read and SimilarEventsNumber stays 0. For Gen1
        /// no manufacturer data is read and that property is null.
        /// </summary>
        public VuFaultRecord(IBsBuffer b, bool isEvent, bool isGen2)
        {
            this.IsGen2 = isGen2;
            this.FaultType = (EventFaultType)(byte)new INTEGER_U8(b);
            this.FaultPurpose = (EventFaultRecordPurpose)(byte)new INTEGER_U8(b);
            this.FaultBeginTime = new TimeReal(b);
            this.FaultEndTime = new TimeReal(b);
            this.CardNumberDriverSlotBegin = new FullCardNumberAndGeneration(b, isGen2);
            this.CardNumberCodriverSlotBegin = new FullCardNumberAndGeneration(b, isGen2);
            this.CardNumberDriverSlotEnd = new FullCardNumberAndGeneration(b, isGen2);
            this.CardNumberCodriverSlotEnd = new FullCardNumberAndGeneration(b, isGen2);
            this.IsEvent = isEvent;
            if (isEvent)
            {
                this.SimilarEventsNumber = (byte)new INTEGER_U8(b);
            }
            if (isGen2)
            {
                this.ManufacturerSpecificEventFaultData = new ManufacturerSpecificEventFaultData(b);
            }
            else
            {
                this.ManufacturerSpecificEventFaultData = null;
            }
        }

        /// <summary>
        /// True when the begin time is empty or invalid, the same test as IsFaultBeginTimeEmpty.
        /// The end time and the card numbers play no part.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.FaultBeginTime.IsEmptyOrInvalid;
            }
        }

        /// <summary>
        /// Holds only type, begin and end, with the type as its numeric byte. For example, a type
        /// whose byte is 12 gives "12;&lt;begin&gt;;&lt;end&gt;". Purpose, card numbers and the
        /// similar-events count are left out.
        /// </summary>
        public string ToCSV()
        {
            return string.Join(";", new string[]{
                    ((byte)this.FaultType).ToString(),
                    this.FaultBeginTime.ToCSV(),
                    this.FaultEndTime.ToCSV(),
                    });
        }

        public bool IsFaultBeginTimeEmpty => FaultBeginTime.IsEmptyOrInvalid;

        public bool IsFaultEndTimeEmpty => FaultEndTime.IsEmptyOrInvalid;

        public override string ToString()
        {
            var sb = new StringBuilder();
            // The end time is printed only when it is not empty or invalid, so a record without an
            // end time shows just its begin time.
            sb.AppendLine($"{FaultBeginTime} {(IsFaultEndTimeEmpty ? "" : $" - {FaultEndTime}")} {FaultType} {FaultPurpose}");
            // Each card slot is added only when its number is not empty, in the order slot 1
            // begin, slot 1 end, slot 2 begin, slot 2 end. Append puts nothing between them.
            if (!CardNumberDriverSlotBegin.IsEmpty)
            {
                sb.Append($"Slot1 Begin: {CardNumberDriverSlotBegin}");
            }

            if (!CardNumberDriverSlotEnd.IsEmpty)
            {
                sb.Append($"Slot1 End: {CardNumberDriverSlotEnd}");
            }

            if (!CardNumberCodriverSlotBegin.IsEmpty)
            {
                sb.Append($"Slot2 Begin: {CardNumberCodriverSlotBegin}");
            }

            if (!CardNumberCodriverSlotEnd.IsEmpty)
            {
                sb.Append($"Slot2 End: {CardNumberCodriverSlotEnd}");
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Every record in this array is read as a Gen2 fault with isEvent false, so no similar-events
    /// byte is consumed. The size argument from the base is ignored, and the tuple flag is always
    /// true.
    /// </summary>
    public sealed partial class VuFaultRecordArray : RecordArray<VuFaultRecord>
    {
        public VuFaultRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return new Tuple<VuFaultRecord, bool>(new VuFaultRecord(bsBuffer, false, true), true);
            })
        {
            ReadRecords();
        }
    }
}
