/*
 * Carries one rule's outcome over a From-To range: its source rule and message, a correction, two
 * extra values and a MoveToYesterday flag. Type is read from SourceRule, so ordering and ToString
 * both need that rule to be set.
 */
using System;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Common.Tima;

namespace DradeVik.Tplus.Tima
{
    internal class RuleResult: IComparable<RuleResult>
    {
        internal TimaDriverDayRouleRow SourceRule { get; set; }
        internal Driver_day_messageRow Message { get; set; }
        internal int From { get; set; }
        internal int To { get; set; }
        internal int Correction { get; set; }
        internal int Value1 { get; set; }
        internal int Value2 { get; set; }
        internal bool MoveToYesterday { get; set; }

        internal TimaRouleTypes Type { get { return SourceRule.Type; } }

        internal RuleResult(int correction, TimaDriverDayRouleRow sourceRule, Driver_day_messageRow message, int from, int to, int value1, int value2, bool moveToYesterday)
        {
            this.SourceRule = sourceRule;
            this.Message = message;
            this.From = from;
            this.To = to;
            this.Value1 = value1;
            this.Value2 = value2;
            this.MoveToYesterday = moveToYesterday;
            this.Correction = correction;
        }

        /// <summary>
        /// Orders by Type first. Because the bool comparison is negated, entries with
        /// MoveToYesterday set then come before those without, and the remaining ties are ordered
        /// by From and then by To.
        /// </summary>
        public int CompareTo(RuleResult other)
        {
            int c = this.Type.CompareTo(other.Type);
            if (c == 0)
            {
                c = -this.MoveToYesterday.CompareTo(other.MoveToYesterday);
            }
            if (c == 0)
            {
                c = this.From.CompareTo(other.From);
            }
            if (c == 0)
            {
                c = this.To.CompareTo(other.To);
            }
            return c;
        }

        public override string ToString()
        {
            // Value1 is shown under the label CorrMsg and Correction under CorrEff; Value2 is not
            // printed.
            return string.Format("{0}({1})-{2}({3}) CorrMsg:{4}({5}), CorrEff {6}({7}) {8} {9}", EntityRow.ToHHMM(From), From,
                EntityRow.ToHHMM(To), To, EntityRow.ToHHMM(this.Value1), this.Value1, EntityRow.ToHHMM(this.Correction), this.Correction, this.Type,
                this.MoveToYesterday ? "MoveToYesterday" : "");
        }
    }
}
