/*
 * Splits the activities that start inside a period into work stretches and qualifying breaks, then
 * finds the stretch with the most work. Calc reads the activities once as a small state machine.
 * The Rest state collects work time, the Paus state begins once accumulated pause time reaches
 * minWorkPause, and Standby or None left unchanged count as neither. Each change of state closes
 * the previous stretch, either as a WorkPeriode or, through AddPauseActivity, as a pause entry.
 * CalcActivityStandBy decides, for each law, how availability and unknown activities count.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements.DriverRules
{
    public class WorkPauses
    {
        /// <summary>
        /// Returns the recorded pauses in the order they close. The out values give every work
        /// stretch, the largest work total and the stretch holding it (null if none is above zero),
        /// the summed pause time, and the span from the first pause to the last.
        /// </summary>
        static public List<TraficActivity> Calc(List<TraficActivity> activities, TraficActivity peri,LawSettings lawSettings, TimeSpan minWorkPause, TimeSpan minPartialPause, bool isShortPauseAsWork, bool displayUTC, out List<WorkPeriode> workPeriodes, out TimeSpan workMax, out TimeSpan pauseSum, out TraficActivity pauseRange, out WorkPeriode badWork, TimeZoneInfo timeZoneInfo)
        {
            workPeriodes = new List<WorkPeriode>();
            pauseRange = new TraficActivity(displayUTC, timeZoneInfo);
            badWork = null;

            TraficActivity activity = null;

            // A zero-length marker in the Rest state, so the first work stretch begins at the
            // period start even when the first activity starts later.
            TraficActivity start = new TraficActivity(TraficActivity.enumActivity.Rest, peri.StartUtc, peri.StartUtc, displayUTC, timeZoneInfo);

            TraficActivity.enumActivity currentActivity = TraficActivity.enumActivity.Rest;
            TraficActivity.enumActivity previousActivity = TraficActivity.enumActivity.Rest;
            List<TraficActivity> sumPauses = new List<TraficActivity>();
            TimeSpan sumWork = TimeSpan.Zero;
            TimeSpan sumPause = TimeSpan.Zero;

            // currentActivity is not reset for each activity, so an activity that changes nothing,
            // such as a pause below minPartialPause, keeps the state it found.
            for (int i = 0; i < activities.Count; i++)
            {
                activity= activities.Get(i);
                // Activities starting before the period are skipped whole. The first one starting
                // at or after the period end stops the loop and stays in activity for the closing
                // step.
                if (activity.StartUtc < peri.StartUtc) continue;
                if (activity.StartUtc >= peri.EndUtc)
                {
                    break;
                }

                switch (activity.Activity)
                {
                    case TraficActivity.enumActivity.Paus:
                        bool isShortPause = false;
                        if (isShortPauseAsWork)
                        {
                            if (activity.Duration.TotalMinutes < 15)
                            {
                                currentActivity = TraficActivity.enumActivity.Rest;
                                sumWork += activity.Duration;
                                isShortPause = true;
                            }
                        }

                        // Partial pauses add up across work stretches, because sumPause is cleared
                        // only when a pause is recorded. With minPartialPause at 15 min and
                        // minWorkPause at 45 min, a 15-minute pause, then driving, then a
                        // 30-minute pause reaches 45 and switches to Paus at the second pause.
                        if (!isShortPause && activity.Duration >= minPartialPause)
                            sumPause += activity.Duration;

                        // This is checked even after a short pause counted as work, so if the sum
                        // already reaches minWorkPause the state stays Paus.
                        if (sumPause >= minWorkPause)
                            currentActivity = TraficActivity.enumActivity.Paus;
                        break;

                    case TraficActivity.enumActivity.Drive:
                    case TraficActivity.enumActivity.Work:
                        sumWork += activity.Duration;
                        currentActivity = TraficActivity.enumActivity.Rest;
                        break;
                    case TraficActivity.enumActivity.Standby:
                    // The state starts as the activity's own type; unless CalcActivityStandBy
                    // changes it, the stretch counts as neither work nor pause.
                    case TraficActivity.enumActivity.None:
                        currentActivity = activity.Activity;

                        CalcActivityStandBy(lawSettings, minWorkPause, minPartialPause, activity, ref currentActivity, ref sumWork, ref sumPause);                      
                        break;

                   
                }
                
                // Totals already include the current activity, so a Drive that ends a pause adds
                // its time to the next work stretch, which starts at this activity.
                if (currentActivity != previousActivity)
                {
                    if (previousActivity == TraficActivity.enumActivity.Paus)
                    {
                        sumPause = AddPauseActivity(minWorkPause, timeZoneInfo, activity, start, sumPauses, sumPause, displayUTC);
                    }
                    else if (previousActivity == TraficActivity.enumActivity.Rest)
                    {
                        WorkPeriode work = new WorkPeriode(start.Start, activity.Start, sumWork);
                        workPeriodes.Add(work);
                        sumWork = TimeSpan.Zero;
                    }
                    start = activity;
                    previousActivity = currentActivity;
                }
            }
            // Closes the last open stretch or break. activity is the last one read; it ends the
            // stretch only if it stopped the loop, else (read none or ran out) it runs to the period end.
            if (start.StartUtc < peri.EndUtc)
            {
                if (previousActivity == TraficActivity.enumActivity.Paus)
                {
                    // When no activity stopped the loop, a zero-length marker at the period end
                    // closes the pause.
                    sumPause = AddPauseActivity(minWorkPause, timeZoneInfo, activity.StartUtc >= peri.EndUtc ? activity : new TraficActivity(TraficActivity.enumActivity.Rest, peri.EndUtc, peri.EndUtc, displayUTC, timeZoneInfo), start, sumPauses, sumPause, displayUTC);
                }
                
                // With no activity inside the period, this still adds one stretch that covers the
                // whole period with zero work.
                if (previousActivity == TraficActivity.enumActivity.Rest || previousActivity == TraficActivity.enumActivity.Work)
                {
                    WorkPeriode work = new WorkPeriode(start.Start, activity?.StartUtc >= peri.EndUtc ? activity.Start : peri.End, sumWork);
                    if (activity?.StartUtc > peri.EndUtc)
                    {
                        //la dernière activité sort de la période, on force la fin
                        work.End = peri.End;
                    }
                    workPeriodes.Add(work);
                    sumWork = TimeSpan.Zero;
                }
            }

            //Total pause
            pauseSum = TimeSpan.Zero;
            // When no pause was recorded, the range covers the whole period and pauseSum stays
            // zero.
            if (sumPauses.Count == 0)
            {
                pauseRange.StartUtc = peri.StartUtc;
                pauseRange.EndUtc = peri.EndUtc;
            }
            else
            {
                // MinValue marks the start as unset, so the first pause sets it; each later pause
                // overwrites the end.
                pauseRange.StartUtc = DateTime.MinValue;
                foreach (TraficActivity pauseData in sumPauses)
                {
                    pauseSum += pauseData.Duration;

                    if (pauseRange.StartUtc == DateTime.MinValue)
                        pauseRange.StartUtc = pauseData.StartUtc;

                    pauseRange.EndUtc = pauseData.EndUtc;
                }
            }

            //Durée de travail max
            workMax = TimeSpan.Zero;

            foreach (WorkPeriode workData in workPeriodes)
            {
               
                // Work is recomputed from the full activity list within the stretch bounds, so the
                // law-specific additions below apply.
                TimeSpan work = DurationCalculation.Duration(activities, TraficActivity.enumActivity.Work, workData.Start, workData.End, displayUTC, timeZoneInfo)+ DurationCalculation.Duration(activities, TraficActivity.enumActivity.Drive, workData.Start, workData.End, displayUTC, timeZoneInfo);
                if (lawSettings.Law == Laws.France_CE_561_2006 || lawSettings.Law == Laws.France_CE_3821_85 || lawSettings.Law == Laws.France_EU_165_2014)
                {
                    //En France, on prend en compte la disponibilité
                    work += DurationCalculation.Duration(activities, TraficActivity.enumActivity.Standby, workData.Start, workData.End, displayUTC, timeZoneInfo) + DurationCalculation.Duration(activities, TraficActivity.enumActivity.None, workData.Start, workData.End, displayUTC, timeZoneInfo);
                }
                // The strict comparison keeps the earliest stretch when two totals are equal.
                if (work > workMax)
                {
                    workMax = work;
                    badWork = workData;
                }
            }

            return sumPauses;
        }

   
        static TimeSpan  AddPauseActivity(TimeSpan minWorkPause, TimeZoneInfo timeZoneInfo, TraficActivity currentActivity, TraficActivity previousActivity, List<TraficActivity> pauses, TimeSpan sumPause, bool displayUTC)
        {
            // Records the pause from the activity that opened it to the activity that closes it,
            // then clears the sum; below minWorkPause the sum is returned unchanged and carries
            // forward.
            if (sumPause >= minWorkPause)
            {
                TraficActivity pausedata = new TraficActivity(TraficActivity.enumActivity.Paus,
                        previousActivity.StartUtc, currentActivity.StartUtc,displayUTC, timeZoneInfo);

                pauses.Add(pausedata);
                sumPause = TimeSpan.Zero;
            }
            return sumPause;
        }

        /// <summary>
        /// Appliquer les règles sur les activités Availability / Unknown
        /// </summary>
        static void CalcActivityStandBy(LawSettings lawSettings, TimeSpan minWorkPause, TimeSpan minPartialPause, TraficActivity currentActivity, ref TraficActivity.enumActivity Activity, ref TimeSpan sumWork, ref TimeSpan sumPause)
        {
            // Under the three French laws, availability counts as work and unknown time counts as
            // pause.
            if (lawSettings.Law == Laws.France_CE_561_2006 || lawSettings.Law == Laws.France_CE_3821_85 || lawSettings.Law == Laws.France_EU_165_2014)
            {
                //EN France, Disponibilité compte comme de l'activité
                if (currentActivity.Activity == TraficActivity.enumActivity.Standby)
                {
                    sumWork += currentActivity.Duration;
                    Activity = TraficActivity.enumActivity.Rest;
                }
                //Et il faut compter des pauses et du repos
                if (currentActivity.Activity == TraficActivity.enumActivity.None)
                {
                    if (currentActivity.Duration >= minPartialPause)
                        sumPause += currentActivity.Duration;

                    if (sumPause >= minWorkPause)
                        Activity = TraficActivity.enumActivity.Paus;
                }
            }
            else if (lawSettings.Law != Laws.France_BIT_2016)
            {
                //on différencie en fonction du type d'événement
                if (currentActivity.Activity == TraficActivity.enumActivity.Standby
                 || currentActivity.Activity == TraficActivity.enumActivity.None)
                {

                    // Under France_BIT_2016 nothing changes here. Under other laws, availability
                    // or unknown time counts toward pauses only for these start-event kinds;
                    // otherwise it stays outside both work and pause.
                    if (currentActivity.StartEvent.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.DriverStandby
                        || currentActivity.StartEvent.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.Attente
                        || currentActivity.StartEvent.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.DriverPause
                        || currentActivity.StartEvent.EventType == EventTypes.AvailabilityMode)
                    {
                        if (currentActivity.Duration >= minPartialPause)
                            sumPause += currentActivity.Duration;

                        if (sumPause >= minWorkPause)
                            Activity = TraficActivity.enumActivity.Paus;
                    }
                }
            }
        }
    }
}
