/*
 * Parses the first-generation technical data transfer. It can run inside the node tree through
 * ValidateDetails or on a standalone byte array through GetNodeFromByteArray, and both paths use
 * ParseRawData. Parsing reads the unit identification and paired sensor, keeps a raw copy of their
 * bytes in Techdata, and then reads the calibration records and a 128-byte signature.
 * AddNodeDetails passes Techdata to the scan buffer and verifies the signature.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using TachoPlus.Parser.Nodes;

namespace TachoPlus.Parser.Nodes.TREP
{
    //TREP[05] SensorData
    public class TREP05Node : TrepBsNode, ITrepX5
    {
        public TREP05Node()
            : base(DataStructureVersion.ASN_1_Gen1)
        { }

        public VuIdentification VuIdentification { get; private set; }
        public SensorPaired SensorPaired { get; private set; }
        public List<VuCalibrationRecord> VuCalibrationRecords { get; private set; }
        public int VuCalibrations { get; private set; }
        public byte[] Techdata { get; private set; }
        


        public List<VuIdentification> VuIdentificationList => new List<VuIdentification>() { VuIdentification };
        public List<SensorPaired> SensorPairedList => new List<SensorPaired>() { SensorPaired };
        /// <summary>
        /// This returns the stored calibration list itself; the GNSS, card, consent and power
        /// interruption lists are always null here.
        /// </summary>
        public List<VuCalibrationRecord> VuCalibrationRecordList => VuCalibrationRecords;
        public List<SensorExternalGNSSCoupledRecord> SensorExternalGNSSCoupledRecordList => null;
        public List<VuCardRecord> VuCardRecordList => null;
        public List<VuIntelligentTransportSystemConsentRecord> VuIntelligentTransportSystemConsentRecordList => null;
        public List<VuPowerSupplyInterruptionRecord> VuPowerSupplyInterruptionRecordList => null;


        /// <summary>
        /// The node takes its Data and Pos from the new BsBufferItem and then parses from that
        /// item; the node is returned whether or not ParseRawData succeeded.
        /// </summary>
        public static TREP05Node GetNodeFromByteArray(byte[] data)
        {
            var buffer = new BsBufferItem(data);
            var node = new TREP05Node()
            {
                Data = (byte[])buffer,
                Pos = buffer.Pos
            };

            node.ParseRawData(buffer);
            return node;
        }

        protected override bool ValidateDetails()
        {
            return ParseRawData(this);
        }
        /// <summary>
        /// Reads from the given buffer; positions come from that buffer and the copy uses this
        /// node's own Buffer.
        /// </summary>
        bool ParseRawData(IBsBuffer buffer)
        {
            Text = "TREP 05: Technical Data";
            if (!BsUtil.Check(buffer, 1, TREP_TechnicalDataNode))
            {
                return false;
            }

            SignDataOffset = buffer.Pos;
            VuIdentification = new VuIdentification(buffer, Gen);
            SensorPaired = new SensorPaired(buffer, Gen);
            // Techdata covers only VuIdentification and SensorPaired: if they start at 10 and the
            // position is 130 after them, 120 bytes are copied, and no calibration records are
            // included.
            Techdata = new byte[buffer.Pos - SignDataOffset];
            Array.Copy(Buffer, SignDataOffset, Techdata, 0, buffer.Pos - SignDataOffset);

            VuCalibrations = (byte)new INTEGER_U8(buffer);
            VuCalibrationRecords = new List<VuCalibrationRecord>(VuCalibrations);
            // The count is one byte, so there are at most 255 records, and reading stops early
            // once ParseError is set.
            for (int i = 0; i < VuCalibrations && !ParseError; i++)
            {
                VuCalibrationRecords.Add(new VuCalibrationRecord(buffer, Gen));
            }

            SignDataLength = buffer.Pos - SignDataOffset;
            Signature = new OCTET_STRING(buffer, 128);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            //vehicle registration has been added already when BS validated
            buffer.Techdata = Techdata;

            VerifySignature(buffer);
            return true;
        }
    }

}
