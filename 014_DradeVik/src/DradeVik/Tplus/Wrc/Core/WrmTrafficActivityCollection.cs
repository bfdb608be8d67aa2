/*
 * Works through a driver's traffic activities over consecutive seven-day weeks counted from
 * startingDate. It turns them into weekly-rest pauses and from those into infringements, L pauses
 * (surplus rest), D pauses (rest owed, each with a deadline FLC) and text traces.
 * CalculateWeeklyRestMinoration drives all of this in a fixed order: it builds pauses, assigns
 * each one to a week, counts 24-hour pauses per pair of adjacent weeks, classifies each pair with
 * GetKindOfFortNight, records direct infringements, builds Ls and Ds, cuts them into compensation
 * groups and tries assignments through the Comb helpers. The week arrays, the _usedForL, used and
 * compensatedWith flags and the trace strings are shared state that these steps change one after
 * another. Apart from PrintEles2, the Print methods only copy finished trace strings into text
 * boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DradeVik.Tplus.Roules;
using DradeVik.Tplus.Wrc.Countries;
using System.Windows.Forms;

namespace DradeVik.Tplus.Wrc.Core
{
    /// <summary>
    /// Holds the pauses as WrmTrafficActivity items in the CollectionBase list, which the analysis
    /// rewrites in place. The list itself, totalEles, totalDes, compensationGroups,
    /// infriStateCollection and the subperiod traces are not cleared when
    /// CalculateWeeklyRestMinoration starts. A second run on the same instance therefore adds to
    /// what the first run left.
    /// </summary>
    public class WrmTrafficActivityCollection : CollectionBase
    {
        #region Vars
        //General Dates
        public DateTime startingDate, endingDate, totalEndDate;
        /// <summary>
        /// The number of whole weeks from startingDate to totalEndDate, fixed by the constructor.
        /// The week-assignment and report loops treat the last few weeks before this count
        /// differently from the rest.
        /// </summary>
        int numberOfWeeks;
        //Traces
        string fortnightReport, asignar; string directInfriReport, compensationInfriReport; string elesReport; string desReport;
        /// <summary>
        /// Composite texts that only PrintEles and PrintEles2 assemble, at display time.
        /// </summary>
        string infrisLAndD, infrisLAndDFiltered;
        /// <summary>
        /// automaticAssignation logs every compensation trial. subperiods and filteredSubperiods
        /// list each group before and after FilterTheEles; they are appended to and never reset by
        /// a run.
        /// </summary>
        string automaticAssignation; string subperiods; string filteredSubperiods;
        //Sort lists
        TraficActivityCollection sourceActivityes;
        /// <summary>
        /// Every L created by the report loop and the join step, in the order they were added.
        /// Compensation groups are cut from this list in that order, and OldFilterTheEles can
        /// remove items from it.
        /// </summary>
        public elesTrafficActivityCollection totalEles;
        /// <summary>
        /// Every D created for a pair of kind D. Each D keeps the list position of the pause it
        /// came from and a deadline (FLC) that the Comb helpers test against.
        /// </summary>
        public desTrafficActivityCollection totalDes;
        /// <summary>
        /// Groups of Ls and Ds, cut at each L of 63 hours or more. Each group is solved on its own
        /// and may end up with a compensationSolution.
        /// </summary>
        public GroupCollection compensationGroups;
        /// <summary>
        /// Snapshots of every trial in which at least one D stayed uncompensated. When no trial
        /// clears a group, the cheapest of that group's snapshots is reported.
        /// </summary>
        public InfriStateCollection infriStateCollection;
        //MaxPair vars
        MaxPair[] weekMaxPairs;
        //Weeks vars
        TimeSpan[] weekMaximuns;

        #endregion

        /// <summary>
        /// Duration thresholds shared by the pair classification, the L and D arithmetic and the
        /// rules for building pauses.
        /// </summary>
        static readonly TimeSpan ts90h = TimeSpan.FromHours(90), ts45h = TimeSpan.FromHours(45), ts24h = TimeSpan.FromHours(24), ts9h = TimeSpan.FromHours(9);

        /// <summary>
        /// Pair classes returned by GetKindOfFortNight. A means both maxima are at least 45h. D
        /// means max1 is at least 45h and max2 at least 24h. B means max1 is at least 45h and max2
        /// is under 24h. C means max1 is under 45h. O comes from separate timing rules on the
        /// 24-hour pause counts.
        /// </summary>
        enum KindOfFortNight : int { A, B, C, D, falseO, O }



        /// <summary>
        /// Maps a date to its seven-day week counted from startingDate, using whole days, which
        /// TimeSpan.Days truncates toward zero. Example: with startingDate Monday 00:00, the
        /// following Tuesday at 10:00 is 8 days later, giving week 1. A date three days before the
        /// start gives Days -3, and -3/7 is 0, so anything less than seven full days before the
        /// start still counts as week 0.
        /// </summary>
        public int ChronologicalWeekIndex(DateTime date)
        {
            return (date - startingDate).Days / 7;
        }

        /// <summary>
        /// Maps a date to an index in weekMaxPairs. Week w goes to pair w-1, the pair in which it
        /// is the second week. Week 0 has no earlier pair and maps to pair 0. So weeks 0 and 1 both
        /// give 0, week 2 gives 1 and week 5 gives 4. IsTrueCase compares these indices to see
        /// whether a pause runs from one pair into the next.
        /// </summary>
        public int ChronologicalFortnightIndex(DateTime date)
        {
            int chronolWeekIndex = ChronologicalWeekIndex(date);
            if (chronolWeekIndex == 0) { return 0; }
            else { return chronolWeekIndex - 1; }
        }

        /// <summary>
        /// Returns the first instant of the given week; for example, index 3 gives startingDate
        /// plus 21 days. The span from weekStart(i) to weekStart(i).AddDays(14) is pair i, both in
        /// the reports and in WeekMaxiPairs.
        /// </summary>
        public DateTime weekStart(int weekIndex)
        {
            DateTime date = startingDate.AddDays(weekIndex * 7);
            return date;
        }

        #region Definition

        /// <summary>
        /// Fixes the date window and sizes the week arrays. numberOfWeeks is (days + 1) / 7 over
        /// the span from startSelectedDay to endTotalDay, so a 27-day span gives 4 weeks and 3
        /// pairs. A span of under 6 days gives 0 weeks; the MaxPair array of length -1 then throws,
        /// so callers need a window of at least 6 days.
        /// </summary>
        public WrmTrafficActivityCollection(DateTime startSelectedDay, DateTime endSelectedDay, DateTime endTotalDay)
        {
            startingDate = startSelectedDay;
            endingDate = endSelectedDay;
            totalEndDate = endTotalDay;
            TimeSpan totalTime = endTotalDay - startSelectedDay;
            numberOfWeeks = ((totalTime.Days + 1) / 7);

            // One maximum per week. TimeSpan defaults to zero, so every slot starts at zero even
            // though the loop below sets only the first numberOfWeeks - 1.
            weekMaximuns = new TimeSpan[numberOfWeeks];
            // Pair i joins weeks i and i + 1, so there is one pair fewer than there are weeks.
            weekMaxPairs = new MaxPair[numberOfWeeks - 1];
            for (int j = 0; j < numberOfWeeks - 1; j++)
            {
                weekMaximuns[j] = TimeSpan.Zero;
            }

            for (int i = 0; i < numberOfWeeks - 2; i++)
            {

                weekMaxPairs[i].max1 = new WrmTrafficActivity(new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue), WrmTrafficActivity.PauseType.total);
                weekMaxPairs[i].max2 = new WrmTrafficActivity(new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue), WrmTrafficActivity.PauseType.total);
                // Counts of pauses of 24 hours or more. The counting pass in
                // CalculateWeeklyRestMinoration fills them, and every WeekMaxiPairs reset keeps
                // them.
                weekMaxPairs[i].startingOIP = 0;
                weekMaxPairs[i].endingOIP = 0;
                // fortnightIx is the first week of the pair. GetKindOfFortNight passes it to
                // weekStart to find the pair's 14-day span.
                weekMaxPairs[i].fortnightIx = i;
            }

            // These collections and compensationGroups are created once here and only grow
            // afterwards.
            totalEles = new elesTrafficActivityCollection();
            totalDes = new desTrafficActivityCollection();
            infriStateCollection = new InfriStateCollection();
            compensationGroups = new GroupCollection();
        }

        /// <summary>
        /// Stamps the pause with the week of its start before storing it, using the same truncating
        /// division as ChronologicalWeekIndex, so copying items into another collection keeps their
        /// week. Adding an item that is already stored puts a second reference to it in the list.
        /// </summary>
        public void Add(WrmTrafficActivity wrmTac)
        {
            TimeSpan chrono = wrmTac.trafficActivity.Start - startingDate;
            wrmTac.chronologicWeekIndex = ((int)(chrono.Days) / 7);
            this.List.Add(wrmTac);
        }

        /// <summary>
        /// An out-of-range index throws and leaves the list unchanged, so callers can detect the
        /// failed removal.
        /// </summary>
        public void Remove(int index)
        {
            if (index > List.Count - 1 || index < 0)
            {
                throw new ArgumentOutOfRangeException("index", "Index out of range");
            }
            else
            {
                List.RemoveAt(index);
            }
        }

        /// <summary>
        /// Empties the list by removing from the front until nothing is left, without touching
        /// totalEles, totalDes or the other collections. CalculateWeeklyRestMinoration calls it
        /// only after copying the items away, so the items themselves survive.
        /// </summary>
        public void RemoveAll()
        {
            while (List.Count != 0)
            {
                List.RemoveAt(0);
            }
        }

        /// <summary>
        /// Cast lookup by position. An index outside 0..Count-1, such as the -1 that indexOf
        /// returns for an absent item, throws from the underlying list.
        /// </summary>
        public WrmTrafficActivity Item(int index)
        {
            return (WrmTrafficActivity)List[index];
        }

        /// <summary>
        /// Returns the position of the item in the list, or -1 when it is absent. Ls and Ds store
        /// these positions as _index, so they only mean something while the list order stays as it
        /// was when those records were made.
        /// </summary>
        public int indexOf(WrmTrafficActivity tac)
        {
            return List.IndexOf(tac);
        }

        /// <summary>
        /// Returns original cut or right-padded with spaces to exactly lenth characters: ("abcdef",
        /// 3) gives "abc" and ("ab", 4) gives "ab  ". A lenth equal to the string's length returns
        /// the whole string. A negative lenth throws from Substring.
        /// </summary>
        public string fitString(string original, int lenth)
        {
            string resultant;
            if (lenth <= original.Length)
            {
                resultant = original.Substring(0, lenth);
            }
            else
            {
                resultant = original.PadRight(lenth, ' ');
            }
            return resultant;
        }

        #endregion

        /// <summary>
        /// Runs the whole weekly-rest analysis for roules. It returns 1 when no activity starts
        /// inside startingDate..endingDate and 0 otherwise. It reads roules._drive, appends to
        /// roules._infringements and leaves its results in this list, totalEles, totalDes,
        /// compensationGroups, infriStateCollection and the trace strings. The phase order matters:
        /// week assignment must finish before pairs are classified, Ls and Ds must exist before
        /// groups are cut, and each compensation trial resets the shared flags it sets.
        /// </summary>
        public int CalculateWeeklyRestMinoration(DriverRoules roules)
        {
            // Stored in the field, because the same list is walked again later to count 24-hour
            // pauses.
            this.sourceActivityes = roules._drive;

            Infringements infringements = roules._infringements;
            TraficActivity auxiliar = new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue);
            TraficActivity prevActivity = new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue); ;
            // The first non-pause activity seen clears firstActivity, wherever it lies. So the
            // 45-hour lead-in pause is only made when the first non-pause activity of the whole
            // source list starts on or after startingDate's date.
            bool firstActivity = true; bool flag = false;

            // Stops at the first activity whose start falls inside the inclusive window. With
            // none, 1 is returned before any state changes.
            foreach (TraficActivity trAct in sourceActivityes)
            {
                if (trAct.Start >= startingDate && trAct.Start <= endingDate)
                {
                    flag = true; break;
                }
            }
            if (flag == false) { return 1; }

            #region Period Creation

            foreach (TraficActivity trAct in sourceActivityes)
            {
                // Adds a 45-hour pause of total type that ends exactly where that first working
                // activity starts. The trailing check after the loop can remove it again.
                if (firstActivity == true && trAct.Activity != TraficActivity.enumActivity.Paus &&
                    trAct.Start.Date >= this.startingDate)
                { //Creates paus before the first activity
                    auxiliar = new TraficActivity(TraficActivity.enumActivity.Paus,
                        trAct.Start - ts45h,
                        trAct.Start);
                    this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.total));
                    firstActivity = false;
                }


                // Only pauses are turned into list items. A pause that both starts and ends before
                // startingDate's date is skipped.
                if (trAct.Activity == TraficActivity.enumActivity.Paus)
                {
                    if (trAct.Start.Date >= this.startingDate)
                    {
                        // Strictly more than 9 hours: a pause of exactly 9:00 is dropped, while a
                        // 9:01 pause is kept whole.
                        if (trAct.Duration > ts9h)
                        {
                            auxiliar = new TraficActivity
                            (TraficActivity.enumActivity.Paus, trAct.Start, trAct.End);
                            this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.total));
                        }
                    }
                    else
                    {
                        // A pause that began before the start but ends on or after startingDate's
                        // date is cut down by length. Under 24h it is clipped to the period start;
                        // over 45h only its last 45 hours are kept; from 24h to 45h inclusive it
                        // is kept whole.
                        if (trAct.End.Date >= this.startingDate)
                        {
                            if (trAct.Duration < ts24h)
                            //Case I: paus whose start is before the startingDate but end is valide.
                            {

                                // Example: with startingDate at midnight, a 10-hour pause from
                                // 20:00 the day before to 06:00 becomes a pause from startingDate
                                // to 06:00, stored with 0 as the extra argument.
                                auxiliar = new TraficActivity(
                                    TraficActivity.enumActivity.Paus,
                                    startingDate, trAct.End);
                                this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.inicialP, 0));
                            }
                            else if (trAct.Duration > ts45h)
                            //Case II: The pause is larger than 45 hours, So only its ending has to be taken.
                            {
                                // Example: a 60-hour pause ending 36 hours after startingDate
                                // keeps the span from 9 hours before startingDate to its end. The
                                // kept part can therefore still begin before the period.
                                auxiliar = new TraficActivity(
                                    TraficActivity.enumActivity.Paus,
                                    trAct.End - ts45h,
                                    trAct.End);
                                // A negative week index for the kept start is replaced by 0, so
                                // the value passed never falls below the first week.
                                if (ChronologicalWeekIndex(trAct.End - ts45h) < 0)
                                {
                                    this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.inicialP, 0));
                                }
                                else
                                {
                                    this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.inicialP,
                                        ChronologicalWeekIndex(trAct.End - ts45h)));
                                }
                            }
                            else
                            //Case III: The pause is admisible, So it can be just added.
                            {
                                // Unlike Case I, the start is not clipped, so the stored pause may
                                // begin before startingDate.
                                auxiliar = new TraficActivity(
                                    TraficActivity.enumActivity.Paus,
                                    trAct.Start,
                                    trAct.End);
                                this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.inicialT, 0));
                            }
                        }
                    }
                }
                else
                {
                    // Any non-pause activity, even one before startingDate, ends the chance to add
                    // the lead-in pause.
                    firstActivity = false;
                }

                //Save last non paus activity before endingDay.
                if (trAct.Activity != TraficActivity.enumActivity.Paus &&
                    trAct.Start.Date >= this.startingDate && trAct.End < this.totalEndDate)
                {
                    // Remembers the last working activity that starts on or after the first date
                    // and ends before totalEndDate. Its end is where the closing pause begins.
                    prevActivity = trAct;
                }
            }

            // If the last stored pause lasts exactly 45 hours, it is dropped. This removes the
            // lead-in pause when no later pause was kept. It also removes a Case II pause, which
            // is exactly 45 hours after clipping, if it happens to be last.
            if (this.Count > 0 && this.Item(this.Count - 1).trafficActivity.Duration == ts45h)
            {
                this.RemoveAt(this.Count - 1);
            }

            #endregion

            #region Processing

            //Creates paus after last non paus activity before endingDay.
            if (prevActivity.Start != DateTime.MinValue)
            {
                // The closing pause runs from the end of the last qualifying activity to
                // totalEndDate and has final type. It is not subject to the 9-hour rule.
                auxiliar = new TraficActivity(TraficActivity.enumActivity.Paus,
                    prevActivity.End,
                    totalEndDate);
                this.Add(new WrmTrafficActivity(auxiliar, WrmTrafficActivity.PauseType.final));
            }

            //Create activityCollection bordered by chronological weeks            
            WrmTrafficActivityCollection chronologicalWrmTAC = new WrmTrafficActivityCollection(this.startingDate, this.endingDate, this.totalEndDate);
            foreach (WrmTrafficActivity act in this) { chronologicalWrmTAC.Add(act); }
            this.RemoveAll();

            int currentChronoWeek;
            for (int i = 0; i < chronologicalWrmTAC.Count; i++)
            {
                WrmTrafficActivity enteringAct = chronologicalWrmTAC.Item(i);
                // Pauses starting in the last three weeks, that is, index above numberOfWeeks - 4,
                // go straight to the week of their start. Example: with 8 weeks, pauses starting
                // in weeks 5, 6 and 7 are handled this way and never reach the balancing loop.
                if (enteringAct.chronologicWeekIndex > this.numberOfWeeks - 4)
                {
                    enteringAct.assignedWeekIx = ChronologicalWeekIndex(enteringAct.trafficActivity.Start);
                    Add(enteringAct); continue;
                }

                // A pause crosses a boundary when its start and end fall in different
                // chronological weeks.
                if (ChronologicalWeekIndex(enteringAct.trafficActivity.Start) !=
                    ChronologicalWeekIndex(enteringAct.trafficActivity.End))
                {
                    // A crossing pause under 24 hours can pass only one week boundary. It is split
                    // at the next week's start into two parcial pauses, each given the week of its
                    // own start, and the original is not re-added. Example with midnight week
                    // starts: 20:00 to 06:00 becomes 20:00 to 00:00 and 00:00 to 06:00.
                    if (enteringAct.trafficActivity.Duration < ts24h)
                    {
                        TraficActivity firstPart = new TraficActivity(
                            TraficActivity.enumActivity.Paus,
                            enteringAct.trafficActivity.Start,
                            weekStart(enteringAct.chronologicWeekIndex + 1));
                        this.Add(new WrmTrafficActivity(firstPart,
                            WrmTrafficActivity.PauseType.parcial, ChronologicalWeekIndex(firstPart.Start)));

                        TraficActivity isCompleted = new TraficActivity(
                            TraficActivity.enumActivity.Paus,
                            weekStart(enteringAct.chronologicWeekIndex + 1),
                            enteringAct.trafficActivity.End);
                        this.Add(new WrmTrafficActivity(isCompleted,
                            WrmTrafficActivity.PauseType.parcial, ChronologicalWeekIndex(isCompleted.Start)));
                        continue;
                    }
                    else
                    { //Pauses are assigned if >23.59:59 and they don't span over 3 chronological weeks.
                        // Long crossing pauses are fixed to their start week near the tail, that
                        // is, when they start in week numberOfWeeks - 4, or start one week earlier
                        // and end in it. They are moved to week 1 when they run from week 0 into
                        // week 1. Any other long crossing pause keeps the assignedWeekIx it
                        // already had, for the balancing loop after the 24-hour count.
                        if (enteringAct.chronologicWeekIndex == this.numberOfWeeks - 4 ||
                            (enteringAct.chronologicWeekIndex == this.numberOfWeeks - 5 &&
                            ChronologicalWeekIndex(enteringAct.trafficActivity.End) == this.numberOfWeeks - 4))
                        {
                            enteringAct.assignedWeekIx = enteringAct.chronologicWeekIndex;

                        }
                        else if (enteringAct.chronologicWeekIndex == 0 &&
                            ChronologicalWeekIndex(enteringAct.trafficActivity.End) == 1)
                        {
                            enteringAct.assignedWeekIx = 1;
                        }
                    }
                }
                else
                { //Pauses within a single chronological week are assigned to that week.
                    enteringAct.assignedWeekIx = ChronologicalWeekIndex(enteringAct.trafficActivity.Start);
                }
                // Items are re-added in their original order. From here on, list positions are the
                // ones that Ls and Ds record as _index.
                Add(enteringAct);
            }

            //Counts the pauses of 24h or more that start and end in each fortnight
            TraficActivityCollection chronologicalSorted = new TraficActivityCollection();

            TraficActivity prevAct = new TraficActivity(); prevAct.Start = DateTime.MinValue;
            foreach (TraficActivity paus in sourceActivityes)
            //If a traffic activity begins between the start and the end of th
            //processing period. It takes into account the paus that are contained.
            {
                // Pauses of 24 hours or more that start or end on or after startingDate are
                // counted per pair. The count uses the original source activities, not the clipped
                // or split list items, so startingOIP and endingOIP see full durations.
                if (paus.Start >= startingDate || paus.End >= startingDate)
                {
                    if (paus.Activity == TraficActivity.enumActivity.Paus)
                    {
                        if (paus.Duration >= ts24h)
                        {
                            // The start week is credited to each pair that contains it. Week 0
                            // goes only to pair 0, the last week only to the pair before it, and a
                            // middle week w to both pairs w-1 and w. With 4 weeks, a start in week
                            // 2 increments pairs 1 and 2. Weeks outside 0..numberOfWeeks-1 are not
                            // counted. Every hit overwrites First24hStart24h, so the field ends up
                            // holding the last such pause in source order.
                            int weekIndex = ChronologicalWeekIndex(paus.Start);
                            if (weekIndex == 0)
                            {
                                this.weekMaxPairs[weekIndex].startingOIP++;
                                weekMaxPairs[weekIndex].First24hStart24h = paus.Start;
                            }
                            else if (weekIndex == numberOfWeeks - 1)
                            {
                                this.weekMaxPairs[weekIndex - 1].startingOIP++;
                                weekMaxPairs[weekIndex - 1].First24hStart24h = paus.Start;
                            }
                            else if (weekIndex > 0 && weekIndex < (numberOfWeeks - 1))
                            {
                                this.weekMaxPairs[weekIndex - 1].startingOIP++;
                                this.weekMaxPairs[weekIndex].startingOIP++;
                                weekMaxPairs[weekIndex].First24hStart24h = paus.Start;
                                weekMaxPairs[weekIndex - 1].First24hStart24h = paus.Start;
                            }

                            // The end week is credited the same way. One exception: a pause that
                            // is the last source activity and lasts exactly 45 hours is not
                            // counted at its end.
                            weekIndex = ChronologicalWeekIndex(paus.End);
                            if (weekIndex == 0)
                            {
                                if (!(sourceActivityes.Get(sourceActivityes.Count - 1) == paus
                           && paus.Duration == ts45h))
                                {
                                    weekMaxPairs[weekIndex].endingOIP++;
                                    weekMaxPairs[weekIndex].First24hEnd24h = paus.End;
                                }
                            }
                            else if (weekIndex == numberOfWeeks - 1)
                            {
                                if (!(sourceActivityes.Get(sourceActivityes.Count - 1) == paus
                            && paus.Duration == ts45h))
                                {
                                    weekMaxPairs[weekIndex - 1].endingOIP++;
                                    weekMaxPairs[weekIndex - 1].First24hEnd24h = paus.End;
                                }
                            }
                            else if (weekIndex > 0 && weekIndex < (numberOfWeeks - 1))
                            {
                                if (!(sourceActivityes.Get(sourceActivityes.Count - 1) == paus
                            && paus.Duration == ts45h))
                                {
                                    weekMaxPairs[weekIndex - 1].endingOIP++;
                                    this.weekMaxPairs[weekIndex].endingOIP++;
                                    weekMaxPairs[weekIndex].First24hEnd24h = paus.End;
                                    weekMaxPairs[weekIndex - 1].First24hEnd24h = paus.End;
                                }
                            }
                        }
                    }
                }
            }

            /************** FORTNIGHT SORT **************/
            //Processing
            asignar = "";
            WrmTrafficActivity wrmTAC;
            // Unassigned crossing pauses are placed one at a time. GetMaxNonIdexed hands over the
            // first one that IsTrueCase accepts, or else the longest, and AssignWeekIndex picks
            // its week from the current pair kinds, so earlier placements shape later ones. The
            // loop stops only when no pause is left at 999, so each AssignWeekIndex call has to
            // move its pause out of that state.
            while ((wrmTAC = GetMaxNonIdexed()) != null)
            {
                AssignWeekIndex(wrmTAC);
            }
            // Maxima and pairs are refreshed after the last placement, so the report loop sees the
            // final assignment.
            WeekMaximuns();
            WeekMaxiPairs();

            //Compensation des - NO sobrepasan Máx de horas semanales...
            directInfriReport = "------------------------ DIRECT INFRINGEMENTS ------------------------------------------------------------------------------------------------------------------------------------------------ \r\n\r\n";

            // These traces are reset for this run. subperiods, filteredSubperiods and the
            // collections are not.
            compensationInfriReport = " ";
            elesReport = "";
            desReport = "";
            fortnightReport = "";
            automaticAssignation = "";
            // Only pairs 0 to Length - 4 are evaluated, so the last three pairs are left out.
            // Example: 8 weeks give 7 pairs and i runs from 0 to 3.
            for (int i = 0; i < this.weekMaxPairs.Length - 3; i++)
            {
                // MaxPair is a struct, so max is a copy. The pauses it points to are the shared
                // list items, which is why _usedForL set through Item persists.
                MaxPair max = this.weekMaxPairs[i];
                fortnightReport = fortnightReport + "\r\n";
                if (max.max1 != null && max.max2 != null)
                {
                    // The list positions of the two maxima. They become the L and D indices and
                    // are used to set _usedForL through Item.
                    int ixMax1 = indexOf(max.max1);
                    int ixMax2 = indexOf(max.max2);
                    // Writes one line per pair: the pair's week numbers, its 14-day date span and
                    // each maximum as hours:minutes with its list position. Minutes are not
                    // zero-padded, so 7 hours 5 minutes prints as 7:5.
                    fortnightReport = fortnightReport + i + "-" + (i + 1) + ":\t" + weekStart(i).ToShortDateString() + " a " + weekStart(i + 1).AddDays(7).ToShortDateString() + "\t Max1: " + ((int)max.max1.trafficActivity.Duration.TotalHours).ToString() + ":" + max.max1.trafficActivity.Duration.Minutes.ToString() + " (" + ixMax1 + ")\tMax2: " + ((int)max.max2.trafficActivity.Duration.TotalHours).ToString() + ":" + max.max2.trafficActivity.Duration.Minutes.ToString() + " (" + ixMax2 + ") ";
                    // Each kind is handled differently. A continue inside a case moves on to the
                    // next pair, not just out of the switch.
                    switch (GetKindOfFortNight(max)) //get here the KindOf fornight to use the right comp.
                    {
                        case KindOfFortNight.A:
                            if (i >= this.weekMaxPairs.Length - 3) { continue; };
                            fortnightReport = fortnightReport + "\t Tipo A. No infrig.";

                            // An L is the part of a pause beyond its first 45 hours; a max1 of
                            // 52:30 gives an L of 7:30 starting 45 hours after the pause began. It
                            // is kept only when its length is positive and the pause has not
                            // already given an L for an earlier pair. A pause can be a maximum in
                            // two overlapping pairs.
                            eleTrafficActivity eleA1 = new eleTrafficActivity(TraficActivity.enumActivity.Paus, max.max1.trafficActivity.Start.AddHours(45), max.max1.trafficActivity.End,
                                indexOf(max.max1));
                            if (this.Item(ixMax1)._usedForL == false && eleA1.Duration > TimeSpan.Zero)
                            {
                                this.totalEles.Add(eleA1);
                                this.elesReport = this.elesReport + "L (" + ixMax1 + ")\t" + ((int)eleA1.Duration.TotalHours).ToString() + ":" + eleA1.Duration.Minutes.ToString() + "\tMax1\tInicio: " + eleA1.Start.ToString() + "\tFin: " + eleA1.End.ToString() + "\r\n";
                                this.fortnightReport += "\t\t L1: " + eleA1.Duration;
                                // Marks the pause so that a later pair sharing it, or the join
                                // step, does not count its surplus again.
                                this.Item(ixMax1)._usedForL = true;
                            }

                            // Both maxima of a kind A pair reach 45 hours, so max2 can give an L
                            // the same way max1 does.
                            eleTrafficActivity eleA2 = new eleTrafficActivity(TraficActivity.enumActivity.Paus, max.max2.trafficActivity.Start.AddHours(45), max.max2.trafficActivity.End,
                                indexOf(max.max2));
                            if (!(this.Item(ixMax2)._usedForL) && eleA2.Duration > TimeSpan.Zero)
                            {
                                this.totalEles.Add(eleA2);
                                this.elesReport = this.elesReport + "L (" + ixMax2 + ")\t" + ((int)eleA2.Duration.TotalHours).ToString() + ":" + eleA2.Duration.Minutes.ToString() + "\tMax2\tInicio: " + eleA2.Start.ToString() + "\tFin: " + eleA2.End.ToString() + "\r\n";
                                this.fortnightReport += "\t\t L2: " + eleA2.Duration;
                                this.Item(ixMax2)._usedForL = true;
                            }

                            break;

                        case KindOfFortNight.B:
                            if (i >= this.weekMaxPairs.Length - 3) { continue; };
                            // The direct infringement is how far max2 falls short of 45 hours; a
                            // max2 of 20 hours gives 25:00.
                            TimeSpan directInfri = ts45h - max.max2.trafficActivity.Duration;
                            this.fortnightReport = fortnightReport + " \t Tipo B. Infraccion de " + ((int)directInfri.TotalHours).ToString() + ":" + directInfri.Minutes;

                            // max1 still reaches 45 hours, so its surplus is offered as an L as in
                            // kind A. max2 gives none.
                            eleTrafficActivity eleB1 = new eleTrafficActivity(TraficActivity.enumActivity.Paus, max.max1.trafficActivity.Start.AddHours(45), max.max1.trafficActivity.End,
                                indexOf(max.max1));
                            if (!(this.Item(ixMax1)._usedForL) && eleB1.Duration > TimeSpan.Zero)
                            {
                                this.totalEles.Add(eleB1);
                                this.elesReport = this.elesReport + "L (" + ixMax1 + ")\t" + ((int)eleB1.Duration.TotalHours).ToString() + ":" + eleB1.Duration.Minutes.ToString() + "\tMax1\tInicio: " + eleB1.Start.ToString() + "\tFin: " + eleB1.End.ToString() + "\r\n";
                                this.fortnightReport += "\t\t L1: " + eleB1.Duration;
                                this.Item(ixMax1)._usedForL = true;
                            }

                            if (i >= this.weekMaxPairs.Length - 2) { continue; }
                            // A weekly infringement with code 14, dated at the pair's first week,
                            // with the shortfall as its duration and 45 as its reference.
                            Infringement infriB = new Infringement(roules, Infringement.InfringementType.WeeklyInfringement, 14, weekStart(i), weekStart(i), directInfri, 45);
                            // The amount is set here for the report line and set again after Over,
                            // the pair dates and the maxima are filled in. The object added to
                            // infringements is the one after the second call.
                            InfriCountries.SetInfriAmount(ref infriB);
                            this.directInfriReport = this.directInfriReport + "Infr. " + ((int)directInfri.TotalHours).ToString() + ":" + directInfri.Minutes
                                + " sobre 45h";
                            this.directInfriReport = this.directInfriReport + "\t Bisemana " + i + "-" + (i + 1) + "\t" + weekStart(i).ToShortDateString() + " a " + weekStart(i + 1).AddDays(7).ToShortDateString() + " :\t Max1: "
                                + ((int)max.max1.trafficActivity.Duration.TotalHours).ToString() + ":" + max.max1.trafficActivity.Duration.Minutes.ToString() + " (" + indexOf(max.max1) + ")"
                                + "\tMax2: " + ((int)max.max2.trafficActivity.Duration.TotalHours).ToString() + ":" + max.max2.trafficActivity.Duration.Minutes.ToString() + " (" + indexOf(max.max2) + ") \t Min:" + infriB.Amount.min + "€  Max:" + infriB.Amount.max + "€";
                            this.directInfriReport += "\r\n";
                            infriB.Over = 45;
                            infriB.WrfortnightStart = weekStart(i);
                            infriB.WrfortnightEnd = weekStart(i + 1).AddDays(7);
                            infriB.WrMax1 = max.max1.trafficActivity.Duration;
                            infriB.WrMax2 = max.max2.trafficActivity.Duration;
                            InfriCountries.SetInfriAmount(ref infriB);
                            infringements.Add(infriB);

                            break;

                        case KindOfFortNight.C:
                            if (i >= this.weekMaxPairs.Length - 3) { continue; };
                            // Kind C measures the shortfall against 90 hours across both maxima.
                            // Example: maxima of 40h and 30h give 20:00. Since max1 is under 45
                            // hours and max2 is never longer than max1, the result is positive.
                            TimeSpan directInfri1 = ts90h - max.max1.trafficActivity.Duration - max.max2.trafficActivity.Duration;
                            this.fortnightReport = fortnightReport + "\t Tipo C. Infraccion de " + ((int)directInfri1.TotalHours).ToString() + ":" + directInfri1.Minutes;
                            // Recorded the same way as kind B, but with 90 as the reference.
                            Infringement infriC = new Infringement(roules, Infringement.InfringementType.WeeklyInfringement, 14, weekStart(i), weekStart(i), directInfri1, 90);
                            InfriCountries.SetInfriAmount(ref infriC);
                            this.directInfriReport = this.directInfriReport + "Infr. " + ((int)directInfri1.TotalHours).ToString() + ":" + directInfri1.Minutes
                                + " sobre 90h";
                            this.directInfriReport = this.directInfriReport + "\t Bisemana " + i + "-" + (i + 1) + "\t" + weekStart(i).ToShortDateString() + " a " + weekStart(i + 1).AddDays(7).ToShortDateString() + "   \t Max1: "
                                + ((int)max.max1.trafficActivity.Duration.TotalHours).ToString() + ":" + max.max1.trafficActivity.Duration.Minutes.ToString() + " (" + indexOf(max.max1) + ")"
                                + "\tMax2: " + ((int)max.max2.trafficActivity.Duration.TotalHours).ToString() + ":" + max.max2.trafficActivity.Duration.Minutes.ToString() + " (" + indexOf(max.max2) + ") \t Min:" + infriC.Amount.min + "€  Max:" + infriC.Amount.max + "€";
                            this.directInfriReport += "\r\n";
                            infriC.Over = 90;
                            infriC.WrfortnightStart = weekStart(i);
                            infriC.WrfortnightEnd = weekStart(i + 1).AddDays(7);
                            infriC.WrMax1 = max.max1.trafficActivity.Duration;
                            infriC.WrMax2 = max.max2.trafficActivity.Duration;
                            InfriCountries.SetInfriAmount(ref infriC);
                            infringements.Add(infriC);

                            break;

                        case KindOfFortNight.D:
                            if (i >= this.weekMaxPairs.Length - 3) { continue; };
                            fortnightReport = fortnightReport + "\t Tipo D. No infrig.";
                            // max1 reaches 45 hours, so its surplus becomes an L as in the other
                            // kinds.
                            eleTrafficActivity eleD = new eleTrafficActivity(TraficActivity.enumActivity.Paus, max.max1.trafficActivity.Start.AddHours(45), max.max1.trafficActivity.End,
                                indexOf(max.max1));
                            if (!(this.Item(ixMax1)._usedForL) && eleD.Duration > TimeSpan.Zero)
                            {
                                this.totalEles.Add(eleD);
                                this.elesReport = this.elesReport + "L (" + ixMax1 + ")\t" + ((int)eleD.Duration.TotalHours).ToString() + ":" + eleD.Duration.Minutes.ToString() + "\tMax1\tInicio: " + eleD.Start.ToString() + "\tFin: " + eleD.End.ToString() + "\r\n";
                                this.fortnightReport += "\t\t L1 " + ((int)eleD.Duration.TotalHours).ToString() + ":" + eleD.Duration.Minutes.ToString();
                                this.Item(ixMax1)._usedForL = true;
                            }
                            //D
                            TimeSpan desDuration = ts45h - max.max2.trafficActivity.Duration;
                            // If max2 already gave an L or a D for an earlier pair, this continue
                            // ends the pair here, so no second D is made for the same pause.
                            if (this.Item(ixMax2)._usedForL) { continue; }
                            // The deadline FLC is 23:59:59 on the day 21 days after max2 ends.
                            // Example: max2 ending on the 3rd at 10:00 gives an FLC of the 24th at
                            // 23:59:59.
                            DateTime activityFLC = new DateTime(max.max2.trafficActivity.End.AddDays(21).Year,
                                max.max2.trafficActivity.End.AddDays(21).Month, max.max2.trafficActivity.End.AddDays(21).Day, 23, 59, 59);
                            // The D runs from max2's end for desDuration and keeps max2's list
                            // position. That position decides which group the D joins and which Ls
                            // may serve it, since Ls must come later.
                            dTrafficActivity D = new dTrafficActivity(TraficActivity.enumActivity.Paus,
                                 max.max2.trafficActivity.End, max.max2.trafficActivity.End + desDuration,
                                indexOf(max.max2), activityFLC);
                            // Setting _usedForL on max2 as well keeps the join step from turning
                            // the same pause into an L.
                            this.Item(ixMax2)._usedForL = true;
                            this.fortnightReport += "\t\t D creada: " + ((int)desDuration.TotalHours).ToString() + ":" + desDuration.Minutes;
                            this.totalDes.Add(D);
                            this.desReport = this.desReport + "D (" + ixMax2 + ")\t" + ((int)D.Duration.TotalHours).ToString() + ":" + D.Duration.Minutes.ToString() + "\tBisemana: " + i + "-" + (i + 1) + "\t" + weekStart(i).ToShortDateString() + " a " + weekStart(i + 1).AddDays(7).ToShortDateString()
                                + "\tInicio: " + D.Start.ToString() + "\tFLC: " + D.FLC.ToString() + " \r\n";
                            break;

                        case KindOfFortNight.O:
                            // Kind O gives no L, D or infringement, and the guard inside it always
                            // holds here under the loop bound, so only the report line is written.
                            if (i < this.weekMaxPairs.Length - 3) { fortnightReport = fortnightReport + "\t Tipo O. No infrig."; }

                            break;

                    }//End switch

                }
            }
            //JOIN BUSINESS
            //The ele paus that have not been used to compensate any des are taken. If they 
            //are contiguous. They're joined into only one elePaus.
            TraficActivity initAux;
            WrmTrafficActivity wrAuxiliar = new WrmTrafficActivity(initAux = new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue), WrmTrafficActivity.PauseType.parcial);
            foreach (WrmTrafficActivity p in this)
            {
                if (!p._usedForL)
                {
                    // Parcial pauses are paired purely by order. Any two consecutive unused ones
                    // in list order are joined, even when other pauses lie between them.
                    if (p.ptype == WrmTrafficActivity.PauseType.parcial)
                    {
                        if (wrAuxiliar.trafficActivity.End != DateTime.MinValue)
                        {
                            // The joined L runs from 9 hours after the first half's start to the
                            // second half's end. Example: halves 20:00 to 00:00 and 00:00 to 18:00
                            // give an L from 05:00 to 18:00, 13 hours long.
                            eleTrafficActivity p2 = new eleTrafficActivity(TraficActivity.enumActivity.Paus,
                                wrAuxiliar.trafficActivity.Start.AddHours(9), p.trafficActivity.End,
                                wrAuxiliar.assignedWeekIx);
                            totalEles.Add(p2);
                            elesReport = elesReport + "L (" + wrAuxiliar.assignedWeekIx + "-" + indexOf(p) + ")\t"
                                + ((int)p2.Duration.TotalHours).ToString() + ":" + p2.Duration.Minutes.ToString() + "\tNormal\tInicio: " + p2.Start.ToString()
                                + "\tFin: " + p2.End.ToString() + "\tJuntadas\r\n";
                            // Marks that no half is waiting, so the next parcial pause starts a
                            // new pair.
                            wrAuxiliar.trafficActivity.End = DateTime.MinValue;
                        }
                        else
                        {
                            // The first half waits here. The joined L later records the
                            // assignedWeekIx of this stored copy as its index.
                            wrAuxiliar = new WrmTrafficActivity(p.trafficActivity, WrmTrafficActivity.PauseType.parcial, this.indexOf(p));
                        }
                    }
                    else
                    {
                        // Any other unused pause gives an L of everything past its first 9 hours,
                        // recorded at the pause's list position; a 30-hour pause gives 21 hours.
                        eleTrafficActivity p2 = new eleTrafficActivity(TraficActivity.enumActivity.Paus,
                            p.trafficActivity.Start.AddHours(9), p.trafficActivity.End, this.indexOf(p));
                        totalEles.Add(p2);
                        elesReport = elesReport + "L (" + indexOf(p) + ")\t"
                            + ((int)p2.Duration.TotalHours).ToString() + ":" + p2.Duration.Minutes.ToString() + "\tNormal\tInicio: " + p2.Start.ToString()
                            + "\tFin: " + p2.End.ToString() + "\r\n";
                    }
                }
            }

            //Creación de grupos de compensación
            int prevDIx = -1;
            // conta is the position of p in totalEles and is used to recognise the last L.
            int conta = 0;
            foreach (eleTrafficActivity p in totalEles)
            {
                // A group closes at each L of 63 hours or more, and at the last L unless its index
                // equals the one that closed the previous group. The group takes every L and D
                // whose _index lies after the previous closing index, up to and including this L's
                // index. Example: Ls with indices 3 (70h), 8 and 12 give groups (-1, 3] and (3,
                // 12]. A D indexed after the last closing L joins no group.
                if ((p.Duration >= TimeSpan.FromHours(63)) || (conta == totalEles.Count - 1 && prevDIx != p._index))
                {
                    CompGroup elem = new CompGroup();
                    foreach (eleTrafficActivity p2 in totalEles) //p2 recorre los pausL
                    {
                        if (p2._index > prevDIx && p2._index <= p._index)
                        { //Metemos el pausL al elemento pausG
                            elem.eles.Add(p2);
                        }
                    }
                    foreach (dTrafficActivity p3 in totalDes)
                    {
                        if (p3._index > prevDIx && p3._index <= p._index)
                        { //Metemos los des al elemento pausG
                            elem.des.Add(p3);
                        }
                    }
                    this.compensationGroups.add(elem);
                    // The closing L's index becomes the lower bound for the next group, so the
                    // ranges do not overlap as long as closing indices keep rising.
                    prevDIx = p._index;
                }
                conta++;
            }

            int contar;
            contar = 0;
            // Lists each group with its Ds and Ls as they stand before filtering, numbered from 0.
            foreach (CompGroup paus in compensationGroups)
            {
                this.subperiods = subperiods + "\r\n---------------------- Subperiod: " + contar + "      Des: " + paus.des.Count + "    Eles: " + paus.eles.Count + " ------------------------------------------ \r\n";
                subperiods = subperiods + "\r\n:::: DES \r\n";
                foreach (dTrafficActivity a in paus.des) { subperiods = subperiods + "D (" + a._index + ")\t" + ((int)a.Duration.TotalHours).ToString() + ":" + a.Duration.Minutes.ToString() + "\tInicio: " + a.Start.ToString() + "\tFin: " + a.End.ToString() + "\r\n"; }
                subperiods = subperiods + "\r\n:::: ELES \r\n";
                foreach (eleTrafficActivity a in paus.eles)
                {
                    subperiods = subperiods + "L (" + a._index + ")\t"
                        + ((int)a.Duration.TotalHours).ToString() + ":" + a.Duration.Minutes.ToString() + "\tInicio: " + a.Start.ToString()
                        + "\tFin: " + a.End.ToString() + "\r\n";
                }
                contar++;
            } //End foreach

            // Narrows each group's Ls before they are listed again and before the assignment
            // trials use them.
            FilterTheEles();

            contar = 0;
            foreach (CompGroup paus in compensationGroups)
            {
                this.filteredSubperiods = filteredSubperiods + "\r\n---------------------- Subperiod: " + contar + "     Des: " + paus.des.Count + "     Eles: " + paus.eles.Count + " ------------------------------------------ \r\n";
                filteredSubperiods = filteredSubperiods + "\r\n:::: DES \r\n";
                foreach (dTrafficActivity a in paus.des) { filteredSubperiods = filteredSubperiods + "D (" + a._index + ")\t" + ((int)a.Duration.TotalHours).ToString() + ":" + a.Duration.Minutes.ToString() + "\tInicio: " + a.Start.ToString() + "\tFin: " + a.End.ToString() + "\r\n"; }
                filteredSubperiods = filteredSubperiods + "\r\n:::: ELES \r\n";
                foreach (eleTrafficActivity a in paus.eles)
                {
                    filteredSubperiods = filteredSubperiods + "L (" + a._index + ")\t"
                        + ((int)a.Duration.TotalHours).ToString() + ":" + a.Duration.Minutes.ToString() + "\tInicio: " + a.Start.ToString()
                        + "\tFin: " + a.End.ToString() + "\r\n";
                }
                contar++;
            } //End foreach

            #endregion

            #region Assignment

            // When the Country_idx setting is 0, the method stops here and returns 0. Groups exist
            // and are traced, but no compensation is tried and no compensation infringement is
            // added.
            if (Settings.GetParam("Country_idx", 0) == 0) { return 0; }

            int pIx = 0;
            foreach (CompGroup paus in this.compensationGroups)
            {
                // The number of Ds decides which trials run. Each trial sets used on Ls and
                // compensatedWith on Ds. TraceResultsDes then records the outcome, and
                // ResetUsedDes and ResetUsedEles clear those flags so the next trial starts from
                // nothing.
                switch (paus.des.Count)
                {
                    case 0:
                        this.automaticAssignation = this.automaticAssignation + "\r\n--------------------- Grupo: " + pIx + "      0 des por compensar -------------------------------------------- \r\n";
                        break;

                    case 1:
                        this.automaticAssignation = this.automaticAssignation + "\r\n--------------------- Grupo: " + pIx + "      1 de por compensar -------------------------------------------- \r\n";
                        this.automaticAssignation = this.automaticAssignation + "\r\n:::::::::: Metodo: 1D 1L \r\n";
                        // With a single D, CombUnaD takes the first unused L that serves it.
                        // TraceResultsDes then records either a full solution or a snapshot.
                        dTrafficActivity oneD = (dTrafficActivity)paus.des.Get(0);
                        this.CombUnaD(oneD, paus.eles);
                        this.TraceResultsDes(paus);
                        break;

                    case 2:
                        // Sorting by FLC first puts the Ds at positions 0 and 1 in deadline order,
                        // which the placement tests in CombByGroupsTwoDe compare against.
                        paus.des.shortByFLC();
                        this.automaticAssignation = this.automaticAssignation + "\r\n--------------------- Grupo: " + pIx + "      2 des por compensar ----------------------------------- \r\n";
                        this.automaticAssignation = this.automaticAssignation + "\r\n:::::::::: Metodo: 1D 1L \r\n";

                        dTrafficActivity d1 = (dTrafficActivity)paus.des.Get(0);
                        dTrafficActivity d2 = (dTrafficActivity)paus.des.Get(1);
                        // Tries the two one-L-each orders and traces each.
                        CombDosD(d1, d2, paus);
                        // CombDosD leaves the flags of its second trial set, so they are cleared
                        // before one shared L is tried for both Ds.
                        this.ResetUsedEles(paus.eles);
                        this.ResetUsedDes(paus.des);

                        this.automaticAssignation = automaticAssignation + "\r\n\r\n:::::::::: Metodo: 2D 1L \r\n";
                        this.CombByGroupsTwoDe(d1, d2, paus.eles);
                        this.TraceResultsDes(paus);
                        break;

                    case 3:
                        paus.des.shortByFLC();
                        this.automaticAssignation = this.automaticAssignation + "\r\n--------------------- Grupo: " + pIx + "      3 des por compensar ----------------------------------- \r\n";

                        // Tries all 3! = 6 orders of single assignment. Each digit of a
                        // combination string is a position in paus.des, decoded with ch - 48,
                        // since '0' is 48. Order matters because CombUnaD takes the first L that
                        // fits, so a D served early can take the L another D needed.
                        string[] combinations3 = this.CreateDCombinations(3);
                        string theseCombs3 = "";
                        this.automaticAssignation = automaticAssignation + "\r\n\r\n:::::::::: Method: 1D 1L \r\n";
                        foreach (string processed in combinations3)
                        {
                            char[] chars = processed.ToCharArray(); string traceIndexes = ""; int aux;
                            foreach (char ch in chars)
                            {
                                aux = ch - 48;
                                traceIndexes = traceIndexes + " " + ((dTrafficActivity)paus.des.Get(aux))._index.ToString();
                                CombUnaD((dTrafficActivity)paus.des.Get(aux), paus.eles);
                            }
                            theseCombs3 = theseCombs3 +
                                "\r\n Combination:" + traceIndexes;
                            this.automaticAssignation = this.automaticAssignation + "\r\n Combination:" + traceIndexes + "\r\n";
                            this.TraceResultsDes(paus);
                            this.ResetUsedDes(paus.des);
                            this.ResetUsedEles(paus.eles);
                        }

                        paus.des.shortByFLC();
                        this.automaticAssignation = automaticAssignation + "\r\n\r\n:::::::::: Method: 3D 1L \r\n";
                        paus.des.shortByFLC();
                        // Then one L for all three Ds, and finally every split of the three into a
                        // pair sharing one L plus a single D.
                        this.CombOneEleForThreeDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n:::::::::: Method: Grouped des 1L \r\n";
                        this.CombByGroupsThreeDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus);
                        break;

                    case 4:
                        paus.des.shortByFLC();
                        this.automaticAssignation = this.automaticAssignation + "\r\n--------------------- Grupo: " + pIx + "      4 des por compensar ----------------------------------- \r\n";

                        // Tries all 4! = 24 orders of single assignment, the same way as for three
                        // Ds.
                        string[] combinations4 = this.CreateDCombinations(4);
                        string theseCombs4 = "";
                        this.automaticAssignation = automaticAssignation + "\r\n\r\n:::::::::: Method: 1D 1L \r\n";
                        foreach (string processed in combinations4)
                        {
                            char[] chars = processed.ToCharArray(); string traceIndexes = ""; int aux;
                            foreach (char ch in chars)
                            {
                                aux = ch - 48;
                                traceIndexes = traceIndexes + " " + ((dTrafficActivity)paus.des.Get(aux))._index.ToString();
                                CombUnaD((dTrafficActivity)paus.des.Get(aux), paus.eles);
                            }
                            theseCombs4 = theseCombs4 +
                                "\r\n Combination:" + traceIndexes;
                            this.automaticAssignation = this.automaticAssignation + "\r\n Combination:" + traceIndexes + "\r\n";
                            this.TraceResultsDes(paus);
                            this.ResetUsedDes(paus.des);
                            this.ResetUsedEles(paus.eles);
                        }

                        //Group 1
                        this.automaticAssignation = automaticAssignation + "\r\n\t\t:::::::::: Method: Grouped des 1L \r\n";

                        // Flags are cleared again before the grouped trials, although the last
                        // permutation already reset them.
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        paus.des.shortByFLC();

                        this.automaticAssignation = automaticAssignation + "\r\n(" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + "\r\n";
                        // Three Ds share one L and the fourth goes alone. The single D is tried
                        // only if the triple found an L; the next group repeats this with the
                        // other end of the FLC order as the triple.
                        if (CombOneEleForThreeDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus))
                        {
                            this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        }
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);
                        //Group 2
                        this.automaticAssignation = automaticAssignation + "\r\n(" + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "\r\n";
                        if (CombOneEleForThreeDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), (dTrafficActivity)paus.des.Get(3), paus))
                        {
                            this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        }
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        //Group 3
                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(3))._index.ToString() + " (" +
                            ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-"
                            + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ")\r\n";

                        // Here the single D goes first, and the triple is tried only after the
                        // single D found an L.
                        if (this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles))
                        {
                            this.CombOneEleForThreeDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus);
                        }
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        //Group 4
                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(0))._index.ToString() + " (" +
                            ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-"
                            + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ")\r\n";

                        if (this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles))
                        {
                            this.CombOneEleForThreeDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), (dTrafficActivity)paus.des.Get(3), paus);
                        }
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        //Groups of two
                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + ")(" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + "-"
                            + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") \r\n";

                        // The pairings (0-1)(2-3) and (0-2)(1-3) are each tried in both orders.
                        // CombByGroupsTwoDe is greedy, so the order decides which pair gets the
                        // earlier fitting L.
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(2), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ")(" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-"
                            + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") \r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(2))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ")(" + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-"
                            + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + ") \r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(2), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ")(" + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-"
                            + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") \r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(3))._index.ToString()
                            + " " + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + "\r\n";

                        // From here, one pair shares an L while the other two Ds go alone. The
                        // pairs used are (0-1), (0-2), (1-3) and (1-2), each with the remaining
                        // two in both orders and either before or after the pair.
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(2))._index.ToString()
                            + " " + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(2))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(3))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(3))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(2))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + " "
                            + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(1), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + " "
                            + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(3))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(1))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(3))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(1), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(0), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + " "
                            + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + " "
                            + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(2))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(0))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(2))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + " "
                            + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString()
                            + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") " + ((dTrafficActivity)paus.des.Get(3))._index.ToString() + " "
                            + ((dTrafficActivity)paus.des.Get(0))._index.ToString() + "\r\n";

                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);

                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(3))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(0))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);

                        this.automaticAssignation = automaticAssignation + "\r\n" +
                            ((dTrafficActivity)paus.des.Get(0))._index.ToString() + " " + ((dTrafficActivity)paus.des.Get(3))._index.ToString()
                            + " (" + ((dTrafficActivity)paus.des.Get(1))._index.ToString() + "-" + ((dTrafficActivity)paus.des.Get(2))._index.ToString() + ") \r\n";

                        this.CombUnaD((dTrafficActivity)paus.des.Get(0), paus.eles);
                        this.CombUnaD((dTrafficActivity)paus.des.Get(3), paus.eles);
                        this.CombByGroupsTwoDe((dTrafficActivity)paus.des.Get(1), (dTrafficActivity)paus.des.Get(2), paus.eles);
                        this.TraceResultsDes(paus);
                        this.ResetUsedDes(paus.des);
                        this.ResetUsedEles(paus.eles);
                        break;
                    // More than four Ds are not tried. A single infringement with code 16 is
                    // added, carrying all of the group's Ds as compSolution and message 1. The
                    // method then returns at once, so later groups get no trials and both reports
                    // are overwritten with this message.
                    default:
                        compensationInfriReport = "Not defined number of des: " + paus.des.Count;
                        this.automaticAssignation = "Not defined number of des: " + paus.des.Count;
                        // Dates and duration are taken from the first D in the group's list.
                        Infringement other = new Infringement(roules, Infringement.InfringementType.WeeklyInfringement, 16, paus.des.Get(0).Start, paus.des.Get(0).End, paus.des.Get(0).Duration, 0);
                        other.compSolution = paus.des;
                        other.message = 1;
                        InfriCountries.SetInfriAmount(ref other);
                        infringements.Add(other);
                        return 0;
                }
                pIx++;
            }

            #endregion

            // The report opens with the direct infringements. After that comes one section per
            // group: a group with a full solution is reported as it is; otherwise the cheapest
            // snapshot and the alternatives are listed.
            this.compensationInfriReport = this.directInfriReport + "\r\n\r\n------------------------ DES COMPENSATIONS INFRINGEMENTS ------------------------------------------------------------------------\r\n\r\n";
            int ix = 0;
            foreach (CompGroup g in this.compensationGroups)
            {
                this.compensationInfriReport = this.compensationInfriReport + "\r\n------------------------ SUBPERIOD: " + ix + "-------------------------------------------------------------\r\n";
                // compensationSolution holds the D list from the last trial in which every D found
                // an L.
                if (g.compensationSolution != null)
                {
                    this.compensationInfriReport = compensationInfriReport + "\r\n:::::::::: Des compensation solution found\r\n\r\n";
                    foreach (dTrafficActivity d in g.compensationSolution)
                    {
                        if (d.compensatedWith == null)
                        {
                            this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "): No compensable infringement. MIN: " + d.minMaxAmount.min + "€ MAX: " + d.minMaxAmount.max + "€ \r\n";
                        }
                        else
                        {
                            this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "):\tDuration: " + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t Compensated with L(" + d.compensatedWith._index + ")\tDuration: " + ((int)d.compensatedWith.Duration.TotalHours).ToString() + ":" + d.compensatedWith.Duration.Minutes.ToString() + "\r\n";
                        }
                    }
                    // Even a full solution is added as a code 16 infringement. The solution is
                    // attached as compSolution, and the infringement is dated by its first D.
                    Infringement fin = new Infringement(roules, Infringement.InfringementType.WeeklyInfringement, 16, g.compensationSolution.Get(0).Start, g.compensationSolution.Get(0).End, g.compensationSolution.Get(0).Duration, 0);
                    fin.compSolution = g.compensationSolution;
                    InfriCountries.SetInfriAmount(ref fin);
                    infringements.Add(fin);
                }
                else
                {
                    // A group with no Ds and no solution adds nothing.
                    if (g.des.Count != 0)
                    {
                        this.compensationInfriReport = this.compensationInfriReport + "\r\n:::::::::: No solution found for des compensation\r\n\r\n";
                        // Without a full solution, the snapshot with the lowest summed minimum
                        // fine is reported. infriStateCollection is shared by all groups, so only
                        // the snapshots of this group's Ds are taken.
                        InfriStateCollection groupStates = new InfriStateCollection();
                        foreach (InfriState state in this.infriStateCollection)
                        {
                            foreach (dTrafficActivity d in g.des)
                            {
                                // A snapshot belongs to this group when its first D has the index
                                // of one of the group's Ds.
                                if (d._index == ((dTrafficActivity)state.desEstate.Get(0))._index) { groupStates.Add(state); }
                            }
                        }
                        // Item(0) after shortByMin is the snapshot that gets used. Every group
                        // that reaches this point had one to four Ds and traced at least one trial
                        // in which a D stayed without an L, so groupStates is not empty.
                        groupStates.shortByMin();
                        InfriState minimun = groupStates.Item(0);
                        this.compensationInfriReport = compensationInfriReport + ":::::::::: Minimun min infringement: \t Total Min:" + minimun.sumOfMin.ToString() + "\t Total Max:" + minimun.sumOfMax.ToString() + "\r\n";
                        foreach (dTrafficActivity d in minimun.desEstate)
                        {
                            if (d.compensatedWith == null)
                            {
                                this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "): No compensable infringement. MIN: " + d.minMaxAmount.min + "€ MAX: " + d.minMaxAmount.max + "€ \r\n";
                            }
                            else
                            {
                                this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "):\tDuration: " + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t Compensated with L(" + d.compensatedWith._index + ")\tDuration: " + ((int)d.compensatedWith.Duration.TotalHours).ToString() + ":" + d.compensatedWith.Duration.Minutes.ToString() + "\r\n";
                            }
                        }
                        // The infringement carries the chosen snapshot's Ds, a fixed 9-hour
                        // duration and the dates of the snapshot's first D.
                        Infringement fin = new Infringement(roules, Infringement.InfringementType.WeeklyInfringement, 16, minimun.desEstate.Get(0).Start, minimun.desEstate.Get(0).End, ts9h, 0);
                        fin.compSolution = minimun.desEstate;
                        InfriCountries.SetInfriAmount(ref fin);
                        infringements.Add(fin);

                        this.compensationInfriReport = compensationInfriReport + "\r\n:::::::::: More possible minimuns:\r\n";

                        // Other snapshots are listed as alternatives when they tie on summed
                        // minimum, or when their summed minimum is below the winner's summed
                        // maximum. equal excludes the winner itself.
                        InfriStateCollection alternatives = new InfriStateCollection();
                        foreach (InfriState state in groupStates)
                        {
                            if (state.sumOfMin == minimun.sumOfMin && !(minimun.desEstate.equal(state.desEstate)))
                            {
                                this.compensationInfriReport = compensationInfriReport + "\r\n ::: Same minimun: \t total Min:" + state.sumOfMin.ToString() + "\t total Max:" + state.sumOfMax.ToString() + "\r\n";
                                foreach (dTrafficActivity d in state.desEstate)
                                {
                                    if (d.compensatedWith == null)
                                    {
                                        this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "): No compensable infringement. MIN: " + d.minMaxAmount.min + "€ MAX: " + d.minMaxAmount.max + "€ \r\n";
                                    }
                                    else
                                    {
                                        this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "):\tDuration: " + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t Compensated with L(" + d.compensatedWith._index + ")\tDuration: " + ((int)d.compensatedWith.Duration.TotalHours).ToString() + ":" + d.compensatedWith.Duration.Minutes.ToString() + "\r\n";
                                    }
                                }
                                alternatives.Add(state);
                            }
                            else if (state.sumOfMin < minimun.sumOfMax && !(minimun.desEstate.equal(state.desEstate)))
                            {
                                this.compensationInfriReport = compensationInfriReport + "\r\n::: Minimun less than winner maximun: \t total Min:" + state.sumOfMin.ToString() + "\ttotal Max:" + state.sumOfMax.ToString() + "\r\n";
                                foreach (dTrafficActivity d in state.desEstate)
                                {
                                    if (d.compensatedWith == null)
                                    {
                                        this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "): No compensable infringement. MIN: " + d.minMaxAmount.min + "€ MAX: " + d.minMaxAmount.max + "€ \r\n";
                                    }
                                    else
                                    {
                                        this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "):\tDuration: " + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t Compensated with L(" + d.compensatedWith._index + ")\tDuration: " + ((int)d.compensatedWith.Duration.TotalHours).ToString() + ":" + d.compensatedWith.Duration.Minutes.ToString() + "\r\n";
                                    }
                                }
                                alternatives.Add(state);
                            }
                        }
                        if (alternatives.Count > 0)
                        {
                            this.compensationInfriReport = compensationInfriReport + "\r\n::: Maximun number of not compensated des in other possible minimuns \r\n";
                            // Of the alternatives, only the first after shortByDNumber is printed
                            // in detail.
                            alternatives.shortByDNumber();
                            foreach (dTrafficActivity d in alternatives.Item(0).desEstate)
                            {
                                if (d.compensatedWith == null)
                                {
                                    this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "): No compensable infringement. MIN: " + d.minMaxAmount.min + "€ MAX: " + d.minMaxAmount.max + "€ \r\n";
                                }
                                else
                                {
                                    this.compensationInfriReport = compensationInfriReport + "D(" + d._index + "):\tDuration: " + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t Compensated with L(" + d.compensatedWith._index + ")\tDuration: " + ((int)d.compensatedWith.Duration.TotalHours).ToString() + ":" + d.compensatedWith.Duration.Minutes.ToString() + "\r\n";
                                }
                            }
                        }
                    }
                }
                ix++;
            }

            return 0;
        }//End CalculateWeeklyMinoration

        #region Auxiliary

        /// <summary>
        /// Assigns a single D greedily and returns false when nothing fits. The first unused L that
        /// comes after the D in position and serves it is marked used and set as compensatedWith.
        /// An L serves if it reaches the deadline and the D's length, counted from the L's start,
        /// ends by FLC. It also serves if it ends by FLC and holds the D's length. Example: a 9h D
        /// with FLC on day 24 at 23:59:59 fits an L from day 20 08:00 to day 26.
        /// </summary>
        private bool CombUnaD(dTrafficActivity d, elesTrafficActivityCollection eles)
        {
            foreach (eleTrafficActivity p in eles)
            {
                if (d._index < p._index && p.used == false)
                {
                    if (p.End >= d.FLC && p.Start + d.Duration <= d.FLC ||
                        p.End <= d.FLC && p.Start + d.Duration <= p.End)
                    {
                        p.used = true;
                        d.compensatedWith = p;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the digit string 0..size-1, sizes an array to size! (6 for 3, 24 for 4) and hands
        /// both to Permute.setper to fill. Callers read each entry digit by digit as positions into
        /// a D list, so each position must be a single digit.
        /// </summary>
        private string[] CreateDCombinations(int size)
        {
            string initial = "";
            for (int o = 0; o <= size - 1; o++)
            {
                initial = initial + o;
            }
            char[] chars = initial.ToCharArray();
            int size2 = 1;
            for (int c = 1; c <= size; c++)
            {
                size2 = size2 * c;
            }
            string[] combinations = new string[size2];
            Permute permuter = new Permute();
            permuter.setper(chars, combinations);
            return combinations;
        }

        /// <summary>
        /// Runs CombUnaD on the two Ds in both orders, tracing each. It resets between the two
        /// orders but not after the second, so the caller must reset before its next trial.
        /// </summary>
        private void CombDosD(dTrafficActivity d1, dTrafficActivity d2, CompGroup group)
        {
            this.automaticAssignation = automaticAssignation + ":::::::::: Combinacion 1. \r\n";
            this.CombUnaD(d2, group.eles);
            this.CombUnaD(d1, group.eles);
            this.TraceResultsDes(group);
            this.automaticAssignation = automaticAssignation + ":::::::::: Combinacion 2. \r\n";
            this.ResetUsedEles(group.eles);
            this.ResetUsedDes(group.des);
            this.CombUnaD(d1, group.eles);
            this.CombUnaD(d2, group.eles);
            this.TraceResultsDes(group);
        }

        /// <summary>
        /// Puts two Ds on one unused L that comes after both. There are three accepted placements.
        /// First, the L ends by d1's FLC, which is no later than d2's, and holds both lengths.
        /// Second, the L runs past d2's FLC, d1 ends by its FLC and d1 plus d2 ends by d2's FLC.
        /// Third, the L ends between the two FLCs, d1 ends by its FLC and both lengths fit inside
        /// the L. Both Ds point to the first L that fits.
        /// </summary>
        private bool CombByGroupsTwoDe(dTrafficActivity d1, dTrafficActivity d2, elesTrafficActivityCollection eles)
        {
            foreach (eleTrafficActivity p in eles)
            {
                if (d1._index < p._index && d2._index < p._index && p.used == false)
                {
                    if (d1.FLC <= d2.FLC && p.End <= d1.FLC && p.Start +
                        d1.Duration + d2.Duration <= p.End ||
                        (p.End >= d2.FLC && d1.FLC <= d2.FLC && p.Start + d1.Duration <= d1.FLC
                        && p.Start + d1.Duration + d2.Duration <= d2.FLC) ||
                        (p.End >= d1.FLC && d2.FLC >= p.End &&
                        p.Start + d1.Duration <= d1.FLC && p.Start + d1.Duration + d2.Duration
                        <= p.End))
                    {
                        p.used = true;
                        d1.compensatedWith = p;
                        d2.compensatedWith = p;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// For each permutation of the three positions, tries two things: the first two Ds sharing
        /// an L and then the third alone; and the first alone followed by the last two sharing an
        /// L. A permutation whose leading digit equals the previous one's is skipped, so when
        /// Permute groups permutations by leading digit, each D leads once. Each trial is traced
        /// and the flags are reset.
        /// </summary>
        private void CombByGroupsThreeDe(dTrafficActivity d1, dTrafficActivity d2, dTrafficActivity d3, CompGroup group)
        {
            string[] combinations3 = this.CreateDCombinations(3);
            int ix1 = -1, prevIx = -1, ix2 = -1, ix3 = -1; ;
            foreach (string processed in combinations3)
            {
                char[] chars = processed.ToCharArray(); string traceIndexes = "";
                ix1 = chars[0] - 48; ix2 = chars[1] - 48; ix3 = chars[2] - 48;
                if (ix1 != prevIx)
                {
                    if (CombByGroupsTwoDe((dTrafficActivity)group.des.Get(ix1), (dTrafficActivity)group.des.Get(ix2), group.eles))
                    {
                        this.CombUnaD((dTrafficActivity)group.des.Get(ix3), group.eles);
                    }
                    traceIndexes = traceIndexes
                        + "(" + ((dTrafficActivity)group.des.Get(ix1))._index.ToString() + "-"
                        + ((dTrafficActivity)group.des.Get(ix2))._index.ToString() + ") " +
                         ((dTrafficActivity)group.des.Get(ix3))._index.ToString();
                    this.automaticAssignation = automaticAssignation + "\r\n Combination: " + traceIndexes
                        + "\r\n";
                    this.TraceResultsDes(group); this.ResetUsedDes(group.des); this.ResetUsedEles(group.eles); //Para el caso de no haber solución reseteamos todo
                    if (this.CombUnaD((dTrafficActivity)group.des.Get(ix1), group.eles))
                    {
                        this.CombByGroupsTwoDe((dTrafficActivity)group.des.Get(ix2), (dTrafficActivity)group.des.Get(ix3), group.eles);
                    }
                    this.automaticAssignation = automaticAssignation + "\r\n Combination: "
                        + ((dTrafficActivity)group.des.Get(ix1))._index.ToString() + " ("
                        + ((dTrafficActivity)group.des.Get(ix2))._index.ToString() + "-"
                        + ((dTrafficActivity)group.des.Get(ix3))._index.ToString() + ")\r\n";
                    this.TraceResultsDes(group); this.ResetUsedDes(group.des); this.ResetUsedEles(group.eles); //Para el caso de no haber solución reseteamos todo
                    prevIx = ix1;
                }
            }
        }

        /// <summary>
        /// One unused L after all three Ds serves them when one of four placements holds, each
        /// needing deadlines ordered d1, d2, d3. The L may end by d1's FLC and hold all three
        /// lengths. It may run past d3's FLC with each running total from its start ending by the
        /// matching FLC. It may end between d1's and d2's FLCs, or between d2's and d3's, with the
        /// earlier running totals meeting their FLCs and all three lengths inside it.
        /// </summary>
        private bool CombOneEleForThreeDe(dTrafficActivity d1, dTrafficActivity d2, dTrafficActivity d3, CompGroup group)
        {
            foreach (eleTrafficActivity p in group.eles)
            {
                if (d1._index < p._index && d2._index < p._index && d3._index < p._index && p.used == false)
                {
                    if (
                        p.End <= d1.FLC && d1.FLC <= d2.FLC && d2.FLC <= d3.FLC &&
                        p.Start + d1.Duration + d2.Duration + d3.Duration <= p.End ||

                        (p.End >= d3.FLC && d2.FLC <= d3.FLC && d1.FLC <= d2.FLC &&
                        p.Start + d1.Duration <= d1.FLC && p.Start + d1.Duration + d2.Duration <= d2.FLC &&
                        p.Start + d1.Duration + d2.Duration + d3.Duration <= d3.FLC) ||

                        (p.End >= d1.FLC && d2.FLC >= p.End && d3.FLC >= d2.FLC &&
                        p.Start + d1.Duration <= d1.FLC &&
                        p.Start + d1.Duration + d2.Duration + d3.Duration <= p.End) //tres metidos d1- p-d2-d3          

                        ||
                        (p.End <= d3.FLC && d2.FLC <= p.End && d1.FLC <= d2.FLC &&
                        p.Start + d1.Duration <= d1.FLC && p.Start + d1.Duration + d2.Duration + d3.Duration
                         <= p.End &&
                        p.Start + d1.Duration + d2.Duration <= d2.FLC))

                    {
                        p.used = true;
                        d1.compensatedWith = p;
                        d2.compensatedWith = p;
                        d3.compensatedWith = p;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each D's outcome to automaticAssignation and counts the Ds without an L, summing
        /// their minimum and maximum amounts. If any D is uncompensated, the D list's Clone is
        /// stored as a snapshot in infriStateCollection. Otherwise it becomes
        /// group.compensationSolution, replacing any earlier full solution.
        /// </summary>
        private void TraceResultsDes(CompGroup group)
        {
            this.automaticAssignation = automaticAssignation + "\r\n";
            int c = 0; int a = 0; int b = 0;
            foreach (dTrafficActivity d in group.des)
            {
                if (d.compensatedWith == null)
                {
                    this.automaticAssignation = automaticAssignation + "D(" + d._index + ")\tDuration: "
                        + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t No compensable infringement.\t\t MIN: "
                        + d.minMaxAmount.min + "€ MAX: " + d.minMaxAmount.max + "€ \r\n";
                    c++;
                    a = a + d.minMaxAmount.min; b = b + d.minMaxAmount.max;
                    continue;
                }

                this.automaticAssignation = automaticAssignation + "D(" + d._index + "):\tDuration: "
                    + ((int)d.Duration.TotalHours).ToString() + ":" + d.Duration.Minutes.ToString() + "\t Compensated with L(" + d.compensatedWith._index + ")\tDuration: "
                    + ((int)d.compensatedWith.Duration.TotalHours).ToString() + ":" + d.compensatedWith.Duration.Minutes.ToString()
                    + "\r\n";
            }
            if (c > 0)
            {
                InfriState inf = new InfriState(group.des.Clone());
                infriStateCollection.Add(inf);
            }
            else
            {
                group.compensationSolution = group.des.Clone();
            }

            this.automaticAssignation = automaticAssignation + "- Not compensated: " + c + "\t Total Min: " + a.ToString() + "€ Total Max: " + b.ToString() + "€\r\n";
        }

        /// <summary>
        /// Clears the used mark on every L, so the next trial can take any of them.
        /// </summary>
        private void ResetUsedEles(elesTrafficActivityCollection eles)
        {
            foreach (eleTrafficActivity p in eles)
            {
                p.used = false;
            }
        }

        /// <summary>
        /// Clears compensatedWith on every D, so each counts as uncompensated until a Comb call
        /// assigns it again.
        /// </summary>
        private void ResetUsedDes(desTrafficActivityCollection des)
        {
            foreach (dTrafficActivity p in des)
            {
                p.compensatedWith = null;
            }
        }

        /// <summary>
        /// Returns the shortest duration in des, or zero for an empty list. Zero lets every L pass
        /// the length test in the filters.
        /// </summary>
        private TimeSpan GetMinimunDDuration(TraficActivityCollection des)
        {
            TimeSpan minDDur = TimeSpan.MaxValue;
            foreach (TraficActivity d in des)
            {
                if (minDDur > d.Duration) { minDDur = d.Duration; }
            }
            if (minDDur == TimeSpan.MaxValue) { return TimeSpan.Zero; };
            return minDDur;
        }

        /// <summary>
        /// Only for non indexed.
        /// </summary>
        /// <returns></returns>
        private WrmTrafficActivity GetMaxNonIdexed()
        {
            // Scans the pauses still at 999 in list order. It returns at once the first one that
            // IsTrueCase accepts; otherwise it returns the longest, with ties going to the
            // earliest. A result still starting at MinValue means nothing qualified, and null is
            // returned. Each IsTrueCase call refreshes the maxima and pairs first, so every
            // candidate costs a full refresh.
            WrmTrafficActivity max = new WrmTrafficActivity(new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue), WrmTrafficActivity.PauseType.total);
            foreach (WrmTrafficActivity paus in this)
            {
                if (paus.assignedWeekIx == 999)
                {
                    if (this.IsTrueCase(paus)) { return paus; }
                    if (max.trafficActivity.Duration < paus.trafficActivity.Duration)
                    {
                        max = paus;
                    }
                }
            }
            if (max.trafficActivity.Start == DateTime.MinValue) { return null; }
            return max;
        }

        /// <summary>
        /// Decides whether GetMaxNonIdexed may hand this pause over ahead of longer ones. It first
        /// refreshes maxima and pairs, then picks the left pair, the one before the start week
        /// (pair 0 for week 0), and the right pair, the one at the end week (moved back one when
        /// the end week is the last). It returns true when either pair is A or O, or when no
        /// unassigned pause crosses a pair boundary just after this pause's end or just before its
        /// start.
        /// </summary>
        private bool IsTrueCase(WrmTrafficActivity wrAct)
        {

            WeekMaximuns(); WeekMaxiPairs();
            MaxPair leftFortnight, rightFortnight;
            //Here we evaluate the maximum pair and check if the paus is on the right or the left
            if (ChronologicalWeekIndex(wrAct.trafficActivity.Start) > 0)
            {
                leftFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.Start) - 1];
            }
            else { leftFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.Start)]; }

            if (ChronologicalWeekIndex(wrAct.trafficActivity.End) > weekMaxPairs.Length - 1)
            {
                rightFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.End) - 1];
            }
            else { rightFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.End)]; }

            KindOfFortNight leftKof, rightKof;
            leftKof = this.GetKindOfFortNight(leftFortnight);
            rightKof = this.GetKindOfFortNight(rightFortnight);

            bool overlapsBegginingONextMaxWeek = false, overlapsAtTheEndWithPreviousWeek = false;

            int ix = 0;
            foreach (WrmTrafficActivity act in this)
            {
                ix++;
                if (act.assignedWeekIx == 999)
                {
                    // A pause still at 999 that starts in the pair index of wrAct's end, or the
                    // next one, and whose own start and end have different pair indices, sets
                    // overlapsBegginingONextMaxWeek. The mirror test on wrAct's start sets the
                    // other flag.
                    if (ChronologicalFortnightIndex(act.trafficActivity.Start) == ChronologicalFortnightIndex(wrAct.trafficActivity.End)
                        || ChronologicalFortnightIndex(act.trafficActivity.Start) == ChronologicalFortnightIndex(wrAct.trafficActivity.End) + 1)
                    {
                        if (ChronologicalFortnightIndex(act.trafficActivity.Start) != ChronologicalFortnightIndex(act.trafficActivity.End))
                        {
                            overlapsBegginingONextMaxWeek = true;
                        }
                    }

                    if (ChronologicalFortnightIndex(act.trafficActivity.End) == ChronologicalFortnightIndex(wrAct.trafficActivity.Start)
                        || ChronologicalFortnightIndex(act.trafficActivity.End) == ChronologicalFortnightIndex(wrAct.trafficActivity.Start) - 1)
                    {
                        if (ChronologicalFortnightIndex(act.trafficActivity.End) != ChronologicalFortnightIndex(act.trafficActivity.Start))
                        {
                            overlapsAtTheEndWithPreviousWeek = true;
                        }
                    }
                }
            }
            // An A or O neighbour is enough, whatever the overlap flags say.
            if (leftKof == KindOfFortNight.A || rightKof == KindOfFortNight.A ||
                leftKof == KindOfFortNight.O || rightKof == KindOfFortNight.O)
            { return true; }
            if (overlapsAtTheEndWithPreviousWeek == false && overlapsBegginingONextMaxWeek == false) { return true; };

            return false;
        }

        /// <summary>
        /// Raises each week's maximum to the longest pause assigned to it, skipping pauses at 999.
        /// Slots are only raised, never reset, so each holds the longest duration ever assigned to
        /// that week across all calls.
        /// </summary>
        public void WeekMaximuns()
        {
            foreach (WrmTrafficActivity paus in this)
            {
                if (paus.assignedWeekIx != 999)
                {
                    if (paus.trafficActivity.Duration > weekMaximuns[paus.assignedWeekIx])
                    {
                        weekMaximuns[paus.assignedWeekIx] = paus.trafficActivity.Duration;
                    }
                }
            }
        }

        /// <summary>
        ///Only the desing of des can filter eles... so totalDes must
        ///be completed before calling this method. The list must be sorted.
        /// </summary>
        private void OldFilterTheEles()
        {
            TimeSpan minDDur = this.GetMinimunDDuration(this.totalDes);
            DateTime minD;
            DateTime maxD;
            if (totalDes.Count > 0)
            {
                minD = ((dTrafficActivity)totalDes.Get(0)).Start;
                maxD = ((dTrafficActivity)totalDes.Get(totalDes.Count - 1)).FLC;
            }
            else
            {
                minD = DateTime.MinValue; maxD = DateTime.MaxValue;
            }
            // Same test as FilterTheEles, but over totalEles and totalDes as a whole. It keeps Ls
            // that start between the first D's start and the last D's FLC and last at least as
            // long as the shortest D; with no Ds, every L is kept. Removals from totalEles are
            // permanent. The loop walks backwards so RemoveAt does not shift items it has not
            // visited yet.
            for (int i = totalEles.Count - 1; i >= 0; i--)
            //from maxD to minD
            {
                eleTrafficActivity ele = (eleTrafficActivity)totalEles.Get(i);
                if (ele.Start < minD || ele.Start > maxD || ele.Duration < minDDur)
                {
                    totalEles.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// For each group, removes Ls that start before the D at position 0 starts, start after the
        /// last D's FLC, or are shorter than the shortest D. The loop bound leaves the last group
        /// with all its Ls. Example: with Ds of 9h and 5h, the first starting on day 3 and the last
        /// FLC on day 30, an L of 4h and an L starting on day 31 are both removed.
        /// </summary>
        private void FilterTheEles()
        {
            for (int i = 0; i < compensationGroups.Count - 1; i++)
            {
                CompGroup g = this.compensationGroups.item(i);
                TimeSpan minDDur = this.GetMinimunDDuration(g.des);
                DateTime minD;
                DateTime maxD;
                if (g.des.Count > 0)
                {
                    minD = ((dTrafficActivity)g.des.Get(0)).Start;
                    maxD = ((dTrafficActivity)g.des.Get(g.des.Count - 1)).FLC;
                }
                else
                {
                    minD = DateTime.MinValue; maxD = DateTime.MaxValue;
                }
                // Walks backwards so RemoveAt does not shift the Ls still to be visited.
                for (int j = g.eles.Count - 1; j >= 0; j--)
                //from maxD to minD
                {
                    eleTrafficActivity ele = (eleTrafficActivity)g.eles.Get(j);
                    if (ele.Start < minD || ele.Start > maxD || ele.Duration < minDDur)
                    {
                        g.eles.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// Classifies a pair. First come the O tests on the 24-hour pause counts and their stored
        /// times: one start and no end within 144h of the pair's start; one end and no start within
        /// 144h before the pair's end; one of each, end first, at most 144h apart; one of each,
        /// start first, at least 196h apart, with the end within 144h of the pair's end; or none of
        /// either. Counts of two or more never give O. Otherwise the two maxima choose A, D, B or
        /// C.
        /// </summary>
        private KindOfFortNight GetKindOfFortNight(MaxPair mp)
        {
            this.weekStart(mp.fortnightIx);
            TimeSpan tsMargin;
            DateTime end = this.weekStart(mp.fortnightIx); ;
            // tsMargin is the time from the stored end of a 24-hour pause to the pair's end, 14
            // days after its first week starts. Example: a pair starting on day 1 at 00:00 with an
            // end stored at day 12 00:00 gives 72 hours.
            tsMargin = end.AddDays(14) - mp.First24hEnd24h;
            #region caos de ifs
            if ((mp.startingOIP == 1 && mp.endingOIP == 0 && mp.First24hStart24h - this.weekStart(mp.fortnightIx) <= TimeSpan.FromHours(144))
             || (mp.startingOIP == 0 && mp.endingOIP == 1 && tsMargin <= TimeSpan.FromHours(144))
             || (mp.startingOIP == 1 && mp.endingOIP == 1 && mp.First24hEnd24h < mp.First24hStart24h
             && mp.First24hStart24h - mp.First24hEnd24h <= TimeSpan.FromHours(144))
             || (mp.startingOIP == 1 && mp.endingOIP == 1 && mp.First24hStart24h < mp.First24hEnd24h
             && mp.First24hEnd24h - mp.First24hStart24h >= TimeSpan.FromHours(196) &&
               weekStart(mp.fortnightIx).AddDays(14) - mp.First24hEnd24h <= TimeSpan.FromHours(144)) ||
             (mp.startingOIP == 0 && mp.endingOIP == 0))
            {
                return KindOfFortNight.O;
            }
            // Example: maxima of 50h and 46h give A, 50h and 30h give D, 50h and 20h give B, and a
            // max1 of 40h gives C whatever max2 is.
            if (mp.max1.trafficActivity.Duration >= ts45h)
            {
                if (mp.max2.trafficActivity.Duration >= ts45h)
                {
                    return KindOfFortNight.A;
                }
                else if (mp.max2.trafficActivity.Duration >= ts24h)
                {
                    return KindOfFortNight.D;
                }
                else
                {
                    return KindOfFortNight.B;
                }
            }
            else
            {
                return KindOfFortNight.C;
            }
            #endregion
        }

        /// <summary>
        /// Asigns a week to an index
        /// </summary>
        private void AssignWeekIndex(WrmTrafficActivity wrAct)
        {
            // Marks the pause ASIGNAR and sets assignedWeekIx to its start week or its end week,
            // depending on the kinds of the pairs on either side, and logs the case to asignar.
            // Rules, in the order tested: an O side sends the pause to a classified other side; an
            // A side does the same; between B and D it goes to B. B-C, C-B, C-C, B-B, D-D, D-C and
            // C-D each have their own comparisons, and O-O or A-A compare the weekly maxima. A
            // combination that matches no branch leaves assignedWeekIx as it was.
            this.asignar = this.asignar + "\r\n";
            WeekMaximuns(); WeekMaxiPairs();
            // Setting ASIGNAR also keeps the pause out of the parcial pairing in the join step.
            wrAct.ptype = WrmTrafficActivity.PauseType.ASIGNAR;
            MaxPair leftFortnight, rightFortnight;
            //Here we evaluate the maximum pair and check if the paus is on the right or the left
            if (ChronologicalWeekIndex(wrAct.trafficActivity.Start) > 0)
            {
                // The left pair is the one that ends with the start week; week 0 uses pair 0. The
                // right pair starts at the end week, or is the one before it when the end week is
                // the last week. Both are struct copies taken after the refresh above.
                leftFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.Start) - 1];
            }
            else { leftFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.Start)]; }

            if (ChronologicalWeekIndex(wrAct.trafficActivity.End) > weekMaxPairs.Length - 1)
            {
                rightFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.End) - 1];
            }
            else { rightFortnight = weekMaxPairs[ChronologicalWeekIndex(wrAct.trafficActivity.End)]; }

            KindOfFortNight leftKof, rightKof;
            leftKof = this.GetKindOfFortNight(leftFortnight);
            rightKof = this.GetKindOfFortNight(rightFortnight);

            this.asignar = this.asignar + "Paus " + this.indexOf(wrAct) + "- Duration: " + ((int)wrAct.trafficActivity.Duration.TotalHours).ToString() + ":" + wrAct.trafficActivity.Duration.Minutes.ToString() + "\t Nat. W:" + wrAct.chronologicWeekIndex;
            this.asignar = this.asignar + "  \t Left: " + leftKof + "    Right: " + rightKof + "  ";

            /////////////////////-------------------------............-------------------INICIO PROCESADO
            if (leftKof == KindOfFortNight.O)
            {
                // O on the left with a classified right: the pause goes to its end week, on the
                // right. O on both sides falls through to the final O-O rule.
                if (rightKof == KindOfFortNight.A
                    || rightKof == KindOfFortNight.B || rightKof == KindOfFortNight.C || rightKof == KindOfFortNight.D)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                    asignar = asignar + "    Case O, O in the left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                    return;
                }
            }
            if (rightKof == KindOfFortNight.O)
            {
                // Mirror case: O on the right with a classified left sends the pause to its start
                // week.
                if (leftKof == KindOfFortNight.A || leftKof == KindOfFortNight.B
                    || leftKof == KindOfFortNight.C || leftKof == KindOfFortNight.D)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                    asignar = asignar + "    Case O, O in the right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                    return;
                }
            }
            if (leftKof == KindOfFortNight.A)
            {
                // A on one side with B, C or D on the other sends the pause to the non-A side: its
                // end week here, its start week in the next test.
                if (rightKof == KindOfFortNight.B || rightKof == KindOfFortNight.C ||
                    rightKof == KindOfFortNight.D)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                    asignar = asignar + "    Case 3, A in the left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                    return;
                }
            }
            if (rightKof == KindOfFortNight.A)
            {
                if (leftKof == KindOfFortNight.B || leftKof == KindOfFortNight.C
                    || leftKof == KindOfFortNight.D)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                    asignar = asignar + "    Case 3, A in the right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                    return;
                }
            }

            // Between B and D, the pause goes to the B side in either orientation.
            if (leftKof == KindOfFortNight.B && rightKof == KindOfFortNight.D)
            {
                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                asignar = asignar + "    Case 4, B in the left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                return;
            }
            if (leftKof == KindOfFortNight.D && rightKof == KindOfFortNight.B)
            {
                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                asignar = asignar + "    Case 4 B in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                return;
            }

            if (leftKof == KindOfFortNight.B && rightKof == KindOfFortNight.C)
            {
                // B-C: a pause of 24h to under 45h goes to the B side. Otherwise the right pair's
                // C shortfall (90 minus both maxima) is compared with the left pair's B shortfall
                // (45 minus max2), and the pause goes right only when the C shortfall is smaller.
                // Example: right maxima of 40h and 30h give 20h, left max2 of 20h gives 25h, so
                // the end week is chosen.
                if (wrAct.trafficActivity.Duration >= ts24h && wrAct.trafficActivity.Duration < ts45h)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                     asignar = asignar + "    Case 5a B in the left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                    return; //a
                }
                else
                {
                    if (rightFortnight.max1.trafficActivity.Duration >= ts24h)
                    {
                        if (rightFortnight.max2.trafficActivity.Duration >= ts24h)
                        {
                            if ((ts90h - rightFortnight.max1.trafficActivity.Duration -
                                rightFortnight.max2.trafficActivity.Duration) <
                                (ts45h - leftFortnight.max2.trafficActivity.Duration))
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                                asignar = asignar + "    Case 5b1. C in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //b
                            }
                            else
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                                asignar = asignar + "    Case 5b1. B in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //c
                            }
                        }
                        else
                        {
                            // When the right max2 is under 24 hours, the C shortfall is computed
                            // from 90 minus that max2 alone.
                            if (ts90h - rightFortnight.max2.trafficActivity.Duration <
                               ts45h - leftFortnight.max2.trafficActivity.Duration)
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                                asignar = asignar + "    Case 5b2. C in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //d
                            }
                            else
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                                asignar = asignar + "    Case 5b2. B in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //e
                            }
                        }
                    }
                    else
                    {
                        // With the right max1 under 24 hours, max2 is under 24 too, because
                        // WeekMaxiPairs never makes max2 longer than max1, so the pause goes to
                        // the B side.
                        if (rightFortnight.max2.trafficActivity.Duration < ts24h)
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                            asignar = asignar + "    Case 5b3. B in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //f
                        }
                    }
                }
            }//Finnn B-C
            // C-B mirrors B-C, with left and right swapped throughout.
            if (leftKof == KindOfFortNight.C && rightKof == KindOfFortNight.B)
            {
                if (wrAct.trafficActivity.Duration >= ts24h && wrAct.trafficActivity.Duration < ts45h)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                     asignar = asignar + "    Case 5a B in the right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                    return; //a
                }
                else
                {
                    if (leftFortnight.max1.trafficActivity.Duration >= ts24h)
                    {
                        if (leftFortnight.max2.trafficActivity.Duration >= ts24h)
                        {
                            if ((ts90h - leftFortnight.max1.trafficActivity.Duration -
                                leftFortnight.max2.trafficActivity.Duration) <
                                (ts45h - rightFortnight.max2.trafficActivity.Duration))
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                                asignar = asignar + "    Case 5b1. C in the left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //b
                            }
                            else
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                                asignar = asignar + "    Case 5b1. B in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //c
                            }
                        }
                        else
                        {
                            if (ts90h - leftFortnight.max2.trafficActivity.Duration <
                               ts45h - rightFortnight.max2.trafficActivity.Duration)
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                                asignar = asignar + "    Case 5b2. C in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //d
                            }
                            else
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                                asignar = asignar + "    Case 5b2. B in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                                return; //e
                            }
                        }
                    }
                    else
                    {
                        if (leftFortnight.max2.trafficActivity.Duration < ts24h)
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                            asignar = asignar + "    Case 5b3. B in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //f
                        }
                    }
                }
            }//Finnn C-B
            if (leftKof == KindOfFortNight.C && rightKof == KindOfFortNight.C)
            {
                // C-C, pause of 24h to under 45h: if it is no longer than both left maxima, it
                // goes right. Otherwise, if it is no longer than both right maxima, it goes left.
                // Otherwise it goes to the side whose two maxima sum to less, with ties going
                // right.
                if (wrAct.trafficActivity.Duration >= ts24h && wrAct.trafficActivity.Duration < ts45h)
                {
                    if (wrAct.trafficActivity.Duration <= leftFortnight.max1.trafficActivity.Duration
                       && wrAct.trafficActivity.Duration <= leftFortnight.max2.trafficActivity.Duration)
                    {
                        wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                        asignar = asignar + "    Case 6a1. Right C.\t\t Assigned W:" + wrAct.assignedWeekIx;
                        return; //a
                    }
                    else
                    {
                        if (wrAct.trafficActivity.Duration <= rightFortnight.max1.trafficActivity.Duration
                       && wrAct.trafficActivity.Duration <= rightFortnight.max2.trafficActivity.Duration)
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                            asignar = asignar + "    Case 6a2. Left C.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //b
                        }
                        else
                        {
                            if ((leftFortnight.max1.trafficActivity.Duration +
                                leftFortnight.max2.trafficActivity.Duration) <
                                (rightFortnight.max1.trafficActivity.Duration +
                                rightFortnight.max2.trafficActivity.Duration))
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                                asignar = asignar + "    Case 6a3. C and C. Min(M1+M2) in the left.    Assigned W:" + wrAct.assignedWeekIx;
                                return; //c
                            }
                            else
                            {
                                wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                                asignar = asignar + "    Case 6a3. C and C. Min(M1+M2) in the right.  Assigned W:" + wrAct.assignedWeekIx;
                                return; //d
                            }
                        }
                    }
                }
                else
                {
                    // From 45 hours up, the pause goes to the side with the smaller sum of maxima.
                    // Under 24 hours, no C-C branch assigns it.
                    if (wrAct.trafficActivity.Duration >= ts45h)
                    {
                        if ((leftFortnight.max1.trafficActivity.Duration +
                                leftFortnight.max2.trafficActivity.Duration) <
                                (rightFortnight.max1.trafficActivity.Duration +
                                rightFortnight.max2.trafficActivity.Duration))
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                            asignar = asignar + "    Case 6b. C and C. Min(M1+M2) in the left.    Assigned W:" + wrAct.assignedWeekIx;
                            return; //e
                        }
                        else
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                            asignar = asignar + "    Case 6b. C and C. Min(M1+M2) in the right.  Assigned W:" + wrAct.assignedWeekIx;
                            return; //f
                        }
                    }
                }
            }//Finnn C-C
            // B-B and D-D: the pause goes to the side with the shorter max2, ties to the right.
            // Example: left max2 of 20h and right max2 of 22h give the start week.
            if (leftKof == KindOfFortNight.B && rightKof == KindOfFortNight.B)
            {
                if (leftFortnight.max2.trafficActivity.Duration <
                    rightFortnight.max2.trafficActivity.Duration)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                    asignar = asignar + "    Case BB. MinMax2 in left.  Assigned W:" + wrAct.assignedWeekIx;
                    return;//a
                }
                else
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                    asignar = asignar + "    Case BB. MinMax2 in right.  Assigned W:" + wrAct.assignedWeekIx;
                    return;//b
                }
            }//Finnn B-B
            if (leftKof == KindOfFortNight.D && rightKof == KindOfFortNight.D)
            {
                if (leftFortnight.max2.trafficActivity.Duration <
                    rightFortnight.max2.trafficActivity.Duration)
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                    asignar = asignar + "    Case DD. MinMax2 in left.  Assigned W:" + wrAct.assignedWeekIx;
                    return;//a
                }
                else
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                    asignar = asignar + "    Case DD. MinMax2 in right.  Assigned W:" + wrAct.assignedWeekIx;
                    return;//b
                }
            }//Finnn D-D
            if (leftKof == KindOfFortNight.D && rightKof == KindOfFortNight.C)
            {
                // D-C, pause of 24h to under 45h: it goes right, unless it is longer than the left
                // max2 but no longer than both right maxima, in which case it goes left. From 45
                // hours up, it goes right.
                if (wrAct.trafficActivity.Duration >= ts24h && wrAct.trafficActivity.Duration < ts45h)
                {
                    if (wrAct.trafficActivity.Duration <= leftFortnight.max2.trafficActivity.Duration)
                    {
                        wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                        asignar = asignar + "    Case 7a1. C in the right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                        return; //a
                    }
                    else
                    {
                        if (wrAct.trafficActivity.Duration <= rightFortnight.max1.trafficActivity.Duration
                       && wrAct.trafficActivity.Duration <= rightFortnight.max2.trafficActivity.Duration)
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                            asignar = asignar + "    Case 7a2. D in the left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //b
                        }
                        else
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                            asignar = asignar + "    Case 7a3. C in the right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //c
                        }
                    }
                }
                else
                {
                    if (wrAct.trafficActivity.Duration >= ts45h)
                    {
                        wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                          asignar = asignar + "    Case 7b. C in the right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                        return; //d
                    }
                }
            }//Finnn D-C
            if (leftKof == KindOfFortNight.C && rightKof == KindOfFortNight.D)
            {
                // C-D mirrors D-C, with left and right swapped throughout.
                if (wrAct.trafficActivity.Duration >= ts24h && wrAct.trafficActivity.Duration < ts45h)
                {
                    if (wrAct.trafficActivity.Duration <= rightFortnight.max2.trafficActivity.Duration)
                    {
                        wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                           asignar = asignar + "    Case 7a1. C in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                        return; //a
                    }
                    else
                    {

                        if (wrAct.trafficActivity.Duration <= leftFortnight.max1.trafficActivity.Duration
                       && wrAct.trafficActivity.Duration <= leftFortnight.max2.trafficActivity.Duration)
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                            asignar = asignar + "    Case 7a2. D in the Right.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //b
                        }
                        else
                        {
                            wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                            asignar = asignar + "    Case 7a3. C in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                            return; //c
                        }
                    }
                }
                else
                {
                    if (wrAct.trafficActivity.Duration >= ts45h)
                    {
                        wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                           asignar = asignar + "    Case 7b. C in the Left.\t\t Assigned W:" + wrAct.assignedWeekIx;
                        return; //d
                    }
                }
            }//Finnn C-D
            // O-O and A-A compare the two weeks' own maxima from weekMaximuns. The pause goes to
            // the week with the smaller maximum, ties to the end week. Example: 30h in the start
            // week and 50h in the end week give the start week.
            if ((leftKof == KindOfFortNight.O && rightKof == KindOfFortNight.O) ||
                (leftKof == KindOfFortNight.A && rightKof == KindOfFortNight.A))
            {
                if (weekMaximuns[ChronologicalWeekIndex(wrAct.trafficActivity.Start)]
                    < weekMaximuns[ChronologicalWeekIndex(wrAct.trafficActivity.End)])
                { //left
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.Start);
                    asignar = asignar + "    Case 1. OO or AA. Min in the left.\t Assigned W:" + wrAct.assignedWeekIx;
                    return;
                }
                else
                {
                    wrAct.assignedWeekIx = ChronologicalWeekIndex(wrAct.trafficActivity.End);
                    asignar = asignar + "    Case 1. OO or AA. Min in the right.\t Assigned W:" + wrAct.assignedWeekIx;
                    return;
                }
            }//Finnn  O-O    	
            /////////////////////-------------------------............-------------------FIN PROCESADO
        }

        /// <summary>
        /// A Method for assign weekMaxPairs. It uses Nat & chronological weeks
        /// </summary>
        public void WeekMaxiPairs()
        {
            //Pair reset
            for (int i = 0; i < this.numberOfWeeks - 1; i++)
            {
                // Rebuilds max1 and max2 of every pair from scratch; the two count fields are
                // assigned to themselves, so the 24-hour counts survive. Writing through
                // weekMaxPairs[i] changes the array element in place, even though MaxPair is a
                // struct.
                this.weekMaxPairs[i].max1 = new WrmTrafficActivity(new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue), WrmTrafficActivity.PauseType.total);
                this.weekMaxPairs[i].max2 = new WrmTrafficActivity(new TraficActivity(TraficActivity.enumActivity.Paus, DateTime.MinValue, DateTime.MinValue), WrmTrafficActivity.PauseType.total);
                this.weekMaxPairs[i].startingOIP = this.weekMaxPairs[i].startingOIP;
                this.weekMaxPairs[i].endingOIP = this.weekMaxPairs[i].endingOIP;
            }

            for (int i = 0; i < this.numberOfWeeks - 1; i++)
            //for each week. ultimo = weeks-1
            {
                foreach (WrmTrafficActivity paus in this)
                {
                    // A pause counts for pair i when it is assigned to week i or i + 1, or when it
                    // lies wholly within the 14 days from weekStart(i), so one pause can feed two
                    // pairs. Strict comparisons keep the earlier of equal pauses as max1. Example:
                    // durations 50, 30, 50 leave max1 as the first 50 and max2 as the second 50.
                    if (paus.assignedWeekIx == i || paus.assignedWeekIx == (i + 1) ||
                        (paus.trafficActivity.Start >= this.weekStart(i) &&
                        paus.trafficActivity.End <= this.weekStart(i).AddDays(14))
                    )//ATENCIÓN AQUÍ... EN PRINCIPIO ESTO ESTA BIEN PERO....
                     //DE CUALQUIER FORMA SI OCURRIERA ALGO RARO SIEMPRE DEJARÍA
                     //LA PAUSA PARA PROCESAR MENOS... POR AÑADIR PROCESADORA CAPA
                    {//assignedWeekIx == i: semanas a comparar está el máximo semanal
                        if (paus.trafficActivity.Duration > weekMaxPairs[i].max1.trafficActivity.Duration)
                        {
                            this.weekMaxPairs[i].max2 = this.weekMaxPairs[i].max1;
                            this.weekMaxPairs[i].max1 = paus;
                        }
                        else if (paus.trafficActivity.Duration > weekMaxPairs[i].max2.trafficActivity.Duration)
                        {
                            this.weekMaxPairs[i].max2 = paus;
                        }
                    }

                }//End Foreach

            }//End For (weeks)            
        }
        #endregion

        #region Print regions

        /// <summary>
        /// Rewrites the box with one line per pause: position, start, end, duration as
        /// hours:minutes, assigned week, chronological week and type. It adds "variante" when the
        /// assigned week differs from the chronological one. Each line looks up the item's position
        /// again with indexOf.
        /// </summary>
        public void PrintCompleteCollection(RichTextBox tBox)
        {
            float pixel = 20;
            pixel = pixel + 20;
            tBox.Clear();
            foreach (WrmTrafficActivity act in List)
            {
                tBox.Text = tBox.Text + indexOf(act) + "-   " + act.trafficActivity.Start + "\t" + act.trafficActivity.End + "\t" + ((int)act.trafficActivity.Duration.TotalHours).ToString() + ":" + act.trafficActivity.Duration.Minutes.ToString()
                    + "\t    " + act.assignedWeekIx + "\t   " + act.chronologicWeekIndex + "\t\t" + act.ptype;
                if (act.assignedWeekIx != act.chronologicWeekIndex)
                {
                    tBox.Text = tBox.Text + "\t variante";
                }
                tBox.Text = tBox.Text + "\r\n";
                pixel = pixel + 20;
            }
        }

        /// <summary>
        /// Shows the group listing made before FilterTheEles during the last run.
        /// </summary>
        public void PrintSubperiods(TextBox tBox)
        {
            tBox.Clear();
            tBox.Text = subperiods;
        }

        /// <summary>
        /// Shows the group listing made after FilterTheEles, which a maintainer can compare with
        /// PrintSubperiods to see what the filter removed.
        /// </summary>
        public void PrintFilteredSubperiods(TextBox tBox)
        {
            tBox.Clear();
            tBox.Text = filteredSubperiods;
        }

        /// <summary>
        /// Joins elesReport and desReport into infrisLAndD and shows it. The L list here is the
        /// unfiltered one written while Ls were created.
        /// </summary>
        public void PrintEles(TextBox tBox)
        {
            tBox.Clear();
            this.infrisLAndD = "----- ELES ------------------------------------------------------------------------------------------------------------ \r\n\r\n" + elesReport + "\r\n----- DES  ------------------------------------------------------------------------------------------------------------ \r\n\r\n" + desReport;
            tBox.Text = this.infrisLAndD;
        }

        /// <summary>
        /// Shows the AssignWeekIndex log: each placed pause, its chronological week, the kinds on
        /// each side and the case that chose its week.
        /// </summary>
        public void PrintTraces(TextBox tBox)
        {
            tBox.Clear();
            tBox.Text = this.asignar;
        }

        /// <summary>
        /// Shows the one-line-per-pair report with maxima, kind, Ls and Ds created.
        /// </summary>
        public void PrintReport(TextBox tBox)
        {
            tBox.Clear();
            tBox.Text = this.fortnightReport;
        }

        /// <summary>
        /// Unlike the other Print methods, this one changes state. OldFilterTheEles removes Ls from
        /// totalEles and shortByDuration reorders it, so totalEles stays filtered and reordered
        /// after the call.
        /// </summary>
        public void PrintEles2(TextBox tBox)
        {
            tBox.Clear();
            this.OldFilterTheEles();
            this.totalEles.shortByDuration();
            this.infrisLAndDFiltered = this.directInfriReport + "\r\n----- ELES ---------------------------------------------------------------------------------------------------- \r\n\r\n";
            foreach (eleTrafficActivity p2 in totalEles)
            {
                this.infrisLAndDFiltered = this.infrisLAndDFiltered + "L (" + p2._index + ")\t"
                    + ((int)p2.Duration.TotalHours).ToString() + ":" + p2.Duration.Minutes.ToString() + "\tInicio: " + p2.Start.ToString()
                    + "\tFin: " + p2.End.ToString() + "\r\n";
            }
            this.infrisLAndDFiltered = infrisLAndDFiltered + "\r\n----- DES --------------------------------------------------------------------------------------------------------- \r\n\r\n" + desReport;
            tBox.Text = infrisLAndDFiltered;
        }

        /// <summary>
        /// Sets the text without calling Clear first and shows every compensation trial of the last
        /// run.
        /// </summary>
        public void PrintCompensation(TextBox tBox)
        {
            tBox.Text = this.automaticAssignation;
        }

        /// <summary>
        /// Shows the direct infringements followed by each group's compensation result, as built at
        /// the end of CalculateWeeklyRestMinoration.
        /// </summary>
        public void PrintCompensationInfringements(TextBox tBox)
        {
            tBox.Text = this.compensationInfriReport;
        }

        #endregion

        /// <summary>
        /// Describes one pair of consecutive weeks starting at week fortnightIx. It holds the two
        /// longest pauses counted for those weeks, with max1 never shorter than max2 after
        /// WeekMaxiPairs. It also holds the counts and recorded times of 24-hour-or-longer source
        /// pauses that start or end in those weeks, which GetKindOfFortNight reads for the O test.
        /// </summary>
        public struct MaxPair
        {
            public WrmTrafficActivity max1;
            public WrmTrafficActivity max2;
            /// <summary>
            /// The number of 24-hour-or-longer source pauses credited to this pair by their start;
            /// only 0 or 1 can lead to O.
            /// </summary>
            public int startingOIP;
            /// <summary>
            /// Holds the start of the most recently credited 24-hour pause in source order, because
            /// every credit overwrites it.
            /// </summary>
            public DateTime First24hStart24h;
            public DateTime First24hEnd24h;
            public int endingOIP;
            /// <summary>
            /// The first week of the pair. With weekStart, it gives the pair's 14-day span.
            /// </summary>
            public int fortnightIx;
        }// End structure
    }//End Collection
}
