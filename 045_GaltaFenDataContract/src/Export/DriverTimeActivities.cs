/*
 * Holds one row of per-driver time figures as plain settable properties with no logic or
 * validation, so whatever code fills an instance decides every value and keeps them consistent.
 * Durations appear in three forms side by side: TimeSpan values, whole-minute int counts and
 * double minute totals, and nothing here converts between them. The UsedVehicle, Supplement and
 * Report prefixes of several properties are the same prefixes that SetLoadFlags in
 * DriverTimeActivitiesListSettings tests export column names against. Each Saldo-named property
 * has a Prev-named counterpart of the same type.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.Export
{
	/// <summary>
	/// Unlike the neighbouring export types it has no DataContract attribute, so
	/// DataContractSerializer treats it as a plain type and includes every public read-write
	/// property.
	/// </summary>
	public class DriverTimeActivities
    {
        public string PersonalNumber { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string FullName { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// Date is non-nullable and reads DateTime.MinValue when never assigned, whereas ShiftDate
        /// below stays null, so a missing shift date can be told apart from a real one.
        /// </summary>
        public DateTime Date { get; set; }
        public DateTime? ShiftDate { get; set; }
        /// <summary>
        /// Nothing ties PeriodStart to PeriodEnd or to Date; a period ending before it starts is
        /// accepted as is.
        /// </summary>
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        /// <summary>
        /// An unassigned TimeSpan is TimeSpan.Zero, so an unfilled duration cannot be told apart
        /// from a measured zero.
        /// </summary>
        public TimeSpan PresenceTime { get; set; }
        public TimeSpan DriveTime { get; set; }
        public TimeSpan WorkTime { get; set; }
        public TimeSpan StandbyTime { get; set; }
        public TimeSpan PauseTime { get; set; }
        public TimeSpan ActivityWorkTime { get; set; }
        public TimeSpan DriverWorkStandbyTime { get; set; }
        public DateTime? LastCollectionDateTime { get; set; }
        public string UsedVehicleLicencePlate { get; set; }
        public string UsedVehicleLabel { get; set; }
        public string UsedVehicleFleetNr { get; set; }
        /// <summary>
        /// Odometer readings are nullable; C# lifted subtraction of the two yields null when either
        /// is null, and otherwise, for example, 120500 minus 120230 gives 270.
        /// </summary>
        public int? UsedVehicleStartKm { get; set; }
        public int? UsedVehicleEndKm { get; set; }
        /// <summary>
        /// Supplement values are kept as strings while the third type's total is a double; no
        /// parsing or formatting happens here.
        /// </summary>
        public string SupplementType1Description { get; set; }
        public string SupplementType1Value { get; set; }
        public string SupplementType2Description { get; set; }
        public string SupplementType2Value { get; set; }
        public double SupplementType3Total { get; set; }
        public int Target { get; set; }
        public TimeSpan Report0 { get; set; }
        public TimeSpan Report1 { get; set; }
        public TimeSpan Report2 { get; set; }
        public TimeSpan Report3 { get; set; }
        public TimeSpan Report4 { get; set; }
        public bool ManualCorrection { get; set; }
        public bool IsNotPaid { get; set; }
        public int ActivityGroup { get; set; }
        public bool IsWork { get; set; }
        public int ActivityWork { get; set; }
        public bool StandbyIsLawWork { get; set; }
        public bool ShortPauseIsSoldWork { get; set; }
        public bool ShortPauseIsLawWork { get; set; }
        public bool TimaIsWorkLaw { get; set; }
        public bool IsFrozen { get; set; }
        /// <summary>
        /// Int minute fields hold whole minutes only, so any seconds carried by the TimeSpan
        /// properties above have no place here.
        /// </summary>
        public int WorkMinutes { get; set; }
        public int CardWorkMinutes { get; set; }
        public int CardDriveMinutes { get; set; }
        public int CardStandbyMinutes { get; set; }
        public int CardShortPauseMinutes { get; set; }
        public int LawOtherMinutes { get; set; }
        public int PaidOtherMinutes { get; set; }
        public int VacationMinutes { get; set; }
        public int TimaWorkMinutes { get; set; }
        public int TimaRuleMinutes { get; set; }
        /// <summary>
        /// Double minute fields, unlike the int ones, can carry fractions such as 12.5 minutes.
        /// </summary>
        public double ReportAdditionBalanceMinutes { get; set; }
        public int LawShortPauseMinutes { get; set; }
        public int LawWorkMinutes { get; set; }
        public int LawWorkingMinutes { get; set; }
        public int LawPauseMinutes { get; set; }
        public int LawLegacyWorkingMinutes { get; set; }
        public int LawMinutes { get; set; }
        public int PaidShortPauseMinutes { get; set; }
        public int PaidWorkingMinutes { get; set; }
        public int PauseMinutes { get; set; }
        public int PaidMinutes { get; set; }
        public int StandbyPaidSupplement { get; set; }
        public int PaidWorkingAndStandbySupplementMinutes { get; set; }
        public int StandbyMinusStandbySupplementMinutes { get; set; }
        public int LawSaldoStandbyMinutes { get; set; }
        public int SaldoStandbyPaidMinutes { get; set; }
        public int SaldoVacationMinutes { get; set; }
        public double SaldoReportStandbyPaidMinutes { get; set; }
        public int SaldoCardShortPauseMinutes { get; set; }
        public int SaldoLawOtherMinutes { get; set; }
        public int SaldoPaidOtherMinutes { get; set; }
        public int SaldoTimaWorkMinutes { get; set; }
        public int SaldoTimaRuleMinutes { get; set; }
        public double SaldoReport0Minutes { get; set; }
        public double SaldoReport1Minutes { get; set; }
        public double SaldoReport2Minutes { get; set; }
        public double SaldoReport3Minutes { get; set; }
        public double SaldoReport4Minutes { get; set; }
        public int LawSaldoMinutes { get; set; }
        public int PaidSaldoMinutes { get; set; }
        public double SaldoReportMinutes { get; set; }
        public int ShiftExeed1 { get; set; }
        public int ShiftExeed2 { get; set; }
        public bool IsNewYear { get; set; }
        public bool IsStartCalculation { get; set; }
        public bool IsLawStart { get; set; }
        public bool IsStart { get; set; }
        public int LawPrevSaldoStandbyMinutes { get; set; }
        public int PrevSaldoStandbyPaidMinutes { get; set; }
        public int PrevSaldoVacationMinutes { get; set; }
        public double PrevSaldoReportStandbyPaidMinutes { get; set; }
        public int PrevSaldoCardShortPauseMinutes { get; set; }
        public int PrevSaldoLawOtherMinutes { get; set; }
        public int PrevSaldoPaidOtherMinutes { get; set; }
        public int PrevSaldoTimaWorkMinutes { get; set; }
        public int PrevSaldoTimaRuleMinutes { get; set; }
        public double PrevSaldoReport0Minutes { get; set; }
        public double PrevSaldoReport1Minutes { get; set; }
        public double PrevSaldoReport2Minutes { get; set; }
        public double PrevSaldoReport3Minutes { get; set; }
        public double PrevSaldoReport4Minutes { get; set; }
        public int LawPrevSaldoMinutes { get; set; }
        public int PaidPrevSaldoMinutes { get; set; }
        public double PrevSaldoReportMinutes { get; set; }
        /// <summary>
        /// HasArgNightWork is stored separately from the Arg minute and day counts; nothing forces
        /// the flag to agree with whether those counts are zero.
        /// </summary>
        public bool HasArgNightWork { get; set; }
        public int ArgNightworkMinutes { get; set; }
        public int ArgBandNightworkMinutes { get; set; }
        public int ArgYearNightworkMinutes { get; set; }
        public int ArgNightworkDays { get; set; }
        public int ArgTimeCompensation100OfMinutes { get; set; }
        public int ArgSalaryCompensationMinutes { get; set; }
        public int ArgBandTimeSalaryCompensationMinutes { get; set; }
    }
}
