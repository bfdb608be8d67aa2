/*
 * Records of the VU overview (TREP 01 / 21 / 31, Annex 1B/1C appendix 7):
 * VuDownloadablePeriod (8 bytes: minDownloadableTime, maxDownloadableTime), CardSlotsStatus (1 byte,
 * 'ccccdddd': co-driver card type in the high nibble, driver card type in the low one),
 * VuDownloadActivityData (downloadingTime, fullCardNumber(AndGeneration), companyOrWorkshopName:
 * 58 / 59 bytes), VuCompanyLocksRecord (lockInTime, lockOutTime, companyName, companyAddress,
 * companyCardNumber(AndGeneration): 98 / 99 bytes) and VuControlActivityRecord (controlType,
 * controlTime, controlCardNumber(AndGeneration), downloadPeriodBeginTime, downloadPeriodEndTime:
 * 31 / 32 bytes). Gen2 writes them as record arrays.
 */
using System;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// Parses the records of the VU overview from an IBsBuffer. Each record constructor reads its
    /// fields one after another from the shared buffer, so the order of the assignments is the byte
    /// layout of the record. Times come in as TimeReal, small codes as INTEGER_U8, and card numbers
    /// as FullCardNumberAndGeneration, which takes the data structure generation so the same class
    /// reads both card number forms. The sealed array classes at the end give RecordArray a factory
    /// that builds one record per call, then call ReadRecords in their constructors, so a new array
    /// already holds its parsed records.
    /// </summary>
    public class VuDownloadablePeriod
    {
        public TimeReal MinDownloadableTime { get; }

        public TimeReal MaxDownloadableTime { get; }

        public VuDownloadablePeriod(IBsBuffer b)
        {
            // Min is read before Max from two consecutive TimeReal values; swapping these lines
            // would swap the ends of the period.
            MinDownloadableTime = new TimeReal(b);
            MaxDownloadableTime = new TimeReal(b);
        }

        public override string ToString()
        {
            return $"{MinDownloadableTime} - {MaxDownloadableTime}";
        }
    }

    public class CardSlotsStatus
    {
        public byte Value { get; }

        public CardSlotsStatus(IBsBuffer b)
        {
            // One raw byte, converted from INTEGER_U8 and kept as it is; both card types are
            // worked out from it each time they are read.
            Value = new INTEGER_U8(b);
        }

        /// <summary>
        /// Type of the card in the driver slot; Empty when there is none.
        /// </summary>
        public EquipmentType DriverCardType => (EquipmentType)(Value & 0x0F);

        /// <summary>
        /// The high nibble shifted down, so 0 to 15: for Value 0x21 the driver type is
        /// (EquipmentType)1 and the co-driver type is (EquipmentType)2.
        /// </summary>
        public EquipmentType CoDriverCardType => (EquipmentType)(Value >> 4);

        public override string ToString()
        {
            return $"Driver: {DriverCardType} CoDriver: {CoDriverCardType}";
        }
    }

    public class VuDownloadActivityData
    {
        public DateTime DownloadingTime { get; }

        public FullCardNumberAndGeneration CompanyCardNumber { get; }

        public NameCP CompanyOrWorkshopName { get; }

        public VuDownloadActivityData(IBsBuffer b, DataStructureVersion gen)
        {
            // TimeReal converts to DateTime here, so the raw time is not kept; the card number
            // that follows takes the form gen selects, and the name comes last.
            DownloadingTime = new TimeReal(b);
            CompanyCardNumber = new FullCardNumberAndGeneration(b, gen);
            CompanyOrWorkshopName = new NameCP(b);
        }

        public override string ToString()
        {
            return $"{DownloadingTime:dd.MM.yyyy HH:mm:ss} {CompanyCardNumber} {CompanyOrWorkshopName}";
        }
    }

    public class VuCompanyLocksRecord
    {
        public DateTime LockInTime { get; }

        public DateTime LockOutTime { get; }

        public NameCP CompanyName { get; }

        public NameCP CompanyAddress { get; }

        public FullCardNumberAndGeneration CompanyCardNumber { get; }

        public VuCompanyLocksRecord(IBsBuffer b, DataStructureVersion gen)
        {
            // Read order is lock in, lock out, name, address, then card number; because the card
            // number comes last, its generation-dependent length only moves the end of the record.
            LockInTime = new TimeReal(b);
            LockOutTime = new TimeReal(b);
            CompanyName = new NameCP(b);
            CompanyAddress = new NameCP(b);
            CompanyCardNumber = new FullCardNumberAndGeneration(b, gen);
        }

        public override string ToString()
        {
            // The company address is left out of the text form.
            return $"{LockInTime:dd.MM.yyyy HH:mm:ss} - {LockOutTime:dd.MM.yyyy HH:mm:ss} {CompanyName} {CompanyCardNumber}";
        }
    }

    public class VuControlActivityRecord
    {
        public GaltaFen.DataContract.TachographBaseTypes.Enums.ControlType ControlType { get; }

        public DateTime ControlTime { get; }

        public FullCardNumberAndGeneration ControlCardNumber { get; }

        public TimeReal ControlDownloadPeriodBegin { get; }

        public TimeReal ControlDownloadPeriodEnd { get; }

        public VuControlActivityRecord(IBsBuffer b, DataStructureVersion gen)
        {
            // The control type byte is cast through byte into the data contract enum; a value with
            // no named member is kept as a plain number.
            ControlType = (GaltaFen.DataContract.TachographBaseTypes.Enums.ControlType)(byte)new INTEGER_U8(b);
            ControlTime = new TimeReal(b);
            ControlCardNumber = new FullCardNumberAndGeneration(b, gen);
            // The download period times stay TimeReal instead of being converted to DateTime, and
            // ToString leaves them out.
            ControlDownloadPeriodBegin = new TimeReal(b);
            ControlDownloadPeriodEnd = new TimeReal(b);
        }

        public override string ToString()
        {
            return $"{ControlTime:dd.MM.yyyy HH:mm:ss} {ControlType} {ControlCardNumber}";
        }
    }

    public sealed class VuDownloadablePeriodRecordArray : RecordArray<VuDownloadablePeriod>
    {
        /// <summary>
        /// The factory ignores its size argument and always pairs the new record with true;
        /// ReadRecords runs in the constructor, so the buffer is read when the array is created.
        /// </summary>
        public VuDownloadablePeriodRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<VuDownloadablePeriod, bool>(new VuDownloadablePeriod(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    public sealed class CardSlotsStatusRecordArray : RecordArray<CardSlotsStatus>
    {
        public CardSlotsStatusRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<CardSlotsStatus, bool>(new CardSlotsStatus(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    public sealed class VuDownloadActivityDataRecordArray : RecordArray<VuDownloadActivityData>
    {
        /// <summary>
        /// gen is captured by the factory, so every record in the array is read with the same card
        /// number form.
        /// </summary>
        public VuDownloadActivityDataRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuDownloadActivityData, bool>(new VuDownloadActivityData(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public sealed class VuCompanyLocksRecordArray : RecordArray<VuCompanyLocksRecord>
    {
        public VuCompanyLocksRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuCompanyLocksRecord, bool>(new VuCompanyLocksRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public sealed class VuControlActivityRecordArray : RecordArray<VuControlActivityRecord>
    {
        public VuControlActivityRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuControlActivityRecord, bool>(new VuControlActivityRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }
}
