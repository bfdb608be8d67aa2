/*
 * Parses the overview block tagged 0x21 of a second-generation vehicle unit download and exposes
 * what it read. ValidateDetails checks the tag and reads two certificate arrays. It then reads a
 * signed run of record arrays and the signature record, recording where the signed bytes start and
 * how long they are. AddNodeDetails later marks the shared scan buffer as G2, adjusts its
 * reference type and verifies the signature, so it relies on ValidateDetails having completed. The
 * list and single-value properties are views over the arrays, where each single value comes from
 * GetLastRecord.
 */
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP21Node : TrepBsNode, ITrepX1
    {
        public TREP21Node() : base(DataStructureVersion.G2) { }

        public CertificateRecordArray MemberStateCertificateRecordArray { get; private set; }
        public CertificateRecordArray VuCertificateRecordArray { get; private set; }
        public VehicleIdentificationNumberRecordArray VehicleIdentificationNumberRecordArray { get; private set; }
        public VehicleRegistrationNumberRecordArray VehicleRegistrationNumberRecordArray { get; private set; }
        public TimeRealRecordArray CurrentDateTimeRecordArray { get; private set; }
        public VuDownloadablePeriodRecordArray VuDownloadablePeriodRecordArray { get; private set; }
        public CardSlotsStatusRecordArray CardSlotsStatusRecordArray { get; private set; }
        public VuDownloadActivityDataRecordArray VuDownloadActivityDataRecordArray { get; private set; }
        public VuCompanyLocksRecordArray VuCompanyLocksRecordArray { get; private set; }
        public VuControlActivityRecordArray VuControlActivityRecordArray { get; private set; }

        /// <summary>
        /// Read through ?. so these yield null instead of throwing when ValidateDetails stopped
        /// before the certificate arrays were created.
        /// </summary>
        public TachographCertificate MemberStateLastCertificate => MemberStateCertificateRecordArray?.GetLastRecord();
        public TachographCertificate VuLastCertificate => VuCertificateRecordArray?.GetLastRecord();
        /// <summary>
        /// Always null for this node; registration data comes from
        /// VehicleRegistrationNumberRecordArray instead.
        /// </summary>
        public VehicleRegistrationIdentification VehicleRegistrationIdentification => null;
        public List<VehicleRegistrationIdentification> VehicleRegistrationIdentificationList => null;

        public List<string> VehicleIdentificationNumberList => VehicleIdentificationNumberRecordArray?.Records;
        public string VehicleIdentificationNumber => VehicleIdentificationNumberRecordArray?.GetLastRecord();
        public List<VehicleRegistrationNumber> VehicleRegistrationNumberList => VehicleRegistrationNumberRecordArray?.Records;
        public VehicleRegistrationNumber VehicleRegistrationNumber => VehicleRegistrationNumberRecordArray?.GetLastRecord();
        public List<TimeReal> CurrentDateTimeList => CurrentDateTimeRecordArray?.Records;
        public TimeReal CurrentDateTime => CurrentDateTimeRecordArray.GetLastRecord();
        public List<VuDownloadablePeriod> VuDownloadablePeriodList => VuDownloadablePeriodRecordArray?.Records;
        public VuDownloadablePeriod VuDownloadablePeriod => VuDownloadablePeriodRecordArray?.GetLastRecord();
        public List<CardSlotsStatus> CardSlotsStatusList => CardSlotsStatusRecordArray?.Records;
        public CardSlotsStatus CardSlotsStatus => CardSlotsStatusRecordArray.GetLastRecord();
        public List<VuDownloadActivityData> VuDownloadActivityDataList => VuDownloadActivityDataRecordArray?.Records;
        public VuDownloadActivityData VuDownloadActivityData => VuDownloadActivityDataRecordArray?.GetLastRecord();
        public List<VuCompanyLocksRecord> VuCompanyLocksRecordList => VuCompanyLocksRecordArray?.Records;
        public List<VuControlActivityRecord> VuControlActivityRecordList => VuControlActivityRecordArray?.Records;

        protected override bool ValidateDetails()
        {
            // Set before the tag check so the node carries its label even when the check fails and
            // parsing stops.
            Text = "TREP 21: Overview";
            if (!BsUtil.Check(this, 1, 0x21)) return false;
            MemberStateCertificateRecordArray = new CertificateRecordArray(this);
            VuCertificateRecordArray = new CertificateRecordArray(this);
            // Captured after the two certificate arrays, so the certificates lie outside the
            // signed range. Each array constructor is given the node and Pos is read after them,
            // so these lines must run in the order the data is read.
            SignDataOffset = Pos;

            VehicleIdentificationNumberRecordArray = new VehicleIdentificationNumberRecordArray(this);
            VehicleRegistrationNumberRecordArray = new VehicleRegistrationNumberRecordArray(this);
            CurrentDateTimeRecordArray = new TimeRealRecordArray(this);
            VuDownloadablePeriodRecordArray = new VuDownloadablePeriodRecordArray(this);
            CardSlotsStatusRecordArray = new CardSlotsStatusRecordArray(this);
            VuDownloadActivityDataRecordArray = new VuDownloadActivityDataRecordArray(this, Gen);
            VuCompanyLocksRecordArray = new VuCompanyLocksRecordArray(this, Gen);
            VuControlActivityRecordArray = new VuControlActivityRecordArray(this, Gen);

            // The signed length spans the eight arrays above, e.g. Pos 40 at the offset and 300
            // here gives 260 bytes; the signature record read next is not part of it.
            SignDataLength = Pos - SignDataOffset;
            SignatureRecordArray = new SignatureRecordArray(this);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // Whatever the buffer held, this node sets the generation to G2, and the reference
            // type is kept only when it is already DDDFile.
            buffer.Generation = DataStructureVersion.G2;
            if (buffer.ReferenceData.Type != ReferenceTypes.DDDFile)
            {
                //G2 only if not known as DDD file --> G2Min DDD
                buffer.ReferenceData.Type = ReferenceTypes.VD;
            }
            VerifySignature(buffer);
            return true;
        }

        /// <summary>
        /// Sorts by LockOutTime newest first and takes the first, so with lock-out times T1 &lt; T2
        /// the record at T2 is returned. Ties keep their stored order because the sort is stable,
        /// and an empty list gives the default value. Records is read without a null check, so the
        /// array must have been set.
        /// </summary>
        public VuCompanyLocksRecord GetLatestVuCompanyLockRecord() =>
            VuCompanyLocksRecordArray.Records
            .OrderByDescending(item => item.LockOutTime)
            .FirstOrDefault();
    }
}
