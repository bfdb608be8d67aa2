/*
 * Holds one activity interval as integer From and To bounds with work and pause flags; an interval
 * with neither flag counts as a short pause. Work and Pause return the full length only when the
 * matching flag is set, and instances are ordered by From alone.
 */
using System;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Tima
{
    internal class Activity : IComparable<Activity>
    {
        internal int From { get; set; }
        internal int To { get; set; }
        internal bool IsWork { get; set; }
        internal bool IsPause { get; set; }
        internal bool IsShortPause { get { return !IsWork && !IsPause; } }

        internal int Duration { get { return To - From; } }
        internal int Work { get { return IsWork ? Duration : 0 ; } }
        internal int Pause { get { return IsPause ? Duration : 0; } }

        internal Activity(int from, int to, bool isWork, bool isPause)
        {
            this.From = from;
            this.To = to;
            this.IsWork = isWork;
            this.IsPause = isPause;
        }

        /// <summary>
        /// Ties on From compare as equal, so sorting leaves their relative order unspecified.
        /// </summary>
        public int CompareTo(Activity other)
        {
            return From.CompareTo(other.From);
        }

        public override string ToString()
        {
            return string.Format("{0}({1})-{2}({3}), {4}({5}) {6} {7} {8}", 
                EntityRow.ToHHMM(From), From, EntityRow.ToHHMM(To), To, EntityRow.ToHHMM(Duration), Duration, 
                IsWork ? "Work" : "", IsPause ? "Pause" : "", IsShortPause ? "Short" : "");
        }
    }
}
