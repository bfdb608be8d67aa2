/*
 * Describes the summary of one calendar day for a driver or a vehicle. IBaseDaySummary holds what
 * both share: the date, the archive code and a row of IconState markers. IDriverDaySummary and
 * IVehicleDaySummary each add their own markers and figures. Every member is a read-write
 * property, so implementers are plain data holders that any consumer can fill or change.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.Calendar
{
    /// <summary>
    /// Intended for data to be consumed by an UI-layer that presents data in week- or monthbased views
    /// </summary>
    public interface IBaseDaySummary
    {
        /// <summary>
        /// Typed with the DriverVehicle enum, which also allows Group besides Driver and Vehicle.
        /// </summary>
        DataContract.CommonProperties.DriverVehicle TypeofObject { get; set; }
        long DriverVehicle { get; set; }
        int Target { get; set; }
        DateTime Date { get; set; }
        bool DayIsMissing { get; set; }
        ArchiveCodes ArchiveCode { get; set; }
        /// <summary>
        /// Each IconState marker reads Unknown (0) on a fresh value, so Visible or Hidden must be
        /// set explicitly.
        /// </summary>
        IconState HasDriveTime { get; set; }
        IconState HasFirstRefEvent { get; set; }
        IconState HasFuel { get; set; }
        IconState HasLastRefEvent { get; set; }
        IconState HasManualCorrections { get; set; }
        IconState HasPoliceCheck { get; set; }
        IconState HasScheduledItems { get; set; }
        IconState HasStandbyTime { get; set; }
        IconState HasTachoDisc { get; set; }
        IconState HasWorkTime { get; set; }
        int MonthSortIndex { get; set; }
        int ScheduleItems { get; set; }
    }

    public interface IDriverDaySummary : IBaseDaySummary
    {
        /// <summary>
        /// Three separate supplement lists; TotalSupplementsCount is its own property and is not
        /// derived from them here.
        /// </summary>
        List<DriverDaySupplementSummary> ListOfAbsences { get; set; }
        List<DriverDaySupplementSummary> ListOfAdditionalTimes { get; set; }
        List<DriverDaySupplementSummary> ListOfSaldoCorrections { get; set; }
        int TotalSupplementsCount { get; set; }
        VerificationState DriverVerification { get; set; }
        IconState HasAttestation { get; set; }
        IconState HasExpenses { get; set; }
        IconState HasInfringements { get; set; }
        IconState HasNotes { get; set; }
        IconState HasTimaActivity { get; set; }
        IconState HasTimaException { get; set; }
        IconState IsUnmutableData { get; set; }
        IconState HasCardOverlap { get; set; }
        /// <summary>
        /// TimaMessageLevels has no member with value 0, so an unset property holds a number that
        /// matches no named level.
        /// </summary>
        TimaMessageLevels UnacknowledgedTimaMessageLevel { get; set; }
        int DriverTarget { get; set; }
        TimeSpan DriveTime { get; set; }
        TimeSpan WorkTime { get; set; }
        TimeSpan StandbyTime { get; set; }
    }

    public interface IVehicleDaySummary : IBaseDaySummary
    {
        IconState HasPlateStart { get; set; }
        IconState HasPlateEnd { get; set; }
        /// <summary>
        /// HasNotes is declared on both derived interfaces rather than on the base, so code holding
        /// only an IBaseDaySummary cannot reach it.
        /// </summary>
        IconState HasNotes { get; set; }
    }
}
