/*
 * A read-only contract with generation, signature state and one list of detailed speed block
 * records.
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
    public interface ITrepX4
    {
        DataStructureVersion Gen { get; }
        ValidationStates SignatureValidationState { get; }
        List<VuDetailedSpeedBlockRecord> VuDetailedSpeedBlockRecordList { get; }
    }
}
