/*
 * Parses the overview block of a vehicle unit download. ValidateDetails checks the type byte and
 * reads two certificate child nodes, then the signed range: vehicle identification, registration,
 * download time, downloadable period, card slot status, download activity, and counted lists of
 * company lock and control activity records. A 128-byte signature follows. The equipment
 * certificate kept here is what the sibling TREP nodes use, through TrepBsNode.VerifySignature, to
 * check their own signatures. AddReaderEventDetails verifies this block, stores authority key
 * identifiers and the default event source on the DBBuffer, and adds three download events.
 */
using System;

using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Security;
using DradeVik.Tplus.Reader.DBAdapter;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Reader.BufferStructure
{
    /// <summary>
    /// contains Certificate Node
    /// </summary>
    public class TREP01Node : TrepBsNode
    {
        #region Attributes
        /// <summary>
        /// Content of the certificate node named "VU". VerifySignature in every sibling TREP node
        /// reaches it through the EquipmentCertificate property.
        /// </summary>
        private TachoCertificate equipmentCertificate;
        private IA5_STRING vehicleIdentificationNumber;
        private VehicleRegistrationIdentification vehicleRegistrationIdentification;
        private DateTime currentDateTime;
        private VuDownloadablePeriod vuDownloadablePeriod;
        private CardSlotsStatus cardSlotsStatus;
        private VuDownloadActivityData vuDownloadActivityData;
        /// <summary>
        /// Both counts are read as single bytes, so each list holds at most 255 records.
        /// </summary>
        private int vuCompanyLocks;
        private int vuControlActivities;
        private ReaderEvent revnt;
        #endregion

        #region Properties

        #region EquipmentCertificate
        /// <summary>
        /// Equipment Certificate Value
        /// </summary>
        public TachoCertificate EquipmentCertificate
        {
            get { return equipmentCertificate; }
        }
        #endregion

        #region VehicleIdentificationNumber
        /// <summary>
        /// Vehicle Identification Number Value
        /// </summary>
        public IA5_STRING VehicleIdentificationNumber
        {
            get { return vehicleIdentificationNumber; }
        }
        #endregion

        #region VehicleRegistrationIdentification
        /// <summary>
        /// Vehicle Registration Identification Value
        /// </summary>
        public VehicleRegistrationIdentification VehicleRegistrationIdentificationVal
        {
            get { return vehicleRegistrationIdentification; }
        }
        #endregion

        #region CurrentDateTime
        /// <summary>
        /// Current Date And Time Of Download Time
        /// </summary>
        public DateTime CurrentDateTime
        {
            get { return currentDateTime; }
        }
        #endregion

        #region VuDownloadablePeriod
        /// <summary>
        /// Vu Downloadable Period Value
        /// </summary>
        public VuDownloadablePeriod VuDownloadablePeriodVal
        {
            get { return vuDownloadablePeriod; }
        }
        #endregion

        #region CardSlotsStatus
        /// <summary>
        /// Card Slots Status Value
        /// </summary>
        public CardSlotsStatus CardSlotsStatusVal
        {
            get { return cardSlotsStatus; }
        }
        #endregion

        #region VuDownloadActivityData
        /// <summary>
        /// VU Download Activity Data Value
        /// </summary>
        public VuDownloadActivityData VuDownloadActivityDataVal
        {
            get { return vuDownloadActivityData; }
        }
        #endregion

        #region VuCompanyLocks
        /// <summary>
        /// VuCompanyLocks Count
        /// </summary>
        public int VuCompanyLocks
        {
            get { return vuCompanyLocks; }
        }
        #endregion

        #region VuControlActivities
        /// <summary>
        /// VuControlActivities Count
        /// </summary>

        public int VuControlActivities
        {
            get { return vuControlActivities; }
        }
        #endregion

        #region SignatureValidationState
        /// <summary>
        /// Signature Validation State Value
        /// </summary>
        public ValidationStates SignatureValidationState
        {
            get { return signatureValidationState; }
        }
        #endregion

        #region Signature
        /// <summary>
        /// Signature Value
        /// </summary>
        public OCTET_STRING Signature
        {
            get { return signature; }
        }
        #endregion

        #endregion

        /// <summary>
        /// returns TREP01Node element
        /// 
        /// also adds readereventdata to list
        /// </summary>
        public TREP01Node()
            : base()
        {
        }

        /// <summary>
        /// DD_T_2_0030.FIN.09
        /// </summary>
        protected override void ValidateDetails()
        {
            this.Text = "TREP 01: Overview";

            // TREP type
            BsUtil.Check(this,1,1);

            // The first certificate is kept only as a child node; AddReaderEventDetails later
            // finds it by type path to read its authority key identifier.
            AddChild(new CertificateNode("VUMemberState"));
            CertificateNode CntNode=new CertificateNode("VU");
            AddChild(CntNode);
            // The content is available right after AddChild because AddChild runs the child's
            // validation synchronously, and that validation fills in CertificateContentVal.
            equipmentCertificate=CntNode.CertificateContentVal;

            // begin verification 1

            this.signDataOffset = this.Pos;
            // Everything from the VIN up to the signature forms the signed range whose start
            // offset was just recorded. The VIN is a fixed 17 bytes.
            vehicleIdentificationNumber = new IA5_STRING(this, 17);
            vehicleRegistrationIdentification = new VehicleRegistrationIdentification(this);
            currentDateTime = (DateTime)new TimeReal(this);
            vuDownloadablePeriod = new VuDownloadablePeriod(this);
            cardSlotsStatus = new CardSlotsStatus(this);
            
            vuDownloadActivityData = new VuDownloadActivityData(this);
            // Each lock record node is named by its one-based index. The loop stops early once a
            // child fails, since AddChild sets this node's ParseError.
            vuCompanyLocks = (byte)new INTEGER_U8(this);
            for (int i = 1; i <= vuCompanyLocks && !ParseError; i++)
            {
                AddChild(new VuCompanyLockRecordNode(i.ToString()));
            }
            vuControlActivities = (byte)new INTEGER_U8(this);
            for (int i = 1; i <= vuControlActivities && !ParseError; i++)
            {
                AddChild(new VuControlActivityRecordNode(i.ToString()));
            }

            // end verification 1
            signDataLength = this.Pos - signDataOffset;
            // The signature is a fixed 0x80 (128) bytes read right after the signed range, and it
            // is not counted in signDataLength.
            signature = new OCTET_STRING(this, 0x80);
        }

        #region AddReaderEvent
        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            // This runs first so that list.CurrentValidationState already holds this block's
            // result when the events below copy it.
            VerifySignature(list);

            list.CardAuthorityKID = equipmentCertificate.Cert.CertificationAuthorityReference.CertificateAuthorityKIDVal.ToString();
            // With this relative path, the first direct child whose type name is CertificateNode
            // is returned. When both certificates were added, that is the VUMemberState one.
            CertificateNode tmp = (CertificateNode)this.GetNodeAtTypePath("CertificateNode");
            // If no such child exists, NationAuthorityKID is left unchanged.
            if (tmp!=null)
            {
                list.NationAuthorityKID = tmp.CertificateContentVal.Cert.CertificationAuthorityReference.CertificateAuthorityKIDVal.ToString();
            }


                log.Debug2(": storing default EventSource to list: ");
            // This source becomes the buffer's current event source, and the buffer is named after
            // the vehicle registration text.
            EventSource es = new EventSource();
            es.Name = this.vehicleRegistrationIdentification.ToString();
            es.Matric = this.vehicleRegistrationIdentification.Native;
            list.CurrentEventSource = es;
            list.BufferName = es.Name;

            Event ev = new Event();
            ev.Actuator = new Actuator();
            ev.EventSource = es;
            ev.DateTime = this.currentDateTime;
            ev.ValidationState = list.CurrentValidationState;
            ev.Comment = "CardSlotsStatus: " + this.cardSlotsStatus.ToString();
            ev.Reference = new ReferenceData();
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.CardSlotStatus;
            // Value holds the CSV form of the slot status, while Comment holds its readable form.
            ev.Value = this.cardSlotsStatus.ToCSV();
            revnt = new ReaderEvent(ev);
            list.EventList.Add(revnt);
          
            // The downloadable period yields two events, one at its earliest and one at its latest
            // time, told apart only by subtype and comment.
            log.Debug2(": storing current downloadable period to list: ");
            ev = new Event();
            ev.Actuator = new Actuator();
            ev.EventSource = es;
            ev.DateTime = this.vuDownloadablePeriod.MinDownloadableTime;
            ev.ValidationState = list.CurrentValidationState;
            ev.Comment = "start of downloadable Period";
            ev.Reference = new ReferenceData();
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.VuMinDownloadablePeriod;
            ev.Value = "-";
            revnt = new ReaderEvent(ev);
            list.EventList.Add(revnt);
            ev = new Event();
            ev.Actuator = new Actuator();
            ev.EventSource = es;
            ev.DateTime = this.vuDownloadablePeriod.MaxDownloadableTime;
            ev.ValidationState = list.CurrentValidationState;
            ev.Comment = "end of downloadable Period";
            ev.Reference = new ReferenceData();
            ev.EventType = EventTypes.Download;
            ev.EventSubType = EventSubtypes.VuMaxDownloadablePeriod;
            ev.Value = "-";
            revnt = new ReaderEvent(ev);
            list.EventList.Add(revnt);
           
            // Returning true lets AddReaderEvent go on into this node's children, whose events
            // then also copy this block's validation state.
            return true;
        }
        #endregion
    }
}
