/*
 * Wraps a buffer of GNSS accumulated driving records. When ReadRecords runs, the RecordArray base
 * reads each one with the buffer-only constructor and ignores the size argument.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public sealed partial class VuGnssAccumulatedDrivingRecordArray : RecordArray<VuGnssAccumulatedDrivingRecord>
    {
        public VuGnssAccumulatedDrivingRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return
                  new Tuple<VuGnssAccumulatedDrivingRecord, bool>(new VuGnssAccumulatedDrivingRecord(bsBuffer), true);
            })
        {
            ReadRecords();
        }
    }

}
