/*
 * Records of the VU technical data (TREP 05 / 25 / 35, Annex 1B/1C appendix 7):
 * SensorPaired (sensorSerialNumber 8, sensorApprovalNumber 8 / 16 IA5, sensorPairingDateFirst /
 * sensorPairingDate: 20 / 28 bytes), SensorExternalGNSSCoupledRecord (sensorSerialNumber,
 * sensorApprovalNumber 16, sensorCouplingDate: 28 bytes), SealRecord (equipmentType 1,
 * extendedSealIdentifier 8: 9 bytes), CalibrationRecord (the vehicle part of a calibration:
 * vehicleIdentificationNumber 17 IA5, vehicleRegistrationIdentification 15, w 2, k 2, l 2,
 * tyreSize 15 IA5, authorisedSpeed 1, old and new odometer value 3 each, old and new time value,
 * nextCalibrationDate: 72 bytes), VuCalibrationRecord (calibrationPurpose, workshopName,
 * workshopAddress, workshopCardNumber(AndGeneration), workshopCardExpiryDate, CalibrationRecord:
 * 167 bytes in Gen1; Gen2 adds sensorSerialNumber, sensorGNSSSerialNumber, rcmSerialNumber and five
 * seal records, Gen2v2 byDefaultLoadType, calibrationCountry and calibrationCountryTimestamp),
 * VuCardRecord (cardNumberAndGenerationInformation 19, cardExtendedSerialNumber 8,
 * cardStructureVersion 2, cardNumber 16: 45 bytes), ManufacturerSpecificEventFaultData
 * (manufacturerCode 1, manufacturerSpecificErrorCode 3) and DownloadInterfaceVersion (2 bytes,
 * generation and version, TREP 00).
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;
using CardNumber = TachoPlus.Parser.CardNumber;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// Parses the records of the VU technical data and the two-byte download interface version from
    /// an IBsBuffer. Each constructor reads its fields one after another from the shared buffer, so
    /// the order of the assignments is the byte layout. Generation differences are handled by
    /// reading wider or extra fields: SensorPaired widens its approval number, and
    /// VuCalibrationRecord appends Gen2 and Gen2v2 blocks after the common part. Generation checks
    /// compare DataStructureVersion with &gt;= against Gen2Version1 or Gen2Version2, so any later
    /// version takes the newer layout. CalibrationRecord holds the vehicle part nested in
    /// VuCalibrationRecord. The two sealed arrays build one record per factory call and fill
    /// themselves in their constructors.
    /// </summary>
    public class SensorPaired
    {
        public ExtendedSerialNumber SensorSerialNumber { get; }

        public IA5_STRING SensorApprovalNumber { get; }

        public DateTime SensorPairingDateFirst { get; }

        public SensorPaired(IBsBuffer b, bool isGen2)
        {
            SensorSerialNumber = new ExtendedSerialNumber(b);
            // The approval number is 8 IA5 characters in Gen1 and 16 from Gen2 on; it is the only
            // field here whose length depends on the generation.
            SensorApprovalNumber = new IA5_STRING(b, isGen2 ? 16 : 8);
            SensorPairingDateFirst = new TimeReal(b);
        }

        /// <summary>
        /// Maps the data structure version to the bool form: Gen2Version1 and every later version
        /// read the 16-character approval number.
        /// </summary>
        public SensorPaired(IBsBuffer b, DataStructureVersion gen)
            : this(b, gen >= DataStructureVersion.Gen2Version1)
        {
        }

        public override string ToString()
        {
            return $"{SensorSerialNumber} {SensorApprovalNumber} {SensorPairingDateFirst:dd.MM.yyyy HH:mm:ss}";
        }
    }

    public class SensorExternalGNSSCoupledRecord
    {
        public ExtendedSerialNumber SensorSerialNumber { get; }

        public IA5_STRING SensorApprovalNumber { get; }

        public TimeReal SensorCouplingDate { get; }

        public SensorExternalGNSSCoupledRecord(IBsBuffer b)
        {
            SensorSerialNumber = new ExtendedSerialNumber(b);
            // The approval number is always read in its 16-character form, so this record takes no
            // generation argument.
            SensorApprovalNumber = new IA5_STRING(b, 16);
            SensorCouplingDate = new TimeReal(b);
        }

        public override string ToString()
        {
            return $"{SensorSerialNumber} {SensorApprovalNumber} {SensorCouplingDate}";
        }
    }

    public class SealRecord
    {
        public EquipmentType EquipmentType { get; }

        public ushort ManufacturerCode { get; }

        public OCTET_STRING SealIdentifier { get; }

        public SealRecord(IBsBuffer b)
        {
            // 1 + 2 + 6 bytes: the equipment type byte is cast to the enum, then come a 16-bit
            // manufacturer code and a 6-byte identifier, which together fill the 8 bytes of the
            // extended seal identifier.
            EquipmentType = (EquipmentType)(byte)new INTEGER_U8(b);
            ManufacturerCode = new INTEGER_U16(b);
            SealIdentifier = new OCTET_STRING(b, 6);
        }

        public override string ToString()
        {
            return $"{EquipmentType} {ManufacturerCode} {SealIdentifier}";
        }
    }

    public class CalibrationRecord
    {
        public string VehicleIdentificationNumber { get; }

        public VehicleRegistrationIdentification VehicleRegistrationIdentification { get; }

        public ushort WVehicleCharacteristicConstant { get; }

        public ushort KConstantOfRecordingEquipment { get; }

        /// <summary>
        /// Tyre circumference in 1/8 mm.
        /// </summary>
        public ushort LTyreCircumference { get; }

        public string TyreSize { get; }

        public byte AuthorisedSpeed { get; }

        public uint OldOdometerValue { get; }

        public uint NewOdometerValue { get; }

        public DateTime OldTimeValue { get; }

        public DateTime NewTimeValue { get; }

        public DateTime NextCalibrationDate { get; }

        public CalibrationRecord(IBsBuffer b, bool isGen2)
        {
            // The VIN is read as 17 IA5 characters and kept as a string through IA5_STRING's
            // conversion; the tyre size below is read the same way with 15 characters.
            VehicleIdentificationNumber = new IA5_STRING(b, 17);
            VehicleRegistrationIdentification = new VehicleRegistrationIdentification(b);
            WVehicleCharacteristicConstant = new INTEGER_U16(b);
            KConstantOfRecordingEquipment = new INTEGER_U16(b);
            LTyreCircumference = new INTEGER_U16(b);
            TyreSize = new IA5_STRING(b, 15);
            AuthorisedSpeed = new INTEGER_U8(b);
            // Odometer values are 3-byte unsigned integers widened to uint, so they range from 0
            // to 16777215.
            OldOdometerValue = new INTEGER_U24(b);
            NewOdometerValue = new INTEGER_U24(b);
            OldTimeValue = new TimeReal(b);
            NewTimeValue = new TimeReal(b);
            NextCalibrationDate = new TimeReal(b);
        }

        /// <summary>
        /// When the calibration took place: the time set by it (new time value), or the time before
        /// it when no new time was recorded (0 or 0xFFFFFFFF).
        /// </summary>
        public DateTime GetCalibrationDateTime()
        {
            // Only a year strictly between 1970 and 2106 counts as a new time. A NewTimeValue
            // anywhere in 1970 or 2106 falls back to OldTimeValue, even when it is a real time in
            // that year.
            return NewTimeValue.Year > 1970 && NewTimeValue.Year < 2106 ? NewTimeValue : OldTimeValue;
        }

        public override string ToString()
        {
            return $"{GetCalibrationDateTime():dd.MM.yyyy HH:mm:ss} {VehicleIdentificationNumber} {VehicleRegistrationIdentification} km:{OldOdometerValue}-{NewOdometerValue}";
        }
    }

    public class VuCalibrationRecord
    {
        public CalibrationPurpose CalibrationPurpose { get; }

        public NameCP WorkshopName { get; }

        public NameCP WorkshopAddress { get; }

        public FullCardNumberAndGeneration WorkshopCardNumber { get; }

        public DateTime WorkshopCardExpiryDate { get; }

        public CalibrationRecord CalibrationRecord { get; }

        public ExtendedSerialNumber SensorSerialNumber { get; }

        public ExtendedSerialNumber SensorGNSSSerialNumber { get; }

        public ExtendedSerialNumber RcmSerialNumber { get; }

        /// <summary>
        /// The five seal records of a Gen2 calibration; null in Gen1 data.
        /// </summary>
        public List<SealRecord> SealDataVu { get; }

        public LoadType ByDefaultLoadType { get; }

        public Nation CalibrationCountry { get; }

        public TimeReal CalibrationCountryTimestamp { get; }

        public VuCalibrationRecord(IBsBuffer b, DataStructureVersion gen)
        {
            // This one flag decides both the card number form and whether the Gen2 block is read.
            bool isGen2 = gen >= DataStructureVersion.Gen2Version1;
            CalibrationPurpose = (CalibrationPurpose)(byte)new INTEGER_U8(b);
            WorkshopName = new NameCP(b);
            WorkshopAddress = new NameCP(b);
            WorkshopCardNumber = new FullCardNumberAndGeneration(b, isGen2);
            WorkshopCardExpiryDate = new TimeReal(b);
            CalibrationRecord = new CalibrationRecord(b, isGen2);
            // The Gen2 block follows the calibration record: three serial numbers, then exactly
            // five 9-byte seal records. In Gen1 data these properties keep their default values.
            if (isGen2)
            {
                SensorSerialNumber = new ExtendedSerialNumber(b);
                SensorGNSSSerialNumber = new ExtendedSerialNumber(b);
                RcmSerialNumber = new ExtendedSerialNumber(b);
                SealDataVu = new List<SealRecord>();
                for (int i = 0; i < 5; i++)
                {
                    SealDataVu.Add(new SealRecord(b));
                }
            }
            // Gen2v2 adds the load type, the country and its timestamp at the end. For earlier
            // versions ByDefaultLoadType and CalibrationCountry stay at the enum value 0, and the
            // timestamp stays unset.
            if (gen >= DataStructureVersion.Gen2Version2)
            {
                ByDefaultLoadType = (LoadType)(byte)new INTEGER_U8(b);
                // The country byte is cast straight into the numeric nation enum; a code with no
                // named member stays a plain number.
                CalibrationCountry = (Nation)(byte)new INTEGER_U8(b);
                CalibrationCountryTimestamp = new TimeReal(b);
            }
        }

        public override string ToString()
        {
            // The time in this text comes from CalibrationRecord's ToString, which uses
            // GetCalibrationDateTime.
            return $"{CalibrationPurpose} {WorkshopName} {CalibrationRecord}";
        }
    }

    public class VuCardRecord
    {
        public FullCardNumberAndGeneration CardNumberInformation { get; }

        public ExtendedSerialNumber CardExtendedSerialNumber { get; }

        public ushort CardStructureVersion { get; }

        public CardNumber CardNumber { get; }

        public VuCardRecord(IBsBuffer b)
        {
            // The card number is always read in its generation-carrying form (true), whatever the
            // generation of the download.
            CardNumberInformation = new FullCardNumberAndGeneration(b, true);
            CardExtendedSerialNumber = new ExtendedSerialNumber(b);
            CardStructureVersion = new INTEGER_U16(b);
            // A second card number follows the serial number and structure version; it is read as
            // the parser's CardNumber type, not as FullCardNumberAndGeneration.
            CardNumber = new CardNumber(b);
        }

        public override string ToString()
        {
            return $"{CardNumberInformation} {CardExtendedSerialNumber}";
        }
    }

    public class ManufacturerSpecificEventFaultData
    {
        public byte ManufacturerCode { get; }

        public uint ManufacturerSpecificErrorCode { get; }

        public ManufacturerSpecificEventFaultData(IBsBuffer b)
        {
            ManufacturerCode = new INTEGER_U8(b);
            ManufacturerSpecificErrorCode = new INTEGER_U24(b);
        }

        public override string ToString()
        {
            // Shows the code as six zero-padded hex digits: manufacturer 3 with code 0x12A gives
            // "3:00012A".
            return $"{ManufacturerCode}:{ManufacturerSpecificErrorCode:X6}";
        }
    }

    public class DownloadInterfaceVersion
    {
        public byte Generation { get; }

        public byte Version { get; }

        public DownloadInterfaceVersion(IBsBuffer b)
        {
            // The generation byte comes first, then the version: bytes 02 01 give "Gen 2 v1".
            Generation = new INTEGER_U8(b);
            Version = new INTEGER_U8(b);
        }

        public override string ToString()
        {
            return $"Gen {Generation} v{Version}";
        }
    }

    public sealed class VuCalibrationRecordArray : RecordArray<VuCalibrationRecord>
    {
        /// <summary>
        /// Each factory call reads one calibration record with the array's gen, so all records
        /// share one layout; the size argument is not used.
        /// </summary>
        public VuCalibrationRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuCalibrationRecord, bool>(new VuCalibrationRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public sealed class VuCardRecordArray : RecordArray<VuCardRecord>
    {
        /// <summary>
        /// Each factory call reads one card record in the single layout VuCardRecord has.
        /// </summary>
        public VuCardRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuCardRecord, bool>(new VuCardRecord(bsBuffer), true))
        {
            ReadRecords();
        }
    }
}
