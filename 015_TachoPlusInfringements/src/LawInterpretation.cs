/*
 * Derives weekly rests, their compensation and the related daily- and weekly-rest infringements
 * from a driver's rest periods and tachograph events, under the limits of a LawSettings object.
 * The constructors turn the settings into a LawInterpretationParameters set, which LoadLaw adjusts
 * for IsChArv2Law. CalcDriverRestTimes fills DriversRestTimes through DriverRestsCalculation and,
 * when rests exist, walks them week by week to build WeeklyRests, groups those into
 * WeekRestsInWeeks and books compensation. The Add...Infringements methods only read these
 * results, so they run after CalcDriverRestTimes. Weekly-rest candidates are clones of driver
 * rests, while usage is booked on DriversRestTimes entries through stored indexes. The
 * bus-international checks read the shared events collection and change its date range and filter,
 * and BuildSimplyActivty passes drive and pause segments to NightDrivetimeBusInternational through
 * instance lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using Tplus.Server.CommonInfringments;
using DradeVik.Tplus;

namespace TachoPlus.Infringements
{
    /// <summary>
    /// State is built up in stages: the constructors fix the rule parameters, CalcDriverRestTimes
    /// fills the rest collections and compensation fields, and the infringement methods read those
    /// collections, so calling them first works on empty or outdated collections.
    /// </summary>
    public class LawInterpretation
    {
        /// <summary>
        /// Returns the live _pauses list itself, not a copy. CalcDriverRestTimes hands this same
        /// list to DriverRestsCalculation and Add_DailyRestARV2Infringements reads it, so changes
        /// made through this property reach both.
        /// </summary>
        public List<EventElement> Pauses
        {
            get
            {
                return _pauses;
            }
        }

        /// <summary>
        /// Returns the live _ferryTrains list, which CalcDriverRestTimes passes to
        /// DriverRestsCalculation together with the pauses.
        /// </summary>
        public List<EventElement> FerryTrains
        {
            get
            {
                return _ferryTrains;
            }
        }

        private List<EventElement> _pauses = new List<EventElement>();
        private List<EventElement> _ferryTrains = new List<EventElement>();

        /// <summary>
        /// Despite the name it prints WeeklyRests, not WeekRestsInWeeks. Each entry goes to the
        /// console with a running index, start, end, total duration and rest type, for example "0:
        /// &lt;start&gt; - &lt;end&gt; = &lt;duration&gt; IOrdinary".
        /// </summary>
        public void PrintWeekRestsInWeeks()
        {
            int i = 0;
            foreach (RestTime r in WeeklyRests)
            {
                Console.WriteLine(i++ + ": " + r.Start + " - " + r.End + " = " + r.TotalDuration + " " + r.itype.ToString());
            }
        }


        /// <summary>
        /// Replaced on each CalcDriverRestTimes run. The weekly-rest scans read it by index and
        /// stop once a rest starts past a time bound, so they rely on its entries being in time
        /// order. The weekly-rest and compensation steps write UsedforWeeklyRest,
        /// UsedForCompensation and NumberOfShortRestsInWeek onto its entries.
        /// </summary>
        public RestTimeCollection DriversRestTimes = new RestTimeCollection();
        /// <summary>
        /// Weekly rests chosen by CalcDriverWeeklyRests, in the order found. Entries are clones of
        /// driver rests with a new itype, or zero-length rests placed where no suitable rest was
        /// found. The compensation steps later change their itype in place.
        /// </summary>
        public RestTimeCollection WeeklyRests = new RestTimeCollection();
        /// <summary>
        /// One entry per calendar week, built by AssignWeeklyRestsToWeeks. Entries reference the
        /// same RestTime objects as WeeklyRests, a week can have two entries, and a week without a
        /// weekly rest has a null Rest.
        /// </summary>
        public List<WeekRestInWeek> WeekRestsInWeeks = new List<WeekRestInWeek>();
        /// <summary>
        /// Set only by the constructor that takes events; with the other constructor it keeps its
        /// default value, and that value is what CalcDriverRestTimes passes on.
        /// </summary>
        public NationNumeric DriverCountry { private set; get; }

        /// <summary>
        /// Rule thresholds copied from LawSettings in the constructor and possibly overwritten by
        /// LoadLaw; every calculation in this class reads its limits from here.
        /// </summary>
        private LawInterpretationParameters _params;
        /// <summary>
        /// Event source for the bus-international and night-drive checks. It is set only by the
        /// second constructor. isValidBusInternational and BuildSimplyActivty set its date range
        /// and swap its filter while reading it, and the date range stays set afterwards.
        /// </summary>
        private EventsCollection _events;
        /// <summary>
        /// Scratch lists of merged drive and pause segments. BuildSimplyActivty clears and refills
        /// both on every call and NightDrivetimeBusInternational reads them right after, so the two
        /// calls must happen in that order within one night window.
        /// </summary>
        private List<EventElement> _nDrive = new List<EventElement>();
        private List<EventElement> _nPauses = new List<EventElement>();
        /// <summary>
        /// Output of DriverRestsCalculation.CalcDriverRestTimes, kept for BuildDrivePeriods.
        /// </summary>
        private DateTime _firstNoPauseEvent;
        /// <summary>
        /// Together with _timeZoneInfo, decides how ToDisplaytime and ToUtctime convert between
        /// stored times and display times in the week, night and bus checks.
        /// </summary>
        private bool _showUtc;
        private TimeZoneInfo _timeZoneInfo;
        private LawSettings _lawSettings;

        /// <summary>
        /// Copies the law's weekly rest durations and break options into a new parameter set, then
        /// calls LoadLaw. Parameters not copied here, such as WeekMaxDuration, MaxWeekProlongation
        /// and WeekMaxIntPersonTransp, keep the values LawInterpretationParameters starts with
        /// unless LoadLaw sets them.
        /// </summary>
        public LawInterpretation(LawSettings law, bool isSelfDriver, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            this._showUtc = showUtc;
            this._timeZoneInfo = timeZoneInfo;
            this._lawSettings = law;


            _params = new LawInterpretationParameters();
            _params.Rulename = _lawSettings.Law;
            _params._isSelfDriver = isSelfDriver;
            _params.WeekRestOrdinary = law.WeekBreakOrdinary;
            _params.WeekRestReduced = law.WeekBreakShort;

            _params.PeriodeBreakMin = law.PeriodeBreak;
            _params.PeriodeBreakWork = law.PeriodeBreakW;
            _params.OptionPeriodeBreakWork = law.OptionPeriodeBreakWork;
            _params.OptionPeriodeBreakMidnight = law.OptionPeriodeBreakMidnight;

            // LoadLaw must come after the copies above, because for IsChArv2Law it overwrites
            // WeekRestOrdinary and WeekRestReduced with fixed hours.
            LoadLaw();
        }

        /// <summary>
        /// Chains to the first constructor for the parameters, then stores the events and driver
        /// country that the rest calculation and bus checks need.
        /// </summary>
        public LawInterpretation(LawSettings law, bool isSelfDriver, EventsCollection events, bool showUtc, NationNumeric driverCountry, TimeZoneInfo timeZoneInfo)
            :this (law, isSelfDriver, showUtc, timeZoneInfo)
        {
            this._events = events;
            DriverCountry = driverCountry;
        }

        /// <summary>
        /// Only IsChArv2Law changes anything. A self driver gets 24 h ordinary and 20 h reduced
        /// weekly rest with a 288 h week limit (144 + 144). Anyone else gets 32 h, 20 h and a 168 h
        /// limit. Other laws keep the values copied from LawSettings and the default
        /// WeekMaxDuration.
        /// </summary>
        private void LoadLaw()
        {
            if (_lawSettings.IsChArv2Law())
            {
                if (_params._isSelfDriver)
                {
                    _params.WeekRestOrdinary = TimeSpan.FromHours(24);
                    _params.WeekRestReduced = TimeSpan.FromHours(20);

                    _params.WeekMaxDuration = TimeSpan.FromHours(144 + 144);
                }
                else
                {
                    _params.WeekRestOrdinary = TimeSpan.FromHours(32);
                    _params.WeekRestReduced = TimeSpan.FromHours(20);

                    _params.WeekMaxDuration = TimeSpan.FromHours(168);
                }

            }
        }

        /// <summary>
        /// Delegates the detection of rests to DriverRestsCalculation, passing the events,
        /// parameters, pause and ferry lists, range and driver country. It stores
        /// _firstNoPauseEvent, wraps the result in a fresh collection and derives weekly rests from
        /// it.
        /// </summary>
        public void CalcDriverRestTimes(DateTime from, DateTime to, bool isPoliceControlIxvoVia, bool isForVehicleView = false)
        {
            List<RestTime> restTimes = DriverRestsCalculation.CalcDriverRestTimes(_events, _params, _pauses, _ferryTrains, from, to, DateTime.MinValue, DriverCountry, out _firstNoPauseEvent, isPoliceControlIxvoVia, isForVehicleView);
            // A new collection is created on each call, so references to DriversRestTimes taken
            // before the call keep pointing at the old results.
            DriversRestTimes = new RestTimeCollection();
            DriversRestTimes.AddRange(restTimes);

            // With no rests found, CalcDriverWeeklyRests is skipped. WeeklyRests, WeekRestsInWeeks
            // and the compensation values then stay as a previous call left them.
            if (DriversRestTimes.Count > 0)
            {
                CalcDriverWeeklyRests();
            }
        }

        /// <summary>
        /// Calculates the weekly rests
        /// </summary>
        private void CalcDriverWeeklyRests()
        {
            // The first working week is taken to start when the first driver rest ends. Each later
            // week starts where the previous booked weekly rest ends or, when a weekly rest is
            // missing, at the end of the maximum week.
            DateTime startOfWorkWeek = DriversRestTimes.Get(0, null).End;

            // lastWeeklyRest is the previous booked weekly rest; it is used to refuse two reduced
            // weekly rests in a row and as the start of the night-drive check. lastWeekIntRest
            // remembers an international first rest that failed the night check, so another one
            // within six days of it is refused.
            RestTime lastWeeklyRest = null;
            RestTime lastWeekIntRest = null;

            this.WeeklyRests = new RestTimeCollection();

            // The helpers set ix_rest to the driver index of the rest just booked, so the loop's
            // increment moves the search to the rest after it. For instance, when the rest at
            // index 4 becomes the weekly rest, the next week is searched from index 5.
            for (int ix_rest = 0; ix_rest < DriversRestTimes.Count; ix_rest++)
            {
                //valid rest?
                bool isValidInternational = isValidBusInternational(this._events, startOfWorkWeek, startOfWorkWeek + _params.WeekMaxIntPersonTransp, this._showUtc, this._timeZoneInfo);    //„Bustransport international“

                // The bus-international result above covers WeekMaxIntPersonTransp from the week
                // start and only matters when no ordinary rest is found. indexOfrestMax starts
                // here; GetWeekRestTimes advances it past every rest it examined, so afterwards it
                // points at the rest where the scan stopped.
                int indexOfrestMax = ix_rest;
                RestTime weekRestOrdinary, weekRestReduced, previousBigerWeekRestReduced, weekRestARV2Failed, weekRestMax, aRest, lastRest;
                // Collects the candidates of one week window: the first ordinary rest, the last
                // reduced one, the largest earlier reduced one, the ARV2 fallback, the largest
                // rest overall, the rest where the scan stopped and the last rest examined. Every
                // returned rest is a clone, not a DriversRestTimes entry.
                GetWeekRestTimes(startOfWorkWeek, ref indexOfrestMax, out weekRestOrdinary, out weekRestReduced,
                                 out previousBigerWeekRestReduced, out weekRestARV2Failed, out weekRestMax, out aRest, out lastRest);

                // IfRestIsNull returns true only after booking the largest rest as a weekly rest;
                // its other branches update the week state and let the checks below run as well.
                if (aRest == null && IfRestIsNull(ref startOfWorkWeek, ref lastWeeklyRest, weekRestARV2Failed, ref ix_rest, weekRestMax, indexOfrestMax, lastRest))
                {
                    continue;
                }

                // An ordinary rest wins over every other candidate; the bus-international, reduced
                // and fallback checks run only without one.
                if (weekRestOrdinary != null)
                {
                    AddOrdinaryWeeklyRest(weekRestOrdinary);

                    // The candidate is a clone, so the usage is also written to the
                    // DriversRestTimes entry at the stored index, which is where
                    // CalcAvailableTimeAfterDailyRest later reads it during compensation.
                    DriversRestTimes[weekRestOrdinary.index].UsedforWeeklyRest = _params.WeekRestOrdinary;
                    lastWeeklyRest = weekRestOrdinary;
                    startOfWorkWeek = weekRestOrdinary.End;
                    // The next week starts where this rest ends, and the next search begins after
                    // its index.
                    ix_rest = weekRestOrdinary.index;
                }
                else
                {
                    // Tried before the reduced rests. On success an international weekly rest was
                    // booked and the week moved on; on failure ix_rest and indexOfrestMax are
                    // restored to their values on entry.
                    if (WeeklyRestsBusInternational(ref startOfWorkWeek, ref lastWeeklyRest, ref lastWeekIntRest, ref ix_rest, isValidInternational, ref indexOfrestMax, ref aRest))
                    {
                        continue;
                    }

                    // A reduced rest is booked here only if the previous weekly rest was ordinary
                    // or there was none; otherwise the fallback rules below decide.
                    if (weekRestReduced != null)
                    {
                        if (AddReducedWeeklyRests(ref startOfWorkWeek, ref lastWeeklyRest, ref ix_rest, weekRestReduced, previousBigerWeekRestReduced))
                        {

                            continue;
                        }
                    }

                    //ARV2 and no valid rest found
                    if (_lawSettings.IsChArv2Law())
                    {
                        // Under IsChArv2Law, the longest rest of at least 24 h net that stayed
                        // below the ARV2 threshold is booked as a minimal weekly rest.
                        if (weekRestARV2Failed != null)
                        {
                            // The type is set on the candidate before cloning, so the clone added
                            // to WeeklyRests carries Iminimal as well.
                            weekRestARV2Failed.itype = RestTime.RestType.Iminimal;
                            RestTime newWeekRestARV2 = weekRestARV2Failed.Clone();
                            weekRestARV2Failed.MappedWeeklyRest = newWeekRestARV2;

                            AddWeeklyRest(out startOfWorkWeek, out lastWeeklyRest, out ix_rest, newWeekRestARV2);

                            // The whole rest is marked as used for the weekly rest, so
                            // CalcAvailableTimeAfterDailyRest leaves nothing of it for
                            // compensation.
                            DriversRestTimes[weekRestARV2Failed.index].UsedforWeeklyRest = DriversRestTimes[weekRestARV2Failed.index].TotalDuration;

                            continue;
                        }

                        // Without such a rest, the largest rest of the week is booked instead,
                        // whatever its length.
                        if (weekRestMax != null)
                        {
                            weekRestMax.itype = RestTime.RestType.Iminimal;
                            RestTime newWeekRestMax = weekRestMax.Clone();
                            weekRestMax.MappedWeeklyRest = newWeekRestMax;

                            AddWeeklyRest(out startOfWorkWeek, out lastWeeklyRest, out ix_rest, newWeekRestMax);

                            DriversRestTimes[weekRestMax.index].UsedforWeeklyRest = DriversRestTimes[weekRestMax.index].TotalDuration;

                            continue;
                        }
                    }
                    //Comp: compensatet reduced weekly rest or delayed weekly rest
                    else
                    {

                        // Laws other than IsChArv2Law: a reduced rest not accepted above is still
                        // booked as a compensated reduced weekly rest, except under IsChArv1Law
                        // without ARV1MultipleReducedWR.
                        if (weekRestReduced != null)
                        {
                            if (!_lawSettings.IsChArv1Law() || _lawSettings.ARV1MultipleReducedWR)
                            {
                                RestTime newWeekRestComp = weekRestReduced.Clone();
                                // For a split rest the weekly rest is counted from the end of the
                                // first interruption, so the part before it does not belong to the
                                // weekly rest.
                                if (weekRestReduced.itype == RestTime.RestType.ISplited)
                                {
                                    newWeekRestComp.Start = weekRestReduced.Interuption1End;
                                }
                                newWeekRestComp.itype = RestTime.RestType.IReducedCompensated;
                                DriversRestTimes[weekRestReduced.index].UsedforWeeklyRest = DriversRestTimes[weekRestReduced.index].TotalDuration;

                                AddWeeklyRest(out startOfWorkWeek, out lastWeeklyRest, out ix_rest, newWeekRestComp);

                                continue;
                            }

                        }

                        if (weekRestMax != null)
                        {
                            // The largest rest is taken only when its unsplit duration reaches 18
                            // h; shorter ones fall through to the delayed search.
                            if (weekRestMax.UnsplitedDuration.TotalHours >= 18)
                            {
                                RestTime newWeekRestComp = weekRestMax.Clone();
                                newWeekRestComp.itype = RestTime.RestType.Iminimal;
                                // Under IsChArv1Law without multiple reduced weekly rests, a
                                // largest rest of 24 h or more is booked as weekly_failed_ARV1
                                // instead of Iminimal.
                                if (newWeekRestComp.TotalDuration.TotalHours >= 24 && _lawSettings.IsChArv1Law() && !_lawSettings.ARV1MultipleReducedWR)
                                {
                                    //One big weekly rest interpreted as reduced weekly rest
                                    newWeekRestComp.itype = RestTime.RestType.weekly_failed_ARV1;
                                }
                                if (weekRestMax.itype == RestTime.RestType.ISplited)
                                {
                                    newWeekRestComp.Start = newWeekRestComp.Interuption1End;
                                }
                                AddWeeklyRest(out startOfWorkWeek, out lastWeeklyRest, out ix_rest, newWeekRestComp);

                                continue;
                            }


                        }

                        // Looks beyond the normal week window, up to WeekMaxDuration plus
                        // MaxWeekProlongation after the week start, for a rest long enough to be a
                        // reduced or ordinary weekly rest taken late.
                        RestTime weekRestOrdinaryCreated = GetNewDelayedOrdinaryOrReducedWeeklyRest(DriversRestTimes, startOfWorkWeek, ref indexOfrestMax, aRest);
                        if (weekRestOrdinaryCreated != null)
                        {
                            AddWeeklyRest(out startOfWorkWeek, out lastWeeklyRest, out ix_rest, weekRestOrdinaryCreated);

                            continue;
                        }

                    }

                    //faulty rest
                    ix_rest = FaultyWeeklyRest(ref startOfWorkWeek, ref lastWeeklyRest, indexOfrestMax, weekRestMax);
                }
            }

            // Weeks are assigned once all weekly rests exist. Compensation runs afterwards and
            // changes itype on the same RestTime objects that the week entries reference, so
            // WeekRestsInWeeks sees the compensated types.
            WeekRestsInWeeks = AssignWeeklyRestsToWeeks(this.WeeklyRests, this._lawSettings, this._showUtc, this._timeZoneInfo);

            CalcCompensationForDriverWeeklyRests(DriversRestTimes, WeeklyRests, WeekRestsInWeeks, this._params, this._lawSettings);
        }

        /// <summary>
        /// Recomputes compensation from scratch: UsedForCompensation is cleared on every driver
        /// rest first, so repeated runs do not add up. Under IsChArv2Law nothing else happens.
        /// </summary>
        static private void CalcCompensationForDriverWeeklyRests(RestTimeCollection driversRestTimes, RestTimeCollection weeklyRests, List<WeekRestInWeek> weekRestsInWeeks, LawInterpretationParameters parameters, LawSettings lawSettings)
        {
            foreach (RestTime r in driversRestTimes)
            {
                r.UsedForCompensation = TimeSpan.Zero;
            }

            if (!lawSettings.IsChArv2Law())
            {
                for (int ixWeeklyRest = 0; ixWeeklyRest < weeklyRests.Count; ixWeeklyRest++)
                {
                    RestTime newWeekRestWithCompensatetDelayedOrdinaryRest = weeklyRests.Get(ixWeeklyRest);
                    // Each compensated reduced or delayed weekly rest looks for a later daily rest
                    // with enough spare time; CalculateCompensation may retype it to
                    // weekly_compensation_valid or weekly_ordinary.
                    if (newWeekRestWithCompensatetDelayedOrdinaryRest.itype == RestTime.RestType.IReducedCompensated ||
                        newWeekRestWithCompensatetDelayedOrdinaryRest.itype == RestTime.RestType.weekly_delayed)
                    {
                        CalculateCompensation(driversRestTimes, weekRestsInWeeks, newWeekRestWithCompensatetDelayedOrdinaryRest, parameters);
                    }
                }

                // Must follow the first pass: pairs of adjacent international reduced rests are
                // retyped here, and a first rest already typed weekly_compensation_valid gets its
                // booked compensation taken back.
                MarkValidInternationalReducedRests(weeklyRests, parameters, lawSettings);

                for (int ixWeeklyRest = 0; ixWeeklyRest < weeklyRests.Count; ixWeeklyRest++)
                {
                    RestTime newWeekRestInternationalReduced = weeklyRests.Get(ixWeeklyRest);
                    // Only pairs starting at or after MobilitypackStart that
                    // MarkValidInternationalReducedRests marked as a first reduced international
                    // rest get the joint compensation search.
                    if (newWeekRestInternationalReduced.Start >= lawSettings.MobilitypackStart &&
                        newWeekRestInternationalReduced.itype == RestTime.RestType.weekly_international_reduced_first)
                    {
                        CalculateCompensationInternationalReducedRests(driversRestTimes, weeklyRests, ixWeeklyRest, parameters, weekRestsInWeeks);
                    }
                }
            }
        }

        /// <summary>
        /// Faulty rest:
        /// no correct rest found per rules.
        /// </summary>
        private int FaultyWeeklyRest(ref DateTime startOfWeek, ref RestTime lastWeeklyRest, int driverRestIndex, RestTime weekRestMax)
        {
            // Returns the DriversRestTimes index the main loop continues from and moves
            // startOfWeek and lastWeeklyRest through its ref parameters.
            int ix_rest;

            if (weekRestMax != null)
            {
                // The largest rest becomes the weekly rest when its total duration reaches 18 h;
                // the caller's similar check uses the unsplit duration instead.
                if (weekRestMax.TotalDuration.TotalHours >= 18)
                {
                    RestTime newWeekRest = weekRestMax.Clone();
                    weekRestMax.MappedWeeklyRest = newWeekRest;

                    if (weekRestMax.itype == RestTime.RestType.ISplited)
                    {
                        newWeekRest.Start = weekRestMax.Interuption1End;
                    }

                    newWeekRest.itype = RestTime.RestType.Iminimal;
                    // Under IsChArv1Law, when the previous weekly rest was shorter than the
                    // ordinary rest, this one is booked as weekly_failed_ARV1.
                    if (_lawSettings.IsChArv1Law())
                    {
                        //change back to reduced weekly rest if previous rest was a weekly rest
                        if (lastWeeklyRest != null && lastWeeklyRest.TotalDuration < _params.WeekRestOrdinary)
                        {
                            newWeekRest.itype = RestTime.RestType.weekly_failed_ARV1;
                        }
                    }

                    WeeklyRests.Add(newWeekRest);
                    // weekRestMax is the clone made by GetWeekRestTimes, so this usage stays on
                    // the clone and the DriversRestTimes entry is not changed here.
                    weekRestMax.UsedforWeeklyRest = _params.WeekRestReduced;
                    lastWeeklyRest = weekRestMax;
                    // The next week starts at the later of the maximum week end and this rest's
                    // end. For instance, with a 144 h WeekMaxDuration and a week start of Monday
                    // 06:00, the next start is Sunday 06:00 unless the rest ends after that.
                    startOfWeek += _params.WeekMaxDuration;
                    if (newWeekRest.End > startOfWeek)
                    {
                        startOfWeek = newWeekRest.End;
                    }
                    ix_rest = weekRestMax.index;
                    return ix_rest;
                }
            }


            // A zero-length rest at the end of the maximum week stands for the missing weekly
            // rest; AssignWeeklyRestsToWeeks turns zero-hour rests into week entries with a null
            // rest.
            RestTime fautlyWeekRest = new RestTime(startOfWeek + _params.WeekMaxDuration, startOfWeek + _params.WeekMaxDuration);
            fautlyWeekRest.itype = RestTime.RestType.Iminimal;

            // The new rest has no driver index, so the loop continues from the index where
            // GetWeekRestTimes stopped.
            AddWeeklyRest(out startOfWeek, out lastWeeklyRest, out ix_rest, fautlyWeekRest, driverRestIndex);

            return ix_rest;
        }

        /// <summary>
        /// Walks forward from the rest where the week scan stopped. It takes the first rest of at
        /// least WeekRestReduced that starts no later than WeekMaxDuration plus MaxWeekProlongation
        /// after the week start. currentRestIndex ends on that rest, or on the first rest past the
        /// bound when none qualifies.
        /// </summary>
        private RestTime GetNewDelayedOrdinaryOrReducedWeeklyRest(RestTimeCollection driversRestTimes, DateTime startOfWeek, ref int currentRestIndex, RestTime aRest)
        {
            DateTime maxStart = startOfWeek + _params.WeekMaxDuration + _params.MaxWeekProlongation;
            RestTime foundWeekRest = null;
            while (aRest != null && aRest.Start <= maxStart)
            {
                if (aRest.TotalDuration >= _params.WeekRestReduced)
                {
                    foundWeekRest = aRest;
                    // The index is stored so AddWeeklyRest can continue the main loop after this
                    // rest.
                    foundWeekRest.index = currentRestIndex;
                    break;
                }

                currentRestIndex++;
                aRest = driversRestTimes.Get(currentRestIndex, null);
            }

            if (foundWeekRest == null)
                return null;

            return CreateDelayedOrdinaryOrReducedWeeklyRest(foundWeekRest);
        }

        /// <summary>
        /// Books a late weekly rest: a rest of at least WeekRestOrdinary becomes IDelayedOrdinary,
        /// a shorter one weekly_delayed, and one below WeekRestReduced gives null. For instance, if
        /// reduced were 24 h and ordinary 45 h, a 30 h rest would become weekly_delayed with 24 h
        /// booked as used.
        /// </summary>
        private RestTime CreateDelayedOrdinaryOrReducedWeeklyRest(RestTime weekRestDelayed)
        {
            if (weekRestDelayed.TotalDuration >= _params.WeekRestReduced)
            {
                bool isOrdinaryWeekRest = weekRestDelayed.TotalDuration >= _params.WeekRestOrdinary;

                RestTime newWeekRest = weekRestDelayed.Clone();
                if (weekRestDelayed.itype == RestTime.RestType.ISplited)
                {
                    newWeekRest.Start = weekRestDelayed.Interuption1End;
                }

                if (isOrdinaryWeekRest)
                {
                    newWeekRest.itype = RestTime.RestType.IDelayedOrdinary;
                    weekRestDelayed.UsedforWeeklyRest = _params.WeekRestOrdinary;
                }
                else
                {
                    newWeekRest.itype = RestTime.RestType.weekly_delayed;
                    weekRestDelayed.UsedforWeeklyRest = _params.WeekRestReduced;

                }

                return newWeekRest;
            }

            return null;
        }

        /// <summary>
        /// Scans rests starting within WeekMaxIntPersonTransp plus MaxWeekProlongation of the week
        /// start. It keeps two candidates: the largest rest covering WeekRestReduced plus
        /// WeekRestOrdinary that starts inside WeekMaxIntPersonTransp, and the longest rest
        /// starting there. The first is accepted only without night-drive findings. The second is
        /// refused within six days of lastWeekIntRest. Returns true when the week moved on.
        /// </summary>
        private bool WeeklyRestsBusInternational(ref DateTime startOfWeek, ref RestTime lastWeeklyRest, ref RestTime lastWeekIntRest, ref int ix_rest, bool isBusInternational, ref int ii, ref RestTime aRest)
        {
            //--------- Bus International ---------
            int ii_restoreOnFailed = ii;
            // Rollback values: when a candidate is refused, ix_rest, ii and aRest go back to what
            // the caller passed, so the reduced and fallback rules see the same rests.
            RestTime aRestRestoreOnFail = aRest;
            // Without an international bus week nothing is changed and false is returned.
            if (isBusInternational)
            {
                RestTime validInternationalWithOrdinaryAndReducedWeeklyRest = null;
                RestTime validInternational = null;
                while (aRest != null && aRest.UnsplitedStart <= startOfWeek + _params.WeekMaxIntPersonTransp + _params.MaxWeekProlongation)
                {
                    // A rest at least as long as the current double candidate, reaching reduced
                    // plus ordinary and starting inside the window, becomes the new double
                    // candidate; the continue skips the single-candidate check for it.
                    if (validInternationalWithOrdinaryAndReducedWeeklyRest == null || aRest.UnsplitedDuration >= validInternationalWithOrdinaryAndReducedWeeklyRest.TotalDuration)
                    {
                        if (aRest.UnsplitedDuration >= _params.WeekRestReduced + _params.WeekRestOrdinary)
                        {
                            if (aRest.UnsplitedStart <= startOfWeek + _params.WeekMaxIntPersonTransp)
                            {
                                validInternationalWithOrdinaryAndReducedWeeklyRest = aRest;
                                validInternationalWithOrdinaryAndReducedWeeklyRest.index = ii;
                                ii++;
                                aRest = DriversRestTimes.Get(ii, null);
                                continue;
                            }
                        }
                    }

                    // Any rest starting inside the window without prolongation may become the
                    // single candidate when it is at least as long as the current one, so ties go
                    // to the later rest.
                    if (aRest.UnsplitedStart <= startOfWeek + _params.WeekMaxIntPersonTransp)
                    {
                        if (validInternational == null || aRest.TotalDuration >= validInternational.TotalDuration)
                        {
                            validInternational = aRest;
                            validInternational.index = ii;
                        }
                    }

                    ii++;
                    aRest = DriversRestTimes.Get(ii, null);
                }
                // The double candidate was chosen by unsplit duration; here its total duration
                // must still reach reduced plus ordinary.
                if (validInternationalWithOrdinaryAndReducedWeeklyRest != null && validInternationalWithOrdinaryAndReducedWeeklyRest.TotalDuration >= _params.WeekRestReduced + _params.WeekRestOrdinary)
                {
                    RestTime newWeekRestIntReducedFirst = validInternationalWithOrdinaryAndReducedWeeklyRest.Clone();
                    if (validInternationalWithOrdinaryAndReducedWeeklyRest.itype == RestTime.RestType.ISplited)
                    {
                        newWeekRestIntReducedFirst.Start = validInternationalWithOrdinaryAndReducedWeeklyRest.Interuption1End;
                    }

                    newWeekRestIntReducedFirst.itype = RestTime.RestType.IBusRestInternational;

                    // Below twice the ordinary rest it is typed
                    // weekly_international_reduced_first_2ordinary, which CalculateCompensation
                    // measures against twice the ordinary rest. For instance, if ordinary were 45
                    // h, a 75 h rest would get this type and a 15 h shortfall, while 95 h would
                    // stay IBusRestInternational.
                    if (validInternationalWithOrdinaryAndReducedWeeklyRest.TotalDuration.TotalHours < _params.WeekRestOrdinary.TotalHours * 2)
                    {
                        newWeekRestIntReducedFirst.itype = RestTime.RestType.weekly_international_reduced_first_2ordinary;
                    }

                    if (validInternationalWithOrdinaryAndReducedWeeklyRest.UnsplitedStart > startOfWeek + _params.WeekMaxIntPersonTransp)
                    {
                        newWeekRestIntReducedFirst.itype = RestTime.RestType.weekly_international_reduced_first_prolonged;
                    }

                    // The international rest is accepted only when no night-time drive run of more
                    // than 3 h without a qualifying break exists since the last weekly rest.
                    // Without a previous weekly rest, the check starts at the start of the week.
                    if (NightDrivetimeBusInternational(lastWeeklyRest != null ? lastWeeklyRest.End : startOfWeek, newWeekRestIntReducedFirst.Start).Count == 0)
                    {
                        validInternationalWithOrdinaryAndReducedWeeklyRest.MappedWeeklyRest = newWeekRestIntReducedFirst;
                        WeeklyRests.Add(newWeekRestIntReducedFirst);
                        // Books twice the ordinary rest as used, not reduced plus ordinary.
                        validInternationalWithOrdinaryAndReducedWeeklyRest.UsedforWeeklyRest = _params.WeekRestOrdinary + _params.WeekRestOrdinary;
                        lastWeeklyRest = validInternationalWithOrdinaryAndReducedWeeklyRest;
                        startOfWeek = validInternationalWithOrdinaryAndReducedWeeklyRest.End;
                        return true;
                    }
                    else
                    {
                        // The night check found drive runs: nothing is booked, and the caller
                        // continues with the reduced rules from the original position.
                        ix_rest = ii = ii_restoreOnFailed;
                        aRest = aRestRestoreOnFail;
                    }
                }
                else if (validInternational != null)
                {
                    if (lastWeekIntRest != null)
                    {
                        // A single international rest is refused when it starts no more than six
                        // days after the end of the one remembered in lastWeekIntRest.
                        if (lastWeekIntRest.End.AddDays(6) >= validInternational.Start)
                        {
                            ix_rest = ii = ii_restoreOnFailed;
                            aRest = aRestRestoreOnFail;
                            return false;
                        }
                    }

                    RestTime newWeekRestIntFirst = validInternational.Clone();
                    if (validInternational.itype == RestTime.RestType.ISplited)
                    {
                        newWeekRestIntFirst.Start = validInternational.Interuption1End;
                    }
                    // The night check runs before booking, but the weekly_international_first rest
                    // is added to WeeklyRests whatever its result.
                    var nights = NightDrivetimeBusInternational(lastWeeklyRest != null ? lastWeeklyRest.End : startOfWeek, newWeekRestIntFirst.Start);
                    newWeekRestIntFirst.itype = RestTime.RestType.weekly_international_first;
                    validInternational.MappedWeeklyRest = newWeekRestIntFirst;
                    // A clone is added, so the object in MappedWeeklyRest is not the one in
                    // WeeklyRests, and later changes to one do not show in the other.
                    WeeklyRests.Add(newWeekRestIntFirst.Clone());
                    validInternational.UsedforWeeklyRest = _params.WeekRestOrdinary + _params.WeekRestOrdinary;

                    // With night findings the week is not closed: indexes roll back, the rest is
                    // remembered in lastWeekIntRest, and false lets the caller book another weekly
                    // rest for the same stretch.
                    if (nights.Count == 0)
                    {
                        lastWeeklyRest = validInternational;
                        startOfWeek = validInternational.End;
                        return true;
                    }
                    else
                    {
                        lastWeekIntRest = validInternational;
                        ix_rest = ii = ii_restoreOnFailed;
                        aRest = aRestRestoreOnFail;
                    }
                }
            } // end bus International
            return false;
        }

        /// <summary>
        /// Books a weekly rest and moves the main loop's state through out parameters: the week
        /// restarts at the rest's end and the loop continues from its driver index, or from
        /// nextIndex for rests not taken from DriversRestTimes.
        /// </summary>
        private void AddWeeklyRest(out DateTime startOfWeek, out RestTime lastWeeklyRest, out int ix_rest, RestTime weeklyRest, int? nextIndex = null)
        {
            WeeklyRests.Add(weeklyRest);
            lastWeeklyRest = weeklyRest;
            startOfWeek = weeklyRest.End;
            ix_rest = nextIndex ?? weeklyRest.index;
        }

        /// <summary>
        /// Books the last reduced rest of the week, taking an earlier and longer reduced rest into
        /// account. Returns true only when a rest was booked and the caller's week moved on.
        /// </summary>
        private bool AddReducedWeeklyRests(ref DateTime startOfWorkWeek, ref RestTime lastWeeklyRest, ref int ix_rest, RestTime weekRestReducer, RestTime previousBigerWeekRestReduced)
        {
            // Applies when an earlier reduced rest is longer than the last one and more driver
            // rests follow the last one.
            if (previousBigerWeekRestReduced != null && previousBigerWeekRestReduced.UnsplitedDuration > weekRestReducer.UnsplitedDuration && weekRestReducer.index + 1 < DriversRestTimes.Count)
            {
                // If an ordinary weekly rest exists in the week that starts at the end of the
                // longer rest, the longer rest replaces the last one as this week's reduced rest.
                if (HasNextWeeklyRest(weekRestReducer.index + 1, previousBigerWeekRestReduced.End, true))
                {
                    weekRestReducer = previousBigerWeekRestReduced;
                }
                else
                {
                    // Otherwise the longer rest is booked as an extra compensated reduced weekly
                    // rest; the discards leave the caller's week start, last weekly rest and index
                    // unchanged.
                    RestTime newWeekRestComp = previousBigerWeekRestReduced.Clone();
                    if (newWeekRestComp.itype == RestTime.RestType.ISplited)
                    {
                        newWeekRestComp.Start = newWeekRestComp.Interuption1End;
                    }
                    newWeekRestComp.itype = RestTime.RestType.IReducedCompensated;
                    previousBigerWeekRestReduced.MappedWeeklyRest = newWeekRestComp;
                    previousBigerWeekRestReduced.UsedforWeeklyRest = previousBigerWeekRestReduced.TotalDuration;

                    AddWeeklyRest(out _, out _, out _, newWeekRestComp);

                    DriversRestTimes[previousBigerWeekRestReduced.index].UsedforWeeklyRest = DriversRestTimes[previousBigerWeekRestReduced.index].TotalDuration;
                }
            }


            RestTime newWeekRest = weekRestReducer.Clone();
            if (newWeekRest.itype == RestTime.RestType.ISplited)
            {
                newWeekRest.Start = newWeekRest.Interuption1End;
            }
            newWeekRest.itype = RestTime.RestType.IReducedCompensated;
            // Usage is written before the check below, so it remains on the candidate even when
            // false is returned.
            weekRestReducer.UsedforWeeklyRest = weekRestReducer.TotalDuration;

            // A reduced rest is booked only after an ordinary weekly rest or when none was booked
            // yet; two reduced weekly rests in a row are left to the fallback rules in the caller.
            if (lastWeeklyRest == null || lastWeeklyRest.TotalDuration >= _params.WeekRestOrdinary)
            {
                weekRestReducer.MappedWeeklyRest = newWeekRest;

                AddWeeklyRest(out startOfWorkWeek, out lastWeeklyRest, out ix_rest, newWeekRest);

                DriversRestTimes[weekRestReducer.index].UsedforWeeklyRest = DriversRestTimes[weekRestReducer.index].TotalDuration;

                return true;
            }

            return false;
        }


        /// <summary>
        /// Books the clone as an IOrdinary weekly rest, starting at the end of the first
        /// interruption for split rests, and records the ordinary duration as used on the passed
        /// candidate, which is itself a clone.
        /// </summary>
        private void AddOrdinaryWeeklyRest(RestTime weekRestOrdinary)
        {
            RestTime newWeekRestWithOrdinaryRest = weekRestOrdinary.Clone();
            weekRestOrdinary.MappedWeeklyRest = newWeekRestWithOrdinaryRest;

            if (weekRestOrdinary.itype == RestTime.RestType.ISplited)
            {
                newWeekRestWithOrdinaryRest.Start = weekRestOrdinary.Interuption1End;
            }

            newWeekRestWithOrdinaryRest.itype = RestTime.RestType.IOrdinary;

            WeeklyRests.Add(newWeekRestWithOrdinaryRest);
            weekRestOrdinary.UsedforWeeklyRest = _params.WeekRestOrdinary;
        }

        /// <summary>
        /// Acts only when the last rest examined starts after the maximum week end. It returns true
        /// only after booking the largest rest as Iminimal; the ARV2 fallback branch and the
        /// zero-length branch update the week state but return false.
        /// </summary>
        private bool IfRestIsNull(ref DateTime startOfWeek, ref RestTime lastWeeklyRest, RestTime weekRestARV2Failed, ref int ix_rest, RestTime weekRestMax, int driverRestIndex, RestTime lastRest)
        {
            if (lastRest.Start > startOfWeek + _params.WeekMaxDuration)
            {
                if (weekRestMax != null)
                {
                    RestTime newWeekRest = weekRestMax.Clone();
                    weekRestMax.MappedWeeklyRest = newWeekRest;

                    if (weekRestMax.itype == RestTime.RestType.ISplited)
                    {
                        newWeekRest.Start = weekRestMax.Interuption1End;
                    }

                    newWeekRest.itype = RestTime.RestType.Iminimal;

                    WeeklyRests.Add(newWeekRest);
                    weekRestMax.UsedforWeeklyRest = _params.WeekRestReduced;
                    lastWeeklyRest = weekRestMax;
                    // Same rule as in FaultyWeeklyRest: the next week starts at the later of the
                    // maximum week end and the end of this rest.
                    startOfWeek += _params.WeekMaxDuration;
                    if (newWeekRest.End > startOfWeek)
                    {
                        startOfWeek = newWeekRest.End;
                    }
                    ix_rest = weekRestMax.index;

                    return true;
                }
                else if (weekRestARV2Failed != null)
                {
                    RestTime newWeekRestARV2 = weekRestARV2Failed.Clone();
                    weekRestARV2Failed.MappedWeeklyRest = newWeekRestARV2;
                    newWeekRestARV2.itype = RestTime.RestType.Iminimal;
                    WeeklyRests.Add(newWeekRestARV2.Clone());
                    lastWeeklyRest = newWeekRestARV2;
                    startOfWeek = newWeekRestARV2.End;
                    ix_rest = driverRestIndex;
                }
                else
                {
                    // No candidate at all: a zero-length rest at the end of the maximum week marks
                    // the missing weekly rest.
                    RestTime fautlyWeekRest = new RestTime(startOfWeek + _params.WeekMaxDuration, startOfWeek + _params.WeekMaxDuration);
                    fautlyWeekRest.itype = RestTime.RestType.Iminimal;
                    WeeklyRests.Add(fautlyWeekRest.Clone());
                    lastWeeklyRest = fautlyWeekRest;
                    startOfWeek = fautlyWeekRest.End;
                    ix_rest = driverRestIndex;
                }
            }
            return false;
        }


        /// <summary>
        /// Iterates through all this.DriversRestTimes to extract all weekly rests in this.RestTimes[startIndex] where start of rest is 
        /// in between startOfWorkWeek and startOfWorkWeek + _params.WeekMaxDuration.
        /// Fill startIndex with index of following DriversRestTimes.
        /// </summary>
        /// <param name="startOfWorkWeek">Start of week of searching for weekly rests.</param>
        /// <param name="startIndex">Index of DriversRestTimes where weekly rests are searched for (incremented within the method).</param>
        /// <param name="weekRestOrdinary">Output: the first found ordinary weekly rest.</param>
        /// <param name="weekRestReduced">Output: the last found reduced weekly rest.</param>
        /// <param name="previousBigerWeekRestReduced">Output: the biggest of the previously found reduced weekly rests.</param>
        /// <param name="weekRestMax">Output: the biggest of the found rests.</param>
        private void GetWeekRestTimes(DateTime startOfWorkWeek, ref int startIndex, out RestTime weekRestOrdinary, out RestTime weekRestReduced, out RestTime previousBigerWeekRestReduced, out RestTime weekRestARV2Failed, out RestTime weekRestMax, out RestTime aRest, out RestTime lastRest)
        {
            weekRestMax = null;
            weekRestOrdinary = null;
            weekRestReduced = null;
            previousBigerWeekRestReduced = null;
            weekRestARV2Failed = null;
            aRest = null;
            lastRest = null;
            RestTime nextRest = null;

            while (startIndex < DriversRestTimes.Count())
            {
                // Working on a clone lets the ferry merge below change End and interruptions
                // without touching DriversRestTimes; every candidate returned is such a clone.
                aRest = DriversRestTimes[startIndex].Clone();

                // leave while-loop when a given start of rest is out of range for next weeks
                if (GetStartOfWeeklyRest(aRest) > startOfWorkWeek + _params.WeekMaxDuration ||
                        (_lawSettings.IsChArv2Law() && _params._isSelfDriver && (weekRestOrdinary != null || (weekRestReduced != null && (CalenderWeek(startOfWorkWeek) != CalenderWeek(aRest.Start) || this.WeeklyRests.Count == 0)))))
                {
                    // Under IsChArv2Law for a self driver, the scan also stops once an ordinary
                    // rest is found, or once a reduced one is found and the current rest lies in
                    // another calendar week than the week start or no weekly rest has been booked
                    // yet.
                    break;
                }

                // The next rest is read straight from the collection, not cloned, and is only used
                // to decide on and perform a merge.
                if (startIndex < DriversRestTimes.Count() - 1)
                {
                    nextRest = DriversRestTimes[startIndex + 1];
                }
                else
                {
                    nextRest = null;
                }

                if (nextRest != null)
                {
                    // Two neighbouring rests are joined into one when either has a ferry or train,
                    // their combined length exceeds 24 h, they have at most one interruption
                    // between them, and the gap plus all interruptions stays under one hour.
                    if (aRest.HasFerryTrain || nextRest.HasFerryTrain)
                    {
                        if (aRest.TotalDuration.TotalHours + nextRest.TotalDuration.TotalHours > 24f)
                        {
                            // Starts at 1 for the gap between the rests; each interruption slot in
                            // use, marked by non-zero Ticks, adds one, so the limit of 2 allows at
                            // most one existing interruption.
                            int cntInterruption = 1;
                            if (aRest.Interuption1Start.Ticks > 0)
                            {
                                cntInterruption++;
                            }
                            if (aRest.Interuption2Start.Ticks > 0)
                            {
                                cntInterruption++;
                            }
                            if (nextRest.Interuption1Start.Ticks > 0)
                            {
                                cntInterruption++;
                            }
                            if (nextRest.Interuption2Start.Ticks > 0)
                            {
                                cntInterruption++;
                            }

                            if (cntInterruption <= 2)
                            {
                                // For instance, a rest 20:00–06:00 and the next 06:30–22:00 with
                                // no interruptions give 25.5 h, a count of 1 and a 30 min gap, so
                                // they merge into one rest 20:00–22:00 with an interruption
                                // 06:00–06:30.
                                if ((nextRest.Start - aRest.End).TotalMinutes <= 60)
                                {
                                    if (((aRest.Interuption1End - aRest.Interuption1Start) +
                                        (aRest.Interuption2End - aRest.Interuption2Start) +
                                            (nextRest.Interuption1End - nextRest.Interuption1Start) +
                                            (nextRest.Start - aRest.End) +
                                            (nextRest.Interuption2End - nextRest.Interuption2Start))
                                        .TotalHours < 1)
                                    {
                                        // Moves a lone second interruption into the first slot so
                                        // the gap can go into the next free one.
                                        if (aRest.Interuption1Start.Ticks == 0)
                                        {
                                            if (aRest.Interuption2Start.Ticks > 0)
                                            {
                                                aRest.Interuption1Start = aRest.Interuption2Start;
                                                aRest.Interuption1End = aRest.Interuption2End;
                                            }
                                        }

                                        if (aRest.Interuption1Start.Ticks == 0)
                                        {
                                            aRest.Interuption1Start = aRest.End;
                                            aRest.Interuption1End = nextRest.Start;
                                        }
                                        else if (aRest.Interuption1Start.Ticks > 0)
                                        {
                                            if (aRest.Interuption2Start.Ticks == 0)
                                            {
                                                aRest.Interuption2Start = aRest.End;
                                                aRest.Interuption2End = nextRest.Start;
                                            }
                                        }

                                        // If the second slot is still free, the next rest's first
                                        // interruption fills it.
                                        if (aRest.Interuption2Start.Ticks == 0)
                                        {
                                            if (nextRest.Interuption1Start.Ticks > 0)
                                            {
                                                aRest.Interuption2Start = nextRest.Interuption1Start;
                                                aRest.Interuption2End = nextRest.Interuption1End;
                                            }
                                        }

                                        // The merged rest ends where the next rest ends and keeps
                                        // the later of the two ferry times.
                                        aRest.End = nextRest.End;
                                        aRest.HasFerryTrain = true;
                                        if (nextRest.FerryTranAt > aRest.FerryTranAt)
                                        {
                                            aRest.FerryTranAt = nextRest.FerryTranAt;
                                        }

                                        // Skips the absorbed rest; the index stored on the
                                        // candidates below is then that of the absorbed rest.
                                        startIndex++;
                                    }
                                }
                            }
                        }
                    }
                }

                // lastRest is overwritten with every rest examined further down, so it ends as the
                // last rest before the scan stopped.
                if (lastRest == null)
                {
                    lastRest = aRest;
                }

                //weekRestMax: get biger or the first rest
                if (weekRestMax == null || weekRestMax.UnsplitedDuration <= aRest.UnsplitedDuration)
                {
                    // The <= lets ties go to the later rest.
                    weekRestMax = aRest;
                    weekRestMax.index = startIndex;
                }

                // Under IsChArv2Law the first rest whose net duration reaches GetWeekRestArv2 is
                // ordinary; before one is found, the longest rest of at least 24 h net is kept as
                // the fallback.
                if (_lawSettings.IsChArv2Law())
                {
                    TimeSpan weekRestARV2 = GetWeekRestArv2(aRest, this._params);

                    if (weekRestOrdinary == null && aRest.NettoDuration >= weekRestARV2)
                    {
                        weekRestOrdinary = aRest;
                        weekRestOrdinary.index = startIndex;
                    }
                    else if (weekRestOrdinary == null && aRest.NettoDuration >= TimeSpan.FromHours(24) && (weekRestARV2Failed == null || aRest.NettoDuration >= weekRestARV2Failed.NettoDuration))
                    {
                        weekRestARV2Failed = aRest;
                        weekRestARV2Failed.index = startIndex;
                    }
                }
                else
                {
                    // Other laws: the first rest reaching the ordinary unsplit duration is
                    // ordinary. Every other rest reaching the reduced duration, even after an
                    // ordinary one, becomes the last reduced rest, and the one it replaces is kept
                    // when it is the largest so far. For instance, reduced rests of 25 h, 30 h and
                    // 26 h end with reduced 26 h and previous biggest 30 h.
                    if (weekRestOrdinary == null && aRest.UnsplitedDuration >= _params.WeekRestOrdinary)
                    {
                        weekRestOrdinary = aRest;
                        weekRestOrdinary.index = startIndex;
                    }
                    else if (aRest.UnsplitedDuration >= _params.WeekRestReduced)
                    {
                        if (weekRestReduced != null)
                        {
                            //weekly rest with the bigest duration
                            if ((previousBigerWeekRestReduced == null) || (previousBigerWeekRestReduced != null && weekRestReduced.UnsplitedDuration >= previousBigerWeekRestReduced.UnsplitedDuration))
                            {
                                previousBigerWeekRestReduced = weekRestReduced;
                            }
                        }

                        //save last reduced weekly rest
                        weekRestReduced = aRest;
                        weekRestReduced.index = startIndex;
                    }
                }

                lastRest = aRest;
                startIndex++;
            }
        }
        /// <summary>
        /// A split rest counts from the end of its first interruption when one is recorded; any
        /// other rest counts from its start. GetWeekRestTimes and CalculateCompensation use this as
        /// the effective start of a weekly rest.
        /// </summary>
        static private DateTime GetStartOfWeeklyRest(RestTime aRest)
        {
            DateTime restStartTime;
            if (aRest.itype == RestTime.RestType.ISplited)
            {
                if (aRest.Interuption1End > DateTime.MinValue)
                {
                    restStartTime = aRest.Interuption1End;
                }
                else
                {
                    restStartTime = aRest.Start;
                }
            }
            else
            {
                restStartTime = aRest.Start;
            }
            return restStartTime;
        }

        /// <summary>
        /// Works on two adjacent weekly rests. When at least one more weekly rest follows the pair,
        /// it looks for a driver rest with enough spare time before the latest allowed start; if
        /// found, the compensation is booked on that rest and linked from the second one. When the
        /// pair ends the list, no search is done and both are marked compensated.
        /// </summary>
        private static void CalculateCompensationInternationalReducedRests(List<RestTime> totalDriverRests, List<RestTime> weeklyRests, int firstInternationalWeekReducedRestIdx, LawInterpretationParameters parms, List<WeekRestInWeek> weekRestsInWeeks)
        {
            RestTime firstReducedRest = weeklyRests[firstInternationalWeekReducedRestIdx];
            RestTime secondReducedRest = weeklyRests[firstInternationalWeekReducedRestIdx + 1];
            bool foundCompensation = false;

            if (firstInternationalWeekReducedRestIdx + 2 < weeklyRests.Count)
            {
                TimeSpan compensation = CalcInternacionalReducedRestsCompensation(firstReducedRest, secondReducedRest, parms.WeekRestOrdinary);
                DateTime startOfCompensationRest = CalcLatestRestStartFollowing2InternationalReducedRests(firstReducedRest, secondReducedRest, parms.WeekRestOrdinary, parms.WeekMaxDuration);
                RestTime compensationRest = FindCompensationRestFor2ReducedConsecutiveRests(totalDriverRests, secondReducedRest, startOfCompensationRest, compensation, parms, weekRestsInWeeks);

                if (compensationRest != null)
                {
                    compensationRest.UsedForCompensation += compensation;
                    secondReducedRest.RelatedRestTime = compensationRest;
                    foundCompensation = true;
                }
            }
            else
            {
                foundCompensation = true;
            }

            if (foundCompensation)
            {
                firstReducedRest.itype = RestTime.RestType.IFirstReducedInternationalCompensated;
                secondReducedRest.itype = RestTime.RestType.ISecondReducedInternationalCompensated;
            }
        }

        /// <summary>
        /// Finds firstReducedRest by reference, then returns the next weekly rest typed as a second
        /// reduced international rest that starts no more than seven days after the first one ends.
        /// Returns null when there is none or the first rest is not in the list.
        /// </summary>
        public static RestTime GetSecondInternationalReducedRestFollowingFirst(List<RestTime> weeklyRests, RestTime firstReducedRest)
        {
            RestTime secondReducedRest = null;
            for (int ix = 0; ix < weeklyRests.Count; ++ix)
            {
                if (weeklyRests[ix] == firstReducedRest)
                {
                    for (int ixx = ix + 1; ixx < weeklyRests.Count; ++ixx)
                    {
                        if (weeklyRests[ixx].Start > firstReducedRest.End.AddDays(7))
                            break;
                        if (weeklyRests[ixx].itype == RestTime.RestType.weekly_international_reduced_second || weeklyRests[ixx].itype == RestTime.RestType.ISecondReducedInternationalCompensated)
                        {
                            secondReducedRest = weeklyRests[ixx];
                            break;
                        }
                    }

                    break;
                }
            }

            return secondReducedRest;
        }

        /// <summary>
        /// Returns the first driver rest that starts after the second reduced rest ends, no later
        /// than the latest start, and has at least the needed spare time according to
        /// CalcAvailableTimeAfterDailyRest. The break relies on the rests being ordered by start.
        /// </summary>
        public static RestTime FindCompensationRestFor2ReducedConsecutiveRests(List<RestTime> totalDriverRests, RestTime secondReducedRest, DateTime latestStartOfCompensationRest, TimeSpan totalTimeToCompensate, LawInterpretationParameters parms, List<WeekRestInWeek> weekRestsInWeeks)
        {
            RestTime compensationRest = null;

            for (int ixTotalRests = 0; ixTotalRests < totalDriverRests.Count; ++ixTotalRests)
            {
                RestTime aRest = totalDriverRests[ixTotalRests];

                if (aRest.Start < secondReducedRest.End)
                {
                    continue;
                }

                if (aRest.Start > latestStartOfCompensationRest)
                {
                    break;
                }

                if (CalcAvailableTimeAfterDailyRest(aRest, parms) >= totalTimeToCompensate)
                {
                    compensationRest = aRest;
                    break;
                }
            }

            return compensationRest;
        }

        /// <summary>
        /// The latest start is the second rest's end plus WeekMaxDuration minus the compensation.
        /// For instance, with 45 h ordinary, rests of 24 h and 25 h need 41 h; with a 144 h week
        /// the compensation rest must start within 103 h after the second rest ends.
        /// </summary>
        public static DateTime CalcLatestRestStartFollowing2InternationalReducedRests(RestTime firstReducedRest, RestTime secondReducedRest, TimeSpan weekRestOrdinary, TimeSpan weekMaxDuration)
        {
            TimeSpan compensation = CalcInternacionalReducedRestsCompensation(firstReducedRest, secondReducedRest, weekRestOrdinary);
            DateTime startOfCompensationRest = secondReducedRest.End.AddMinutes(weekMaxDuration.TotalMinutes - compensation.TotalMinutes);
            return startOfCompensationRest;
        }

        /// <summary>
        /// Sum of both shortfalls against the ordinary rest; a rest longer than the ordinary one
        /// adds a negative share, so the sum can fall below zero.
        /// </summary>
        public static TimeSpan CalcInternacionalReducedRestsCompensation(RestTime firstReducedRest, RestTime secondReducedRest, TimeSpan weekRestOrdinary)
        {
            TimeSpan compensation = weekRestOrdinary - firstReducedRest.TotalDuration + weekRestOrdinary - secondReducedRest.TotalDuration;
            return compensation;
        }

        /// <summary>
        /// Scans weekly rests from MobilitypackStart for two adjacent international reduced rests
        /// framed by ordinary rests and retypes them as a first and second international reduced
        /// pair. idTempReducedInt holds the index of a possible first rest.
        /// </summary>
        private static void MarkValidInternationalReducedRests(List<RestTime> weeklyRests, LawInterpretationParameters parms, LawSettings lawSettings)
        {
            int? idTempReducedInt = null;
            for (int ii = 0; ii < weeklyRests.Count; ++ii)
            {
                RestTime weeklyRest = weeklyRests[ii];

                if (weeklyRest.Start < lawSettings.MobilitypackStart)
                {
                    continue;
                }
                else
                {
                    // A rest that is not international, or not of a reduced kind, ends a possible
                    // pair. weekly_failed_ARV1 counts as reduced except under IsChArv1Law with
                    // ARV1MultipleReducedWR.
                    if (!weeklyRest.IsInternational || (weeklyRest.itype != RestTime.RestType.IReducedCompensated && weeklyRest.itype != RestTime.RestType.weekly_compensation_valid &&
                                                        (weeklyRest.itype != RestTime.RestType.weekly_failed_ARV1 || (lawSettings.IsChArv1Law() && lawSettings.ARV1MultipleReducedWR))))
                    {
                        idTempReducedInt = null;
                        continue;
                    }

                    // Only IReducedCompensated or weekly_compensation_valid can open a pair; a
                    // weekly_failed_ARV1 rest can only close one.
                    if (idTempReducedInt == null)
                    {
                        if (weeklyRest.itype == RestTime.RestType.IReducedCompensated || weeklyRest.itype == RestTime.RestType.weekly_compensation_valid)
                        {
                            idTempReducedInt = ii;
                            continue;
                        }
                    }

                    if (idTempReducedInt != null)
                    {
                        if (weeklyRest.itype == RestTime.RestType.IReducedCompensated || weeklyRest.itype == RestTime.RestType.weekly_failed_ARV1)
                        {
                            // The second rest must directly follow the first in the list; a gap
                            // clears the candidate.
                            if (idTempReducedInt == ii - 1)
                            {
                                bool ordinaryWeekRestsFollow = false;

                                // previous weekly is ordinary and next is ordinary
                                if (idTempReducedInt == 0)
                                {
                                    // The ordinary framing depends on position: at the start of
                                    // the list the two rests after the pair must be ordinary, at
                                    // the end the two before it, otherwise the rest before the
                                    // first and the rest after the second.
                                    if (ii + 2 < weeklyRests.Count && weeklyRests[ii + 1].IsRestTimeOrdinary() && weeklyRests[ii + 2].IsRestTimeOrdinary())
                                    {
                                        ordinaryWeekRestsFollow = true;
                                    }
                                }
                                else if (ii + 1 >= weeklyRests.Count)
                                {
                                    if (ii - 2 >= 0 && weeklyRests[ii - 1].IsRestTimeOrdinary() && weeklyRests[ii - 2].IsRestTimeOrdinary())
                                    {
                                        ordinaryWeekRestsFollow = true;
                                    }
                                }
                                else
                                {
                                    if (weeklyRests[ii + 1].IsRestTimeOrdinary() && weeklyRests[(int)idTempReducedInt - 1].IsRestTimeOrdinary())
                                    {
                                        ordinaryWeekRestsFollow = true;
                                    }
                                }

                                if (ordinaryWeekRestsFollow)
                                {
                                    //remove compensation - mark first 2 intitnalional rests
                                    if (weeklyRests[(int)idTempReducedInt].itype == RestTime.RestType.weekly_compensation_valid)
                                    {
                                        if (weeklyRests[(int)idTempReducedInt].RelatedRestTime != null)
                                        {
                                            // The compensation CalculateCompensation booked for
                                            // the first rest is taken back: its shortfall against
                                            // the ordinary rest, clamped at zero, is subtracted
                                            // from the related rest, whose value is also clamped
                                            // at zero, and the link is removed.
                                            TimeSpan overtime = parms.WeekRestOrdinary - weeklyRests[(int)idTempReducedInt].TotalDuration;
                                            if (overtime < TimeSpan.Zero)
                                            {
                                                overtime = TimeSpan.Zero;
                                            }
                                            weeklyRests[(int)idTempReducedInt].RelatedRestTime.UsedForCompensation -= overtime;
                                            if(weeklyRests[(int)idTempReducedInt].RelatedRestTime.UsedForCompensation < TimeSpan.Zero)
                                            {
                                                weeklyRests[(int)idTempReducedInt].RelatedRestTime.UsedForCompensation = TimeSpan.Zero;
                                            }
                                            weeklyRests[(int)idTempReducedInt].RelatedRestTime = null;
                                        }
                                    }

                                    weeklyRests[(int)idTempReducedInt].itype = RestTime.RestType.weekly_international_reduced_first;
                                    weeklyRest.itype = RestTime.RestType.weekly_international_reduced_second;
                                }
                            }
                            else
                            {
                                idTempReducedInt = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reruns the week scan from startIndex with a week starting at startTime and reports
        /// whether it finds an ordinary rest, or, with ordinaryOnly false, also a reduced one.
        /// startIndex is a copy, so the caller's index does not move.
        /// </summary>
        private bool HasNextWeeklyRest(int startIndex, DateTime startTime, bool ordinaryOnly)
        {
            if(this.DriversRestTimes?.Count > 0)
            {
                RestTime weekRestOrdinary, weekRestReduced, previousWeekRestReduced, weekRestARV2, restTimeMax, aRest, lastRest;
                this.GetWeekRestTimes(startTime, ref startIndex, out weekRestOrdinary, out weekRestReduced, out previousWeekRestReduced, out weekRestARV2, out restTimeMax, out aRest, out lastRest);
                return ordinaryOnly ? weekRestOrdinary != null : weekRestOrdinary != null || weekRestReduced != null;
            }

            return false;
        }

        /// <summary>
        /// The window starts at midnight of the day after the rest ends and ends at the date
        /// GetNextWeekday(Monday) gives for 21 days later. For instance, a rest ending on a
        /// Wednesday at 10:00 opens the window on Thursday 00:00, and the end is taken from the
        /// Thursday three weeks on.
        /// </summary>
        public static (DateTime,DateTime) GetReducedWeekRestPossibleCompensationPeriod(DateTime endOfReducedWeeklyRest)
        {
            DateTime possibleCompensationPeriodStart = endOfReducedWeeklyRest.AddDays(1).Date;
            DateTime possibleCompensationPeriodEnd = possibleCompensationPeriodStart.AddDays(14 + 7).GetNextWeekday(DayOfWeek.Monday).Date;

            return (possibleCompensationPeriodStart, possibleCompensationPeriodEnd);
        }

        /// <summary>
        /// Searches in the driver's rests, whether any of them can be used so the current (delayed or reduced) *weekly* rest can be compensated.
        /// </summary>
        /// <param name="driversRestTimes">collection of rests in the driver's card</param>
        /// <param name="currentWeeklyRest">current *weekly* rest to be compensated</param>
        private static TimeSpan CalculateCompensation(RestTimeCollection driversRestTimes, List<WeekRestInWeek> weekRestsInWeeks, RestTime currentWeeklyRest, LawInterpretationParameters parms)
        {
            DateTime possibleCompensationPeriodEnd = GetReducedWeekRestPossibleCompensationPeriod(currentWeeklyRest.End).Item2;

            // Shortfall against the ordinary rest; for instance 45 h ordinary and a 30 h rest give
            // 15 h. A rest already at or above the ordinary length gives zero, and then no search
            // is done.
            TimeSpan overtimeOfWeeklyRest = parms.WeekRestOrdinary - currentWeeklyRest.TotalDuration;
            if (currentWeeklyRest.itype == RestTime.RestType.weekly_international_reduced_first_2ordinary)
            {
                // Measured against twice the ordinary rest for this type, truncated to whole
                // minutes.
                overtimeOfWeeklyRest = new TimeSpan(0, (int)(2 * parms.WeekRestOrdinary.TotalMinutes - currentWeeklyRest.TotalDuration.TotalMinutes), 0);
            }

            if (overtimeOfWeeklyRest < TimeSpan.Zero)
            {
                overtimeOfWeeklyRest = TimeSpan.Zero;
            }

            TimeSpan minAvailableTimeAfterRest = TimeSpan.Zero;
            if (overtimeOfWeeklyRest > TimeSpan.Zero)
            {
                //Find a daily rest, which could be used for compensation of the current weekly rest.
                //Search driver's rests after the current weekly rest.
                for (int ixRest = currentWeeklyRest.index + 1; ixRest < driversRestTimes.Count; ++ixRest)
                {
                    // The search starts at the driver rest after currentWeeklyRest.index, which on
                    // entry is the driver index stored by GetWeekRestTimes; the loop then
                    // overwrites index with the index of the chosen or best candidate rest.
                    RestTime aRest = driversRestTimes.Get(ixRest);

                    DateTime restStartTime = GetStartOfWeeklyRest(aRest);
                    weekRestsInWeeks.Exists(wr => {
                        RestTime weekRest = wr.Rest;
                        if (weekRest == null)
                        {
                            return false;
                        }
                        return weekRest.Start == restStartTime;
                    });

                    TimeSpan availableTimeAfterDailyRest = CalcAvailableTimeAfterDailyRest(aRest, parms);

                    // Stops once this rest's start plus its net in-range duration plus the
                    // shortfall would reach past the end of the compensation window.
                    if (aRest.Start.Add(aRest.NettoInRangeDuration + overtimeOfWeeklyRest) > possibleCompensationPeriodEnd)
                    {
                        break;
                    }

                    // The first rest with enough spare time takes the whole shortfall; the weekly
                    // rest becomes weekly_compensation_valid, or weekly_ordinary if it was
                    // delayed, and links to that rest.
                    if (availableTimeAfterDailyRest >= overtimeOfWeeklyRest)
                    {
                        currentWeeklyRest.UsedForCompensation = TimeSpan.Zero;
                        currentWeeklyRest.index = ixRest;

                        if (currentWeeklyRest.itype == RestTime.RestType.IReducedCompensated)
                        {
                            currentWeeklyRest.itype = RestTime.RestType.weekly_compensation_valid;
                            aRest.UsedForCompensation += overtimeOfWeeklyRest;
                            currentWeeklyRest.RelatedRestTime = aRest;
                        }
                        else if (currentWeeklyRest.itype == RestTime.RestType.weekly_delayed)
                        {
                            currentWeeklyRest.itype = RestTime.RestType.weekly_ordinary;
                            aRest.UsedForCompensation += overtimeOfWeeklyRest;
                            currentWeeklyRest.RelatedRestTime = aRest;
                        }

                        return TimeSpan.Zero;
                    }
                    else
                    {
                        // remember a possible compensation rest in case we really cannot find any right, and we have to use a less suitable one
                        if (availableTimeAfterDailyRest > minAvailableTimeAfterRest)
                        {
                            // Only the largest spare time is remembered, and index points at the
                            // rest that has it.
                            minAvailableTimeAfterRest = availableTimeAfterDailyRest;
                            currentWeeklyRest.index = ixRest;
                        }
                    }
                }

                // Not fully compensated: the missing part is stored on the weekly rest itself; for
                // instance a 15 h shortfall and 6 h of best spare time leave 9 h. A delayed rest
                // becomes IReducedCompensated here.
                if (overtimeOfWeeklyRest > minAvailableTimeAfterRest)
                {
                    currentWeeklyRest.UsedForCompensation = overtimeOfWeeklyRest - minAvailableTimeAfterRest;

                    if (currentWeeklyRest.itype == RestTime.RestType.Iminimal)
                    {
                        currentWeeklyRest.itype = RestTime.RestType.weekly_delayed_2;
                    }
                    else
                    {
                        currentWeeklyRest.itype = RestTime.RestType.IReducedCompensated;
                    }

                    return currentWeeklyRest.UsedForCompensation;
                }
            }


            return TimeSpan.Zero;
        }

        /// <summary>
        /// ARV 2 rules.
        /// </summary>
        private static TimeSpan GetWeekRestArv2(RestTime aRest, LawInterpretationParameters parameters)
        {
            // Net rest needed under IsChArv2Law to count as an ordinary weekly rest: 24 h for a
            // self driver; otherwise 32 h for a split rest, 35 h when more than three short rests
            // fall in the week, else 33 h.
            TimeSpan weekRestARV2;

            if (parameters._isSelfDriver)
            {
                weekRestARV2 = TimeSpan.FromHours(24);
            }
            else
            {
                if (aRest.itype == RestTime.RestType.ISplited)
                {
                    weekRestARV2 = TimeSpan.FromHours(32);
                }
                else if (aRest.NumberOfShortRestsInWeek > 3)
                {
                    weekRestARV2 = TimeSpan.FromHours(35);
                }
                else
                {
                    weekRestARV2 = TimeSpan.FromHours(33);
                }
            }

            return weekRestARV2;
        }

        /// <summary>
        /// Spare time of a rest beyond what is already booked. A rest not used for a weekly rest
        /// must keep its own daily rest, so that share is subtracted. For instance, a 20 h unsplit
        /// Ishort rest with at most three short rests in the week and a 9 h PeriodeBreakShort
        /// leaves 11 h.
        /// </summary>
        public static TimeSpan CalcAvailableTimeAfterDailyRest(RestTime rest, LawInterpretationParameters parms)
        {
            TimeSpan availableTime = rest.UnsplitedDuration - rest.UsedForCompensation - rest.UsedforWeeklyRest;

            if (rest.UsedforWeeklyRest <= TimeSpan.Zero)
            {
                if (rest.itype == RestTime.RestType.ISplited)
                {
                    // For a split rest the spare time is recomputed from the end of the first
                    // interruption to the rest's end.
                    availableTime = rest.End - rest.Interuption1End - parms.PeriodeBreakShort;
                }
                else if (rest.itype == RestTime.RestType.IOrdinary || rest.itype == RestTime.RestType.IDelayedOrdinary)
                {
                    availableTime = availableTime - parms.PeriodeBreakShort;
                }
                else
                {
                    // After more than three short rests in the week, the ordinary daily rest is
                    // held back instead of the short one.
                    if (rest.NumberOfShortRestsInWeek > 3)
                    {
                        availableTime = availableTime - parms.PeriodeBreakOrdinary;
                    }
                    else
                    {
                        availableTime = availableTime - parms.PeriodeBreakShort;
                    }
                }
            }

            return availableTime;
        }

        /// <summary>
        /// Decides whether the period is an international bus trip. A card withdrawal, or any
        /// recorded non-manual activity on a vehicle that is not a bus, makes it false. It becomes
        /// true when the events show at least 24 h in a country other than the first one seen. The
        /// window starts three hours before from.
        /// </summary>
        public static bool isValidBusInternational(EventsCollection events, DateTime from, DateTime to, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            // The filter object is kept and reassigned before returning, on every path out of the
            // loop; the date range set here stays on the collection.
            EventsCollectionFilter filter = events.Filter;

            events.Filter.Clear();

            events._fromDate = from.ToUtctime(showUtc, timeZoneInfo).AddHours(-3); //#667
            events._toDate = to.ToUtctime(showUtc, timeZoneInfo);
            events.MoveFirst(null);

            Event g = events.GetNext();
            int position = 0;
            DateTime dt1, dt2;
            dt1 = dt2 = DateTime.MinValue;
            string country = "";
            string country2 = "";
            bool valid = false;

            while (g != null)
            {
                if (g.IsManualActivity && g.EventType == EventTypes.TachoMan)
                {
                    // ignore manual inserted activities, wo Nachtpausen
                    g = events.GetNext();
                    continue;
                }

                //18.10.2023 Fehler missingActivity hat ARV1 und WoRZ,
                //Fahrer hat einen Grenzübergang, dabei wird aber keine Aktivität aufgezeichnet. Die Tacho-Karte ist vom Fahrer am Grenzübergang gezogen worden, daher gibt es keine Aktivität. Da alle Regeln ab Grenzübergang noch gelten (innerhalb von 24 Stunden nach dem Grenzübergang) hat der Fahrer die ARV1 und WoRZ zuhalten.
                if(g.EventType == EventTypes.CardWithdrawn)//Ziehen der Karte niemals als international oder nicht international verwenden
                {
                    valid = false;
                    break;
                }
                

                // No-card and manual activities are not checked for vehicle type.
                if (g.IsActivity && !g.IsManualActivity && !g.IsNoCardActivity && g.EventSource != null && g.EventSource.VType != VehicleTypes.Bus)
                {
                    valid = false;
                    break;
                }

                // Only border-crossing and load/unload events carry a country. The first country
                // seen is the reference, the first other country starts a 24 h clock, and
                // returning to the reference country stops it. For instance, reference A, then B
                // on Monday 10:00, then any non-A country on Tuesday 10:00 gives true.
                if (g.EventSubType == EventSubtypes.BorderCrossingWithLocation ||
                    g.EventSubType == EventSubtypes.BorderCrossingWithoutLocation ||
                    g.EventSubType == EventSubtypes.LoadUnloadOperation ||
                    g.EventSubType == EventSubtypes.LoadUnloadWithoutLocation
                    )
                {
                    string countryNew = EventBase.GetCountryCodeFromEventValue(g.Value, g.EventType);
                    if (country == "")
                    {
                        country = countryNew;
                        dt1 = g.DateTime;
                    }

                    if (country2 == "" && countryNew != country)
                    {
                        country2 = countryNew;
                        dt2 = g.DateTime;
                    }

                    if (country2 != "")
                    {
                        if (countryNew != country)
                        {
                            if ((g.DateTime - dt2).TotalHours >= 24)
                            {
                                valid = true;
                                break;
                            }
                        }
                        else if (countryNew == country)
                        {
                            country2 = "";
                        }
                    }

                    // Stops after the first such event past to, once its country has been
                    // evaluated.
                    if (g.DateTime > to)
                    {
                        break;
                    }

                    position++;

                }

                g = events.GetNext();
            }

            events.Filter = filter;

            return valid;
        }

        /// <summary>
        /// Classifies each rest when the following rest is reached, because its day runs from its
        /// start to the next rest's start; the last rest is never classified. It works on clones,
        /// so the types and starts set here do not change DriversRestTimes. Returns the number of
        /// infringements added.
        /// </summary>
        public int Add_DailyRestARV2Infringements(IList<Infringement> infringementCollection, DateTime from, DateTime to)
        {
            int cntInfringements = 0;
            int i = 0;
            Infringement inf = null;
            DateTime dateValue;

            RestTime aRest, prRest2;
            DateTime prRest;
            int ix;

            RestTime currentRest = null;
            RestTime prevRest = null;

            // Short rests are counted per week; the count resets when a rest ends after the
            // boundary stored in weekRestCountStartOfWeek.
            int noOfShortDaysInCurrentWeek = 0;

            DateTime weekRestCountStartOfWeek = DateTime.MinValue;

            foreach (RestTime rest in this.DriversRestTimes)
            {
                aRest = rest.Clone();

                if (currentRest != null)
                {
                    currentRest.dayStart = currentRest.Start;
                    currentRest.dayEnd = aRest.Start;
                    currentRest.HasDriverDrive = aRest.HasDriverDrive;
                    currentRest.HasOutOfScope = aRest.HasOutOfScope;
                    currentRest.HasFerryTrain = aRest.HasFerryTrain;

                    // A day longer than 24 h is cut to the last 24 h before the next rest, which
                    // also moves the rest's start. For instance, a rest from Monday 18:00 with the
                    // next rest at Tuesday 20:00 is moved to start on Monday 20:00.
                    if (aRest.Start > DateTime.MinValue)
                    {
                        if (currentRest.Start < aRest.Start.AddHours(-24))
                        {
                            currentRest.dayStart = aRest.Start.AddHours(-24);
                            currentRest.Start = currentRest.dayStart;
                        }
                    }

                    dateValue = currentRest.End;
                    // The boundary becomes the Monday GetNextWeekday gives for the rest's end
                    // date, and counting starts again at zero.
                    if (dateValue > weekRestCountStartOfWeek)
                    {
                        noOfShortDaysInCurrentWeek = 0;
                        dateValue = currentRest.End;
                        weekRestCountStartOfWeek = dateValue.Date;
                        weekRestCountStartOfWeek = weekRestCountStartOfWeek.GetNextWeekday(DayOfWeek.Monday);
                    }

                    // A rest shorter than PeriodeBreakShort but at least PeriodeBreakSplited is a
                    // split rest when later pauses of at least PeriodeBreakPartial, before the
                    // next rest, bring the total to PeriodeBreakSplitedTotal. The pauses list must
                    // be ordered by start for the break on the next rest.
                    if (currentRest.TotalDuration < _params.PeriodeBreakShort && currentRest.TotalDuration >= _params.PeriodeBreakSplited)
                    {
                        //Conditions for split rest:
                        //the rest together with the following pauses of at least the partial break reaches the total split rest duration.
                        int sumOfPauses = 0;
                        int cntPauses = 0;

                        foreach (EventElement el in this._pauses)
                        {
                            if (el.Start >= aRest.Start)
                            {
                                break;
                            }
                            if (el.Start > currentRest.End)
                            {
                                if (el.DurationMin >= _params.PeriodeBreakPartial.TotalMinutes)
                                {
                                    sumOfPauses += el.DurationMin;
                                    if (sumOfPauses + currentRest.TotalDuration.TotalMinutes >= _params.PeriodeBreakSplitedTotal.TotalMinutes)
                                    {
                                        break;
                                    }
                                    // Up to three qualifying pauses can be added: the total is
                                    // checked before the counter, and a third pause that still
                                    // falls short raises it to 3, which rules out a split rest.
                                    if ((++cntPauses) > 2)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        bool isSplitRest = false;
                        if (cntPauses <= 2)
                        {
                            if (sumOfPauses + currentRest.TotalDuration.TotalMinutes >= _params.PeriodeBreakSplitedTotal.TotalMinutes)
                            {
                                // A split rest does not raise the short-rest count, while minimal
                                // and short rests do.
                                currentRest.itype = RestTime.RestType.ISplited;
                                currentRest.NumberOfShortRestsInWeek = noOfShortDaysInCurrentWeek;
                                isSplitRest = true;
                            }
                        }

                        if (!isSplitRest)
                        {
                            currentRest.itype = RestTime.RestType.Iminimal;

                            currentRest.NumberOfShortRestsInWeek = ++noOfShortDaysInCurrentWeek;
                        }
                    }
                    else if (currentRest.TotalDuration < _params.PeriodeBreakShort)
                    {
                        currentRest.itype = RestTime.RestType.Iminimal;

                        currentRest.NumberOfShortRestsInWeek = ++noOfShortDaysInCurrentWeek;
                    }
                    else if (currentRest.TotalDuration < _params.PeriodeBreakOrdinary)
                    {
                        currentRest.itype = RestTime.RestType.Ishort;

                        currentRest.NumberOfShortRestsInWeek = ++noOfShortDaysInCurrentWeek;
                    }
                    else
                    {
                        currentRest.itype = RestTime.RestType.IOrdinary;
                        currentRest.NumberOfShortRestsInWeek = noOfShortDaysInCurrentWeek;
                    }

                    inf = null;

                    // A rest is reported when it overlaps from or to, or lies fully inside the
                    // range.
                    if (currentRest.Start <= from && currentRest.End > from ||
                        (currentRest.Start < to && currentRest.End > to) ||
                        currentRest.Start >= from && currentRest.End <= to)
                    {
                        if (currentRest.itype == RestTime.RestType.Iminimal)
                        {
                            // The cut to the 24 h day can move the start past the rest's end; the
                            // reported period then runs from 15 h after the previous rest's end to
                            // 24 h after the moved start.
                            if (currentRest.End < currentRest.Start)
                            {
                                inf = new Infringement(InfringementType.less, InfringementNumber.I6_Daily_rest_insufficient, prevRest.End.AddHours(15),
                                    currentRest.Start.AddHours(24), currentRest.TotalDuration, currentRest.NumberOfShortRestsInWeek);
                                inf.PeriStart = currentRest.dayStart;
                                inf.DrivingPeriStart = prevRest.End;
                            }
                            else
                            {
                                inf = new Infringement(InfringementType.less, InfringementNumber.I6_Daily_rest_insufficient, currentRest.Start,
                                    currentRest.End, currentRest.TotalDuration, currentRest.NumberOfShortRestsInWeek);
                                inf.PeriStart = inf.DrivingPeriStart = currentRest.dayStart;
                            }
                        }
                        else if (currentRest.itype == RestTime.RestType.Ishort && currentRest.NumberOfShortRestsInWeek >= 4)
                        {
                            // A short rest is reported only from the fourth short rest of the week
                            // on.
                            inf = new Infringement(InfringementType.less, InfringementNumber.I5_Too_many_short_weekly_rests, currentRest.Start,
                                                      currentRest.End, currentRest.TotalDuration, currentRest.NumberOfShortRestsInWeek);
                            inf.PeriStart = inf.DrivingPeriStart = currentRest.dayStart;
                        }
                    }
                }

                if (inf != null)
                {
                    // Here i is the index of the next rest, so the loop starts at the current
                    // rest's original entry and walks back while rests end after the Sunday week
                    // start of the next rest; index 0 is never included.
                    dateValue = aRest.Start.StartOfWeek(DayOfWeek.Sunday);
                    prRest = dateValue.Date;
                    inf.prevRestsInWeek = new RestTimeCollection();
                    for (ix = i - 1; ix > 0; --ix)
                    {
                        prRest2 = this.DriversRestTimes.Get(ix);
                        if (prRest2.End <= prRest)
                            break;

                        inf.prevRestsInWeek.Add(prRest2);
                    }

                    // The reported end is cut at the start of the next rest.
                    if (currentRest.dayEnd < currentRest.End)
                    {
                        inf.End = currentRest.dayEnd;
                    }

                    if (currentRest.Start < currentRest.dayStart)
                    {
                        inf.PeriStart = currentRest.Start;
                    }

                    inf.PeriEnd = aRest.Start;
                    inf.OutOfScope = currentRest.HasOutOfScope;
                    inf.Drived = currentRest.HasDriverDrive;
                    // Over holds the ordinary daily rest in hours.
                    inf.Over = (float)_params.PeriodeBreakOrdinary.TotalHours;
                    infringementCollection.Add(inf);
                    cntInfringements++;
                }

                i++;
                prevRest = currentRest;
                currentRest = aRest;
            }

            return cntInfringements;
        }

        /// <summary>
        /// For laws other than IsChArv2Law, reports rests by the itype already set on the
        /// DriversRestTimes entries; IsChArv2Law rests are classified by
        /// Add_DailyRestARV2Infringements instead. Returns the number of infringements added.
        /// </summary>
        public int Add_DailyRestInfringements(IList<Infringement> infringementCollection, DateTime from, DateTime to)
        {
            if (_lawSettings.IsChArv2Law())
            {
                return this.Add_DailyRestARV2Infringements(infringementCollection, from, to);
            }
            int cntInfringements = 0;
            int i = 0;
            Infringement inf;
            DateTime dateValue;

            DateTime prRest;
            RestTime prRest2;
            int ix;

            foreach (RestTime rest in this.DriversRestTimes)
            {
                inf = null;

                if (rest.Start <= from && rest.End > from ||
                    (rest.Start < to && rest.End > to) ||
                    rest.Start >= from && rest.End <= to)
                {
                    if (rest.itype == RestTime.RestType.Iminimal)
                    {
                        // ExactPoint is the end of the 24 h day that began at dayStart.
                        inf = new Infringement(InfringementType.less, InfringementNumber.I6_Daily_rest_insufficient, rest.Start, rest.End, rest.NettoInRangeDuration, rest.NumberOfShortRestsInWeek);
                        inf.ExactPoint = rest.dayStart.AddHours(24);
                        if (rest.NumberOfShortRestsInWeek >= 4)
                        {
                            inf.ExactPoint = rest.dayStart.AddHours(13); //#567: exactly 13 instead of 12:50 #921
                        }
                    }
                    else if (rest.itype == RestTime.RestType.reduced_for_single_weekly_rest)
                    {
                        // A rest of type reduced_for_single_weekly_rest is reported as I30 with an
                        // exact point 30 h after dayStart.
                        inf = new Infringement(InfringementType.less, InfringementNumber.I30_Weekly_rest_insufficient, rest.Start, rest.End, rest.NettoInRangeDuration, rest.NumberOfShortRestsInWeek);
                        inf.ExactPoint = rest.dayStart.AddHours(30);
                    }
                    else if (rest.itype == RestTime.RestType.unknown)
                    {
                        // An unknown rest is reported as I6, or as I5 from the fourth short rest
                        // of the week; the exact point is 24 h after dayStart in both cases.
                        inf = new Infringement(InfringementType.less, InfringementNumber.I6_Daily_rest_insufficient, rest.Start, rest.End, rest.NettoInRangeDuration, rest.NumberOfShortRestsInWeek);
                        inf.ExactPoint = rest.dayStart.AddHours(24);
                        if (rest.NumberOfShortRestsInWeek >= 4)
                        {
                            inf.ExactPoint = rest.dayStart.AddHours(24);
                            inf.Number = InfringementNumber.I5_Too_many_short_weekly_rests;
                        }
                    }
                    else if (rest.itype == RestTime.RestType.Ishort && rest.NumberOfShortRestsInWeek >= 4)
                    {
                        inf = new Infringement(InfringementType.less, InfringementNumber.I5_Too_many_short_weekly_rests, rest.Start, rest.End, rest.NettoInRangeDuration, rest.NumberOfShortRestsInWeek);
                        inf.ExactPoint = rest.dayStart.AddHours(24);
                    }
                }

                if (inf != null)
                {
                    dateValue = rest.Start.StartOfWeek(DayOfWeek.Sunday);

                    prRest = dateValue.Date;
                    inf.prevRestsInWeek = new RestTimeCollection();
                    // Here i is the rest's own index, so the list holds earlier rests that end
                    // after the Sunday start of its week; index 0 is never included.
                    for (ix = i - 1; ix > 0; --ix)
                    {
                        prRest2 = this.DriversRestTimes.Get(ix);
                        if (prRest2.End <= prRest)
                            break;

                        inf.prevRestsInWeek.Add(prRest2);
                    }

                    if (rest.dayEnd < rest.End)
                    {
                        inf.End = rest.dayEnd;
                    }

                    inf.PeriStart = rest.dayStart;

                    if (rest.Start < rest.dayStart)
                    {
                        inf.PeriStart = rest.Start;
                    }

                    inf.DrivingPeriStart = inf.PeriStart;
                    // The period end follows the reported end, which may have been cut at dayEnd
                    // above.
                    inf.PeriEnd = inf.End;

                    inf.TeamFlag = rest.possiblyTeam;
                    inf.OutOfScope = rest.HasOutOfScope;
                    inf.CombinedTrafficFlag = rest.HasFerryTrain;
                    inf.Drived = rest.HasDriverDrive;
                    inf.Over = (float)_params.PeriodeBreakOrdinary.TotalHours;
                    infringementCollection.Add(inf);
                    cntInfringements++;
                }

                i++;
            }

            return cntInfringements;
        }

        /// <summary>
        /// Walks calendar weeks from the Monday of the week holding the first weekly rest's end
        /// minus one day, in display time, and assigns weekly rests to them in order. A week can
        /// get two entries or an entry with a null rest, and a week is repeated when its rest ended
        /// before it. Stops when all rests are used or the week passes the last rest's end.
        /// </summary>
        private static List<WeekRestInWeek> AssignWeeklyRestsToWeeks(List<RestTime> weeklyRests, LawSettings lawSettings, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            List<WeekRestInWeek> weekRestsInWeeks = new List<WeekRestInWeek>();

            if (weeklyRests.Count <= 0)
            {
                return weekRestsInWeeks;
            }

            DateTime currentRestWeek = weeklyRests[0].End.AddDays(-1).ToDisplaytime(showUtc, timeZoneInfo);
            currentRestWeek = currentRestWeek.StartOfWeek(DayOfWeek.Monday);

            DateTime lastRestDate = weeklyRests[weeklyRests.Count - 1].End;
            int ixRest = 0;
            // Records whether the last assigned rest was IOrdinary or a second rest was added for
            // the week; when true, the next week starts without the replacement step.
            bool isSecondReducedWeek = true;

            for (DateTime actualWeekDate = currentRestWeek.Date; ixRest < weeklyRests.Count && actualWeekDate <= lastRestDate; actualWeekDate = actualWeekDate.AddDays(7))
            {
                //currentRestWeek belongs to either the actual week or some (more) future week
                DateTime actualWeek = actualWeekDate.ToUtctime(showUtc, timeZoneInfo);

                // Minimal, single-weekly and first-international rests overlapping the week with a
                // non-zero length are assigned first, and the following rest is then looked at for
                // the same week.
                RestTime assignedRest = weeklyRests[ixRest];

                if (assignedRest.itype == RestTime.RestType.Iminimal || assignedRest.itype == RestTime.RestType.reduced_for_single_weekly_rest || assignedRest.itype == RestTime.RestType.weekly_international_first)
                {
                    if (assignedRest.End >= actualWeek && assignedRest.Start < actualWeek.AddDays(7))
                    {
                        if (assignedRest.TotalDuration.TotalHours > 0)
                        {
                            AddNewWeekRestInWeek(weekRestsInWeeks, assignedRest, actualWeek);
                            ixRest++;
                            if (ixRest >= weeklyRests.Count)
                            {
                                break;
                            }
                            assignedRest = weeklyRests[ixRest];
                        }
                    }
                }

                // For the laws AssignRestAccordingSwissLaw covers, a further rest in a week
                // already present replaces the entry's rest when at least as long, and is consumed
                // without a new entry.
                bool isArv1 = AssignRestAccordingSwissLaw(lawSettings, weekRestsInWeeks, actualWeek, assignedRest);
                if (isArv1)
                {
                    ixRest++;
                }

                if (!isArv1)
                {
                    if (assignedRest.End > actualWeek && assignedRest.Start <= actualWeek.AddDays(7))
                    {
                        if (assignedRest.TotalDuration.TotalHours > 0)
                        {
                            WeekRestInWeek wow =  AddNewWeekRestInWeek(weekRestsInWeeks, assignedRest, actualWeek);

                            isSecondReducedWeek = assignedRest.itype == RestTime.RestType.IOrdinary;

                            // A rest of 90 h or more that reaches past the week end is not
                            // consumed, so it is assigned to the next week as well; a shorter
                            // rest, or one ending inside the week, is consumed.
                            if (assignedRest.TotalDuration.TotalHours < 90 || assignedRest.End < actualWeek.AddDays(7))
                            {
                                ixRest++;
                                if (ixRest >= weeklyRests.Count)
                                {
                                    break;
                                }
                                assignedRest = weeklyRests[ixRest];
                                // A following rest of a minimal, failed, single-weekly or
                                // first-international type inside the same week gets its own entry
                                // for that week.
                                if (assignedRest.itype == RestTime.RestType.Iminimal ||
                                    assignedRest.itype == RestTime.RestType.weekly_failed_ARV1 ||
                                    assignedRest.itype == RestTime.RestType.reduced_for_single_weekly_rest ||
                                    assignedRest.itype == RestTime.RestType.weekly_international_first)
                                {
                                    if (assignedRest.End >= actualWeek && assignedRest.Start < actualWeek.AddDays(7))
                                    {
                                        AddNewWeekRestInWeek(weekRestsInWeeks, assignedRest, actualWeek);
                                        ixRest++;
                                        if (ixRest >= weeklyRests.Count)
                                        {
                                            break;
                                        }
                                        isSecondReducedWeek = true;
                                    }
                                }
                            }

                            if (isSecondReducedWeek)
                            {
                                continue;
                            }


                            // Otherwise a following rest overlapping the same week replaces the
                            // rest in the entry just added; if ixRest did not advance, this is the
                            // same rest.
                            assignedRest = weeklyRests[ixRest];
                            if (assignedRest.End > actualWeek && assignedRest.Start <= actualWeek.AddDays(7))
                            {
                                wow.Rest = assignedRest;
                                isSecondReducedWeek = assignedRest.itype == RestTime.RestType.IOrdinary;

                                if (assignedRest.TotalDuration.TotalHours < 90 || assignedRest.End < actualWeek.AddDays(7))
                                {
                                    ixRest++;
                                    if (ixRest >= weeklyRests.Count)
                                    {
                                        break;
                                    }
                                }
                            }

                            continue;
                        }
                    }
                }


                // A zero-length rest stands for a missing weekly rest: it gives a week entry with
                // a null rest and is consumed.
                if (assignedRest.TotalDuration.TotalHours == 0)
                {
                    AddNewWeekRestInWeek(weekRestsInWeeks, null, actualWeek);
                    isSecondReducedWeek = false;
                    ixRest++;
                    continue;
                }


                // We had no rest in this week, but we had the previous week already: add an empty week.
                if (assignedRest.Start >= actualWeek.AddDays(7) && weekRestsInWeeks.LastOrDefault()?.Weekdate < actualWeek)
                {
                    // While the list is still empty the comparison is false, so no empty week is
                    // added before the first assignment.
                    AddNewWeekRestInWeek(weekRestsInWeeks, null, actualWeek);
                    isSecondReducedWeek = false;
                    continue;
                }


                //Rest ended before the actual week: take the next rest and repeat the week.
                if (assignedRest.End < actualWeek)
                {
                    ixRest++;
                    if (ixRest >= weeklyRests.Count)
                    {
                        break;
                    }
                    // Stepping back seven days cancels the loop's step, so the same week is tried
                    // with the next rest.
                    actualWeekDate = actualWeekDate.AddDays(-7);
                    continue;
                }
            }


            // Runs once all entries exist, since it compares each entry with the one before it.
            CheckWeeksRestsFaultSecondReduced(weekRestsInWeeks);

            return weekRestsInWeeks;
        }

        /// <summary>
        /// Applies for IsChArv2Law, CH_AETR without ARV1MultipleReducedWR, and ECC. If the last
        /// entry is the current week and the rest overlaps it, the longer of the two rests stays in
        /// that entry and true is returned; otherwise nothing changes.
        /// </summary>
        private static bool AssignRestAccordingSwissLaw(LawSettings lawSettings, List<WeekRestInWeek> weekRestsInWeeks, DateTime actualWeek, RestTime assignedRest)
        {
            bool isArv1 = false;
            if (lawSettings.IsChArv2Law() || ((lawSettings.Law == Laws.CH_AETR && !lawSettings.ARV1MultipleReducedWR) || lawSettings.Law == Laws.ECC))
            {
                if (weekRestsInWeeks.Count > 0 && assignedRest.End > actualWeek && assignedRest.Start <= actualWeek.AddDays(7))
                {
                    WeekRestInWeek weekRestInWeek = weekRestsInWeeks[weekRestsInWeeks.Count - 1];
                    if (weekRestInWeek.Weekdate == actualWeek)
                    {
                        if (assignedRest.TotalDuration >= weekRestInWeek.Rest.TotalDuration)
                        {
                            weekRestInWeek.Rest = assignedRest;
                        }
                        isArv1 = true;
                    }
                }
            }

            return isArv1;
        }

        /// <summary>
        /// Compares each week entry with the one before. After a compensated reduced week, a rest
        /// in a later week that is not ordinary, minimal, single-weekly or first-international
        /// becomes weekly_failed_ARV1. A minimal rest after an ordinary one is flagged. From the
        /// second entry on, any rest over 90 h becomes IOrdinary.
        /// </summary>
        private static void CheckWeeksRestsFaultSecondReduced(List<WeekRestInWeek> weekRestsInWeeks)
        {
            WeekRestInWeek presWeekRestInWeek = weekRestsInWeeks.FirstOrDefault();
            for (int ixWeek = 1; ixWeek < weekRestsInWeeks.Count; ixWeek++)
            {
                WeekRestInWeek currentWeekRestInWeek = weekRestsInWeeks[ixWeek];
                if (currentWeekRestInWeek.Rest != null && presWeekRestInWeek.Rest != null)
                {
                    if (presWeekRestInWeek.Rest.itype == RestTime.RestType.weekly_compensation_valid || presWeekRestInWeek.Rest.itype == RestTime.RestType.IReducedCompensated)
                    {
                        if (currentWeekRestInWeek.Rest.itype != RestTime.RestType.IOrdinary &&
                            currentWeekRestInWeek.Rest.itype != RestTime.RestType.Iminimal &&
                            currentWeekRestInWeek.Rest.itype != RestTime.RestType.reduced_for_single_weekly_rest &&
                            currentWeekRestInWeek.Rest.itype != RestTime.RestType.weekly_international_first &&
                            presWeekRestInWeek.Weekdate != currentWeekRestInWeek.Weekdate)
                        {
                            currentWeekRestInWeek.Rest.itype = RestTime.RestType.weekly_failed_ARV1;
                        }
                    }

                    if (currentWeekRestInWeek.Rest.itype == RestTime.RestType.Iminimal && presWeekRestInWeek.Rest.itype == RestTime.RestType.IOrdinary)
                    {
                        // mark that weekly rest before was ORDINARY
                        currentWeekRestInWeek.Rest.WeekBeforeWasOrdinaryWeekRest = true;
                    }

                }

                if (currentWeekRestInWeek.Rest != null)
                {
                    if (currentWeekRestInWeek.Rest.TotalDuration.TotalHours > 90)
                    {
                        //must be ordnary week rest for more than 90 hours
                        currentWeekRestInWeek.Rest.itype = RestTime.RestType.IOrdinary;
                    }
                }

                presWeekRestInWeek = currentWeekRestInWeek;
            }
        }

        /// <summary>
        /// Appends an entry and returns it, so the caller can still replace its rest.
        /// </summary>
        private static WeekRestInWeek AddNewWeekRestInWeek(List<WeekRestInWeek> weekRestsInWeeks, RestTime assignedRest, DateTime weekdate)
        {
            WeekRestInWeek weekRestInWeek = new WeekRestInWeek();
            weekRestInWeek.Weekdate = weekdate;
            weekRestInWeek.Rest = assignedRest;
            weekRestsInWeeks.Add(weekRestInWeek);
            return weekRestInWeek;
        }

        /// <summary>
        /// Emits weekly-rest infringements in three passes: per weekly rest, for weeks without a
        /// rest, and for IsChArv2Law self drivers per fortnight. Only infringements of the first
        /// pass count toward the returned number.
        /// </summary>
        public int AddWeeklyRestInfringements(IList<Infringement> infringements, DateTime from, DateTime to, DateTime endOfData)
        {
            int cnt = 0;

            for (int ii = 0; ii < this.WeeklyRests.Count; ii++)
            {
                RestTime wRest;
                wRest = this.WeeklyRests.Get(ii);

                // These types count as satisfied and produce nothing.
                if (wRest.itype == RestTime.RestType.IOrdinary ||
                    wRest.itype == RestTime.RestType.weekly_compensation_valid ||
                    wRest.itype == RestTime.RestType.IFirstReducedInternationalCompensated ||
                    wRest.itype == RestTime.RestType.ISecondReducedInternationalCompensated ||
                    wRest.itype == RestTime.RestType.weekly_international_reduced_first ||
                    wRest.itype == RestTime.RestType.IBusRestInternational ||
                    wRest.itype == RestTime.RestType.weekly_international_reduced_first_2ordinary)
                {
                    continue;
                }

                if (wRest.itype == RestTime.RestType.weekly_international_first ||
                    wRest.itype == RestTime.RestType.weekly_international_reduced_first_prolonged)
                {
                    // Night-drive runs before a first international rest are reported for the span
                    // since the previous weekly rest ended, without checking the from/to range.
                    if (ii > 0)
                    {
                        RestTime lastWeekRest = this.WeeklyRests.Get(ii - 1);

                        List<Nightresult> pauses = this.NightDrivetimeBusInternational(lastWeekRest.End, wRest.Start);

                        foreach (Nightresult r in pauses)
                        {
                            Infringement infPausen = new Infringement(InfringementType.exceeded, InfringementNumber.I39_Night_drive_exceeded_international_person_transport, r.Start, r.End, r.Drivetime, 0);
                            infPausen.PeriStart = lastWeekRest.End;
                            infPausen.PeriEnd = wRest.Start;
                            infringements.Add(infPausen);
                            cnt++;
                        }
                    }
                }

                // A rest is in range when it overlaps from or to, or starts inside the range.
                bool isInRange = (wRest.Start <= from && wRest.End > from) || (wRest.Start < to && wRest.End > to) || (wRest.Start >= from && wRest.Start <= to);

                if (isInRange)
                {
                    if (wRest.itype == RestTime.RestType.weekly_international_first)
                    {
                        // Overtime2 is the ordinary plus the reduced weekly rest.
                        Infringement infA = new Infringement(InfringementType.exceeded, InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded, wRest.Start, wRest.End, wRest.NettoDuration, 0);
                        infA.Overtime2 = _params.WeekRestOrdinary + _params.WeekRestReduced;
                        infringements.Add(infA);
                        cnt++;
                        continue;
                    }

                    if (wRest.itype == RestTime.RestType.weekly_international_reduced_first_prolonged)
                    {
                        if (ii <= 0)
                        {
                            continue;
                        }

                        RestTime lastRest = this.WeeklyRests.Get(ii - 1);
                        // The reported duration is the week length since the previous weekly rest
                        // ended; Overtime2 holds this rest's net duration.
                        Infringement infA = new Infringement(InfringementType.exceeded, InfringementNumber.I13_Exceeded_week_duration, wRest.Start, wRest.End, wRest.Start - lastRest.End, 0);
                        infA.Overtime2 = wRest.NettoDuration;
                        infA.PeriStart = lastRest.End;
                        infA.PeriEnd = wRest.Start;
                        infringements.Add(infA);
                        cnt++;
                        continue;
                    }
                }

                // For laws other than IsChArv2Law every remaining weekly rest starts as I14
                // against the ordinary rest; the type checks below adjust number and values, and
                // only rests starting strictly inside the range and shorter than 90 h are added.
                if (!this._lawSettings.IsChArv2Law())
                {
                    Infringement infA = new Infringement(InfringementType.exceeded, InfringementNumber.I14_Week_rest_insufficient, wRest.Start, wRest.End, wRest.TotalDuration, 0);
                    infA.Overtime2 = _params.WeekRestOrdinary;
                    // The fortnight runs from the previous weekly rest's end to the next one's
                    // start, falling back to the rest itself at either end of the list.
                    infA.WrfortnightStart = infA.Start;
                    infA.WrfortnightEnd = infA.End;
                    if (ii > 0)
                    {
                        infA.WrfortnightStart = this.WeeklyRests.Get(ii - 1).End;
                    }
                    if (ii + 1 < this.WeeklyRests.Count)
                    {
                        infA.WrfortnightEnd = this.WeeklyRests.Get(ii + 1).Start;
                    }

                    if (wRest.itype == RestTime.RestType.IReducedCompensated)
                    {
                        infA.Overtime2 = _params.WeekRestReduced;
                        // Overtime3 is the shortfall against the ordinary rest.
                        infA.Overtime3 = _params.WeekRestOrdinary - wRest.TotalDuration;
                        infA.Number = InfringementNumber.I16_Compensated_weekly_rest;
                    }
                    else if (wRest.itype == RestTime.RestType.weekly_failed_ARV1)
                    {
                        infA.Overtime3 = _params.WeekRestOrdinary - wRest.TotalDuration;
                        infA.AdditionalText = "2.";
                    }
                    else if (wRest.itype == RestTime.RestType.weekly_international_reduced_second)
                    {
                        infA.Number = InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient;
                        infA.Overtime2 = _params.WeekRestOrdinary;

                        // The rest before is taken as the first of the pair. The reported period
                        // moves to the latest allowed start of the compensation rest and lasts as
                        // long as the compensation; Overtime holds the linked compensation rest's
                        // length, or zero.
                        RestTime firstReducedRest = this.WeeklyRests.Get(ii - 1);
                        TimeSpan compensation = CalcInternacionalReducedRestsCompensation(firstReducedRest, wRest, _params.WeekRestOrdinary);
                        DateTime startOfCompensationRest = CalcLatestRestStartFollowing2InternationalReducedRests(firstReducedRest, wRest, _params.WeekRestOrdinary, _params.WeekMaxDuration);
                        infA.Start = startOfCompensationRest;
                        infA.End = startOfCompensationRest.AddMinutes(compensation.TotalMinutes);

                        if (wRest.RelatedRestTime != null)
                        {
                            infA.Overtime = wRest.RelatedRestTime.TotalDuration;
                        }
                        else
                        {
                            infA.Overtime = TimeSpan.Zero;
                        }
                        infA.Overtime3 = compensation;
                    }
                    else if (wRest.itype == RestTime.RestType.Iminimal ||
                        wRest.itype == RestTime.RestType.IDelayedOrdinary ||
                        wRest.itype == RestTime.RestType.weekly_delayed ||
                        wRest.itype == RestTime.RestType.weekly_ordinary)
                    {
                        // Rests that do not appear in any week entry are not reported.
                        if (!(this.WeekRestsInWeeks.Any(restInWeek => restInWeek.Rest != null && restInWeek.Rest.Start == wRest.Start)))
                        {
                            continue;
                        }

                        bool delayedInNextWeek = false;
                        // A rest whose week entry shares its week with the entry before or after
                        // it counts as delayed into another week.
                        for (int ix2 = 0; ix2 < this.WeekRestsInWeeks.Count; ix2++)
                        {
                            if (this.WeekRestsInWeeks[ix2].Rest?.Start == wRest.Start)
                            {
                                if (ix2 > 0)
                                {
                                    if(this.WeekRestsInWeeks[ix2].Weekdate == this.WeekRestsInWeeks[ix2 -1].Weekdate)
                                    {
                                        delayedInNextWeek = true;
                                        break;
                                    }
                                }

                                if (ix2 < this.WeekRestsInWeeks.Count - 1)
                                {
                                    if (this.WeekRestsInWeeks[ix2].Weekdate == this.WeekRestsInWeeks[ix2 + 1].Weekdate)
                                    {
                                        delayedInNextWeek = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // Such rests, and IDelayedOrdinary rests, are dropped unless
                        // AllowMultipleWeeklyRestsInfractionsInAWeek is set; when it is, they are
                        // added with blind-out set.
                        if (delayedInNextWeek && !this._lawSettings.AllowMultipleWeeklyRestsInfractionsInAWeek)
                        {
                            continue;
                        }

                        if (delayedInNextWeek)
                        {
                            infA.BlindOutBase = true;
                            infA.OverrideBlindOut(true);
                        }

                        if (wRest.itype == RestTime.RestType.weekly_delayed ||
                            wRest.itype == RestTime.RestType.weekly_ordinary ||
                            wRest.itype == RestTime.RestType.IDelayedOrdinary)
                        {
                            infA.AdditionalText = "Delayed";
                        }

                        if (wRest.itype == RestTime.RestType.IDelayedOrdinary && !this._lawSettings.AllowMultipleWeeklyRestsInfractionsInAWeek)
                        {
                            continue;
                        }

                        if (wRest.itype == RestTime.RestType.IDelayedOrdinary)
                        {
                            infA.BlindOutBase = true;
                            infA.OverrideBlindOut(true);
                        }

                        infA.Overtime3 = _params.WeekRestOrdinary - wRest.TotalDuration;
                        // After an ordinary week, a minimal rest is measured against the reduced
                        // rest instead; for instance, with 24 h reduced a 20 h rest gives an
                        // Overtime3 of 4 h.
                        if(wRest.WeekBeforeWasOrdinaryWeekRest)
                        {
                            infA.Overtime2 = _params.WeekRestReduced;
                            infA.Overtime3 = _params.WeekRestReduced - wRest.TotalDuration;
                        }
                    }

                    if (infA.Start > from && infA.Start < to)
                    {
                        if (wRest.TotalDuration.TotalHours < 90)
                        {
                            infringements.Add(infA);
                            cnt++;
                        }
                    }
                }
                else if (isInRange)
                {
                    // IsChArv2Law: every weekly rest in range is reported as I14, with Overtime2
                    // set to the ARV2 threshold for that rest.
                    Infringement infA = new Infringement(InfringementType.exceeded, InfringementNumber.I14_Week_rest_insufficient, wRest.Start, wRest.End, wRest.TotalDuration, 0);

                    TimeSpan weekRestARV2;
                    // For a rest with a driver index above 0, earlier rests in the same display
                    // week that are under 11 h and not split are counted, and GetWeekRestArv2
                    // picks the threshold from that count; at index 0 the 33 h threshold is used.
                    if (wRest.index > 0)
                    {
                        DateTime date = wRest.Start;
                        DateTime startDateThisWeek = date.Date.StartOfWeek(DayOfWeek.Monday);

                        int numberShortDaysInWeek = 0;

                        RestTime currentRest = this.DriversRestTimes.Get(wRest.index);
                        RestTime aRest = this.DriversRestTimes.Get(wRest.index - 1);

                        int ixPrevious = wRest.index - 1;

                        // Counts earlier rests in the same display week that are shorter than 11 h
                        // and not split.
                        while (ixPrevious >= 0 && this.DriversRestTimes.Get(ixPrevious).Start.ToDisplaytime(this._showUtc, this._timeZoneInfo) >= startDateThisWeek)
                        {
                            aRest = this.DriversRestTimes.Get(ixPrevious);

                            if (aRest.NettoInRangeDuration < TimeSpan.FromHours(11) && aRest.itype != RestTime.RestType.ISplited)
                            {
                                numberShortDaysInWeek++;
                            }
                            ixPrevious--;
                        }

                        // The count is written onto the DriversRestTimes entry and also shown as
                        // AdditionalText.
                        currentRest.NumberOfShortRestsInWeek = numberShortDaysInWeek;

                        weekRestARV2 = GetWeekRestArv2(currentRest, this._params);

                        infA.AdditionalText = numberShortDaysInWeek.ToString();
                    }
                    else
                    {
                        weekRestARV2 = TimeSpan.FromHours(33);
                        infA.AdditionalText = (0).ToString();
                    }

                    infA.Overtime2 = weekRestARV2;
                    infringements.Add(infA);
                    cnt++;
                }
            }

            DateTime presDateEnd = DateTime.MinValue;

            // Second pass: a week without a rest is reported as I14 with the text "WoRZ" unless a
            // bus-international trip starts at the previous weekly rest's end, in which case the
            // week is flagged instead. These infringements are not included in the returned count.
            foreach (WeekRestInWeek wrw in this.WeekRestsInWeeks)
            {
                if ((wrw.Rest == null) || (wrw.Rest.TotalDuration.TotalHours == 0))
                {
                    // The check starts at the end of the last rest held by an earlier entry, or
                    // DateTime.MinValue when none, and passes false for showUtc.
                    if (!isValidBusInternational(this._events, presDateEnd, presDateEnd + _params.WeekMaxIntPersonTransp, false, this._timeZoneInfo))
                    {
                        // The reported week ends one minute before the next week starts.
                        DateTime actualDate = wrw.Weekdate.AddDays(7);
                        DateTime startPreviousWeek = actualDate.AddMinutes(-1);

                        Infringement infA = new Infringement(InfringementType.exceeded, InfringementNumber.I14_Week_rest_insufficient, wrw.Weekdate, startPreviousWeek, TimeSpan.Zero, 0);

                        infA.Overtime2 = _params.WeekRestOrdinary;
                        infA.WrfortnightStart = wrw.Weekdate;
                        infA.WrfortnightEnd = startPreviousWeek;
                        infA.AdditionalText = "WoRZ";

                        infringements.Add(infA);
                    }
                    else
                    {
                        wrw.isBusInternational12DaysRule = true;
                    }

                }

                if (wrw.Rest != null)
                {
                    presDateEnd = wrw.Rest.End;
                }
            }


            // Third pass, only for IsChArv2Law self drivers; its count is not added either.
            if(_lawSettings.IsChArv2Law() && _params._isSelfDriver)
            {
                this.findForthnightsWithLessThan2WeeklyRests(infringements, from, to, endOfData);
            }
                

            return cnt;
        }

        /// <summary>
        /// Checks each 14-day window, starting on successive Mondays from the range start, for at
        /// least two weekly rests of 24 h unsplit duration. Each rest can be the first counted rest
        /// of only one window. Returns the number of windows reported.
        /// </summary>
        private int findForthnightsWithLessThan2WeeklyRests(IList<Infringement> infringementCollection, DateTime from, DateTime to, DateTime endOfData)
        {
            int cnt = 0;

            DateTime h_to = to;
            DateTime actualDateWeek = from.ToDisplaytime(this._showUtc, this._timeZoneInfo);
            actualDateWeek = actualDateWeek.GetNextWeekday(DayOfWeek.Monday);
            // Clears the usage mark on all weekly rests first; the marks set below replace the
            // values booked during the weekly-rest search.
            foreach(RestTime wr in WeeklyRests)
            {
                wr.UsedforWeeklyRest = TimeSpan.Zero;
            }

            for (DateTime dDate = actualDateWeek; dDate < h_to; dDate = dDate.AddDays(7))
            {
                int numberCntWeeklyRest = 0;
                foreach (RestTime rest in this.WeeklyRests)
                {
                    if (rest.End < dDate)
                    {
                        continue;
                    }

                    if (rest.Start >= dDate.AddDays(14))
                    {
                        break;
                    }

                    // Only the first counted rest of a window is marked, so the second can still
                    // count as first in the next window. For instance, with rests A, B, C in three
                    // consecutive weeks, window 1 marks A and counts B, and window 2 marks B and
                    // counts C.
                    if (rest.UsedforWeeklyRest == TimeSpan.Zero)
                    {
                        if (rest.UnsplitedDuration >= TimeSpan.FromHours(24))
                        {
                            numberCntWeeklyRest++;
                            if (numberCntWeeklyRest == 1)
                            {
                                rest.UsedforWeeklyRest = TimeSpan.FromHours(24);
                            }
                        }
                    }

                    if (numberCntWeeklyRest >= 2)
                    {
                        break;
                    }
                }

                // Windows reaching past to are not reported. After a report the window start jumps
                // an extra week, so the next window starts 14 days later.
                if (numberCntWeeklyRest < 2 && dDate.AddDays(14) < h_to)
                {
                    cnt++;
                    Infringement inf = new Infringement(InfringementType.exceeded, InfringementNumber.I14_Week_rest_insufficient, dDate, dDate.AddDays(14), TimeSpan.Zero, numberCntWeeklyRest);
                    infringementCollection.Add(inf);
                    inf.Overtime2 = TimeSpan.FromHours(24);
                    dDate = dDate.AddDays(7);
                }
            }
            return cnt;
        }

        /// <summary>
        /// Uses the rests and _firstNoPauseEvent from the last CalcDriverRestTimes call.
        /// </summary>
        public List<EventElement> BuildDrivePeriods()
        {
            return DriverRestsCalculation.BuildDrivePeriods(this.DriversRestTimes, _params, this._firstNoPauseEvent);
        }
        #region Bus International
        /// <summary>
        /// A night drive run longer than 180 min without a qualifying break: its start, end and
        /// summed drive time.
        /// </summary>
        private class Nightresult
        {
            public DateTime Start = DateTime.MinValue;
            public DateTime End = DateTime.MinValue;
            public TimeSpan Drivetime = TimeSpan.Zero;
            public Nightresult(DateTime start, DateTime end, TimeSpan drivetime)
            {
                Start = start;
                End = end;
                Drivetime = drivetime;
            }
        }

        /// <summary>
        /// States of the walk in BuildSimplyActivty; only drive and rest segments are stored, while
        /// work and noRest segments only end them.
        /// </summary>
        enum PState
        {
            rest,
            work,
            noRest,
            drive
        }
        #endregion

        /// <summary>
        /// For each night window, 22:00 to 06:00 in display time clipped to [from, to], it reads
        /// drive and pause segments and, when they exceed 3 h, splits the drive into runs separated
        /// by qualifying breaks, listing runs of more than 180 min. The loop ends at the first
        /// window that lies after to.
        /// </summary>
        private List<Nightresult> NightDrivetimeBusInternational(DateTime from, DateTime to)
        {
            // The option decides which split result is used; without it both ways are computed and
            // compared.
            bool useDriveBreak45_3 = _lawSettings.option_law_Calc_Drivebreak_after45or15_30min_break;
            List<Nightresult> drivetimeAccordingFromTo1 = new List<Nightresult>();
            List<Nightresult> drivetimeAccordingFromTo2 = new List<Nightresult>();
            List<Nightresult> res = new List<Nightresult>();
            // The night check starts with the window from 22:00 to 06:00 that starts on the
            // display-time day 6 h before `from`.
            DateTime dt = from.ToDisplaytime(this._showUtc, this._timeZoneInfo).AddHours(-6);
            // For instance, a from of Tuesday 03:00 gives the Monday 22:00 window, clipped to
            // start at 03:00, while a from of Tuesday 10:00 gives the Tuesday 22:00 window.
            dt = new DateTime(dt.Year, dt.Month, dt.Day, 22, 0, 0);
            DateTime dt2 = dt.AddHours(8);
            //check from 22:00 to 06:00
            for (; ; )
            {
                DateTime dt21 = dt;
                DateTime dt22 = dt2;
                if (from.ToDisplaytime(this._showUtc, this._timeZoneInfo) > dt21)
                {
                    dt21 = from.ToDisplaytime(this._showUtc, this._timeZoneInfo);
                }
                if (dt22 > to.ToDisplaytime(this._showUtc, this._timeZoneInfo))
                {
                    dt22 = to.ToDisplaytime(this._showUtc, this._timeZoneInfo);
                }
                if (dt21 >= dt22)
                {
                    break;
                }

                // This call also refills _nDrive and _nPauses for this window, which the code
                // below reads.
                TimeSpan longest15min = BuildSimplyActivty(dt21.ToUtctime(this._showUtc, this._timeZoneInfo), dt22.ToUtctime(this._showUtc, this._timeZoneInfo), true);  //we are only interested in the longest single drive (the longest 15 minutes) @ #606
                if (longest15min.TotalHours > 3)
                {
                    DateTime pauseFrom = DateTime.MinValue;
                    int driveTime = 0;
                    bool pause15found = false;
                    bool pause30found = false;
                    //across
                    if (!useDriveBreak45_3)
                    {
                        // First way, walking drives: when the summed drive exceeds 180 min, the
                        // pauses between the run start and this drive are searched for a break
                        // set, either one pause of 45 min or a 30 min pause after one of at least
                        // 15 min. A single 30 min pause on its own does not count.
                        foreach (EventElement el in this._nDrive)
                        {
                            if (pauseFrom == DateTime.MinValue)
                            {
                                pauseFrom = el.Start;
                            }
                            driveTime += el.DurationMin;
                            if (driveTime > 180)
                            {
                                // einzelne Pause müssen min 15 / 30 Min dauern
                                pause15found = false;
                                pause30found = false;
                                EventElement evPause30 = new EventElement(dt21.ToUtctime(this._showUtc, this._timeZoneInfo), dt21.ToUtctime(this._showUtc, this._timeZoneInfo));
                                foreach (EventElement elp in this._nPauses)
                                {
                                    if (elp.Start > pauseFrom)
                                    {
                                        if (elp.Start > el.Start)
                                        {
                                            break;
                                        }
                                        if (elp.DurationMin >= 45)
                                        {
                                            pause30found = true;
                                            evPause30 = elp;
                                        }

                                        if ((pause15found || pause30found) && elp.DurationMin >= 30)
                                        {
                                            pause30found = true;
                                            evPause30 = elp;
                                        }
                                        if (elp.DurationMin >= 15)
                                        {
                                            pause15found = true;
                                        }
                                        if (pause30found && elp.Start > el.Start)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // With a break set the new run counts only this drive and starts
                                // at that pause's end; without one, the run up to this drive's end
                                // is recorded and counting restarts.
                                if (pause30found)
                                {
                                    driveTime = el.DurationMin;
                                    pauseFrom = evPause30.End;
                                }
                                else
                                {
                                    drivetimeAccordingFromTo1.Add(new Nightresult(pauseFrom, el.End, TimeSpan.FromMinutes(driveTime)));
                                    driveTime = 0;
                                    pauseFrom = DateTime.MinValue;
                                }
                            }
                        }
                    }

                    pause15found = false;
                    pause30found = false;
                    pauseFrom = DateTime.MinValue;
                    if (this._nDrive.Count > 0)
                    {
                        pauseFrom = this._nDrive[0].Start;
                    }
                    // Second way, walking pauses: each completed break set closes a run, whose
                    // drive is the sum of drives starting between the run start and that pause; a
                    // run over 180 min is recorded, and the next run starts at the pause's end.
                    foreach (EventElement ele in this._nPauses)
                    {
                        if (ele.DurationMin >= 45)
                        {
                            pause30found = true;
                        }

                        if ((pause15found || pause30found) && ele.DurationMin >= 30)
                        {
                            pause30found = true;
                        }
                        if (ele.DurationMin >= 15)
                        {
                            pause15found = true;
                        }


                        if (pause30found)
                        {
                            driveTime = 0;
                            // If no drive falls in the run, its end stays at the end of the night
                            // window.
                            DateTime lastStart = dt22.ToUtctime(this._showUtc, this._timeZoneInfo);
                            foreach (EventElement eled in this._nDrive)
                            {
                                if (eled.Start >= ele.Start)
                                {
                                    break;
                                }
                                if (eled.Start >= pauseFrom && eled.Start < ele.Start)
                                {
                                    driveTime += eled.DurationMin;
                                    lastStart = eled.End;
                                }
                            }
                            if (driveTime > 180)
                            {
                                drivetimeAccordingFromTo2.Add(new Nightresult(pauseFrom, lastStart, TimeSpan.FromMinutes(driveTime)));
                            }


                            pauseFrom = ele.End;

                            pause15found = false;
                            pause30found = false;
                        }
                    }
                    driveTime = 0;

                    DateTime lastStart1 = DateTime.MinValue;

                    // Drives starting after the last break set form the final run.
                    foreach (EventElement eled in this._nDrive)
                    {
                        if (eled.Start >= pauseFrom)
                        {
                            driveTime += eled.DurationMin;
                            lastStart1 = eled.End;
                        }
                    }
                    if (driveTime > 180)
                    {
                        drivetimeAccordingFromTo2.Add(new Nightresult(pauseFrom, lastStart1, TimeSpan.FromMinutes(driveTime)));
                    }
                }


                if (useDriveBreak45_3)
                {
                    foreach (Nightresult nig in drivetimeAccordingFromTo2)
                    {
                        res.Add(nig);
                    }
                }
                else
                {
                    // With the option off: one run each, the one with less drive time; two runs
                    // each, the pair with the smaller sum; otherwise the way with fewer runs, the
                    // second way on a tie.
                    if (drivetimeAccordingFromTo2.Count == 1 && drivetimeAccordingFromTo1.Count == 1)
                    {
                        if (drivetimeAccordingFromTo2[0].Drivetime <= drivetimeAccordingFromTo1[0].Drivetime)
                        {
                            res.Add(drivetimeAccordingFromTo2[0]);
                        }
                        else
                        {
                            res.Add(drivetimeAccordingFromTo1[0]);
                        }
                    }
                    else if (drivetimeAccordingFromTo2.Count == 2 && drivetimeAccordingFromTo1.Count == 2)
                    {
                        if ((drivetimeAccordingFromTo2[0].Drivetime + drivetimeAccordingFromTo2[1].Drivetime) <= (drivetimeAccordingFromTo1[0].Drivetime + drivetimeAccordingFromTo1[1].Drivetime))
                        {
                            res.Add(drivetimeAccordingFromTo2[0]);
                            res.Add(drivetimeAccordingFromTo2[1]);
                        }
                        else
                        {
                            res.Add(drivetimeAccordingFromTo1[0]);
                            res.Add(drivetimeAccordingFromTo1[1]);
                        }
                    }
                    else if (drivetimeAccordingFromTo2.Count <= drivetimeAccordingFromTo1.Count)
                    {
                        foreach (Nightresult nig in drivetimeAccordingFromTo2)
                        {
                            res.Add(nig);
                        }
                    }
                    else
                    {
                        foreach (Nightresult nig in drivetimeAccordingFromTo1)
                        {
                            res.Add(nig);
                        }
                    }
                }

                // The lists are cleared per window, and the next window starts 24 h later.
                drivetimeAccordingFromTo2.Clear();
                drivetimeAccordingFromTo1.Clear();
                dt = dt.AddDays(1);
                dt2 = dt.AddHours(8);
            }

            return res;
        }
        /// <summary>
        /// Rebuilds _nDrive and _nPauses for [from, to] from the events. It walks them as a state
        /// machine, and each state change closes the segment that began at e; drive segments and
        /// rest segments of at least PeriodeBreakMinPause are stored, clipped at from. Adjacent
        /// segments are then merged. Returns the summed drive time, zero when there are no events.
        /// </summary>
        private TimeSpan BuildSimplyActivty(DateTime from, DateTime to, bool onlySingleDrive = false)
        {
            EventsCollectionFilter filter = this._events.Filter;
            this._events._fromDate = from;
            this._events._toDate = to;
            this._events.MoveFirst(from);
            // Starting from the event before from lets a segment already running at from be
            // clipped instead of missed.
            Event e = this._events.GetPrevious();
            PState previousState = PState.rest;
            PState currentState = PState.rest;
            EventElement drive;
            EventElement pause;

            if (e == null)
            {
                e = this._events.GetNext();
            }
            Event event2 = e;
            if (event2 == null || e == null)
            {
                return TimeSpan.Zero;
            }
            this._nDrive.Clear();
            this._nPauses.Clear();
            while (e.DateTime < to && event2 != null)
            {
                // Events not relevant to activities are skipped without changing state.
                if (!event2.IsActivityRelevant)
                {
                    event2 = this._events.GetNext();
                    continue;
                }

                // A pause-like segment start sets the rest state first; if event2 matches none of
                // the classes below, that state is kept.
                if ((e.IsPause || (e.IsRemovedActivity && e.EventType != EventTypes.CardIn) || e.IsActivityEnding(true) || e.EventSubType == EventSubtypes.OriginDestination_E6))
                {
                    previousState = PState.rest;
                }

                if (event2.IsWork)
                {
                    previousState = PState.work;
                }
                else
                if (event2.IsDrive)
                {
                    if (event2.EventSubType == EventSubtypes.AdditionalDrivetime15OutSide && onlySingleDrive) //we are only interested in the longest single drive (the longest 15 minutes) @ #606
                    {
                        previousState = PState.work;
                    }
                    else
                    {
                        previousState = PState.drive;
                    }
                }
                else
                if (event2.IsStandby)
                {
                    previousState = PState.noRest;
                }
                else
                if (event2.IsPause || event2.IsRemovedActivity || event2.IsActivityEnding(true) || event2.EventSubType == EventSubtypes.OriginDestination_E6)
                {
                    previousState = PState.rest;
                }

                if (previousState != currentState)
                {
                    if (currentState == PState.drive)
                    {
                        // A segment that started before from is stored from from on.
                        if (e.DateTime > from)
                        {
                            drive = new EventElement(e.DateTime, event2.DateTime);
                            this._nDrive.Add(drive);
                        }
                        else if (e.DateTime < event2.DateTime)
                        {
                            drive = new EventElement(from, event2.DateTime);
                            this._nDrive.Add(drive);
                        }

                    }
                    else if (currentState == PState.rest)
                    {
                        if (e.DateTime >= from)
                        {
                            pause = new EventElement(e.DateTime, event2.DateTime);
                            if (pause.DurationMin >= _params.PeriodeBreakMinPause.TotalMinutes)
                            {
                                this._nPauses.Add(pause);
                            }
                        }
                        else if (event2.DateTime > from)
                        {
                            pause = new EventElement(from, event2.DateTime);
                            if (pause.DurationMin >= _params.PeriodeBreakMinPause.TotalMinutes)
                            {
                                this._nPauses.Add(pause);
                            }
                        }
                    }
                    currentState = previousState;
                    e = event2;
                }
                event2 = _events.GetNext();
            }

            // The segment still open at the end is closed at to.
            if (currentState == PState.drive)
            {
                if (e.DateTime > from)
                {
                    drive = new EventElement(e.DateTime, to);
                    this._nDrive.Add(drive);
                }
                else
                {
                    drive = new EventElement(from, to);
                    this._nDrive.Add(drive);
                }
            }
            else if (currentState == PState.rest)
            {
                if (e.DateTime > from)
                {
                    pause = new EventElement(e.DateTime, to);
                    if (pause.DurationMin >= _params.PeriodeBreakMinPause.TotalMinutes)
                    {
                        this._nPauses.Add(pause);
                    }
                }
                else if (e.DateTime > to)
                {
                    pause = new EventElement(from, to);
                    if (pause.DurationMin >= _params.PeriodeBreakMinPause.TotalMinutes)
                    {
                        this._nPauses.Add(pause);
                    }
                }
            }

            this._events.Filter = filter;
            //aggregated states
            for (int d = 1; d < this._nPauses.Count; d++)
            {
                // Merging joins, for instance, pauses 10:00–10:20 and 10:20–10:50 into
                // 10:00–10:50, so the break rules see one 30 min pause.
                if (this._nPauses[d].Start == this._nPauses[d - 1].End)
                {
                    this._nPauses[d - 1].End = this._nPauses[d].End;
                    this._nPauses.RemoveAt(d);
                    d--;
                }
            }
            for (int d = 1; d < this._nDrive.Count; d++)
            {
                if (this._nDrive[d].Start == this._nDrive[d - 1].End)
                {
                    this._nDrive[d - 1].End = this._nDrive[d].End;
                    this._nDrive.RemoveAt(d);
                    d--;
                }
            }

            TimeSpan h1 = TimeSpan.Zero;
            foreach (EventElement el in this._nDrive)
            {
                h1 = h1.Add(TimeSpan.FromMinutes(el.DurationMin));
            }

            return h1;
        }


        /// <summary>
        /// For each activity period whose following rest holds a ferry or train, scans events from
        /// the period start to one hour after NextUtc. A ferry start without an end is reported as
        /// MissingTimestamp only when a GNSS failure, a load/unload event or a border crossing with
        /// GNSS places falls in that span as well. Returns true if anything was added.
        /// </summary>
        public bool SearchMissingFerryEnd(EventsCollection events, List<Infringement> infringements, DateTime start, DateTime end, List<TraficActivity> periods)
        {
            bool valid = false;
            bool search = false;
            DateTime lastFFStart = DateTime.MinValue;

            foreach (TraficActivity ta in periods)
            {
                if (!ta.FerryTrainInFollowingRest)
                {
                    continue;
                }
                bool searchFF = false;
                bool endFound = false;
                search = false;
                Event eventStart = null;
                // Each period rescans the events from the start of the collection, skipping those
                // before it.
                foreach (Event ev in events)
                {
                    if (ev.DateTime < ta.Start)
                    {
                        continue;
                    }

                    if (ev.DateTime >= ta.NextUtc.AddHours(1))
                    {
                        break;
                    }

                    if (ev.EventSubType == EventSubtypes.GnssFailure)
                    {
                        search = true;
                    }

                    if (ev.EventSubType == EventSubtypes.LoadUnloadOperation || ev.EventSubType == EventSubtypes.LoadUnloadWithoutLocation)
                    {
                        search = true;
                    }

                    if (ev.EventSubType == EventSubtypes.BorderCrossingWithLocation || ev.EventSubType == EventSubtypes.BorderCrossingWithoutLocation)
                    {
                        if (ev.GnssPlaces != null)
                        {
                            search = true;
                        }
                    }

                    // A later ferry start replaces an earlier one, so the report uses the last
                    // start seen.
                    if (ev.EventSubType == EventSubtypes.FerryTrain)
                    {
                        searchFF = true;
                        lastFFStart = ev.DateTime;
                        eventStart = ev;
                    }
                    if (searchFF && ev.EventSubType == EventSubtypes.FerryTrainPassageEnd)
                    {
                        endFound = true;
                        break;
                    }
                }
                if (search && searchFF && !endFound)
                {
                    // Start and end are converted to display time, while ExactPoint keeps the
                    // ferry start as recorded.
                    Infringement infringement = new Infringement(InfringementType.other, InfringementNumber.MissingTimestamp,
                        lastFFStart.ToDisplaytime(this._showUtc, this._timeZoneInfo),
                        ta.NextUtc.AddHours(1).ToDisplaytime(this._showUtc, this._timeZoneInfo),
                                null, 0);
                    infringement.SetEventSourceId(eventStart);
                    infringement.ExactPoint = lastFFStart;
                    infringements.Add(infringement);
                    valid = true;
                }
            }

            return valid;
        }
        /// <summary>
        /// Week number from the current culture's calendar, week rule and first day of week, so the
        /// result depends on the thread's culture; GetWeekRestTimes compares two such numbers for
        /// IsChArv2Law self drivers.
        /// </summary>
        public static int CalenderWeek(DateTime Datum)
        {
            var ciCurr = System.Globalization.CultureInfo.CurrentCulture;
            return ciCurr.Calendar.GetWeekOfYear(
                Datum, ciCurr.DateTimeFormat.CalendarWeekRule, ciCurr.DateTimeFormat.FirstDayOfWeek);
        }
    }
}
