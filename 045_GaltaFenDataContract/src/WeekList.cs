/*
 * Sums up one driver's time for one day or shift of a week: shift start and end, an int total for
 * each kind of activity, a decimal twin of each total, and distance and week number as text.
 */
using System;
using System.Runtime.Serialization;
namespace GaltaFen.DataContract
{
    //ciklusnezet adatai                      
    [DataContract()]
    [Serializable()]
    public class WeekList
    {

        [DataMember()]
        public long DriverId { get; set; }

        /// <summary>
        /// The three dates are nullable, so a row can go out without a day or without shift bounds,
        /// and readers must handle null.
        /// </summary>
        [DataMember()]
        public DateTime? DayDate { get; set; }

        [DataMember()]
        public DateTime? ShiftDateStart { get; set; }

        [DataMember()]
        public DateTime? ShiftDateEnd { get; set; }

        /// <summary>
        /// Each int total has a decimal partner, e.g. ShiftTimaWork with ShiftHTimaWork and Work
        /// with HWork; nothing here ties the two, so the producer must fill both sides for them to
        /// agree.
        /// </summary>
        [DataMember()]
        public int ShiftTimaWork { get; set; }

        [DataMember()]
        public int ShiftTimaRoule { get; set; }

        [DataMember()]
        public int ShiftOther { get; set; }

        [DataMember()]
        public int ShiftStandBy { get; set; }

        [DataMember()]
        public int ShiftDuration { get; set; }

        [DataMember()]
        public int ShiftPause { get; set; }

        [DataMember()]
        public int ShortPause { get; set; }

        [DataMember()]
        public int Vacation { get; set; }

        [DataMember()]
        public int Work { get; set; }

        [DataMember()]
        public int ShiftDrive { get; set; }

        [DataMember()]
        public int Drive { get; set; }

        [DataMember()]
        public int ShiftPaidWork { get; set; }

        [DataMember()]
        public int ShiftTotalWork { get; set; }

        /// <summary>
        /// These are decimal, so fractional values are held exactly in base ten rather than as
        /// binary floating point.
        /// </summary>
        [DataMember()]
        public decimal ShiftHTimaWork { get; set; }

        [DataMember()]
        public decimal ShiftHTimaRoule { get; set; }

        [DataMember()]
        public decimal ShiftHOther { get; set; }

        [DataMember()]
        public decimal ShiftHStandBy { get; set; }

        [DataMember()]
        public decimal ShiftHDuration { get; set; }

        [DataMember()]
        public decimal ShiftHPause { get; set; }

        [DataMember()]
        public decimal ShortHPause { get; set; }

        [DataMember()]
        public decimal HVacation { get; set; }

        [DataMember()]
        public decimal HWork { get; set; }

        [DataMember()]
        public decimal HShiftDrive { get; set; }

        [DataMember()]
        public decimal HDrive { get; set; }

        [DataMember()]
        public decimal ShiftHPaidWork { get; set; }

        [DataMember()]
        public decimal ShiftHTotalWork { get; set; }

        /// <summary>
        /// tenylegesen teljesített távolság
        /// </summary>
        [DataMember()]
        public string Distance { get; set; }

        /// <summary>
        /// A hét adott hónapban azonosító száma
        /// </summary>
        [DataMember()]
        public string WeekNo { get; set; }

    }
}
