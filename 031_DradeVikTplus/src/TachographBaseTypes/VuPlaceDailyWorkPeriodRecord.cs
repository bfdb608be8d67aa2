/*
 * Reads entries that pair a full card number with a place record, both in the generation given by
 * isGen2. RecordArray reads Gen2 entries one after another from a shared buffer.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial class VuPlaceDailyWorkPeriodRecord
    {
        public bool IsGen2 { get; }
        public FullCardNumberAndGeneration FullCardNumber { get; }
        public PlaceRecord Place { get; }

        public VuPlaceDailyWorkPeriodRecord(IBsBuffer buffer, bool isGen2)
        {
            this.IsGen2 = isGen2;
            this.FullCardNumber = new FullCardNumberAndGeneration(buffer, isGen2);
            // The card number must be read before the place, because both consume the same buffer
            // in sequence.
            this.Place = new PlaceRecord(buffer, isGen2);
        }

        public override string ToString()
        {
            return String.Format("{0} Place:{1}", this.FullCardNumber, this.Place);
        }
    }

    public sealed partial class VuPlaceDailyWorkPeriodRecordArray : RecordArray<VuPlaceDailyWorkPeriodRecord>
    {
        public VuPlaceDailyWorkPeriodRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return
                  new Tuple<VuPlaceDailyWorkPeriodRecord, bool>(new VuPlaceDailyWorkPeriodRecord(bsBuffer, true), true);
            })
        {
            ReadRecords();
        }
    }
}
