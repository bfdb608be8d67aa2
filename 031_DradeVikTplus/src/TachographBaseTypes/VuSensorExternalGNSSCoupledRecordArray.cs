/*
 * Wraps a buffer of external GNSS coupled sensor records. When ReadRecords runs, the RecordArray
 * base reads each one with the buffer-only constructor and ignores the size argument.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public sealed class VuSensorExternalGNSSCoupledRecordArray : RecordArray<SensorExternalGNSSCoupledRecord>
    {
        public VuSensorExternalGNSSCoupledRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) =>
            {
                return new Tuple<SensorExternalGNSSCoupledRecord, bool>(new SensorExternalGNSSCoupledRecord(bsBuffer), true);
            })
        {
            ReadRecords();
        }
    }
}
