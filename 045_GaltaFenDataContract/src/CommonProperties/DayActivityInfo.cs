/*
 * A serializable flat record of one day's figures for a driver or vehicle: card drive, standby and
 * work minutes, paid and target minutes, report and saldo report values, supplement entries,
 * night-work and compensation counts, odometer data, gap type, registrations, company lock data
 * and download details. It has no behaviour, and every property is marked [DataMember], so all of
 * them travel in the contract.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class DayActivityInfo
    {
        /// <summary>
        /// Day_date is the day the record describes; Date_log further down is a separate timestamp,
        /// so the two need not hold the same value.
        /// </summary>
        [DataMember]
        public DateTime Day_date { get; set; }

        [DataMember]
        public Int32 CardDriveMinutes { get; set; }

        [DataMember]
        public Int32 CardStandbyMinutes { get; set; }

        [DataMember]
        public Int32 CardWorkMinutes { get; set; }

        /// <summary>
        /// DataChanged and IsFrozen are plain flags; nothing in this class sets or checks them.
        /// </summary>
        [DataMember]
        public Boolean DataChanged { get; set; }

        [DataMember]
        public DateTime Date_log { get; set; }

        [DataMember]
        public Boolean IsFrozen { get; set; }

        [DataMember]
        public String Log_user { get; set; }

        [DataMember]
        public String log_win_user { get; set; }

        [DataMember]
        public Int32 PaidMinutes { get; set; }

        [DataMember]
        public Int32 PaidSaldoMinutes { get; set; }

        [DataMember]
        public Int32 PaidWorkingMinutes { get; set; }

        /// <summary>
        /// The five report values and the five saldo report values are Double, unlike the Int32
        /// minute counts, so they can carry fractional minutes.
        /// </summary>
        [DataMember]
        public Double Report0Minutes { get; set; }

        [DataMember]
        public Double Report1Minutes { get; set; }

        [DataMember]
        public Double Report2Minutes { get; set; }

        [DataMember]
        public Double Report3Minutes { get; set; }

        [DataMember]
        public Double Report4Minutes { get; set; }

        [DataMember]
        public Double SaldoReport0Minutes { get; set; }

        [DataMember]
        public Double SaldoReport1Minutes { get; set; }

        [DataMember]
        public Double SaldoReport2Minutes { get; set; }

        [DataMember]
        public Double SaldoReport3Minutes { get; set; }

        [DataMember]
        public Double SaldoReport4Minutes { get; set; }

        /// <summary>
        /// Each of these three members holds a single SupplementInfo rather than a list as
        /// DaySummary does; nothing here creates them, so a day without one leaves it null.
        /// </summary>
        [DataMember]
        public SupplementInfo AdditionalTimes { get; set; }

        [DataMember]
        public SupplementInfo Absences { get; set; }

        [DataMember]
        public SupplementInfo SaldoCorrections { get; set; }

        [DataMember]
        public Int32 SaldoVacationMinutes { get; set; }

        [DataMember]
        public Boolean ShortPauseIsSoldWork { get; set; }

        [DataMember]
        public Int32 Short_pause { get; set; }

        [DataMember]
        public Int32 TargetMinutes { get; set; }

        [DataMember]
        public Int32 TimaRuleMinutes { get; set; }

        [DataMember]
        public Int32 TimaWorkMinutes { get; set; }

        [DataMember]
        public Int32 VacationMinutes { get; set; }

        [DataMember]
        public Boolean HasArgNightWork { get; set; }

        [DataMember]
        public Int32 ArgNightworkMinutes { get; set; }

        [DataMember]
        public Int32 ArgBandNightworkMinutes { get; set; }

        [DataMember]
        public Int32 ArgYearNightworkMinutes { get; set; }

        [DataMember]
        public Int32 ArgNightworkDays { get; set; }

        [DataMember]
        public Int32 ArgTimeCompensation100OfMinutes { get; set; }

        [DataMember]
        public Int32 ArgSalaryCompensationMinutes { get; set; }

        [DataMember]
        public Int32 ArgBandTimeSalaryCompensationMinutes { get; set; }

        /// <summary>
        /// From here on most values are nullable types or strings, so an absent reading stays null
        /// instead of becoming zero or a default date.
        /// </summary>
        [DataMember]
        public DateTime? CollectionTime { get; set; }

        /// <summary>
        /// OdoEnd and Km are UInt32?, so they cannot hold negative values, and null means no value
        /// was set.
        /// </summary>
        [DataMember]
        public UInt32? OdoEnd { get; set; }

        [DataMember]
        public UInt32? Km { get; set; }

        [DataMember]
        public GapType Gap { get; set; }

        [DataMember]
        public String NewRegistration { get; set; }

        [DataMember]
        public String PreviosRegistration { get; set; }

        [DataMember]
        public String LockCompanyCardNumber { get; set; }

        [DataMember]
        public String LockCompanyName { get; set; }

        [DataMember]
        public String LockCompanyAddress { get; set; }

        [DataMember]
        public DateTime? LockInTime { get; set; }

        [DataMember]
        public DateTime? LockOutTime { get; set; }

        [DataMember]
        public DateTime? DownloadingTime { get; set; }

        [DataMember]
        public String DownloadCompanyOrWorkshopCardNumber { get; set; }

        [DataMember]
        public String DownloadCompanyOrWorkshopName { get; set; }
    }
}
