/*
 * Reads a Gen2 technical-data transfer into a fixed sequence of record arrays, each built in turn
 * from one buffer whose position moves past what it read. ParseRawData drives the read. It marks
 * where the signed block starts, reads the identification and paired-sensor records, copies their
 * bytes into Techdata, reads the remaining arrays, works out the signed length and then reads the
 * signature. Parsing runs either through ValidateDetails on the node itself or through
 * GetNodeFromByteArray on a raw array. AddNodeDetails then passes Techdata and the vehicle
 * registration from the last calibration record to ScanData before verifying the signature.
 */
using DradeVik.Tplus;
using Enums = DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.TachographBaseTypes;
using System;
using TachoPlus.Parser.Nodes;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
	public class TREP25Node : TrepBsNode, ITrepX5
	{
		public VuIdentificationRecordArray VuIdentificationRecordArray {
			get;
			private set;
		}

		public VuSensorPairedRecordArray VuSensorPairedRecordArray {
			get;
			private set;
		}

		public VuSensorExternalGNSSCoupledRecordArray VuSensorExternalGNSSCoupledRecordArray {
			get;
			private set;
		}
		public VuCalibrationRecordArray VuCalibrationRecordArray {
			get;
			private set;
		}
		public VuCardRecordArray VuCardRecordArray {
			get;
			private set;
		}
        public VuIntelligentTransportSystemConsentRecordArray VuIntelligentTransportSystemConsentRecordArray
        {
            get;
            private set;
        }
        public VuPowerSupplyInterruptionRecordArray VuPowerSupplyInterruptionRecordArray
        {
            get;
            private set;
        }
        /// <summary>
        /// Like the other list and single-record accessors, this reads its array without a null
        /// check, so it throws NullReferenceException if called before ParseRawData has assigned
        /// the arrays.
        /// </summary>
        public System.Collections.Generic.List<VuIdentification> VuIdentificationList
		{
			get { return VuIdentificationRecordArray.Records; }
		}

		public VuIdentification VuIdentification
		{
			get { return VuIdentificationRecordArray.GetLastRecord(); }
		}

		public System.Collections.Generic.List<SensorPaired> SensorPairedList
		{
			get { return VuSensorPairedRecordArray.Records; }
		}

		public SensorPaired SensorPaired
		{
			get { return VuSensorPairedRecordArray.GetLastRecord(); }
		}

		public System.Collections.Generic.List<SensorExternalGNSSCoupledRecord> SensorExternalGNSSCoupledRecordList
		{
			get { return VuSensorExternalGNSSCoupledRecordArray.Records; }
		}
		public System.Collections.Generic.List<VuCalibrationRecord> VuCalibrationRecordList
		{
			get { return VuCalibrationRecordArray.Records; }
		}
		public System.Collections.Generic.List<VuCardRecord> VuCardRecordList
		{
			get { return VuCardRecordArray.Records; }
		}
        public System.Collections.Generic.List<VuIntelligentTransportSystemConsentRecord> VuIntelligentTransportSystemConsentRecordList
        {
            get { return VuIntelligentTransportSystemConsentRecordArray.Records; }
        }
        public System.Collections.Generic.List<VuPowerSupplyInterruptionRecord> VuPowerSupplyInterruptionRecordList
        {
            get { return VuPowerSupplyInterruptionRecordArray.Records; }
        }
        public byte[] Techdata { get; private set; }

		public TREP25Node() : base(Enums.DataStructureVersion.Gen2)
		{
		}

		/// <summary>
		/// Both vehicle getters use whatever GetLastRecord returns from the calibration array, not
		/// the identification records.
		/// </summary>
		public VehicleRegistrationIdentification GetLastVehicleRegistrationIdentification()
		{
			return VuCalibrationRecordArray.GetLastRecord().CalibrationRecord.VehicleRegistrationIdentification;
		}

		public string GetLastVehicleIdentificationNumber()
		{
			return VuCalibrationRecordArray.GetLastRecord().CalibrationRecord.VehicleIdentificationNumber;
		}

		/// <summary>
		/// Wraps the raw bytes in a BsBufferItem and parses from that item rather than from the
		/// node, with Data and Pos set from the same item.
		/// </summary>
		public static TREP25Node GetNodeFromByteArray(byte[] data)
		{
			BsBufferItem item = new BsBufferItem(data);
			TREP25Node node = new TREP25Node { Data = item, Pos = item.Pos };

			node.ParseRawData(item);
			return node;
		}

		/// <summary>
		/// Parses with the node itself as the IBsBuffer, so reading moves the node's own Pos.
		/// </summary>
		protected override bool ValidateDetails()
		{
			return ParseRawData(this);
		}
		private bool ParseRawData(IBsBuffer buffer)
		{
			Text = "TREP 25: Technical Data";

			// If the buffer is rejected, the method returns false before SignDataOffset or any
			// record array is set.
			if (!BsUtil.Check(buffer, 1, 37))
			{
                return false;
            }
			// Start of signed data
			SignDataOffset = buffer.Pos;

			// VuIdentification 
			VuIdentificationRecordArray = new VuIdentificationRecordArray(buffer, Gen);

            // VuSensorPaired
            VuSensorPairedRecordArray = new VuSensorPairedRecordArray(buffer, Gen);

			// Techdata holds only the identification and paired-sensor bytes. For example, with
			// SignDataOffset 10 and Pos 130 at this point, 120 bytes starting at offset 10 are
			// copied. It must be taken here, before the later arrays move Pos further.
			Techdata = new byte[buffer.Pos - SignDataOffset];
			Array.Copy(Buffer, SignDataOffset, Techdata, 0, buffer.Pos - SignDataOffset);

			// VuSensorExternalGNSSCoupledRecordArray
			VuSensorExternalGNSSCoupledRecordArray = new VuSensorExternalGNSSCoupledRecordArray(buffer);

			// VuCalibrationRecordArray
			VuCalibrationRecordArray = new VuCalibrationRecordArray(buffer, Gen);

            // VuCardRecordArray
            VuCardRecordArray = new VuCardRecordArray(buffer, Gen);

			// VuIntelligentTransportSystemConsentRecordArray
			VuIntelligentTransportSystemConsentRecordArray = new VuIntelligentTransportSystemConsentRecordArray(buffer, Gen);

            // VuPowerSupplyInterruptionRecordArray
            VuPowerSupplyInterruptionRecordArray  = new VuPowerSupplyInterruptionRecordArray(buffer, Gen);

			// The signed range runs from SignDataOffset to the end of the
			// power-supply-interruption records, so it covers every array read above, and the
			// signature follows directly after it. Reordering the reads would shift both.
			SignDataLength = buffer.Pos - SignDataOffset;
			SignatureRecordArray = new SignatureRecordArray(buffer);

			return true;
		}

        /// <summary>
        /// Techdata and the event source are written to ScanData before VerifySignature runs. The
        /// last calibration record must exist, or the CalibrationRecord access throws.
        /// </summary>
        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.Techdata = Techdata;

			VehicleRegistrationIdentification vehicleRegistrationIdentification = VuCalibrationRecordArray.GetLastRecord().CalibrationRecord.VehicleRegistrationIdentification;
            buffer.SetCurrentEventSource(vehicleRegistrationIdentification);
            VerifySignature(buffer);

            return true;
        }
    }
}
