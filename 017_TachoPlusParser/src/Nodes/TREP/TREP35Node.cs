/*
 * Parses the Gen2V2 technical-data download block: seven record arrays followed by a signature
 * array. It keeps a raw copy of the first two arrays as Techdata, and passes that copy and the
 * last calibration's registration to the scan data. The signature state is computed first and may
 * be replaced by WorkShopCrossDomain before it is stored.
 */
using System;
using System.Collections.Generic;


using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Parser.Nodes.TREP {
    public class TREP35Node : TrepBsNode, ITrepX5 {
        public TREP35Node()
            : base(DataStructureVersion.Gen2V2) {
        }

        public VuIdentificationRecordArray VuIdentificationRecordArray { get; private set; }

        public VuSensorPairedRecordArray VuSensorPairedRecordArray { get; private set; }

        public VuSensorExternalGNSSCoupledRecordArray VuSensorExternalGNSSCoupledRecordArray { get; private set; }

        public VuCalibrationRecordArray VuCalibrationRecordArray { get; private set; }
        
        public VuCardRecordArray VuCardRecordArray { get; private set; }

        public VuIntelligentTransportSystemConsentRecordArray VuIntelligentTransportSystemConsentRecordArray { get; private set; }

        public VuPowerSupplyInterruptionRecordArray VuPowerSupplyInterruptionRecordArray { get; private set; }

        public List<VuIdentification> VuIdentificationList => VuIdentificationRecordArray.Records;

        public VuIdentification VuIdentification => VuIdentificationRecordArray.GetLastRecord();

        public List<SensorPaired> SensorPairedList => VuSensorPairedRecordArray.Records;

        public SensorPaired SensorPaired => VuSensorPairedRecordArray.GetLastRecord();

        public List<SensorExternalGNSSCoupledRecord> SensorExternalGNSSCoupledRecordList => VuSensorExternalGNSSCoupledRecordArray.Records;

        public List<VuCalibrationRecord> VuCalibrationRecordList => VuCalibrationRecordArray.Records;

        public List<VuCardRecord> VuCardRecordList => VuCardRecordArray.Records;

        public List<VuIntelligentTransportSystemConsentRecord> VuIntelligentTransportSystemConsentRecordList => VuIntelligentTransportSystemConsentRecordArray.Records;

        public List<VuPowerSupplyInterruptionRecord> VuPowerSupplyInterruptionRecordList => VuPowerSupplyInterruptionRecordArray.Records;

        public byte[] Techdata { get; private set; }

        public string GetLastVehicleIdentificationNumber() => VuCalibrationRecordArray.GetLastRecord().CalibrationRecord.VehicleIdentificationNumber;

        /// <summary>
        /// Builds a standalone node over a raw byte array without going through ValidateDetails.
        /// The result of ParseRawData is discarded, so callers get a node even when the leading
        /// check fails and the arrays stay null.
        /// </summary>
        public static TREP35Node GetNodeFromByteArray(byte[] data) {
            var bsi = new BsBufferItem(data);
            var node = new TREP35Node {
                Data = bsi,
                Pos = bsi.Pos
            };
            node.ParseRawData(bsi);
            return node;
        }
        protected override bool ValidateDetails() => ParseRawData(this);


        /// <summary>
        /// Used both by ValidateDetails and by GetNodeFromByteArray, so it reads through the buffer
        /// argument. Each array continues where the previous one stopped, so the constructor order
        /// must follow the block layout.
        /// </summary>
        private bool ParseRawData(IBsBuffer buffer) {
            Text = "TREP 35: Technical Data";

            if (!BsUtil.Check(buffer, 1, 53))
                return false;


            SignDataOffset = buffer.Pos;
            VuIdentificationRecordArray = new VuIdentificationRecordArray(buffer, Gen);
            VuSensorPairedRecordArray = new VuSensorPairedRecordArray(buffer, Gen);
            // Techdata spans only the identification and sensor-paired arrays, e.g. offset 10 and
            // position 74 give a 64-byte copy.
            Techdata = new byte[buffer.Pos - SignDataOffset];
            Array.Copy(Buffer, SignDataOffset, Techdata, 0, buffer.Pos - SignDataOffset);
            VuSensorExternalGNSSCoupledRecordArray = new VuSensorExternalGNSSCoupledRecordArray(buffer);
            VuCalibrationRecordArray = new VuCalibrationRecordArray(buffer, Gen);
            VuCardRecordArray = new VuCardRecordArray(buffer, Gen);
            VuIntelligentTransportSystemConsentRecordArray = new VuIntelligentTransportSystemConsentRecordArray(buffer, Gen);
            VuPowerSupplyInterruptionRecordArray = new VuPowerSupplyInterruptionRecordArray(buffer, Gen);
            // The signed range runs from the same offset to the end of the power-supply array, so
            // it also covers the bytes copied into Techdata.
            SignDataLength = buffer.Pos - SignDataOffset;
            SignatureRecordArray = new SignatureRecordArray(buffer);

            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer) {
            buffer.Techdata = Techdata;

            var vrn = VuCalibrationRecordArray.GetLastRecord().CalibrationRecord.VehicleRegistrationIdentification;
            buffer.SetCurrentEventSource(vrn);

            // The state is computed without being stored, so the case below can still change it.
            // SetValidationStatus then records whichever state results.
            var state = GetSignatureValidationState();
            // TPlusDataDownLoadProcess.Workshop Cross Domain
            if (state == GaltaFen.DataContract.ValidationStates.Invalid &&
                buffer.Generation == DataStructureVersion.Gen2V2 &&
                Signature.Length > 0 &&
                ByteArrayComparer.IsAllZeros(Signature.Buffer, Signature.Start, Signature.Length)) {
                // This branch is reached only for an Invalid result with a non-empty, all-zero
                // signature on Gen2V2 data. A missing identification record, or either
                // identification value differing, leaves the state Invalid.
                var vui = VuIdentificationRecordArray.GetLastRecord();
                if (vui != null &&
                    vui.VuSerialNumber.ManufacturerCode == 161 &&
                    (string)vui.VuSoftwareIdentification.VuSoftwareVersion == "4126") {
                        state = GaltaFen.DataContract.ValidationStates.WorkShopCrossDomain;
                    }
            }
            SetValidationStatus(buffer, state);

            // Always returns true; the signature outcome is carried only by the state set above.
            return true;
        }

    }
}
