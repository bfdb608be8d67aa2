/*
 * Records of the tachograph card files (Annex 1B/1C, data dictionary):
 * CardIdentification (EF 0520, 65 bytes): cardIssuingMemberState, cardNumber, cardIssuingAuthorityName,
 * cardIssueDate, cardValidityBegin, cardExpiryDate. The holder part that follows it:
 * DriverCardHolderIdentification (cardHolderName, cardHolderBirthDate Datef, preferred language:
 * 78 bytes), CardHolderIdentification of workshop and control cards (name and address of the
 * workshop / control body, cardHolderName, preferred language: 146 bytes),
 * CompanyCardHolderIdentification (companyName, companyAddress, preferred language: 74 bytes).
 * CardDrivingLicenceInformation (EF 0521, 53 bytes), FaultRecord (card event and fault records,
 * 24 bytes), CardVehicleRecord (31 bytes Gen1, 48 with the VIN in Gen2), CardCurrentUse (19 bytes),
 * CardControlActivityDataRecord (46 bytes), CompanyActivityRecord (46 bytes), VehicleUnitsUsedRecord
 * (CardVehicleUnitRecord, 10 bytes), PlaceAuthStatusRecord (5 bytes), LoadTypeEntryRecord (5 bytes).
 */
using System;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;
using CardNumber = TachoPlus.Parser.CardNumber;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// The three dates arrive as TimeReal but are stored only as DateTime, so they can no longer be
    /// tested for emptiness the way TimeReal fields elsewhere in this file are.
    /// </summary>
    public class CardIdentification
    {
        public Nation CardIssuingMemberState { get; }

        public CardNumber CardNumber { get; }

        public NameCP CardIssuingAuthorityName { get; }

        public DateTime CardIssueDate { get; }

        public DateTime CardValidityBegin { get; }

        public DateTime CardExpiryDate { get; }

        /// <summary>
        /// Each read starts where the previous one ended. Together the six reads take the 65 bytes
        /// of EF 0520, so the holder part can be read next from the same buffer.
        /// </summary>
        public CardIdentification(IBsBuffer b)
        {
            CardIssuingMemberState = (Nation)(byte)new INTEGER_U8(b);
            CardNumber = new CardNumber(b);
            CardIssuingAuthorityName = new NameCP(b);
            CardIssueDate = new TimeReal(b);
            CardValidityBegin = new TimeReal(b);
            CardExpiryDate = new TimeReal(b);
        }

        public override string ToString()
        {
            return $"{CardIssuingMemberState} {CardNumber} {CardIssuingAuthorityName} {CardValidityBegin:dd.MM.yyyy}-{CardExpiryDate:dd.MM.yyyy}";
        }
    }

    public class DriverCardHolderIdentification
    {
        public HolderName CardHolderName { get; }

        public DateTime CardHolderBirthDate { get; }

        public IA5_STRING CardHolderPreferredLanguage { get; }

        /// <summary>
        /// The birth date is read as Datef, not TimeReal, and is stored as a DateTime. The language
        /// is two IA5 characters.
        /// </summary>
        public DriverCardHolderIdentification(IBsBuffer b)
        {
            CardHolderName = new HolderName(b);
            CardHolderBirthDate = new Datef(b);
            CardHolderPreferredLanguage = new IA5_STRING(b, 2);
        }

        public override string ToString()
        {
            return $"{CardHolderName} {CardHolderBirthDate:dd.MM.yyyy}";
        }
    }

    /// <summary>
    /// Holder of a workshop card (workshop name and address) or a control card (control body name
    /// and address).
    /// </summary>
    public class CardHolderIdentification
    {
        public NameCP Name { get; }

        public NameCP Address { get; }

        public HolderName CardHolderName { get; }

        public IA5_STRING CardHolderPreferredLanguage { get; }

        /// <summary>
        /// Two NameCP fields, the holder name, then the language. Each read starts where the last
        /// one ended, so their order is the layout.
        /// </summary>
        public CardHolderIdentification(IBsBuffer b)
        {
            Name = new NameCP(b);
            Address = new NameCP(b);
            CardHolderName = new HolderName(b);
            CardHolderPreferredLanguage = new IA5_STRING(b, 2);
        }

        public override string ToString()
        {
            return $"{Name} {Address} {CardHolderName}";
        }
    }

    public class CompanyCardHolderIdentification
    {
        public NameCP CompanyName { get; }

        public NameCP CompanyAddress { get; }

        public IA5_STRING CardHolderPreferredLanguage { get; }

        /// <summary>
        /// Unlike the workshop and control variant, there is no holder name: two NameCP fields and
        /// the language code only.
        /// </summary>
        public CompanyCardHolderIdentification(IBsBuffer b)
        {
            CompanyName = new NameCP(b);
            CompanyAddress = new NameCP(b);
            CardHolderPreferredLanguage = new IA5_STRING(b, 2);
        }

        public override string ToString()
        {
            return $"{CompanyName} {CompanyAddress}";
        }
    }

    public class CardDrivingLicenceInformation
    {
        public NameCP DrivingLicenceIssuingAuthority { get; }

        public Nation DrivingLicenceIssuingNation { get; }

        public IA5_STRING DrivingLicenceNumber { get; }

        /// <summary>
        /// The authority name, one nation byte cast to the nation enum, then a licence number of
        /// exactly 16 IA5 characters.
        /// </summary>
        public CardDrivingLicenceInformation(IBsBuffer b)
        {
            DrivingLicenceIssuingAuthority = new NameCP(b);
            DrivingLicenceIssuingNation = (Nation)(byte)new INTEGER_U8(b);
            DrivingLicenceNumber = new IA5_STRING(b, 16);
        }

        public override string ToString()
        {
            return $"{DrivingLicenceIssuingNation} {DrivingLicenceNumber} {DrivingLicenceIssuingAuthority}";
        }
    }

    /// <summary>
    /// CardEventRecord / CardFaultRecord: the type, when it began and ended, and the vehicle.
    /// </summary>
    public class FaultRecord
    {
        public EventFaultType FaultType { get; }

        public TimeReal FaultBeginTime { get; }

        public TimeReal FaultEndTime { get; }

        public VehicleRegistrationIdentification VehicleRegistration { get; }

        /// <summary>
        /// A type byte and two 4-byte times take 9 bytes, so the vehicle registration fills the
        /// remaining 15 of the 24.
        /// </summary>
        public FaultRecord(IBsBuffer b)
        {
            FaultType = (EventFaultType)(byte)new INTEGER_U8(b);
            FaultBeginTime = new TimeReal(b);
            FaultEndTime = new TimeReal(b);
            VehicleRegistration = new VehicleRegistrationIdentification(b);
        }

        /// <summary>
        /// Both times stay TimeReal, so each end can be tested for emptiness on its own.
        /// </summary>
        public bool IsFaultBeginTimeEmpty => FaultBeginTime.IsEmptyOrInvalid;

        public bool IsFaultEndTimeEmpty => FaultEndTime.IsEmptyOrInvalid;

        /// <summary>
        /// Type (its number), begin and end, as VuFaultRecord.ToCSV.
        /// </summary>
        public string ToCSV()
        {
            // Example: a fault type of 5 gives "5;", then the begin CSV, ";", and the end CSV. The
            // vehicle registration is not part of the line.
            return string.Join(";", ((byte)FaultType).ToString(), FaultBeginTime.ToCSV(), FaultEndTime.ToCSV());
        }

        public override string ToString()
        {
            return $"{FaultBeginTime} - {FaultEndTime} {FaultType} {VehicleRegistration}";
        }
    }

    public class CardVehicleRecord
    {
        public uint VehicleOdometerBegin { get; }

        public uint VehicleOdometerEnd { get; }

        public DateTime VehicleFirstUse { get; }

        public DateTime VehicleLastUse { get; }

        public VehicleRegistrationIdentification VehicleRegistration { get; }

        /// <summary>
        /// BCD counter of the VU data blocks, for finding the vehicle's activities in the VU.
        /// </summary>
        public uint VuDataBlockCounter { get; }

        /// <summary>
        /// Gen2 only; null for Gen1 cards.
        /// </summary>
        public string VehicleIdentificationNumber { get; }

        private readonly bool isEmpty;

        /// <summary>
        /// Layout 3 + 3 + 4 + 4 + 15 + 2 = 31 bytes. At or above Gen2Version1 the 17-character VIN
        /// follows, for 48 bytes in all.
        /// </summary>
        public CardVehicleRecord(IBsBuffer b, DataStructureVersion gen)
        {
            VehicleOdometerBegin = new INTEGER_U24(b);
            VehicleOdometerEnd = new INTEGER_U24(b);
            // Kept in a local as a TimeReal so its emptiness can still be tested after the
            // property has stored it as a DateTime.
            var firstUse = new TimeReal(b);
            VehicleFirstUse = firstUse;
            VehicleLastUse = new TimeReal(b);
            VehicleRegistration = new VehicleRegistrationIdentification(b);
            // Two packed BCD bytes hold at most four digits, so this counter stays within 0..9999.
            VuDataBlockCounter = BsUtil.BCDLoad(b, 2);
            if (gen >= DataStructureVersion.Gen2Version1)
            {
                VehicleIdentificationNumber = new IA5_STRING(b, 17);
            }
            // Only the first use decides emptiness. A record with a first use but an empty last
            // use counts as used.
            isEmpty = firstUse.IsEmptyOrInvalid;
        }

        /// <summary>
        /// An unused entry of the cyclic card buffer: no first use.
        /// </summary>
        public bool IsEmpty => isEmpty;

        public override string ToString()
        {
            return $"{VehicleRegistration} {VehicleFirstUse:dd.MM.yyyy HH:mm} - {VehicleLastUse:dd.MM.yyyy HH:mm} km:{VehicleOdometerBegin}-{VehicleOdometerEnd}";
        }
    }

    /// <summary>
    /// The session's opening time followed by the vehicle: 4 + 15 = 19 bytes.
    /// </summary>
    public class CardCurrentUse
    {
        public TimeReal SessionOpenTime { get; }

        public VehicleRegistrationIdentification SessionOpenVehicle { get; }

        public CardCurrentUse(IBsBuffer b)
        {
            SessionOpenTime = new TimeReal(b);
            SessionOpenVehicle = new VehicleRegistrationIdentification(b);
        }

        public override string ToString()
        {
            return $"{SessionOpenTime} {SessionOpenVehicle}";
        }
    }

    public class CardControlActivityDataRecord
    {
        public GaltaFen.DataContract.TachographBaseTypes.Enums.ControlType ControlType { get; }

        public DateTime ControlTime { get; }

        public FullCardNumber ControlCardNumber { get; }

        /// <summary>
        /// No control recorded: the control time is empty.
        /// </summary>
        public bool IsEmpty { get; }

        public VehicleRegistrationIdentification ControlVehicleRegistration { get; }

        public TimeReal ControlDownloadPeriodBegin { get; }

        public TimeReal ControlDownloadPeriodEnd { get; }

        /// <summary>
        /// The order of the reads, not the order of the properties, is the byte layout: type, time,
        /// card number, vehicle, then the download period.
        /// </summary>
        public CardControlActivityDataRecord(IBsBuffer b)
        {
            ControlType = (GaltaFen.DataContract.TachographBaseTypes.Enums.ControlType)(byte)new INTEGER_U8(b);
            // The same pattern as in CardVehicleRecord: emptiness is taken from the TimeReal
            // before it is stored as a DateTime.
            var controlTime = new TimeReal(b);
            ControlTime = controlTime;
            IsEmpty = controlTime.IsEmptyOrInvalid;
            ControlCardNumber = new FullCardNumber(b);
            ControlVehicleRegistration = new VehicleRegistrationIdentification(b);
            ControlDownloadPeriodBegin = new TimeReal(b);
            ControlDownloadPeriodEnd = new TimeReal(b);
        }

        public override string ToString()
        {
            return $"{ControlTime:dd.MM.yyyy HH:mm:ss} {ControlType} {ControlCardNumber} {ControlVehicleRegistration}";
        }
    }

    public class CompanyActivityRecord
    {
        public CompanyActivityType CompanyActivityType { get; }

        public DateTime CompanyActivityTime { get; }

        public FullCardNumber CardNumberInformation { get; }

        public VehicleRegistrationIdentification VehicleRegistrationInformation { get; }

        public TimeReal DownloadPeriodBegin { get; }

        public TimeReal DownloadPeriodEnd { get; }

        /// <summary>
        /// Read in the same field order as CardControlActivityDataRecord, with the company activity
        /// type in the first byte. There is no emptiness flag here.
        /// </summary>
        public CompanyActivityRecord(IBsBuffer b)
        {
            CompanyActivityType = (CompanyActivityType)(byte)new INTEGER_U8(b);
            CompanyActivityTime = new TimeReal(b);
            CardNumberInformation = new FullCardNumber(b);
            VehicleRegistrationInformation = new VehicleRegistrationIdentification(b);
            DownloadPeriodBegin = new TimeReal(b);
            DownloadPeriodEnd = new TimeReal(b);
        }

        public override string ToString()
        {
            return $"{CompanyActivityTime:dd.MM.yyyy HH:mm:ss} {CompanyActivityType} {CardNumberInformation} {VehicleRegistrationInformation}";
        }
    }

    public class VehicleUnitsUsedRecord
    {
        public TimeReal TimeStamp { get; }

        public ManufacturerCode ManufacturerCode { get; }

        public byte DeviceId { get; }

        public IA5_STRING VuSoftwareVersion { get; }

        /// <summary>
        /// 4 + 1 + 1 + 4 = 10 bytes; the software version is four IA5 characters.
        /// </summary>
        public VehicleUnitsUsedRecord(IBsBuffer b)
        {
            TimeStamp = new TimeReal(b);
            // The byte is cast straight to the enum. A value with no named member still casts, and
            // prints as its number.
            ManufacturerCode = (ManufacturerCode)(byte)new INTEGER_U8(b);
            DeviceId = new INTEGER_U8(b);
            VuSoftwareVersion = new IA5_STRING(b, 4);
        }

        public bool IsEmpty => TimeStamp.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{TimeStamp} M:{ManufacturerCode} D:{DeviceId} {VuSoftwareVersion}";
        }
    }

    public class PlaceAuthStatusRecord
    {
        public TimeReal EntryTime { get; }

        /// <summary>
        /// PositionAuthenticationStatus: 0 not authenticated, 1 authenticated.
        /// </summary>
        public byte AuthenticationStatus { get; }

        /// <summary>
        /// Five bytes: a 4-byte time and one status byte.
        /// </summary>
        public PlaceAuthStatusRecord(IBsBuffer b)
        {
            EntryTime = new TimeReal(b);
            AuthenticationStatus = new INTEGER_U8(b);
        }

        /// <summary>
        /// An unused entry is recognised only by its empty entry time.
        /// </summary>
        public bool IsEmpty => EntryTime.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{EntryTime} {AuthenticationStatus}";
        }
    }

    public class LoadTypeEntryRecord
    {
        public TimeReal TimeStamp { get; }

        public LoadType LoadTypeEntered { get; }

        /// <summary>
        /// Five bytes: a 4-byte time stamp, then one load type byte cast to the enum.
        /// </summary>
        public LoadTypeEntryRecord(IBsBuffer b, DataStructureVersion gen)
        {
            TimeStamp = new TimeReal(b);
            LoadTypeEntered = (LoadType)(byte)new INTEGER_U8(b);
        }

        public bool IsEmpty => TimeStamp.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{TimeStamp} {LoadTypeEntered}";
        }
    }
}
