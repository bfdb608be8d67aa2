/*
 * Grows or trims a window over a list of activities and keeps count of its work and pause minutes;
 * the rest of its length counts as short pause. The window starts empty at the first activity's
 * From. Every method walks the list in stored order from the start and measures against the
 * current From and To. ExtendWork and AppendCorrectionPause push To forward and ShrinkPause pushes
 * From forward, so the same span can be grown and then trimmed.
 */
using System.Collections.Generic;

namespace DradeVik.Tplus.Tima
{
    internal class ActivitySpan
    {
        List<Activity> _source;

        internal int From { get; set; }
        internal int To { get; set; }
        internal int Work { get; set; }
        internal int Pause { get; set; }

        internal bool HasWork { get { return Work > 0; } }
        internal bool HasPause { get { return Pause > 0; } }
        internal bool HasShortPause { get { return ShortPause > 0; } }

        internal int Duration { get { return To - From; } }
        internal int ShortPause { get { return Duration - Work - Pause; } }

        /// <summary>
        /// On an empty list the span stays zero, so the extend and shrink methods find nothing.
        /// </summary>
        internal ActivitySpan(List<Activity> source)
        {
            _source = source;
            if (source.Count > 0)
            {
                Activity first = source[0];
                From = first.From;
                To = From;
            }
        }

        /// <summary>
        /// Example: with work 0-60, pause 60-90 and work 90-200, ExtendWork(100) takes 60 of work,
        /// 30 of pause and then only 40 of the last work, ending with To 130, Work 100 and a result
        /// of true.
        /// </summary>
        internal bool ExtendWork(int workSpan)
        {
            // Work already in the span counts toward the target.
            workSpan -= this.Work;
            if (workSpan <= 0)
            {
                return true;
            }
            foreach (Activity a in _source)
            {
                if (workSpan <= 0)
                {
                    break;
                }
                // The expansion is measured from the current To, so a gap before an activity is
                // counted with it; a short pause moves To but adds to neither total.
                if (a.To > To)
                {
                    int expand = a.To - To;
                    if (a.IsPause)
                    {
                        this.Pause += expand;
                    }
                    else if (a.IsWork)
                    {
                        if (expand > workSpan)
                        {
                            expand = workSpan;
                        }
                        this.Work += expand;
                        workSpan -= expand;
                    }
                    To += expand;
                }
            }

            return workSpan <= 0;
        }

        /// <summary>
        /// Example: with no pause yet, minPause 45, and work 0-30, pause 30-40 and work 40-100, it
        /// takes 30 of work, 10 of pause and 5 more of work, ending at To 45 and returning 35
        /// minutes of work turned into pause.
        /// </summary>
        internal int AppendCorrectionPause(int minPause)
        {
            int workToPause = 0;
            minPause -= this.Pause;
            if (minPause <= 0)
            {
                return 0;
            }
            foreach (Activity a in _source)
            {
                if (minPause <= 0)
                {
                    return workToPause;
                }
                int expand;
                // Unlike ExtendWork, To moves only in the pause and work branches, so later
                // activities measure from the end of the last pause or work taken.
                if (a.To > To)
                {
                    expand = a.To - To;
                    if (a.IsPause)
                    {
                        this.Pause += expand;
                        To += expand;
                        minPause -= expand;
                    }
                    else if (a.IsWork)
                    {
                        if (expand > minPause)
                        {
                            expand = minPause;
                        }
                        workToPause += expand;
                        this.Pause += expand;
                        To += expand;
                        minPause -= expand;
                    }
                }
            }
            // Leftover minPause is added, so a short source still reports the full shortfall as
            // needing correction; a last pause longer than needed adds nothing.
            return minPause > 0 ? workToPause + minPause : workToPause;
        }

        /// <summary>
        /// Example: with From 0, To 100, Work 60 and Pause 40 over pause 0-20, work 20-80 and pause
        /// 80-100, ShrinkPause(30) drops the whole leading pause, leaving From 20 and Pause 20, and
        /// then stops because shrink has fallen below zero.
        /// </summary>
        internal void ShrinkPause(int minPause)
        {
            int shrink = this.Pause - minPause;
            if (shrink < 0)
            {
                return;
            }
            foreach (Activity a in _source)
            {
                if (shrink < 0)
                {
                    return;
                }
                if (a.From >= To)
                {
                    return;
                }
                // Only the part of an activity inside the span is removed, clipped at To, and a
                // removal that reaches the whole span empties it.
                if (a.To > From)
                {
                    int nextFrom = a.To;
                    if (nextFrom > To)
                    {
                        nextFrom = To;
                    }
                    int removeSpan = nextFrom - From;
                    if (removeSpan >= this.Duration)
                    {
                        this.Work = 0;
                        this.Pause = 0;
                        this.From = this.To;
                        return;
                    }
                    if (a.IsPause)
                    {
                        this.Pause -= removeSpan;
                        shrink -= removeSpan;
                    }
                    else if (a.IsWork)
                    {
                        this.Work -= removeSpan;
                    }
                    From = nextFrom;
                }
            }
        }
    }
}
