/*
 * Parses the first-generation overview transfer of a vehicle unit download and feeds it into a
 * ScanData scan. ValidateDetails adds two certificate child nodes, reads the signed fields in a
 * fixed order from the node's position, records where that span starts and how long it is, and
 * then reads a 128-byte signature. AddNodeDetails uses those parsed values and that span, so it
 * needs a successful ValidateDetails first.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using TachoPlus.Security;
using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP01Node : TrepBsNode, ITrepX1
    {
        public TREP01Node()
            :base(DataStructureVersion.ASN_1_Gen1)
        { }

        public TachoCertificateGen1 EquipmentCertificateGen1 { get; private set; }
        public string VehicleIdentificationNumber { get; private set; }
        public VehicleRegistrationIdentification VehicleRegistrationIdentification { get; set; }
        public TimeReal CurrentDateTime { get; private set; }
        public VuDownloadablePeriod VuDownloadablePeriod { get; private set; }
        public CardSlotsStatus CardSlotsStatus { get; private set; }
        public VuDownloadActivityData VuDownloadActivityData { get; set; }
        public int VuCompanyLocks { get; private set;}
        public List<VuCompanyLocksRecord> VuCompanyLocksRecordList { get; private set; }
        public int VuControlActivities { get; private set; }
        public List<VuControlActivityRecord> VuControlActivityRecordList { get; private set; }

        /// <summary>
        /// Both last-certificate properties always return null here; the VU certificate that is
        /// read is exposed only through EquipmentCertificateGen1.
        /// </summary>
        public TachographCertificate MemberStateLastCertificate => null;
        public TachographCertificate VuLastCertificate => null;

        /// <summary>
        /// Each getter builds a new one-element list on every call, so changing the returned list
        /// changes nothing here; the registration getters need VehicleRegistrationIdentification to
        /// be set.
        /// </summary>
        public List<string> VehicleIdentificationNumberList => new List<string> { VehicleIdentificationNumber };
        public List<VehicleRegistrationNumber> VehicleRegistrationNumberList => new List<VehicleRegistrationNumber> { VehicleRegistrationIdentification.VehicleRegistrationNumber };
        public List<VehicleRegistrationIdentification> VehicleRegistrationIdentificationList => new List<VehicleRegistrationIdentification> { VehicleRegistrationIdentification };
        public VehicleRegistrationNumber VehicleRegistrationNumber => VehicleRegistrationIdentification.VehicleRegistrationNumber;
        public List<TimeReal> CurrentDateTimeList => new List<TimeReal> { CurrentDateTime };
        public List<VuDownloadablePeriod> VuDownloadablePeriodList => new List<VuDownloadablePeriod> { VuDownloadablePeriod };
        public List<CardSlotsStatus> CardSlotsStatusList => new List<CardSlotsStatus> { CardSlotsStatus };
        public List<VuDownloadActivityData> VuDownloadActivityDataList => new List<VuDownloadActivityData> { VuDownloadActivityData };



        protected override bool ValidateDetails()
        {
            Text = "TREP 01: Overview";
            // When BsUtil.Check rejects the node, false is returned before any certificate or
            // field is read.
            if (!BsUtil.Check(this, 1, TREP_OverviewNode))
                return false;

            AddChild(new CertificateNode("VUMemberState"));
            var licenseffNode = new CertificateNode("VU");
            AddChild(licenseffNode);
            // The member-state certificate node is kept only as a child; just the VU node's Gen1
            // content is stored.
            EquipmentCertificateGen1 = licenseffNode.CertificateGen1Content;

            // The signed span starts after both certificates, so they are not counted in
            // SignDataLength.
            SignDataOffset = Pos;
            VehicleIdentificationNumber = new IA5_STRING(this, 17);
            VehicleRegistrationIdentification = new VehicleRegistrationIdentification(this);
            CurrentDateTime = new TimeReal(this);
            VuDownloadablePeriod = new VuDownloadablePeriod(this);
            CardSlotsStatus = new CardSlotsStatus(this);
            VuDownloadActivityData = new VuDownloadActivityData(this, Gen);

            // The count is one byte, so at most 255 records follow; the loop also stops once
            // ParseError is set, so the list can be shorter than VuCompanyLocks.
            VuCompanyLocks = (byte)new INTEGER_U8(this);
            VuCompanyLocksRecordList = new List<VuCompanyLocksRecord>(VuCompanyLocks);
            for (int i = 0; i < VuCompanyLocks && !ParseError; i++)
            {
                VuCompanyLocksRecordList.Add(new VuCompanyLocksRecord(this, Gen));
            }

            VuControlActivities = (byte)new INTEGER_U8(this);
            VuControlActivityRecordList = new List<VuControlActivityRecord>(VuControlActivities);
            for (int i = 0; i < VuControlActivities && !ParseError; i++)
            {
                VuControlActivityRecordList.Add(new VuControlActivityRecord(this, Gen));
            }

            SignDataLength = Pos - SignDataOffset;
            // The signature directly follows the signed span: if that span starts at 400 and ends
            // at 900, SignDataLength is 500 and the signature takes bytes 900 to 1027.
            Signature = new OCTET_STRING(this, 128);

            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.Generation = DataStructureVersion.ASN_1_Gen1;
            // An Overview reference type is kept; any other type becomes Activities.
            if (buffer.ReferenceData.Type != ReferenceTypes.Overview)
                buffer.ReferenceData.Type = ReferenceTypes.Activities;

            buffer.SetCurrentEventSource(VehicleRegistrationIdentification);
            VerifySignature(buffer);
            return true;
        }

        /// <summary>
        /// Returns the record with the latest LockOutTime, or the default when the list is empty;
        /// OrderByDescending is stable, so on equal times the record read first wins. The list must
        /// have been filled by ValidateDetails.
        /// </summary>
        public VuCompanyLocksRecord GetLatestVuCompanyLockRecord()
        {
            return VuCompanyLocksRecordList.OrderByDescending(item => item.LockOutTime).FirstOrDefault();
        }
    }
}
