/*
 * A read-only contract for one block of unit data. It exposes the data generation, the signature
 * validation state and two certificates. For most items it offers both a list and a single value,
 * and how the single value is chosen from the list is left to the implementer. Consumers can
 * depend on this interface instead of on a concrete node.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using System.Security.Cryptography;
using TachoPlus.Security.Gen2;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public interface ITrepX1
    {
        DataStructureVersion Gen { get; }
        TachographCertificate MemberStateLastCertificate { get; }
        TachographCertificate VuLastCertificate { get; }
        ValidationStates SignatureValidationState { get; }
        List<string> VehicleIdentificationNumberList { get; }
        string VehicleIdentificationNumber { get; }
        List<VehicleRegistrationNumber> VehicleRegistrationNumberList { get; }
        VehicleRegistrationIdentification VehicleRegistrationIdentification { get; }
        List<VehicleRegistrationIdentification> VehicleRegistrationIdentificationList { get; }
        VehicleRegistrationNumber VehicleRegistrationNumber { get; }
        List<TimeReal> CurrentDateTimeList { get; }
        TimeReal CurrentDateTime { get; }
        List<VuDownloadablePeriod> VuDownloadablePeriodList { get; }
        VuDownloadablePeriod VuDownloadablePeriod { get; }
        List<CardSlotsStatus> CardSlotsStatusList { get; }
        CardSlotsStatus CardSlotsStatus { get; }
        List<VuDownloadActivityData> VuDownloadActivityDataList { get; }
        VuDownloadActivityData VuDownloadActivityData { get; }
        List<VuCompanyLocksRecord> VuCompanyLocksRecordList { get; }
        /// <summary>
        /// This is the only method in the interface. Which entry of VuCompanyLocksRecordList counts
        /// as latest is decided by the implementation.
        /// </summary>
        VuCompanyLocksRecord GetLatestVuCompanyLockRecord();
        List<VuControlActivityRecord> VuControlActivityRecordList { get; }
    }
}
