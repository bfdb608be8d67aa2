#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Interfaces;
using DradeVik.Tplus.Server;
#if TPLUS_SQLSERVER // the SQL Server CLR assembly's own entities; the client build (015's engine) runs on 034's
using Tplus.SQLServer.Entities.Collections;
#else
using DradeVik.Tplus.Entities.Collections;
#endif
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

#endregion

namespace Tplus.Server.CommonInfringments
{
  /// <summary>
  /// static class to calc driver rests from events within a given range
  /// </summary>
  public static class DriverRestsCalculation
  {

    /// <summary>
    /// runs the calculation of driver rests in the given range
    /// </summary>
    /// <param name="events">collection of all events</param>
    /// <param name="parms">Laws to calculate rests</param>
    /// <param name="pauses">collection of all pauses, will be filled and sorted from events and ferries (internal used)</param>
    /// <param name="firstDayStart">The start (first event) of the first day </param>
    /// <param name="ferryTrains">collection of all ferries, all pauses longer than 45 minutes within a range of 120 minutes around a ferry are merged to one (internal used)</param>
    /// <param name="from">range from</param>
    /// <param name="to">range to</param>
    /// <param name="firstNoPauseEvent">first event that is no pause, to calculate the rests after the last rest</param>
    /// <returns>List of rests</returns>
    public static List<RestTime> CalcDriverRestTimes(IDriverEventsCursor events, LawInterpretationParameters parms, List<EventElement> pauses, List<EventElement> ferryTrains, DateTime from, DateTime to, DateTime firstDayStart, NationNumeric driverCountry, out DateTime firstNoPauseEvent, bool isPoliceControlIxvoVia = false, bool isForVehicleView = false)
    {
      // driver rests will be stored here..
      List<RestTime> driverRests;
      RestTimeCalcHelper helper = null;

      // The out value is set before the null check so callers always get a defined value,
      // SqlDateTime.MinValue, even when there are no events.
      firstNoPauseEvent = SqlDateTime.MinValue.Value;
      driverRests = new List<RestTime>(pauses.Count);

      if (events == null)
      {
        return driverRests;
      }

      events.Reset();
      helper = new RestTimeCalcHelper(parms);

      //first of all set the start of the first day, is used in functions BuildPauses below
      //and calc the next shift start
      helper.currentShiftStart = firstDayStart;

      //if given range starts more than 22 days after driver 
      //introduction, we have to go back to calc split rest...
      helper.extend_from = DateTime.MinValue;
      // The range is widened by 22 days on each side so rests that straddle the edges and the
      // weekly short-rest counting can be worked out. The guards stop AddDays from leaving the
      // DateTime range, which would throw.
      if (from > DateTime.MinValue.AddDays(22))
      {
        helper.extend_from = from.AddDays(-22);
      }

      helper.extend_to = to;

      //check for max date
      if (helper.extend_to == DateTime.MinValue)
      {
        helper.extend_to = DateTime.MaxValue;
      }
      else if (to < DateTime.MaxValue.AddDays(-22))
      {
        helper.extend_to = to.AddDays(22);
      }

      pauses.Clear();
      // BuildPauses fills 'pauses' in place and moves firstNoPauseEvent forward. The list must be
      // emptied first because the caller's list may still hold pauses from an earlier run.
      ShiftPeriodes.BuildPauses(events, ferryTrains, pauses, ref firstNoPauseEvent, parms, helper.extend_from, helper.extend_to, false, isForVehicleView, driverCountry);

      // Count of reduced rests in the current week. Each classifier increments it and resets it to
      // zero when a rest reaches WeekRestReduced.
      helper.numberOfShortRestsInWeek = 0;

      // loop pauses to make minimal, ordinary ... rests
      //-------------------------------------------------
      for (int pauseIdx = 0; pauseIdx < pauses.Count; pauseIdx++)
      {
        EventElement actPause = pauses[pauseIdx];

        //if rest is before actual shift, we skip this rest
        if (actPause.End <= helper.currentShiftStart)
        {
          continue;
        }

        //next day start will be start of actual pause
        helper.startRange = actPause.Start;

        //calc end of range current pause start plus 24 h
        helper.endRange = actPause.Start.AddHours(24);

        //use the start of the actual day..
        helper.dayStart = helper.currentShiftStart;

        //End and Start of day can never be out of pause - period
        if (helper.dayStart < pauses[0].Start)
        {
          helper.dayStart = pauses[0].Start;
        }

        helper.dayEnd = helper.dayStart.AddHours(24);

        //shorten endRange if 24 h are over
        if (helper.dayEnd < helper.endRange)
        {
          helper.endRange = helper.dayEnd;
        }

        //calc all pauses with no pause, generates faulty rest if no pause in 24 hours, replaces 0 length - ordinary rest
        if (CheckPeriodsWithNoPauses(driverRests, actPause, helper))
        {
          continue;
        }

        //check events in given range (start + 24 h or to next remaining 24 h for rest 
        helper.hasDriverDrive = actPause.HasDriverDrive;
        helper.hasFerryTrain = actPause.HasFerryTrain;
        helper.hasOutOfScope = actPause.HasOutOfScope;
        helper.ferryTrainAt = DateTime.MinValue;
        helper.isInternational = actPause.IsInternational;
        helper.paus = null;

        // Team checks use the shorter TeamPeriodLength window counted from the shift start instead
        // of 24 h.
        DateTime endTeamRange = helper.currentShiftStart + helper.Parameters.TeamPeriodLength;
        //find pause with longest duration in team phase range (15 first hours of day)

        EventElement teamPause = GetTeamPause(pauses, endTeamRange, pauseIdx);

        //calc if it was a possible team drive..
        helper.possiblyTeam = CheckIfTeamDriveUntilPauseStart(events, helper.dayStart, teamPause.Start, helper.startRange);

        // A possible team day narrows the search window to TeamPeriodLength, counted from the
        // pause and capped by the day start.
        if (helper.possiblyTeam)
        {
          //adjust endRange
          helper.endRange = actPause.Start + helper.Parameters.TeamPeriodLength;
          helper.dayEnd = helper.dayStart + helper.Parameters.TeamPeriodLength;
          if (helper.dayEnd < helper.endRange)
          {
            helper.endRange = helper.dayEnd;
          }
        }

        // The classifiers are tried in a fixed order: ferry/train, split, team, ordinary, short,
        // minimal, faulty. The first that returns true claims the day, so changing the order
        // changes which class a pause receives.
        if (FerryTrainInterruptedRest(driverRests, ferryTrains, pauses, helper, ref pauseIdx))
        {
          continue;
        }

        helper.bPaus1 = null;
        helper.bPaus2 = null;

        if (SplitRestTime(driverRests, pauses, helper, ref pauseIdx))
        {
          continue;
        }

        if (TeamDriverRest(driverRests, pauses, helper, teamPause, endTeamRange, ref pauseIdx))
        {
          continue;
        }

        // ---- normal calc ----
        // ---------------------
        OtherSingleRestsInsideRange(pauses, helper, ref pauseIdx);

        if (OrdinaryRestLastOcurrence(driverRests, pauses, helper, ref pauseIdx))
        {
          continue;
        }

        if (OrdinaryRestPreviousOcurrence(driverRests, pauses, helper, ref pauseIdx))
        {
          continue;
        }

        if (ShortRestLastOcurrence(driverRests, pauses, helper, ref pauseIdx))
        {
          continue;
        }

        if (ShortRestPreviousOcurrence(driverRests, pauses, helper, ref pauseIdx))
        {
          continue;
        }

        if (MinimalRestLastOcurrence(driverRests, pauses, helper, ref pauseIdx, isPoliceControlIxvoVia))
        {
          continue;
        }

        //  ----- faulty -------
        // --------------------
        FaultyRestTime(driverRests, pauses, helper, ref pauseIdx, isPoliceControlIxvoVia);
      }

      //LOOP END-----------------------------

      return driverRests;
    }

    public static List<EventElement> BuildDrivePeriods(List<RestTime> rests, LawInterpretationParameters parms, DateTime firstNoPauseEvent)
    {
      // build drive periods
      List<EventElement> drivePeriods = new List<EventElement>();

      EventElement eEnd;
      RestTime prevResult = null;

      foreach (RestTime result in rests)
      {
        // A faulty rest shorter than PeriodeBreakMin does not split driving. The drive period goes
        // on across it, and prevResult is not moved forward.
        if ((result.itype == RestTime.RestType.IFault || result.itype == RestTime.RestType.IFaultTeam) && result.TotalDuration < parms.PeriodeBreakMin)
        {
          continue;
        }

        if (prevResult != null)
        {
          eEnd = new EventElement(prevResult.End, result.Start);
        }
        else
        {
          // The first drive period starts at the first non-pause event, not at the range start.
          eEnd = new EventElement(firstNoPauseEvent, result.Start);
        }

        // A negative duration means the rests overlap. No drive period is written, but prevResult
        // still moves forward.
        if (eEnd.DurationMin >= 0)
        {
          // For a split rest the drive period ends at the end of the first interruption, so the
          // first part of the split rest counts inside the driving period rather than ending it.
          if (result.itype == RestTime.RestType.ISplited)
          {
            eEnd.End = result.Interuption1End;
          }

          // DateTime to SQL server could not store more that miliseconds..
          // remove seconds
          if (eEnd.Start.Second > 0)
          {
            eEnd.Start = eEnd.Start.AddSeconds(-eEnd.Start.Second);
          }

          if (eEnd.End.Second > 0)
          {
            eEnd.End = eEnd.End.AddSeconds(60 - eEnd.End.Second);
          }

          if (result.MappedWeeklyRest != null)
          {
            eEnd.NeighbourWeeklyRest = result;
          }
          
          // The ferry flag marks only rests classed as ferry/train. It is not taken from the
          // HasFerryTrain flag collected from the pauses.
          eEnd.HasFerryTrain = result.itype == RestTime.RestType.IFerry;
          drivePeriods.Add(eEnd);
        }

        prevResult = result;
      }

      return drivePeriods;
    }


    /// <summary>
    /// checks if the actual pause follows more than 24 hours after the last shift
    /// (makes faulty rest)
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="actPause">the actual pause</param>
    /// <param name="helper">helper to calculate all rests</param>
    public static bool CheckPeriodsWithNoPauses(List<RestTime> driverRestsList, EventElement actPause, RestTimeCalcHelper helper)
    {
      bool bFaultrest = false;

      // Every full 24 h with no pause start produces one faulty rest, and the day moves forward 24
      // h. For example, a day starting at 06:00 with the next pause at 08:00 two days later gives
      // two faulty rests.
      while (helper.dayStart.AddHours(24) <= actPause.Start)
      {
        RestTime res = new RestTime(RestTime.RestType.IFault)
        {
          Start = helper.dayEnd,
          End = helper.dayEnd,
          dayStart = helper.dayStart,
          dayEnd = helper.dayEnd,
          NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek,
          IsInternational = helper.isInternational
        };

        // Rests that fall outside the widened range are not stored, but the day still moves
        // forward so later days stay aligned.
        if (
          (res.End > helper.extend_from && res.End < helper.extend_to) ||
          (res.Start > helper.extend_from && res.Start < helper.extend_to))
        {
          res.HasDriverDrive = actPause.HasDriverDrive;
          res.HasFerryTrain = actPause.HasFerryTrain;
          res.HasOutOfScope = actPause.HasOutOfScope;
          driverRestsList.Add(res);
        }

        helper.dayStart = helper.dayStart.AddHours(24);
        helper.dayEnd = helper.dayEnd.AddHours(24);
        bFaultrest = true;
      }

      if (bFaultrest)
      {
        // After faulty days the next day begins at the end of this pause, and the pause is classed
        // by length alone. Ordinary rests do not increase the short-rest counter.
        if (helper.dayStart.AddHours(24) > actPause.Start)
        {
          helper.dayStart = actPause.End;
          helper.endRange = actPause.End.AddHours(24);

          if (actPause.DurationMin >= helper.Parameters.PeriodeBreakMin.TotalMinutes)
          {
            RestTime res;

            if (actPause.DurationMin < helper.Parameters.PeriodeBreakShort.TotalMinutes)
            {
              res = new RestTime(RestTime.RestType.Iminimal) { NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek };
            }
            else if (actPause.DurationMin < helper.Parameters.PeriodeBreakOrdinary.TotalMinutes)
            {
              res = new RestTime(RestTime.RestType.Ishort) { NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek };
            }
            else
            {
              res = new RestTime(RestTime.RestType.IOrdinary) { NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek };
            }

            res.Start = actPause.Start;
            res.End = actPause.End;
            res.dayStart = actPause.Start;
            res.dayEnd = actPause.Start;
            res.HasDriverDrive = actPause.HasDriverDrive;
            res.HasFerryTrain = actPause.HasFerryTrain;
            res.HasOutOfScope = actPause.HasOutOfScope;
            res.IsInternational = actPause.IsInternational;
            driverRestsList.Add(res);
            helper.currentShiftStart = helper.dayStart;
            return true;
          }

          return false;
        }
      }

      // The search window must not go past the end of the current day.
      if (helper.dayEnd < helper.endRange)
      {
        helper.endRange = helper.dayEnd;
      }

      return false;
    }


    /// <summary>
    /// checks if a ferry train pause interrupts the rest
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="ferryTrains">the collection of ferry trains</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool FerryTrainInterruptedRest(List<RestTime> driverRestsList, List<EventElement> ferryTrains,
                                                 List<EventElement> pauses, RestTimeCalcHelper helper, ref int startIdx)
    {
      bool bFerryTrainUsed = false;
      int lPause;

      helper.ferryTrainAt = (DateTime)SqlDateTime.MinValue;

      // no split rest possible in CH 1198
      if (helper.Parameters.Rulename == Laws.CH_ARV2_98 || helper.Parameters.Rulename == Laws.CH_ARV2_98_100pTaxi || helper.Parameters.Rulename == Laws.ArbZG_DE)
      {
        return false;
      }

      foreach (EventElement eFerry in ferryTrains)
      {
        if ((eFerry.Start.AddMinutes(10) >= helper.startRange) && (eFerry.Start <= helper.endRange + helper.Parameters.FerryLoad))
        {
          bFerryTrainUsed = true;
          helper.ferryTrainAt = eFerry.Start;
          break;
        }

        // This assumes ferryTrains is sorted by start, so the search can stop at the first
        // crossing that starts too late.
        if (eFerry.Start > helper.endRange + helper.Parameters.FerryLoad)
        {
          break;
        }
      }

      var bPaus1 = new EventElement(SqlDateTime.MinValue.Value, 0);
      var bPaus2 = new EventElement(SqlDateTime.MinValue.Value, 0);
      var bPaus3 = new EventElement(SqlDateTime.MinValue.Value, 0);
      bool bPauseForFerry = false;
      if (bFerryTrainUsed)
      {
        for (int i = startIdx; i < pauses.Count && pauses[i].Start < helper.endRange; i++)
        {
          EventElement actP1 = pauses[i];

          // Pauses that end more than 45 min before the crossing are not part of the ferry rest.
          if (actP1.End < helper.ferryTrainAt.AddMinutes(-45))
          {
            continue;
          }

          lPause = actP1.DurationMin;

          helper.hasDriverDrive |= actP1.HasDriverDrive;
          helper.hasFerryTrain |= actP1.HasFerryTrain;
          helper.hasOutOfScope |= actP1.HasOutOfScope;
          helper.isInternational |= actP1.IsInternational;

          // A pause running past the window end counts only up to endRange.
          if (helper.endRange < actP1.End)
          {
            lPause = (int)(helper.endRange - actP1.Start).TotalMinutes;
          }

          // Keeps the three longest pauses. Each new pause is checked only against the slot that
          // is currently shortest.
          if (bPaus1.DurationMin <= bPaus2.DurationMin && bPaus1.DurationMin <= bPaus3.DurationMin)
          {
            if (bPaus1.DurationMin <= lPause)
            {
              bPaus1 = new EventElement(actP1.Start, lPause, i);
              bPaus1.IsInternational = actP1.IsInternational;
            }
          }
          else if (bPaus2.DurationMin <= bPaus1.DurationMin && bPaus2.DurationMin <= bPaus3.DurationMin)
          {
            if (bPaus2.DurationMin <= lPause)
            {
              bPaus2 = new EventElement(actP1.Start, lPause, i);
              bPaus2.IsInternational = actP1.IsInternational;
            }
          }
          else if (bPaus3.DurationMin <= lPause)
          {
            bPaus3 = new EventElement(actP1.Start, lPause, i);
            bPaus3.IsInternational = actP1.IsInternational;
          }

          if (bPaus1.DurationMin + bPaus2.DurationMin + bPaus3.DurationMin >= helper.Parameters.PeriodeBreakOrdinary.TotalMinutes)
          {
            break;
          }
        }

        if (bPaus1.DurationMin + bPaus2.DurationMin + bPaus3.DurationMin >= helper.Parameters.PeriodeBreakOrdinary.TotalMinutes)
        {
          // sort two times because of overlapping
          // long - short - long
          if (bPaus3.Start < bPaus2.Start)
          {
            var e = bPaus2;
            bPaus2 = bPaus3;
            bPaus3 = e;
          }

          if (bPaus2.Start < bPaus1.Start)
          {
            var e = bPaus1;
            bPaus1 = bPaus2;
            bPaus2 = e;
          }

          if (bPaus3.Start < bPaus2.Start)
          {
            var e = bPaus2;
            bPaus2 = bPaus3;
            bPaus3 = e;
          }

          bPauseForFerry = false;
          lPause = 0;
          var ferryPause = new RestTime(RestTime.RestType.IFerry);
          ferryPause.Start = helper.startRange;
          ferryPause.End = helper.endRange;

          // combine the shortest
          if ((bPaus1.DurationMin + bPaus2.DurationMin < helper.Parameters.PeriodeBreakOrdinary.TotalMinutes) ||
              (bPaus2.DurationMin + bPaus3.DurationMin < helper.Parameters.PeriodeBreakOrdinary.TotalMinutes))
          {
            if (bPaus2.Start - bPaus1.End + (bPaus3.Start - bPaus2.End) <= helper.Parameters.FerryLoad)
            {
              bPauseForFerry = true;
              ferryPause.Start = bPaus1.Start;
              ferryPause.IsInternational = bPaus1.IsInternational;
              ferryPause.Interuption1Start = bPaus1.End;
              ferryPause.Interuption1End = bPaus2.Start;
              ferryPause.Interuption2Start = bPaus2.End;
              ferryPause.Interuption2End = bPaus3.Start;
              ferryPause.End = pauses[bPaus3.Idx].End;
              lPause = bPaus3.Idx;
            }
          }

          if (!bPauseForFerry)
          {
            if ((bPaus2.DurationMin + bPaus3.DurationMin >= helper.Parameters.PeriodeBreakOrdinary.TotalMinutes) && (bPaus3.Start - bPaus2.End <= helper.Parameters.FerryLoad))
            {
              bPauseForFerry = true;
              ferryPause.Start = bPaus2.Start;
              ferryPause.IsInternational = bPaus2.IsInternational;
              ferryPause.Interuption1Start = bPaus2.End;
              ferryPause.Interuption1End = bPaus3.Start;
              ferryPause.End = pauses[bPaus3.Idx].End;
              lPause = bPaus3.Idx;
            }
            else if ((bPaus1.DurationMin + bPaus2.DurationMin >= helper.Parameters.PeriodeBreakOrdinary.TotalMinutes) && (bPaus2.Start - bPaus1.End <= helper.Parameters.FerryLoad))
            {
              bPauseForFerry = true;
              ferryPause.Start = bPaus1.Start;
              ferryPause.IsInternational = bPaus1.IsInternational;
              ferryPause.Interuption1Start = bPaus1.End;
              ferryPause.Interuption1End = bPaus2.Start;
              ferryPause.End = pauses[bPaus2.Idx].End;
              lPause = bPaus2.Idx;
            }
          }

          if (bPauseForFerry)
          {
            ferryPause.FerryTranAt = helper.ferryTrainAt;
            ferryPause.NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek;
            ferryPause.dayStart = helper.dayStart;
            ferryPause.dayEnd = helper.endRange;

            // The rest must start no later than 5 min after the crossing, otherwise the crossing
            // did not interrupt this rest.
            if (helper.ferryTrainAt >= ferryPause.Start.AddMinutes(-5))
            {
              if ((ferryPause.End > helper.extend_from && ferryPause.End < helper.extend_to) ||
                  (ferryPause.Start > helper.extend_from && ferryPause.Start < helper.extend_to))
              {
                ferryPause.HasDriverDrive = helper.hasDriverDrive;
                ferryPause.HasFerryTrain = helper.hasFerryTrain;
                // One hour is subtracted from the length before comparing with WeekRestReduced, so
                // a ferry rest only resets the weekly count when it is at least an hour longer
                // than that.
                if (ferryPause.TotalDuration.Add(TimeSpan.FromHours(-1)) >= helper.Parameters.WeekRestReduced)
                {
                  helper.numberOfShortRestsInWeek = 0;
                }

                ferryPause.NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek;
                ferryPause.HasOutOfScope = helper.hasOutOfScope;
                driverRestsList.Add(ferryPause);
                // The main loop resumes at the last pause used, and its increment moves to the
                // next one.
                startIdx = lPause;
                helper.currentShiftStart = ferryPause.End;
                return true;
              }
            }
          }
        }
      }

      return false;
    }
    /// <summary>
    /// check if the actual pause is exactly splitted in two pauses 
    /// resum.. makes "split rest"
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool SplitRestTime(List<RestTime> driverRestsList, List<EventElement> pauses, RestTimeCalcHelper helper,
                                     ref int startIdx)
    {
      int lPause = 0;

      for (int i = startIdx; i < pauses.Count && pauses[i].Start < helper.endRange; i++)
      {
        EventElement actP1 = pauses[i];

        lPause = actP1.DurationMin;

        helper.hasDriverDrive |= actP1.HasDriverDrive;
        helper.hasFerryTrain |= actP1.HasFerryTrain;
        helper.hasOutOfScope |= actP1.HasOutOfScope;
        helper.isInternational |= actP1.IsInternational;
          

        if (helper.endRange < actP1.End)
        {
          lPause = (int)(helper.endRange - actP1.Start).TotalMinutes;
        }

        if (helper.bPaus1 == null)
        {
          // Only the first qualifying pause becomes part one. After that, every later pause
          // competes for part two.
          if (lPause >= helper.Parameters.RecreationSplited1.TotalMinutes)
          {
            if (lPause < helper.Parameters.PeriodeBreakShort.TotalMinutes)
            {
              helper.bPaus1 = new EventElement(actP1.Start, lPause, i);
              helper.bPaus1.IsInternational = actP1.IsInternational;
            }
          }
        }
        else
        {
          if (helper.bPaus2 == null || lPause > helper.bPaus2.DurationMin)
          {
            helper.bPaus2 = new EventElement(actP1.Start, lPause, i);
            helper.bPaus2.IsInternational = actP1.IsInternational;
          }

          // lPause now holds the clipped length of the best part two, which is what the check
          // after the loop needs. It is only correct because the last loop pass ran after bPaus1
          // had been set.
          lPause = helper.bPaus2.DurationMin;

          if (helper.endRange < helper.bPaus2.End)
          {
            lPause = (int)(helper.endRange - helper.bPaus2.Start).TotalMinutes;
          }
        }
      }

      if (helper.bPaus1 != null && helper.bPaus2 != null)
      {
        if (lPause >= helper.Parameters.RecreationSplited2.TotalMinutes)
        {
          var bSplitRest = new RestTime(RestTime.RestType.ISplited);
          bSplitRest.Start = helper.bPaus1.Start;
          bSplitRest.End = pauses[helper.bPaus2.Idx].End;
          bSplitRest.Interuption1Start = helper.bPaus1.End;
          bSplitRest.Interuption1End = helper.bPaus2.Start;
          bSplitRest.dayStart = helper.dayStart;
          bSplitRest.dayEnd = helper.dayEnd;
          bSplitRest.FerryTranAt = helper.ferryTrainAt;
          bSplitRest.IsInternational = helper.bPaus1.IsInternational;

          if ((bSplitRest.End > helper.extend_from && bSplitRest.End < helper.extend_to) ||
              (bSplitRest.Start > helper.extend_from && bSplitRest.Start < helper.extend_to))
          {
            bSplitRest.HasDriverDrive = helper.hasDriverDrive;
            bSplitRest.HasFerryTrain = helper.hasFerryTrain;
            bSplitRest.HasOutOfScope = helper.hasOutOfScope;
            // The weekly reset uses the length without the interruption.
            if (bSplitRest.UnsplitedDuration >= helper.Parameters.WeekRestReduced)
            {
              helper.numberOfShortRestsInWeek = 0;
            }

            bSplitRest.NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek;
            driverRestsList.Add(bSplitRest);
          }
          // The shift start and index move forward even when the rest lies outside the widened
          // range, so the same pauses are not used again.
          helper.currentShiftStart = bSplitRest.End;
          startIdx = helper.bPaus2.Idx;
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// find pause with longest duration in team phase range (15 first hours of day)
    /// </summary>
    private static EventElement GetTeamPause(List<EventElement> pauses, DateTime endTeamRange, int startIdx)
    {
      var teamPause = new EventElement();

      for (int i = startIdx; i < pauses.Count && pauses[i].Start < endTeamRange; i++)
      {
        EventElement actP1 = pauses[i];
        int lPause = actP1.DurationMin;

        if (endTeamRange < actP1.End)
        {
          lPause = (int)(endTeamRange - actP1.Start).TotalMinutes;
        }

        if (lPause >= teamPause.DurationMin)
        {
          teamPause = new EventElement(actP1.Start, lPause, i);
          teamPause.IsInternational = actP1.IsInternational;
          teamPause.HasDriverDrive = actP1.HasDriverDrive;
          teamPause.HasFerryTrain = actP1.HasFerryTrain;
          teamPause.HasOutOfScope = actP1.HasOutOfScope;
        }
      }
      return teamPause;
    }

    /// <summary>
    /// checks if the actual pause is a team driver rest pause
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool TeamDriverRest(List<RestTime> driverRestsList, List<EventElement> pauses, RestTimeCalcHelper helper, EventElement teamPauseElement, DateTime endTeamRange,
                                      ref int startIdx)
    {
      // A team rest needs at least 60 min inside the team window. If it is shorter than
      // PeriodeBreakShort, it is stored as a faulty team rest.
      if (teamPauseElement.DurationMin >= 60 && helper.possiblyTeam)
      {
        var dpTeam = new RestTime(RestTime.RestType.ITeam);

        if (teamPauseElement.DurationMin < helper.Parameters.PeriodeBreakShort.TotalMinutes)
        {
          dpTeam.itype = RestTime.RestType.IFaultTeam;
        }

        dpTeam.Start = teamPauseElement.Start;
        dpTeam.End = pauses[teamPauseElement.Idx].End;

        dpTeam.dayStart = helper.dayStart;
        dpTeam.dayEnd = endTeamRange;
        dpTeam.FerryTranAt = helper.ferryTrainAt;
        dpTeam.IsInternational = teamPauseElement.IsInternational;

        if ((dpTeam.End > helper.extend_from && dpTeam.End < helper.extend_to) ||
            (dpTeam.Start > helper.extend_from && dpTeam.Start < helper.extend_to))
        {
          dpTeam.HasDriverDrive = helper.hasDriverDrive;
          dpTeam.HasFerryTrain = helper.hasFerryTrain;
          dpTeam.HasOutOfScope = helper.hasOutOfScope;
          dpTeam.IsInternational = helper.isInternational;
          if (dpTeam.TotalDuration >= helper.Parameters.WeekRestReduced)
          {
            helper.numberOfShortRestsInWeek = 0;
          }

          dpTeam.NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek;
          driverRestsList.Add(dpTeam);
        }

        // A faulty team rest ending before the team window closes moves the shift start to the
        // window end, so the next day does not begin inside the team window.
        if (dpTeam.itype == RestTime.RestType.IFaultTeam && endTeamRange > dpTeam.End)
        {
          helper.currentShiftStart = endTeamRange;
        }
        else
        {
          helper.currentShiftStart = dpTeam.End;
        }

        startIdx = teamPauseElement.Idx;
        return true;
      }
      return false;
    }

    /// <summary>
    /// finds other single rests
    /// </summary>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the driver rest</param>
    public static void OtherSingleRestsInsideRange(List<EventElement> pauses, RestTimeCalcHelper helper,
                                                   ref int startIdx)
    {
      helper.bPaus1 = new EventElement(SqlDateTime.MinValue.Value, 0);
      helper.bPaus2 = new EventElement(SqlDateTime.MinValue.Value, 0);

      for (int i = startIdx; i < pauses.Count && pauses[i].Start < helper.endRange; i++)
      {
        EventElement actP1 = pauses[i];
        int lPause = actP1.DurationMin;

        helper.hasDriverDrive |= actP1.HasDriverDrive;
        helper.hasFerryTrain |= actP1.HasFerryTrain;
        helper.hasOutOfScope |= actP1.HasOutOfScope;
        helper.isInternational |= actP1.IsInternational;

        if (helper.endRange < actP1.End)
        {
          lPause = (int)(helper.endRange - actP1.Start).TotalMinutes;
        }

        // Replaces whichever of the two slots is shorter. Ties go to the later pause, so with
        // equal lengths the latest pauses win.
        if (lPause >= helper.bPaus1.DurationMin || lPause >= helper.bPaus2.DurationMin)
        {
          if (helper.bPaus1.DurationMin <= helper.bPaus2.DurationMin)
          {
            helper.bPaus1 = new EventElement(actP1.Start, lPause, i);
            helper.bPaus1.IsInternational = actP1.IsInternational;
          }
          else
          {
            helper.bPaus2 = new EventElement(actP1.Start, lPause, i);
            helper.bPaus2.IsInternational = actP1.IsInternational;
          }
        }
      }

      // The slots are ordered by start time, so bPaus2 is always the later pause. The
      // Last/Previous checks depend on this order.
      if (helper.bPaus1.Start > helper.bPaus2.Start)
      {
        var actTmpP = helper.bPaus1;
        helper.bPaus1 = helper.bPaus2;
        helper.bPaus2 = actTmpP;
      }
    }

    /// <summary>
    /// returns true if Pause 2 is the longest ordinary rest
    /// adds the rest
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool OrdinaryRestLastOcurrence(List<RestTime> driverRestsList, List<EventElement> pauses,
                                                 RestTimeCalcHelper helper, ref int startIdx)
    {
      if (helper.bPaus2.DurationMin >= helper.Parameters.PeriodeBreakOrdinary.TotalMinutes)
      {
        var dpTageEnd = new RestTime(RestTime.RestType.IOrdinary);
        dpTageEnd.Start = helper.bPaus2.Start;
        // The rest end comes from the real pause, not from the clipped length, so a rest running
        // past the window end keeps its full length.
        dpTageEnd.End = pauses[helper.bPaus2.Idx].End;
        dpTageEnd.dayStart = helper.dayStart;
        dpTageEnd.dayEnd = helper.endRange;
        dpTageEnd.FerryTranAt = helper.ferryTrainAt;
        dpTageEnd.IsInternational = helper.bPaus2.IsInternational;
        if ((dpTageEnd.End > helper.extend_from && dpTageEnd.End < helper.extend_to) ||
          (dpTageEnd.Start > helper.extend_from && dpTageEnd.Start < helper.extend_to))
        {
          dpTageEnd.HasDriverDrive = helper.hasDriverDrive;
          dpTageEnd.HasFerryTrain = helper.hasFerryTrain;
          dpTageEnd.HasOutOfScope = helper.hasOutOfScope;
          if (dpTageEnd.TotalDuration >= helper.Parameters.WeekRestReduced)
          {
            helper.numberOfShortRestsInWeek = 0;
          }

          dpTageEnd.NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek;

          driverRestsList.Add(dpTageEnd);
        }

        helper.currentShiftStart = dpTageEnd.End;
        startIdx = helper.bPaus2.Idx;
        return true;
      }
      return false;
    }

    /// <summary>
    /// returns true if Pause 1 is the longest ordinary rest
    /// adds the rest
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool OrdinaryRestPreviousOcurrence(List<RestTime> driverRestsList, List<EventElement> pauses,
                                                     RestTimeCalcHelper helper, ref int startIdx)
    {
      if (helper.bPaus1.DurationMin >= helper.Parameters.PeriodeBreakOrdinary.TotalMinutes)
      {
        var dpTageBegin = new RestTime(RestTime.RestType.IOrdinary);
        dpTageBegin.Start = helper.bPaus1.Start;
        dpTageBegin.End = pauses[helper.bPaus1.Idx].End;
        dpTageBegin.dayStart = helper.dayStart;
        dpTageBegin.dayEnd = helper.endRange;
        // Unlike the other classes, this rest is stored with the counter set before the possible
        // weekly reset.
        dpTageBegin.NumberOfShortRestsInWeek = helper.numberOfShortRestsInWeek;
        dpTageBegin.FerryTranAt = helper.ferryTrainAt;
        dpTageBegin.IsInternational = helper.bPaus1.IsInternational;
        if ((dpTageBegin.End > helper.extend_from && dpTageBegin.End < helper.extend_to) ||
          (dpTageBegin.Start > helper.extend_from && dpTageBegin.Start < helper.extend_to))
        {
          dpTageBegin.HasDriverDrive = helper.hasDriverDrive;
          dpTageBegin.HasFerryTrain = helper.hasFerryTrain;
          dpTageBegin.HasOutOfScope = helper.hasOutOfScope;
          if (dpTageBegin.TotalDuration >= helper.Parameters.WeekRestReduced)
          {
            helper.numberOfShortRestsInWeek = 0;
          }

          driverRestsList.Add(dpTageBegin);
        }

        helper.currentShiftStart = dpTageBegin.End;
        startIdx = helper.bPaus1.Idx;
        return true;
      }
      return false;
    }

    /// <summary>
    /// returns true if Pause 2 is the longest 'short' rest and
    /// makes the cyclic (cyclic also possible with overlapping lengths after 1.8.2012)
    /// returns also true if cyclic rest + pause1 >= 11h + ordinary rest
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool ShortRestLastOcurrence(List<RestTime> driverRestsList, List<EventElement> pauses,
                                              RestTimeCalcHelper helper, ref int startIdx)
    {
      if (helper.bPaus2.DurationMin >= helper.Parameters.PeriodeBreakShort.TotalMinutes)
      {
        var dpTageEnd = new RestTime(RestTime.RestType.Ishort);
        dpTageEnd.Start = helper.bPaus2.Start;
        dpTageEnd.End = pauses[helper.bPaus2.Idx].End;
        dpTageEnd.dayStart = helper.dayStart;
        dpTageEnd.dayEnd = helper.endRange;
        // Short rests increase the weekly count before the reset check. A long enough rest still
        // sets it back to zero afterwards.
        dpTageEnd.NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek;
        dpTageEnd.FerryTranAt = helper.ferryTrainAt;
        dpTageEnd.IsInternational = helper.bPaus2.IsInternational;
        if ((dpTageEnd.End > helper.extend_from && dpTageEnd.End < helper.extend_to) ||
          (dpTageEnd.Start > helper.extend_from && dpTageEnd.Start < helper.extend_to))
        {
          dpTageEnd.HasDriverDrive = helper.hasDriverDrive;
          dpTageEnd.HasFerryTrain = helper.hasFerryTrain;
          dpTageEnd.HasOutOfScope = helper.hasOutOfScope;
          if (dpTageEnd.TotalDuration >= helper.Parameters.WeekRestReduced)
          {
            helper.numberOfShortRestsInWeek = 0;
          }

          driverRestsList.Add(dpTageEnd);
        }
        helper.currentShiftStart = dpTageEnd.End;
        startIdx = helper.bPaus2.Idx;
        return true;
      }
      return false;
    }

    /// <summary>
    /// returns true if Pause 1 is the longest 'short' rest and
    /// makes the cyclic (cyclic also possible with overlapping lengths after 1.8.2012)
    /// returns also true if cyclic rest + pause2 >= 11h + ordinary rest 
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="_pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool ShortRestPreviousOcurrence(List<RestTime> driverRestsList, List<EventElement> _pauses, RestTimeCalcHelper helper, ref int startIdx)
    {
      if (helper.bPaus1.DurationMin >= helper.Parameters.PeriodeBreakShort.TotalMinutes)
      {
        var dpTageBegin = new RestTime(RestTime.RestType.Ishort);
        dpTageBegin.Start = helper.bPaus1.Start;
        dpTageBegin.End = _pauses[helper.bPaus1.Idx].End;
        dpTageBegin.dayStart = helper.dayStart;
        dpTageBegin.dayEnd = helper.endRange;
        dpTageBegin.NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek;
        dpTageBegin.FerryTranAt = helper.ferryTrainAt;
        dpTageBegin.IsInternational = helper.bPaus1.IsInternational;
        if ((dpTageBegin.End > helper.extend_from && dpTageBegin.End < helper.extend_to) ||
          (dpTageBegin.Start > helper.extend_from && dpTageBegin.Start < helper.extend_to))
        {
          dpTageBegin.HasDriverDrive = helper.hasDriverDrive;
          dpTageBegin.HasFerryTrain = helper.hasFerryTrain;
          dpTageBegin.HasOutOfScope = helper.hasOutOfScope;
          if (dpTageBegin.TotalDuration >= helper.Parameters.WeekRestReduced)
          {
            helper.numberOfShortRestsInWeek = 0;
          }

          driverRestsList.Add(dpTageBegin);
        }
        helper.currentShiftStart = dpTageBegin.End;
        startIdx = helper.bPaus1.Idx;
        return true;
      }
      return false;
    }

    /// <summary>
    /// longest pause is "minimal rest" (less then 8:30)
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="_pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static bool MinimalRestLastOcurrence(List<RestTime> driverRestsList, List<EventElement> _pauses, RestTimeCalcHelper helper, ref int startIdx, bool optionBaverianPolice)
    {
      // The longer of the two pauses is used. On a tie the earlier pause, bPaus1, is chosen.
      if (helper.bPaus1.DurationMin >= helper.Parameters.PeriodeBreakMin.TotalMinutes || helper.bPaus2.DurationMin >= helper.Parameters.PeriodeBreakMin.TotalMinutes)
      {
        var pauseBegin = new RestTime(RestTime.RestType.Iminimal);
        pauseBegin.dayStart = helper.dayStart;
        pauseBegin.dayEnd = helper.endRange;
        if (helper.bPaus2.DurationMin > helper.bPaus1.DurationMin)
        {
          pauseBegin.Start = helper.bPaus2.Start;
          pauseBegin.IsInternational = helper.bPaus2.IsInternational;
          pauseBegin.End = _pauses[helper.bPaus2.Idx].End;
          startIdx = helper.bPaus2.Idx;
        }
        else
        {
          pauseBegin.Start = helper.bPaus1.Start;
          pauseBegin.IsInternational = helper.bPaus1.IsInternational;
          pauseBegin.End = _pauses[helper.bPaus1.Idx].End;
          startIdx = helper.bPaus1.Idx;
        }
        pauseBegin.FerryTranAt = helper.ferryTrainAt;
        pauseBegin.possiblyTeam = helper.possiblyTeam;

        if ((pauseBegin.End > helper.extend_from && pauseBegin.End < helper.extend_to) ||
          (pauseBegin.Start > helper.extend_from && pauseBegin.Start < helper.extend_to))
        {
          pauseBegin.NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek;
          pauseBegin.HasDriverDrive = helper.hasDriverDrive;
          pauseBegin.HasFerryTrain = helper.hasFerryTrain;
          pauseBegin.HasOutOfScope = helper.hasOutOfScope;
          if (pauseBegin.TotalDuration >= helper.Parameters.WeekRestReduced)
          {
            helper.numberOfShortRestsInWeek = 0;
          }

          driverRestsList.Add(pauseBegin);
        }

        // Normally the next day starts no earlier than the end of the window, even if the minimal
        // rest ended sooner.
        if (helper.endRange > pauseBegin.End)
        {
          helper.currentShiftStart = helper.endRange;
        }
        else
        {
          helper.currentShiftStart = pauseBegin.End;
        }
        if (optionBaverianPolice)
        {
          // for the police control the new day starts at the end of the rest
          helper.currentShiftStart = pauseBegin.End;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// creates a "faulty rest" because no (or no enough split) pause in 24 h are
    /// no 24 - rest pause matched the definition of ordinary rest, no short or minimal pause,
    /// no (or not split to 1/8 + ...,..) last pause belongs to cyclic shift and this shift is longest 
    /// rest begins with last pause that was uneuqal '0'
    /// </summary>
    /// <param name="driverRestsList">the actual calculated driver rest list</param>
    /// <param name="pauses">collection of all pauses</param>
    /// <param name="helper">helper to calculate all rests</param>
    /// <param name="startIdx">start index to calc the pauses</param>
    public static void FaultyRestTime(List<RestTime> driverRestsList, List<EventElement> pauses, RestTimeCalcHelper helper, ref int startIdx, bool optionBaverianPolice)
    {
      var dpNoTimeInBehavior = new RestTime(RestTime.RestType.IFault);
      dpNoTimeInBehavior.dayStart = helper.dayStart;
      dpNoTimeInBehavior.dayEnd = helper.dayEnd;

      // The longer pause is used. If both slots are still empty, Start and End stay unset and
      // startIdx is not changed.
      if (helper.bPaus2.DurationMin > helper.bPaus1.DurationMin)
      {
        dpNoTimeInBehavior.Start = helper.bPaus2.Start;
        dpNoTimeInBehavior.IsInternational = helper.bPaus2.IsInternational;
        dpNoTimeInBehavior.End = pauses[helper.bPaus2.Idx].End;
        startIdx = helper.bPaus2.Idx;
      }
      else
      {
        //Do not it if there are only one event, helper.bPaus1.Start is how far back we lotked for pauses. The call is safe.
        if (helper.bPaus1.Start > SqlDateTime.MinValue.Value)
        {
          dpNoTimeInBehavior.Start = helper.bPaus1.Start;
          dpNoTimeInBehavior.IsInternational = helper.bPaus1.IsInternational;
          dpNoTimeInBehavior.End = pauses[helper.bPaus1.Idx].End;
          startIdx = helper.bPaus1.Idx;
        }
      }

      dpNoTimeInBehavior.FerryTranAt = helper.ferryTrainAt;
      dpNoTimeInBehavior.possiblyTeam = helper.possiblyTeam;

      // In the shown code helper.paus is only ever set to null, so this block runs only if it is
      // assigned somewhere else.
      if (helper.paus != null)
      {
        if (helper.paus.DurationMin >= helper.Parameters.PeriodeBreakMin.TotalMinutes)
        {
          helper.currentShiftStart = helper.paus.End;
          //get the new rest shift start when Pause 2 starts behind the range end, and does not last until the end of period
          if (helper.paus.End >= helper.dayEnd)
          {
            dpNoTimeInBehavior.Interuption2Start = helper.paus.Start;
            dpNoTimeInBehavior.Interuption2End = helper.paus.Start;
          }
        }
      }

      if ((dpNoTimeInBehavior.End > helper.extend_from && dpNoTimeInBehavior.End < helper.extend_to) ||
          (dpNoTimeInBehavior.Start > helper.extend_from && dpNoTimeInBehavior.Start < helper.extend_to))
      {
        dpNoTimeInBehavior.NumberOfShortRestsInWeek = ++helper.numberOfShortRestsInWeek;
        dpNoTimeInBehavior.HasDriverDrive = helper.hasDriverDrive;
        dpNoTimeInBehavior.HasFerryTrain = helper.hasFerryTrain;
        dpNoTimeInBehavior.HasOutOfScope = helper.hasOutOfScope;

        if (dpNoTimeInBehavior.TotalDuration >= helper.Parameters.WeekRestReduced)
        {
          helper.numberOfShortRestsInWeek = 0;
        }

        driverRestsList.Add(dpNoTimeInBehavior);
      }

      //01.Aug.2010, MPK-248.011, do not continue at the day start -> if pauses during day,
      //the rest starts later..so set after day because next 'possibly' rest start is end of day
      //to be sure we use 'end' of pause if greater tha day end
      helper.currentShiftStart = helper.dayEnd;

      if (dpNoTimeInBehavior.End > helper.currentShiftStart)
      {
        helper.currentShiftStart = dpNoTimeInBehavior.End;
      }

      if (optionBaverianPolice)
      {
        // for the police control the new day starts at the end of the rest
        helper.currentShiftStart = dpNoTimeInBehavior.End;
      }
    }

    /// <summary>
    /// codes part since v63 when we calc teams and 'team' driver modus
    /// </summary>
    private static bool CheckIfTeamDriveUntilPauseStart(IDriverEventsCursor events, DateTime dayStart, DateTime pauseStart, DateTime startRange)
    {
      // check if "team mode" can be used

      events.MoveFirst(dayStart);
      // The names say 15 minutes, but both limits are one hour after their reference time.
      DateTime p15minutesdayStart = dayStart.AddHours(1);
      DateTime p15minutesPauseStart = startRange.AddHours(1);

      IDriverEvent evt1 = events.GetActual();
      IDriverEvent evt2 = events.GetNext();
      bool bTeam = false;

      if (evt2 == null && evt1 == null)
      {
        return bTeam;
      }

      // Team mode is assumed only when there is team activity before the pause and it is not cut
      // off by a solo drive with a gap over 5 min, or by solo work or standby with a gap over 15
      // min, once the first hour has passed.
      while ((evt1.DateTime < pauseStart) && evt2 != null)
      {
        if (evt1.IsTeamActivity)
        {
          bTeam = true;
        }

        // a drive event that is no team activity, followed by a gap of more than 5 minutes
        // after the first hour of the day, is not a drive mode as team...
        if ((evt1.IsDrive && !evt1.IsTeamActivity) && (evt2.DateTime > p15minutesdayStart))
        {
          if ((evt2.DateTime - evt1.DateTime).TotalMinutes > 5)
          {
            bTeam = false;
            break;
          }
        }

        if ((evt1.IsWork || evt1.IsStandby) && (!evt1.IsTeamActivity && evt2.DateTime > p15minutesPauseStart))
        {
          if ((evt2.DateTime - evt1.DateTime).TotalMinutes > 15)
          {
            bTeam = false;
            break;
          }
        }

        evt1 = evt2;
        evt2 = events.GetNext();
      }
      return bTeam;
    }
  }
}
