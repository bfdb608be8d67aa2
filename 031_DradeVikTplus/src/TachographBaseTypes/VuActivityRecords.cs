/*
 * Records of the VU activities (TREP 02 / 22 / 32) and detailed speed (TREP 04 / 24 / 34) blocks,
 * Annex 1B/1C appendix 7: VuCardIWRecord (cardHolderName 72, fullCardNumber(AndGeneration) 18 / 19,
 * cardExpiryDate Datef, cardInsertionTime, vehicleOdometerValueAtInsertion 3, cardSlotNumber 1,
 * cardWithdrawalTime, vehicleOdometerValueAtWithdrawal 3, previousVehicleInfo 19 / 20,
 * manualInputFlag 1: 129 / 131 bytes), SpecificConditionRecord (entryTime, specificConditionType:
 * 5 bytes), VuDetailedSpeedBlock (speedBlockBeginDate, 60 speeds of one second each: 64 bytes), and
 * the Gen2 record arrays of these, of the odometer at midnight (3 bytes) and of the signature.
 */
using System;
using System.Linq;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// PreviousVehicleInfo: the vehicle the card was last used in, and when it was withdrawn there;
    /// Gen2 adds the generation of that VU.
    /// </summary>
    public class PreviousVehicleInfo
    {
        public VehicleRegistrationIdentification VehicleRegistrationIdentification { get; }

        public TimeReal CardWithdrawalTime { get; }

        /// <summary>
        /// Generation of the previous VU; 1 in Gen1 data, which has no such byte.
        /// </summary>
        public byte Generation { get; }

        public PreviousVehicleInfo(IBsBuffer b, DataStructureVersion gen)
        {
            VehicleRegistrationIdentification = new VehicleRegistrationIdentification(b);
            CardWithdrawalTime = new TimeReal(b);
            Generation = gen >= DataStructureVersion.Gen2Version1 ? (byte)new INTEGER_U8(b) : (byte)1;
        }

        public override string ToString()
        {
            return $"{VehicleRegistrationIdentification} {CardWithdrawalTime}";
        }
    }

    public class VuCardIWRecord
    {
        public HolderName CardHolderName { get; }

        public FullCardNumberAndGeneration FullCardNumber { get; }

        public DateTime CardExpiryDate { get; }

        public DateTime CardInsertionTime { get; }

        public uint VehicleOdometerValueAtInsertion { get; }

        public CardSlotNumber CardSlotNumber { get; }

        public DateTime CardWithdrawalTime { get; }

        public uint VehicleOdometerValueAtWithdrawal { get; }

        public PreviousVehicleInfo PreviousVehicleInfo { get; }

        public ManualInputFlag ManualInputFlag { get; }

        public VuCardIWRecord(IBsBuffer b, DataStructureVersion gen)
        {
            CardHolderName = new HolderName(b);
            FullCardNumber = new FullCardNumberAndGeneration(b, gen);
            CardExpiryDate = new Datef(b);
            CardInsertionTime = new TimeReal(b);
            VehicleOdometerValueAtInsertion = new INTEGER_U24(b);
            CardSlotNumber = (CardSlotNumber)(byte)new INTEGER_U8(b);
            CardWithdrawalTime = new TimeReal(b);
            VehicleOdometerValueAtWithdrawal = new INTEGER_U24(b);
            PreviousVehicleInfo = new PreviousVehicleInfo(b, gen);
            ManualInputFlag = (ManualInputFlag)(byte)new INTEGER_U8(b);
        }

        public override string ToString()
        {
            return $"{CardHolderName} {FullCardNumber} {CardSlotNumber} {CardInsertionTime:dd.MM.yyyy HH:mm:ss} - {CardWithdrawalTime:dd.MM.yyyy HH:mm:ss}";
        }
    }

    public class SpecificConditionRecord
    {
        public TimeReal EntryTime { get; }

        public SpecificConditionType SpecificConditionType { get; }

        public SpecificConditionRecord(IBsBuffer b)
        {
            EntryTime = new TimeReal(b);
            SpecificConditionType = (SpecificConditionType)(byte)new INTEGER_U8(b);
        }

        public bool IsEmpty => EntryTime.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{EntryTime} {SpecificConditionType}";
        }
    }

    public class VuDetailedSpeedBlockRecord
    {
        public const int NoOfSpeeds = 60;

        public DateTime SpeedBlockBeginDate { get; }

        /// <summary>
        /// The speed in km/h of each second of the minute, one byte each.
        /// </summary>
        public OCTET_STRING SpeedsPerSecond { get; }

        public VuDetailedSpeedBlockRecord(IBsBuffer b)
        {
            SpeedBlockBeginDate = new TimeReal(b);
            SpeedsPerSecond = new OCTET_STRING(b, NoOfSpeeds);
        }

        /// <summary>
        /// The 60 speeds (km/h) separated by ';'.
        /// </summary>
        public string Csv => string.Join(";", SpeedsPerSecond.Native.Select(speed => speed.ToString()));

        public override string ToString()
        {
            return $"{SpeedBlockBeginDate:dd.MM.yyyy HH:mm:ss} {SpeedsPerSecond}";
        }
    }

    public sealed class VuCardIWRecordArray : RecordArray<VuCardIWRecord>
    {
        public VuCardIWRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<VuCardIWRecord, bool>(new VuCardIWRecord(bsBuffer, gen), true))
        {
            ReadRecords();
        }
    }

    public sealed class SpecificConditionRecordArray : RecordArray<SpecificConditionRecord>
    {
        public SpecificConditionRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<SpecificConditionRecord, bool>(new SpecificConditionRecord(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    public sealed class VuDetailedSpeedBlockRecordArray : RecordArray<VuDetailedSpeedBlockRecord>
    {
        public VuDetailedSpeedBlockRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<VuDetailedSpeedBlockRecord, bool>(new VuDetailedSpeedBlockRecord(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    public sealed class OdometerValueMidnightRecordArray : RecordArray<INTEGER_U24>
    {
        public OdometerValueMidnightRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<INTEGER_U24, bool>(new INTEGER_U24(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    /// <summary>
    /// The signature of a Gen2 TREP: one record holding the ECDSA signature (r and s), as long as
    /// the record size says (64 to 132 bytes by curve).
    /// </summary>
    public sealed class SignatureRecordArray : RecordArray<OCTET_STRING>
    {
        public SignatureRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<OCTET_STRING, bool>(new OCTET_STRING(bsBuffer, size), true))
        {
            ReadRecords();
        }
    }
}
