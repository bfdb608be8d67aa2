/*
 * Carries one rule outcome: the source rule row, its message row, an interval, a correction, two
 * values and a flag for moving it to the previous day. Results sort by rule type, then with
 * flagged ones first, then by start and end.
 */
using System;
using System.Linq;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Tima
{
    internal class RuleResult : IComparable<RuleResult>
    {
        internal TimaDriverDayRouleRow SourceRule { get; set; }
        internal Driver_day_messageRow Message { get; set; }
        internal int From { get; set; }
        internal int To { get; set; }
        internal int Correction { get; set; }
        internal int Value1 { get; set; }
        internal int Value2 { get; set; }
        internal bool MoveToYesterday { get; set; }

        /// <summary>
        /// Reads through SourceRule, so this property and CompareTo throw if SourceRule is null.
        /// </summary>
        internal TimaRouleTypes Type { get { return SourceRule.Type; } }


        internal RuleResult(int correction, TimaDriverDayRouleRow sourceRule, Driver_day_messageRow message, int from, int to, int value1, int value2, bool moveToYesterday)
        {
            SourceRule = sourceRule;
            Message = message;
            From = from;
            To = to;
            Value1 = value1;
            Value2 = value2;
            MoveToYesterday = moveToYesterday;
            Correction = correction;
        }

        public int CompareTo(RuleResult other)
        {
            int comp = Type.CompareTo(other.Type);
            
            if (comp == 0)
                comp = -MoveToYesterday.CompareTo(other.MoveToYesterday);

            if (comp == 0)
                comp = From.CompareTo(other.From);

            if (comp == 0)
                comp = To.CompareTo(other.To);

            return comp;
        }

        public override string ToString()
        {
            // Value1 is printed as the message correction and Correction as the effective one.
            // Value2 and Message are not printed.
            return string.Format("{0}({1})-{2}({3}) CorrMsg:{4}({5}), CorrEff {6}({7}) {8} {9}",
                From.ToHHMM(), From, To.ToHHMM(), To, Value1.ToHHMM(), Value1, Correction.ToHHMM(), Correction,
                Type, MoveToYesterday ? "MoveToYesterday" : "");
        }

    }
}
