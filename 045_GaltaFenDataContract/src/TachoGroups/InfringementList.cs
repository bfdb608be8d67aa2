/*
 * Describes one infringement by a driver within a week: the law text and inherited law, time span,
 * severity, amount, type and kind codes, four overtime figures, a long pause time, a count and
 * extra text.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable()]
    [DataContract()]
    public class InfringementList
    {


        [DataMember()]
        public long UserId { get; set; }

        [DataMember()]
        public int InfringementNumber { get; set; }

        [DataMember()]
        public string LawText { get; set; }

        /// <summary>
        /// WeekStart, StartDate and EndDate are non-nullable, so an unset value arrives as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember()]
        public DateTime WeekStart { get; set; }

        [DataMember()]
        public DateTime StartDate { get; set; }

        [DataMember()]
        public DateTime EndDate { get; set; }

        [DataMember()]
        public int SeverityClass { get; set; }

        /// <summary>
        /// Amount is a double while the overtime members are longs, so only Amount carries
        /// fractions.
        /// </summary>
        [DataMember()]
        public double Amount { get; set; }

        [DataMember()]
        public int Type { get; set; }

        [DataMember()]
        public int Kind { get; set; }

        /// <summary>
        /// Over has no DataMember, so data contract serialization drops it and a receiver gets 0.
        /// </summary>
        public double Over { get; set; }

        [DataMember()]
        public long Overtime { get; set; }


        [DataMember()]
        public long Overtime2 { get; set; }


        [DataMember()]
        public long Overtime3 { get; set; }


        [DataMember()]
        public long Overtime4 { get; set; }


        [DataMember()]
        public long BigPausTime { get; set; }

        [DataMember()]
        public DateTime InjuryValue { get; set; }

        [DataMember()]
        public int Count { get; set; }

        [DataMember()]
        public string AddionalText { get; set; }

        [DataMember()]
        public long DriverId { get; set; }

        [DataMember()]
        public string DriverFullName { get; set; }

        [DataMember()]
        public long InheritLaw { get; set; }
       
        


    }
}
