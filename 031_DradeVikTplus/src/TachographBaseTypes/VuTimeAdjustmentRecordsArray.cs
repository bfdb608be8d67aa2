/*
 * Reads time adjustment records: old time, new time, workshop name, workshop address and workshop
 * card number, in that order. RecordArray reads them in Gen2 layout from one shared buffer.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial class VuTimeAdjustmentRecord
    {
        /// <summary>
        /// The setters are private and only the constructor assigns them, so a record does not
        /// change after it is read.
        /// </summary>
        public TimeReal OldTimeValue { get; private set; }
        public TimeReal NewTimeValue { get; private set; }
        public NameCP WorkshopName { get; private set; }
        public NameCP WorkshopAddress { get; private set; }
        public FullCardNumberAndGeneration WorkshopCardNumber { get; private set; }
        public VuTimeAdjustmentRecord(IBsBuffer buffer, bool isGen2)
        {
            this.OldTimeValue = new TimeReal(buffer);
            this.NewTimeValue = new TimeReal(buffer);
            this.WorkshopName = new NameCP(buffer);
            this.WorkshopAddress = new NameCP(buffer);
            this.WorkshopCardNumber = new FullCardNumberAndGeneration(buffer, isGen2);
        }
    }

    public sealed partial class VuTimeAdjustmentRecordArray : RecordArray<VuTimeAdjustmentRecord>
    {
        public VuTimeAdjustmentRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return new Tuple<VuTimeAdjustmentRecord, bool>(new VuTimeAdjustmentRecord(bsBuffer, true), true);
            })
        {
            ReadRecords();
        }
    }
}
