using System.Collections.Generic;

namespace DradeVik.Tplus.Tima
{
    /// <summary>
    /// A window over an activity list that starts at the first activity and is grown or shrunk by
    /// minutes; Work and Pause count only long pause and work, the rest of Duration is short pause.
    /// </summary>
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
        /// <summary>
        /// Whatever part of the span is neither work nor pause counts as short pause, e.g. 60
        /// minutes with 40 work and 15 pause leaves 5.
        /// </summary>
        internal int ShortPause { get { return Duration - Work - Pause; } }

        internal ActivitySpan(List<Activity> source)
        {
            // On an empty list From and To stay 0, so the extend and append methods find nothing
            // to add.
            _source = source;
            if (source.Count > 0)
            {
                var start = source[0];
                From = start.From;
                To = From;
            }
        }

        /// <summary>
        /// Grows the span forward until it holds workSpan minutes of work; true only if enough work
        /// was found in the list.
        /// </summary>
        internal bool ExtendWork(int workSpan)
        {
            // Only the work still missing is looked for, so a span that already holds enough
            // returns true at once.
            workSpan -= Work;

            if (workSpan <= 0) return true;

            foreach (var act in _source)
            {
                if (workSpan <= 0) break;

                // Activities already covered are skipped; only the part beyond To is added.
                if (act.To > To)
                {
                    int addendum = act.To - To;

                    if (act.IsPause)
                    {
                        // Pause is taken whole, since it does not count toward the work goal.
                        Pause += addendum;
                    }
                    else if (act.IsWork)
                    {
                        // Work is cut to what is still needed, so the span can end inside a work
                        // activity, e.g. 30 needed of a 50 minute block adds 30.
                        if (addendum > workSpan) addendum = workSpan;
                        Work += addendum;
                        workSpan -= addendum;
                    }
                    // Short pause only moves To, which leaves it counted by ShortPause.
                    To += addendum;
                }
            }

            return workSpan <= 0;
        }

        /// <summary>
        /// Appends pause to the end of the span
        /// </summary>
        /// <param name="minPause"></param>
        /// <returns>number of work minutes subtracted (returns 0 unless part of the span consisted of work)</returns>
        internal int AppendCorrectionPause(int minPause)
        {
            int subtractedWork = 0;

            // Only the pause still missing has to be appended.
            minPause -= Pause;

            if (minPause <= 0) return 0;

            foreach (var act in _source)
            {
                if (minPause <= 0) return subtractedWork;
                
                if (act.To > To)
                {
                    int addendum = act.To - To;
                    
                    if (act.IsPause)
                    {
                        Pause += addendum;
                        To += addendum;
                        minPause -= addendum;
                    }
                    else if (act.IsWork)
                    {
                        // Work beyond the end is turned into pause, up to the pause still missing;
                        // those minutes are reported as subtracted work.
                        if (addendum > minPause) addendum = minPause;
                        subtractedWork += addendum;
                        Pause += addendum;
                        // To moves past the converted minutes, so they are not added again on the
                        // next pass.
                        To += addendum;
                        minPause -= addendum;
                    }
                }
            }

            // A remaining shortfall is added to the result, so a list that runs out still reports
            // the whole missing pause; a last pause longer than needed adds nothing.
            return minPause > 0 ? subtractedWork + minPause : subtractedWork;
        }

        /// <summary>
        /// Removes pause (if paused during that time), which will cause a realignment with the next activity
        /// </summary>
        /// <param name="minPause">Minimum pause that must remain after shrinking the pause period</param>
        internal void ShrinkPause(int minPause)
        {
            // Pause above minPause that may be cut from the start of the span; nothing is cut when
            // the span has less than minPause.
            int remPause = Pause - minPause;

            if (remPause < 0) return;       // not enough pause

            foreach (var act in _source)
            {
                if (remPause < 0) return;   // can only shrink up to the point where we needed more rest
                                            // Normally, we should not encounter this situation in Europe.
                                            // Reason: if more pause than needed, driver would continue to drive

                if (act.From >= To) return; // we shrank up to the end of span

                // Activities ending at or before From are already outside the span.
                if (act.To > From)
                {
                    int endAct = act.To;
                    // Reduction is clamped at To so shrinking never passes the end of the span.
                    if (endAct > To) endAct = To;

                    int reduction = endAct - From;

                    // When the cut would reach the end, the span collapses to empty at To.
                    if (reduction >= Duration)
                    {
                        Work = 0; Pause = 0;
                        From = To;
                        return;
                    }

                    if (act.IsPause)
                    {
                        Pause -= reduction;
                        remPause -= reduction;
                    }
                    else if (act.IsWork)
                    {
                        Work -= reduction;
                    }
                    // From moves to the end of the activity even for short pause, which changes
                    // neither Work nor Pause.
                    From = endAct;
                }
            }
        }
    }
}
