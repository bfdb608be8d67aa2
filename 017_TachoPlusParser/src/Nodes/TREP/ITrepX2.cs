/*
 * A read-only contract exposing the generation, the signature state and lists of records and
 * values for one block. It follows the same list-plus-single-value pattern as the first block
 * interface.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using System.Security.Cryptography;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public interface ITrepX2
    {
        DataStructureVersion Gen { get; }
        ValidationStates SignatureValidationState { get; }
        List<TimeReal> CurrentDateTimeList { get; }
        TimeReal CurrentDateTime { get; }
        List<INTEGER_U24> OdometerValueMidnightRecordList { get; }
        /// <summary>
        /// The single value is a plain uint, while the list keeps the 24-bit INTEGER_U24 type, so
        /// implementations convert between the two.
        /// </summary>
        uint OdometerValueMidnight { get; }
        List<VuCardIWRecord> VuCardIWRecordList { get; }
        List<ActivityChangeInfo> VuActivityChangeInfoList { get; }
        List<VuPlaceDailyWorkPeriodRecord> VuPlaceDailyWorkPeriodRecordList { get; }
        List<VuGnssAccumulatedDrivingRecord> GnssAccumulatedDrivingRecordList { get; }
        List<SpecificConditionRecord> VuSpecificConditionsList { get; }
        List<BorderCrossingRecord> VuBorderCrossingList { get; }
        List<LoadUnloadRecord> VuLoadUnloadRecordList { get; }
    }
}
