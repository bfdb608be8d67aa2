/*
 * A read-only contract exposing the generation, the signature state, identification and
 * paired-sensor data as lists and as single values, and several record lists.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using System.Security.Cryptography;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public interface ITrepX5
    {
        DataStructureVersion Gen { get; }
        ValidationStates SignatureValidationState { get; }
        List<VuIdentification> VuIdentificationList { get; }
        VuIdentification VuIdentification { get; }
        List<SensorPaired> SensorPairedList { get; }
        SensorPaired SensorPaired { get; }
        List<SensorExternalGNSSCoupledRecord> SensorExternalGNSSCoupledRecordList { get; }
        List<VuCalibrationRecord> VuCalibrationRecordList { get; }
        List<VuCardRecord> VuCardRecordList { get; }
        List<VuIntelligentTransportSystemConsentRecord> VuIntelligentTransportSystemConsentRecordList { get; }
        List<VuPowerSupplyInterruptionRecord> VuPowerSupplyInterruptionRecordList { get; }
        /// <summary>
        /// Raw bytes with no parsed structure, unlike every other member here.
        /// </summary>
        byte[] Techdata { get; }
    }
}
