/*
 * Holds one interval between two integer points, flagged as work, pause or neither. The derived
 * properties report its length under whichever flag is set, and instances sort by their start
 * point.
 */
using System;
using System.Linq;

using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Tima
{
    internal class Activity : IComparable<Activity>
    {
        internal int From { get; set; }
        internal int To { get; set; }
        internal bool IsWork { get; set; }
        internal bool IsPause { get; set; }
        /// <summary>
        /// This is derived rather than stored, so an interval with neither flag set counts as a
        /// short pause.
        /// </summary>
        internal bool IsShortPause { get { return !IsWork && !IsPause; } }

        /// <summary>
        /// For example, From 480 and To 540 give 60. Work then returns 60 when IsWork is set, and 0
        /// otherwise.
        /// </summary>
        internal int Duration { get { return To - From; } }
        internal int Work { get { return IsWork ? Duration : 0; } }
        internal int Pause { get { return IsPause ? Duration : 0; } }

        internal Activity(int from, int to, bool isWork, bool isPause)
        {
            From = from; To = to; 
            IsWork = isWork; IsPause = isPause;
        }

        /// <summary>
        /// Orders only by From, so two activities with the same start compare equal whatever their
        /// end or flags.
        /// </summary>
        public int CompareTo(Activity other)
        {
            return this.From.CompareTo(other.From);
        }

        public override string ToString()
        {
            return string.Format("{0}({1})-{2}({3}), {4}({5}) {6} {7} {8}",
                From.ToHHMM(), From, To.ToHHMM(), To, Duration.ToHHMM(), Duration,
                IsWork ? "Work" : "", IsPause ? "Pause" : "", IsShortPause ? "Short" : "");
        }
    }
}
