/*
 * Reads a workshop card calibration record from an IBsBuffer: purpose, calibration details, VU
 * part number, VU serial number and sensor serial number. Gen2 also carries the GNSS and remote
 * module serial numbers, the VU ability, a reserved byte and five seal records. In Gen1 records
 * these Gen2-only properties are left null.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using System.Diagnostics;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial class WorkshopCardCalibrationRecord
    {
        public bool IsGen2 { get; private set; }
        public CalibrationPurpose CalibrationPurpose { get; private set; }
        public CalibrationRecord CalibrationRecord { get; private set; }
        public IA5_STRING VuPartNumber { get; private set; }
        public ExtendedSerialNumber VuSerialNumber { get; private set; }
        public ExtendedSerialNumber SensorSerialNumber { get; private set; }
        public ExtendedSerialNumber SensorGNSSSerialNumber { get; private set; }
        public ExtendedSerialNumber RemoteCommunicationModuleSerialNumber { get; private set; }
        public INTEGER_U8 VuAbility { get; } 

        /// <summary>
        /// seal description for installation seal
        /// first installation
        /// last installiation
        /// last two installation can be unsealed (no seal)
        /// do not send more than five in output of smart tachographs
        /// </summary>
        public List<SealRecord> SealRecordList { get; }

        public WorkshopCardCalibrationRecord(IBsBuffer b, bool isGen2)
        {
            IsGen2 = isGen2;
            this.CalibrationPurpose = (CalibrationPurpose)(byte)new INTEGER_U8(b);
            this.CalibrationRecord = new CalibrationRecord(b, IsGen2);
            this.VuPartNumber = new IA5_STRING(b, 16);
            this.VuSerialNumber = new ExtendedSerialNumber(b);
            this.SensorSerialNumber = new ExtendedSerialNumber(b);

            // The Gen2 block is read in a fixed order. The reserved byte must be consumed so that
            // the seal records start at the right position, and Debug.Assert checks that it is 0
            // in debug builds only. Exactly five SealRecords are always read.
            if (isGen2)
            {
                this.SensorGNSSSerialNumber = new ExtendedSerialNumber(b);
                this.RemoteCommunicationModuleSerialNumber = new ExtendedSerialNumber(b);
                this.VuAbility = new INTEGER_U8(b);
                var reserved = (byte)new INTEGER_U8(b);
                Debug.Assert(reserved == 0);

                if (IsGen2)
                {
                    SealRecordList = new List<SealRecord>();
                    for (int i = 0; i < 5; i++)
                    {
                        this.SealRecordList.Add(new SealRecord(b));
                    }
                }
            }
        }

        /// <summary>
        /// The text shows only the calibration details; purpose, serial numbers and seals are left
        /// out.
        /// </summary>
        public override string ToString()
        {
            return CalibrationRecord.ToString();
        }
    }
}
