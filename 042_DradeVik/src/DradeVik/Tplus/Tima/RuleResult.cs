/*
 * Holds one outcome of a driver-day rule: its source rule row, a message row, a time range, a
 * correction and one or two values in minutes, plus a flag that moves it to the previous day.
 * Results sort by rule type, then entries moving to yesterday first, then From, then To.
 */
using System;

using DradeVik.Tplus.Data;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Tima
{
    class RuleResult : IComparable<RuleResult>
    {
        internal TimaDriverDayRouleRow SourceRule { get; set; }
        internal Driver_day_messageRow Message { get; set; }

        internal int From { get; set; }
        internal int To { get; set; }
        internal int Correction { get; set; }
        internal int Value1 { get; set; } //all data as minute

        // TBtimechange may have second valuee field
        internal int Value2 { get; set; }
        internal bool MoveToYesterday { get; set; }

        /// <summary>
        /// Read from SourceRule on every access, so SourceRule must be set before sorting.
        /// </summary>
        internal TimaRouleTypes Type { get { return SourceRule.Type; } }
        internal RuleResult(int correction, TimaDriverDayRouleRow sourceRule, Driver_day_messageRow message, int from, int to, int value1, int value2, bool moveToYesterday) {
            SourceRule = sourceRule;
            Message = message;
            From = from;
            To = to;
            Value1 = value1;
            Value2 = value2;
            MoveToYesterday = moveToYesterday;
            Correction = correction;
        }
        public int CompareTo(RuleResult other) {
            int result = Type.CompareTo(other.Type);
            // Negating bool.CompareTo puts true before false: if A is true and B is false, the
            // compare gives 1, negated to -1, so A comes first.
            if(result == 0) result = (-this.MoveToYesterday.CompareTo(other.MoveToYesterday));
            if (result == 0) result = From.CompareTo(other.From);
            if (result == 0) result = To.CompareTo(other.To);
            return result;
        }

        public override string ToString()
        {
            // Value1 is printed as CorrMsg and Correction as CorrEff, each through
            // EntityRow.ToHHMM and then as the raw number.
            return String.Format("{0}({1})-{2}({3}) CorrMsg:{4}({5}), CorrEff {6}({7}) {8} {9}", 
                                    EntityRow.ToHHMM(From), From,     EntityRow.ToHHMM(To), To,
                                    EntityRow.ToHHMM(Value1),  Value1,
                                    EntityRow.ToHHMM(Correction),Correction,
                                    Type, 
                                    MoveToYesterday? "MoveToYesterday" : "");
        }

    }
}
