/*
 * A read-only contract exposing the generation, the signature state, fault and event record lists,
 * over-speeding control data as a list and as a single value, over-speeding events and time
 * adjustments.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public interface ITrepX3
    {
        DataStructureVersion Gen { get; }
        ValidationStates SignatureValidationState { get; }
        List<VuFaultRecord> VuFaultRecordList { get; }
        List<VuFaultRecord> VuEventRecordList { get; }
        List<VuOverSpeedingControlData> VuOverSpeedingControlDataList { get; }
        VuOverSpeedingControlData VuOverSpeedingControlData { get; }
        List<VuOverSpeedingEventRecord> VuOverSpeedingEventRecordList { get; }
        List<VuTimeAdjustmentRecord> VuTimeAdjustmentRecordList { get; }
    }
}
