/*
 * Parses the events and faults block tagged 0x23 of a second-generation vehicle unit download.
 * ValidateDetails checks the tag and reads five record arrays in order while Pos advances. It
 * stores their span as the signed range and reads the signature record after it. AddNodeDetails
 * only verifies the signature.
 */
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP23Node : TrepBsNode, ITrepX3
    {
        public TREP23Node() : base(DataStructureVersion.G2) { }
        public VuFaultRecordArray VuFaultRecordArray { get; private set; }
        public VuEventRecordArray VuEventRecordArray { get; private set; }
        public VuOverSpeedingControlDataRecordArray VuOverSpeedingControlDataRecordArray { get; private set; }
        public VuOverSpeedingEventRecordArray VuOverSpeedingEventRecordArray { get; private set; }
        public VuTimeAdjustmentRecordArray VuTimeAdjustmentRecordArray { get; private set; }

        public List<VuFaultRecord> VuFaultRecordList => VuFaultRecordArray.Records;
        public List<VuFaultRecord> VuEventRecordList => VuEventRecordArray.Records;
        public List<VuOverSpeedingControlData> VuOverSpeedingControlDataList => VuOverSpeedingControlDataRecordArray.Records;
        public VuOverSpeedingControlData VuOverSpeedingControlData => VuOverSpeedingControlDataRecordArray.GetLastRecord();
        public List<VuOverSpeedingEventRecord> VuOverSpeedingEventRecordList => VuOverSpeedingEventRecordArray.Records;
        public List<VuTimeAdjustmentRecord> VuTimeAdjustmentRecordList => VuTimeAdjustmentRecordArray.Records;

        protected override bool ValidateDetails()
        {
            // Set before the tag check so the node is labelled even if parsing stops there.
            Text = "TREP 23: Events and Faults";
            if (!BsUtil.Check(this, 1, 0x23)) return false;
            SignDataOffset = Pos;

            VuFaultRecordArray = new VuFaultRecordArray(this, Gen);
            VuEventRecordArray = new VuEventRecordArray(this, Gen);
            VuOverSpeedingControlDataRecordArray = new VuOverSpeedingControlDataRecordArray(this);
            VuOverSpeedingEventRecordArray = new VuOverSpeedingEventRecordArray(this, Gen);
            VuTimeAdjustmentRecordArray = new VuTimeAdjustmentRecordArray(this, Gen);

            // Covers exactly the five arrays above; the signature record read next lies outside
            // it.
            SignDataLength = Pos - SignDataOffset;
            SignatureRecordArray = new SignatureRecordArray(this);
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            // No reference data or generation is set here, unlike the 0x21 and 0x22 blocks; only
            // the signature is verified against the buffer.
            VerifySignature(buffer);
            return true;
        }
    }
}
