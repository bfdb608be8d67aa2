/*
 * RecordType (Annex 1C, data dictionary): the first byte of a Gen2 record array header. 0x01 to 0x21
 * are defined (RecordTypeMethods casts them directly); 0x22 to 0x7F are reserved and 0x80 to 0xFF
 * manufacturer specific. Invalid (0x00) is also what GetRecordType starts from.
 */
namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    public enum RecordType : byte
    {
        Invalid = 0x00,
        ActivityChangeInfo = 0x01,
        CardSlotsStatus = 0x02,
        CurrentDateTime = 0x03,
        MemberStateCertificate = 0x04,
        OdometerValueMidnight = 0x05,
        DateOfDayDownloaded = 0x06,
        SensorPaired = 0x07,
        Signature = 0x08,
        SpecificConditionRecord = 0x09,
        VehicleIdentificationNumber = 0x0A,
        VehicleRegistrationNumber = 0x0B,
        VuCalibrationRecord = 0x0C,
        VuCardIWRecord = 0x0D,
        VuCardRecord = 0x0E,
        VuCertificate = 0x0F,
        VuCompanyLocksRecord = 0x10,
        VuControlActivityRecord = 0x11,
        VuDetailedSpeedBlock = 0x12,
        VuDownloadablePeriod = 0x13,
        VuDownloadActivityData = 0x14,
        VuEventRecord = 0x15,
        VuGNSSADRecord = 0x16,
        VuITSConsentRecord = 0x17,
        VuFaultRecord = 0x18,
        VuIdentification = 0x19,
        VuOverSpeedingControlData = 0x1A,
        VuOverSpeedingEventRecord = 0x1B,
        VuPlaceDailyWorkPeriod = 0x1C,
        VuTimeAdjustmentGNSSRecord = 0x1D,
        VuTimeAdjustmentRecord = 0x1E,
        VuPowerSupplyInterruptionRecord = 0x1F,
        SensorPairedRecord = 0x20,
        SensorExternalGNSSCoupledRecord = 0x21,
        RFU = 0x7F,
        ManufacturerSpecific = 0xFF
    }
}
