/*
 * Wraps a buffer of SensorPaired records. As ReadRecords steps through the buffer, each one is
 * built with true as its second argument.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public sealed partial class VuSensorPairedRecordArray : RecordArray<SensorPaired>
    {
        public VuSensorPairedRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return new Tuple<SensorPaired, bool>(new SensorPaired(bsBuffer, true), true);
            })
        {
            ReadRecords();
        }
    }
}
