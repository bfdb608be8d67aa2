/*
 * Reads a Gen2V2 overview transfer: two certificate arrays, then a signed block of vehicle, time,
 * download-period, card-slot, download-activity, company-lock and control-activity arrays, then a
 * signature. ValidateDetails parses from the node's own position, each array reading its bytes in
 * turn. It records SignDataOffset and SignDataLength so that the certificates lie outside the
 * signed range. The read-only properties expose each array's Records list or its last record.
 * AddNodeDetails marks the ScanData as Gen2V2, adjusts the reference type and verifies the
 * signature, while GetLatestVuCompanyLockRecord picks the company lock with the latest lock-out
 * time.
 */
using DradeVik.Tplus.TachographBaseTypes;
using Enums = DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Parser.Nodes;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP31Node : TrepBsNode, ITrepX1
    {
        /// <summary>
        /// MemberStateCertificateRecordArray is located before the actual signed data block
        /// </summary>
        public CertificateRecordArray MemberStateCertificateRecordArray { get; private set; }
        /// <summary>
        /// VuCertificateRecordArray is located before the actual signed data block
        /// </summary>
        public CertificateRecordArray VuCertificateRecordArray { get; private set; }
        /// <summary>
        /// VehicleIdentificationNumberRecordArray 
        /// Original definition: VuIdentificationRecordArray 
        /// </summary>
        public VehicleIdentificationNumberRecordArray VehicleIdentificationNumberRecordArray { get; private set; }
        /// <summary>
        /// VehicleRegistrationIdentificationRecordArray 
        /// Original definition: VuIdentificationRecordArray 
        /// </summary>
        public VehicleRegistrationIdentificationRecordArray VehicleRegistrationIdentificationRecordArray { get; private set; }
        /// <summary>
        /// CurrentDateTimeRecordArray 
        /// Original definition: VuCurrentDateTimeRecordArray 
        /// </summary>
        public TimeRealRecordArray CurrentDateTimeRecordArray { get; private set; }
        /// <summary>
        /// VuDownloadablePeriodRecordArray 
        /// Original definition: VuDownloadablePeridRecordArray 
        /// </summary>
        public VuDownloadablePeriodRecordArray VuDownloadablePeriodRecordArray { get; private set; }
        /// <summary>
        /// CardSlotsStatusRecordArray 
        /// Original definition: VuCardStatusRecordArray 
        /// </summary>
        public CardSlotsStatusRecordArray CardSlotsStatusRecordArray { get; private set; }
        /// <summary>
        /// VuDownloadActivityDataRecordArray 
        /// Original definition: VuVuDownloadActivityDataRecordArray 
        /// </summary>
        public VuDownloadActivityDataRecordArray VuDownloadActivityDataRecordArray { get; private set; }
        /// <summary>
        /// VuCompanyLocksRecordArray 
        /// Original definition: VuCompanyLocksRecordArray 
        /// </summary>
        public VuCompanyLocksRecordArray VuCompanyLocksRecordArray { get; private set; }
        /// <summary>
        /// VuControlActivityRecordArray 
        /// Original definition: VuControlActivityRecordArray 
        /// </summary>
        public VuControlActivityRecordArray VuControlActivityRecordArray { get; private set; }
        /// <summary>
        /// Most accessors use ?. so they return null while the backing array is unset, that is,
        /// before ValidateDetails has run or after it returned early.
        /// </summary>
        public TachographCertificate MemberStateLastCertificate
        {
            get
            {
                return MemberStateCertificateRecordArray?.GetLastRecord();
            }
        }
        public TachographCertificate VuLastCertificate
        {
            get
            {
                return VuCertificateRecordArray?.GetLastRecord();
            }
        }
        public VehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get
            {
                return VehicleRegistrationIdentificationRecordArray?.GetLastRecord();
            }
        }
        public List<VehicleRegistrationIdentification> VehicleRegistrationIdentificationList
        {
            get
            {
                return VehicleRegistrationIdentificationRecordArray?.Records;
            }
        }

        public List<string> VehicleIdentificationNumberList
        {
            get
            {
                return VehicleIdentificationNumberRecordArray?.Records;
            }
        }

        public string VehicleIdentificationNumber
        {
            get
            {
                return VehicleIdentificationNumberRecordArray?.GetLastRecord();
            }
        }

        public List<TimeReal> CurrentDateTimeList
        {
            get
            {
                return CurrentDateTimeRecordArray?.Records;
            }
        }
        /// <summary>
        /// Unlike most accessors here, this reads CurrentDateTimeRecordArray directly, so it throws
        /// NullReferenceException instead of returning null when the array is unset;
        /// CardSlotsStatus behaves the same way.
        /// </summary>
        public TimeReal CurrentDateTime
        {
            get
            {
                return CurrentDateTimeRecordArray.GetLastRecord();
            }
        }

        public List<VuDownloadablePeriod> VuDownloadablePeriodList
        {
            get
            {
                return VuDownloadablePeriodRecordArray?.Records;
            }
        }
        public VuDownloadablePeriod VuDownloadablePeriod
        {
            get
            {
                return VuDownloadablePeriodRecordArray?.GetLastRecord();
            }
        }
        public List<CardSlotsStatus> CardSlotsStatusList
        {
            get
            {
                return CardSlotsStatusRecordArray?.Records;
            }
        }
        public CardSlotsStatus CardSlotsStatus
        {
            get
            {
                return CardSlotsStatusRecordArray.GetLastRecord();
            }
        }

        public List<VuDownloadActivityData> VuDownloadActivityDataList
        {
            get
            {
                return VuDownloadActivityDataRecordArray?.Records;
            }
        }
        public VuDownloadActivityData VuDownloadActivityData
        {
            get
            {
                return VuDownloadActivityDataRecordArray?.GetLastRecord();
            }
        }

        public List<VuCompanyLocksRecord> VuCompanyLocksRecordList
        {
            get
            {
                return VuCompanyLocksRecordArray?.Records;
            }
        }
        public List<VuControlActivityRecord> VuControlActivityRecordList
        {
            get
            {
                return VuControlActivityRecordArray?.Records;
            }
        }

        /// <summary>
        /// Always returns a one-element list built from the last registration identification. That
        /// element is null when no registration identification is available, so the list is never
        /// empty.
        /// </summary>
        public List<VehicleRegistrationNumber> VehicleRegistrationNumberList
        {
            get
            {
                return new List<VehicleRegistrationNumber> { VehicleRegistrationIdentification?.VehicleRegistrationNumber };
            }
        }

        /// <summary>
        /// Comes from the same last registration identification as the list above, or is null when
        /// there is none.
        /// </summary>
        public VehicleRegistrationNumber VehicleRegistrationNumber
        {
            get
            {
                return VehicleRegistrationIdentification?.VehicleRegistrationNumber;
            }
        }

        /// <summary>
        /// Fixes the data-structure version at Gen2V2 through the base constructor.
        /// </summary>
        public TREP31Node() : base(Enums.DataStructureVersion.Gen2V2)
		{
		}

        protected override bool ValidateDetails()
        {
            // Text is set before the check, so the node carries this label even when parsing
            // fails.
            Text = "TREP 31: Overview";

            // On rejection the method returns false with every array still null, and the ?.
            // accessors then return null.
            if (!BsUtil.Check(this, 1, 49)) {
                return false;
            }

            // MemberStateCertificateRecordArray is located before the actual signed data block
            MemberStateCertificateRecordArray = new CertificateRecordArray(this);

            // VuCertificateRecordArray is located before the actual signed data block
            VuCertificateRecordArray = new CertificateRecordArray(this);

            // Start of signed data
            SignDataOffset = Pos;

            // VehicleIdentificationNumberRecordArray 
            // Original definition: VuIdentificationRecordArray 
            VehicleIdentificationNumberRecordArray = new VehicleIdentificationNumberRecordArray(this);

            // VehicleRegistrationIdentificationRecordArray 
            // Original definition: VuIdentificationRecordArray 
            VehicleRegistrationIdentificationRecordArray = new VehicleRegistrationIdentificationRecordArray(this);

            // CurrentDateTimeRecordArray 
            // Original definition: VuCurrentDateTimeRecordArray 
            CurrentDateTimeRecordArray = new TimeRealRecordArray(this);

            // VuDownloadablePeriodRecordArray 
            // Original definition: VuDownloadablePeridRecordArray 
            VuDownloadablePeriodRecordArray = new VuDownloadablePeriodRecordArray(this);

            // CardSlotsStatusRecordArray 
            // Original definition: VuCardStatusRecordArray 
            CardSlotsStatusRecordArray = new CardSlotsStatusRecordArray(this);

            // VuDownloadActivityDataRecordArray 
            // Original definition: VuVuDownloadActivityDataRecordArray 
            VuDownloadActivityDataRecordArray = new VuDownloadActivityDataRecordArray(this, Gen);

            // VuCompanyLocksRecordArray 
            // Original definition: VuCompanyLocksRecordArray 
            VuCompanyLocksRecordArray = new VuCompanyLocksRecordArray(this, Gen);

            // VuControlActivityRecordArray 
            // Original definition: VuControlActivityRecordArray 
            VuControlActivityRecordArray = new VuControlActivityRecordArray(this, Gen);

            // SignDataLength is how far Pos moved across the eight arrays read after the
            // certificates. For example, an offset of 400 and a Pos of 1400 give 1000. The
            // certificate arrays fall before SignDataOffset and stay outside this length.
            SignDataLength = Pos - SignDataOffset;
            // The signature is read from the position where the signed block ends, so it must come
            // after SignDataLength is computed.
            SignatureRecordArray = new SignatureRecordArray(this);

            return true;
        }

		/// <summary>
		/// Sets the generation to Gen2V2 on the shared ScanData. Any reference type other than
		/// WorkshopCard is overwritten with ControlCard, so a workshop-card reference survives and
		/// every other type ends as ControlCard. Both values are in place before VerifySignature
		/// runs.
		/// </summary>
		protected override bool AddNodeDetails(ScanData buffer)
		{
            buffer.Generation = Enums.DataStructureVersion.Gen2V2;
            if (buffer.ReferenceData.Type != ReferenceTypes.WorkshopCard) {
                buffer.ReferenceData.Type = ReferenceTypes.ControlCard;
            }
            VerifySignature(buffer);
            return true;
		}

        /// <summary>
        /// Sorts the company-lock records by LockOutTime, newest first, and takes the first one.
        /// With lock-out times 08:00, 12:00 and 10:00, the 12:00 record is returned.
        /// OrderByDescending is stable, so among equal times the record earliest in Records wins.
        /// An empty list yields the default value, and an unset array throws
        /// NullReferenceException.
        /// </summary>
        public VuCompanyLocksRecord GetLatestVuCompanyLockRecord() {
            return VuCompanyLocksRecordArray.Records.OrderByDescending(item => item.LockOutTime).FirstOrDefault();
        }
    }
}
