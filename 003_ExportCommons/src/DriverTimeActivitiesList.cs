/*
 * Builds export rows of type DriverTimeActivities for a set of drivers over a date range, one row
 * per day or per shift, extended with supplements and the vehicles each driver used.
 * GetDriverTimeActivitiesList loads the shared inputs for each driver and hands them to one of two
 * paths. One path reads a precomputed day-activity view table. The other evaluates DriverRules
 * over the driver's loaded events and then builds day or shift rows. The static
 * BaseSupplementTypes cache is filled once through LoadSupplementBaseTypes, and every later
 * supplement description lookup reads from it. A day's row can be copied once per vehicle, and
 * extra supplements can add more rows for the same day.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;

using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;

using TachoPlus.Properties;

using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Export;

using Tplus.Server.DBEntities.SqlLoaders;

using TPlus.Wrapper.Driver;

namespace ExportCommons
{
    public partial class DriverTimeActivitiesList
    {
        /// <summary>
        /// Chooses how time totals are found: DriverDayActivityExtended reads the stored
        /// day-activity view, and DriverRules computes times from raw events through DriverRules.
        /// </summary>
        public enum ListMode
        {
            /// <summary>
            /// Default mode: rows are filled from DriverDayActivityExtendedViewTbl through
            /// AddDriverActivitiesWithDayActivityExtended.
            /// </summary>
            DriverDayActivityExtended,
            /// <summary>
            /// Any value other than DriverDayActivityExtended reaches the default branch of the
            /// switch, so it takes the DriverRules path.
            /// </summary>
            DriverRules
        }

        /// <summary>
        /// Process-wide cache of supplement base types. It is loaded at most once, when a call
        /// first asks for supplements, and it is never reloaded afterwards.
        /// GetSupplementDescription reads from it, so it must be filled before any supplement is
        /// described.
        /// </summary>
        private static List<SupplementTyp> BaseSupplementTypes { get; set; }

        /// <summary>
        /// Entry point. Returns every row for every accepted driver, in the order of DriverIds.
        /// Within one driver the rows follow the day loop, and supplement overflow rows can come
        /// before the row they belong to.
        /// </summary>
        public static List<DriverTimeActivities> GetDriverTimeActivitiesList(DriverTimeActivitiesListSettings listSettings, ListMode listMode = ListMode.DriverDayActivityExtended, UpdateInfo updateInfo = null)
        {


            List<DriverTimeActivities> driverTimeActivities = new List<DriverTimeActivities>();

            DateTime dateStart = listSettings.From;
            // Stretches the end to the last second of the To day, so a To of the 10th at 14:00
            // becomes the 10th at 23:59:59. This means the day loops below include the To day
            // itself.
            DateTime dateEnd = listSettings.To.Date.AddDays(1).AddSeconds(-1);
            // This writes back into the caller's settings object, so the UTC choice stays in place
            // for later use of the same settings instance.
            listSettings.ShowDateTimeInUtc = listSettings.ShowDateTimeInUtc || MainProperties.ShowUtc;

            // This DataStoreService is used for driver lookup and for the event loader. The SQL
            // connection opened below serves the per-driver queries. GetDriverDayActivities opens
            // a connection of its own.
            var dataStore = new DataStoreService(MainProperties.ConnectionString, true);
            LoadEvents eventLoader = dataStore.CreateLoadEvents();

            var driverSupplementLoader = new DriverSupplementLoader();
            using (var conn = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
            {
                // Runs before the driver loop so that the description cache is ready before any
                // supplement is placed on a row.
                LoadSupplementBaseTypes(listSettings, conn);

                foreach (long driverId in listSettings.DriverIds)
                {
                    // Ids of zero or below are skipped silently and produce no rows.
                    if (driverId > 0)
                    {
                        Driver driver = dataStore.RetrieveDriverByPKSync(driverId);
                        // The last card collection time is converted to display time with the
                        // final ShowDateTimeInUtc value, and every row of this driver receives it.
                        DateTime lastCollectionDateTime = DriverItemSet.GetLastDriverCardCollection(driverId, conn).ToDisplaytime(listSettings.ShowDateTimeInUtc, null);
                        // When IgnoreDriversWithoutPersonalNumber is set, a driver with a null or
                        // empty PersonalID produces no rows at all. When it is not set, every
                        // driver passes.
                        if (!listSettings.IgnoreDriversWithoutPersonalNumber || (listSettings.IgnoreDriversWithoutPersonalNumber && !string.IsNullOrEmpty(driver.PersonalID)))
                        {
                            // läder användarens country (arbetsplats) för varje dag
                            SortedDictionary<DateTime, string> listPlaceOfEntries = DriverItemSet.GetListOfDriverPlaceOfEntriesPerDay(driverId, dateStart, dateEnd, conn, false, MainProperties.GSetting.PaneUser.UserTimeZone);
                            List<DriverSupplement> driverSupplements = LoadDriverSupplements(listSettings, driverId, dateStart, dateEnd, driverSupplementLoader, conn);

                            // Stays null unless LoadUsedVehicles is set. Every later vehicle
                            // helper treats null as "one row per day, no vehicle columns".
                            List<DriverVehicleDay> listOfUsedVehicles = null;
                            if (listSettings.LoadUsedVehicles)
                            {
                                listOfUsedVehicles = DriverItemSet.GetVehicleUsedByDriversPerDay(new List<long>(){driverId}, dateStart, dateEnd, conn);
                            }

                            // Both branches append to the same driverTimeActivities list, so the
                            // rows of several drivers collect in one result.
                            switch (listMode)
                            {
                                case ListMode.DriverDayActivityExtended:
                                {
                                    AddDriverActivitiesWithDayActivityExtended(listSettings, driverTimeActivities, dateStart, dateEnd, driver, lastCollectionDateTime, 
                                                                               listPlaceOfEntries, driverSupplements, listOfUsedVehicles);
                                    break;
                                }
                                default:
                                {
                                    AddDriverActivitiesDriverRules(listSettings, driverTimeActivities, dateStart, dateEnd, eventLoader, driver, lastCollectionDateTime, 
                                                                   listPlaceOfEntries, driverSupplements, listOfUsedVehicles, updateInfo);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return driverTimeActivities;
        }

        /// <summary>
        /// DriverRules path. Events are loaded over a wider window and evaluated once per driver.
        /// The resulting rules object is then read day by day or shift by shift, depending on
        /// IsShiftTimes.
        /// </summary>
        private static void AddDriverActivitiesDriverRules(DriverTimeActivitiesListSettings listSettings, List<DriverTimeActivities> driverTimeActivities, DateTime dateStart, DateTime dateEnd,
                                                           LoadEvents eventloader, Driver driver, DateTime lastCollectionDateTime, SortedDictionary<DateTime, string> listPlaceOfEntries,
                                                           List<DriverSupplement> driverSupplements, List<DriverVehicleDay> listOfUsedVehicles, UpdateInfo updateInfo)
        {
            var props = MainProperties.ToCommonProperties(Laws.None);
            // The event window starts four days before the requested start and ends one day after
            // it. DriverRules itself still receives the requested dateStart and dateEnd.
            var start = dateStart.AddDays(-4);
            var end = dateEnd.AddDays(1);
            var events = eventloader.Load(driver.IxDriver, -1, start, end, false, props.GSettings.PaneDDDFileSaveOptions.IgnoreOverlappedManualEntriesInRenewalCards);
            var rules = new DriverRules(props, events, dateStart, dateEnd, null, driver.IxDriver, driver.SelfDriver, updateInfo);

            // Stays null unless LoadReportColumnsData is set. In that case
            // FillDriverTimeActivitiesReportColumnsForDay returns at once and the Report and other
            // view columns stay at their defaults.
            DriverDayActivityExtendedViewTbl totalLegalWorkingTimeList = null;
            if (listSettings.LoadReportColumnsData)
            {
                // The selector follows IsShiftTimes and ShiftDateSetting, so the view rows match
                // the day or shift layout being produced.
                DriverDayActivityExtendedViewTbl.LoadSelector loadSelector = GetDriverDayActivityLoadSelector(listSettings);
                totalLegalWorkingTimeList = GetDriverDayActivities(driver.IxDriver, dateStart, dateEnd, listSettings.ShowDateTimeInUtc, listSettings.TimeZoneInfoId, true, loadSelector);
            }
                                                           
            if (listSettings.IsShiftTimes)
            {
                AddShiftTimesActivitiesDriverRules(rules, driverTimeActivities, listSettings, driver, dateStart, dateEnd, lastCollectionDateTime, listPlaceOfEntries, 
                                                   driverSupplements, listOfUsedVehicles, totalLegalWorkingTimeList);
            }
            else
            {
                AddDayActivitiesDriverRules(rules, driverTimeActivities, listSettings, driver, dateStart, dateEnd, lastCollectionDateTime, listPlaceOfEntries, driverSupplements, 
                                            listOfUsedVehicles, totalLegalWorkingTimeList);
            }
        }

        /// <summary>
        /// View path. It loads the driver's day-activity table, with the saldo update first, and
        /// turns it into rows. Even when the selector is a shift one, AddDayActivities still looks
        /// up one view row for each calendar day.
        /// </summary>
        private static void AddDriverActivitiesWithDayActivityExtended(DriverTimeActivitiesListSettings listSettings, List<DriverTimeActivities> driverTimeActivities,
                                                                       DateTime dateStart, DateTime dateEnd, Driver driver, DateTime lastCollectionDateTime, 
                                                                       SortedDictionary<DateTime, string> listPlaceOfEntries, List<DriverSupplement> driverSupplements,
                                                                       List<DriverVehicleDay> listOfUsedVehicles)
        {
            
            DriverDayActivityExtendedViewTbl.LoadSelector loadSelector = GetDriverDayActivityLoadSelector(listSettings);
            DriverDayActivityExtendedViewTbl driverDayActivityExtendedViewTbl = GetDriverDayActivities(driver.IxDriver, dateStart, dateEnd, listSettings.ShowDateTimeInUtc, 
                                                                                                       listSettings.TimeZoneInfoId, true, loadSelector);
            AddDayActivities(driverDayActivityExtendedViewTbl, driverTimeActivities, listSettings, driver, dateStart, dateEnd, lastCollectionDateTime, 
                             listPlaceOfEntries, driverSupplements, listOfUsedVehicles);

        }

        /// <summary>
        /// Day totals are the default. Shift times select the shift view dated by the shift's start
        /// (predate) or by its end (postdate).
        /// </summary>
        private static DriverDayActivityExtendedViewTbl.LoadSelector GetDriverDayActivityLoadSelector(DriverTimeActivitiesListSettings listSettings)
        {
            // Used when IsShiftTimes is off, and also when ShiftDateSetting matches neither case
            // below.
            DriverDayActivityExtendedViewTbl.LoadSelector loadSelector = DriverDayActivityExtendedViewTbl.LoadSelector.DayActivties;
            if (listSettings.IsShiftTimes)
            {
                switch (listSettings.ShiftDateSetting)
                {
                    case ShiftDateType.DateIsStartOfShift:
                    {
                        loadSelector = DriverDayActivityExtendedViewTbl.LoadSelector.ShiftPreDate;
                        break;
                    }
                    case ShiftDateType.DateIsEndOfShift:
                    {
                        loadSelector = DriverDayActivityExtendedViewTbl.LoadSelector.ShiftPostDate;
                        break;
                    }
                }
            }

            return loadSelector;
        }
     
        /// <summary>
        /// Does nothing when supplements are not requested or the cache is already filled. Because
        /// of this, a second call with different data in the database still sees the first list.
        /// </summary>
        private static void LoadSupplementBaseTypes(DriverTimeActivitiesListSettings listSettings, SqlConnection conn)
        {
            if (listSettings.LoadSupplements && BaseSupplementTypes == null)
            {
                var loader = new SupplementBaseTypesLoader();
                BaseSupplementTypes = loader.GetList(conn);
            }
        }

        /// <summary>
        /// Walks each day from dateStart to dateEnd and builds one base row from the view row for
        /// that day, if one exists. It adds the day's supplements, then splits the row by vehicle.
        /// A day is kept when IncludeDaysWithoutData is set or when either totals or supplements
        /// were found.
        /// </summary>
        private static void AddDayActivities(DriverDayActivityExtendedViewTbl tableTotals, List<DriverTimeActivities> driverTimeActivities, DriverTimeActivitiesListSettings listSettings,
                                             Driver driver, DateTime dateStart, DateTime dateEnd, DateTime lastCollectionDateTime, SortedDictionary<DateTime, string> listPlaceOfEntries,
                                             List<DriverSupplement> driverSupplements, List<DriverVehicleDay> listOfUsedVehicles)
        {
            // Each day keeps the time of day of dateStart. The lookups below compare against this
            // value exactly.
            for (var day = dateStart; day <= dateEnd; day = day.AddDays(1))
            {
                // A null result means the view has no row for this driver and day. The row then
                // keeps only the identity, country and weekday target set by
                // GetNewDriverTimeActivities.
                var dayTotals = tableTotals.FindItem(driver.IxDriver, day, 0, 0, 1440, 0, 0, 60 * 24);
                var activity = GetNewDriverTimeActivities(driver, day, listPlaceOfEntries);
                var dayHasData = false;

                if (dayTotals != null)
                {
                    dayHasData = true;
                    
                    activity.PeriodStart = dayTotals.Shift_start;
                    activity.PeriodEnd   = dayTotals.Shift_end;
                    activity.ShiftDate   = dayTotals.Day_date;
                    
                    // Presence is the span from shift start to shift end, whatever activities lie
                    // in between.
                    activity.PresenceTime = dayTotals.Shift_end - dayTotals.Shift_start;
                    activity.DriveTime    = TimeSpan.FromMinutes(dayTotals.Drive);
                    // View totals are in minutes. Example: Drive 300, Work 60, Short_pause 20 and
                    // Standby 30 with PauseLessThan15MinAsWork on give work 80, ActivityWorkTime
                    // 380 minutes and DriverWorkStandbyTime 410 minutes. With the flag off these
                    // become 60, 360 and 390.
                    int work = dayTotals.Work + (listSettings.PauseLessThan15MinAsWork ? dayTotals.Short_pause : 0);
                    activity.WorkTime         = TimeSpan.FromMinutes(work);
                    activity.ActivityWorkTime = TimeSpan.FromMinutes(dayTotals.Drive + work);
                    activity.DriverWorkStandbyTime = TimeSpan.FromMinutes(dayTotals.Drive + work + dayTotals.Standby);
                    // The pause shown is the view's LawPauseMinutes, not the short pauses that may
                    // have been folded into work above.
                    activity.PauseTime        = TimeSpan.FromMinutes(dayTotals.LawPauseMinutes);
                    activity.StandbyTime      = TimeSpan.FromMinutes(dayTotals.Standby);
                    activity.LastCollectionDateTime = lastCollectionDateTime;
                    

                    // Runs after the fixed time fields, and it also overwrites Target with the
                    // view's TargetMinutes.
                    FillDriverTimeActivitiesItem(activity, dayTotals);
                }

                // Runs before the row is stored. Any supplement that overflows goes into
                // driverTimeActivities as its own row, ahead of this day's main row.
                if (AddSupplementsForDay(driverTimeActivities, activity, driverSupplements, day))
                {
                    dayHasData = true;
                }

                // Always returns at least the base row. Only the first returned row keeps the
                // totals and supplements; vehicle rows after it carry identity and vehicle data
                // only.
                var resultDriverTimeActivities = GetDriverTimeActivitiesWithVehicles(activity, listOfUsedVehicles, driver, listPlaceOfEntries, day);

                // dayHasData also becomes true when supplements exist, so a day that has
                // supplements is never dropped.
                if (listSettings.IncludeDaysWithoutData || dayHasData)
                {
                    driverTimeActivities.AddRange(resultDriverTimeActivities);
                }
            }
        }

        /// <summary>
        /// Used by the DriverRules paths to add the view's Report columns to rows whose times came
        /// from rules. It does nothing when the table was not loaded or has no row for the day.
        /// </summary>
        private static void FillDriverTimeActivitiesReportColumnsForDay(DriverTimeActivities activity, DriverDayActivityExtendedViewTbl tableTotals, long driverId, DateTime day)
        {
            if (tableTotals == null)
                return;

            var dayTotals = tableTotals.FindItem(driverId, day, 0, 0, 1440, 0, 0, 60 * 24);
            if (dayTotals != null)
            {
                FillDriverTimeActivitiesReportColumns(activity, dayTotals);
            }
        }

        /// <summary>
        /// Converts the five report minute counts into TimeSpan values. It is shared by both paths,
        /// so both fill the Report columns in the same way.
        /// </summary>
        private static void FillDriverTimeActivitiesReportColumns(DriverTimeActivities activity, DriverDayActivityExtendedViewRow dayTotals)
        {
            activity.Report0 = TimeSpan.FromMinutes(dayTotals.Report0Minutes);
            activity.Report1 = TimeSpan.FromMinutes(dayTotals.Report1Minutes);
            activity.Report2 = TimeSpan.FromMinutes(dayTotals.Report2Minutes);
            activity.Report3 = TimeSpan.FromMinutes(dayTotals.Report3Minutes);
            activity.Report4 = TimeSpan.FromMinutes(dayTotals.Report4Minutes);
        }


        /// <summary>
        /// Copies the view row's stored figures onto the row unchanged. None of the Saldo,
        /// PrevSaldo, Law, Paid, Tima or Arg values are recomputed here.
        /// </summary>
        private static void FillDriverTimeActivitiesItem(DriverTimeActivities activity, DriverDayActivityExtendedViewRow dayTotals)
        {
            FillDriverTimeActivitiesReportColumns(activity, dayTotals);

            // Replaces the weekend and TargetTime value that GetNewDriverTimeActivities computed.
            activity.Target = dayTotals.TargetMinutes;

            activity.ManualCorrection = dayTotals.ManualCorrection;

            activity.IsNotPaid = dayTotals.IsNotPaid;
            activity.ActivityGroup = dayTotals.ActivityGroup;
            activity.IsWork = dayTotals.IsWork;
            activity.ActivityWork = dayTotals.ActivityWork;
            activity.StandbyIsLawWork = dayTotals.StandbyIsLawWork;
            activity.ShortPauseIsSoldWork = dayTotals.ShortPauseIsSoldWork;
            activity.ShortPauseIsLawWork = dayTotals.ShortPauseIsLawWork;
            activity.TimaIsWorkLaw = dayTotals.TimaIsWorkLaw;

            activity.IsFrozen = dayTotals.IsFrozen;



            activity.WorkMinutes = dayTotals.WorkMinutes;
            activity.CardWorkMinutes = dayTotals.CardWorkMinutes;
            activity.CardDriveMinutes = dayTotals.CardDriveMinutes;
            activity.CardStandbyMinutes = dayTotals.CardStandbyMinutes;
            activity.CardShortPauseMinutes = dayTotals.CardShortPauseMinutes;
            activity.LawOtherMinutes = dayTotals.LawOtherMinutes;
            activity.PaidOtherMinutes = dayTotals.PaidOtherMinutes;
            activity.VacationMinutes = dayTotals.VacationMinutes;
            activity.TimaWorkMinutes = dayTotals.TimaWorkMinutes;
            activity.TimaRuleMinutes = dayTotals.TimaRuleMinutes;
            activity.ReportAdditionBalanceMinutes = dayTotals.ReportAdditionBalanceMinutes;

            activity.LawShortPauseMinutes = dayTotals.LawShortPauseMinutes;
            activity.LawWorkMinutes = dayTotals.LawWorkMinutes;
            activity.LawWorkingMinutes = dayTotals.LawWorkingMinutes;
            activity.LawPauseMinutes = dayTotals.LawPauseMinutes;
            activity.LawLegacyWorkingMinutes = dayTotals.LawLegacyWorkingMinutes;
            activity.LawMinutes = dayTotals.LawMinutes;

            activity.PaidShortPauseMinutes = dayTotals.PaidShortPauseMinutes;
            activity.PaidWorkingMinutes = dayTotals.PaidWorkingMinutes;
            activity.PauseMinutes = dayTotals.PauseMinutes;
            activity.PaidMinutes = dayTotals.PaidMinutes;
            activity.StandbyPaidSupplement = dayTotals.StandbyPaidSupplement;
            activity.PaidWorkingAndStandbySupplementMinutes = dayTotals.PaidWorkingAndStandbySupplementMinutes;
            activity.StandbyMinusStandbySupplementMinutes = dayTotals.StandbyMinusStandbySupplementMinutes;

            activity.LawSaldoStandbyMinutes = dayTotals.LawSaldoStandbyMinutes;
            activity.SaldoStandbyPaidMinutes = dayTotals.SaldoStandbyPaidMinutes;
            activity.SaldoVacationMinutes = dayTotals.SaldoVacationMinutes;
            activity.SaldoReportStandbyPaidMinutes = dayTotals.SaldoReportStandbyPaidMinutes;
            activity.SaldoCardShortPauseMinutes = dayTotals.SaldoCardShortPauseMinutes;
            activity.SaldoLawOtherMinutes = dayTotals.SaldoLawOtherMinutes;
            activity.SaldoPaidOtherMinutes = dayTotals.SaldoPaidOtherMinutes;
            activity.SaldoTimaWorkMinutes = dayTotals.SaldoTimaWorkMinutes;
            activity.SaldoTimaRuleMinutes = dayTotals.SaldoTimaRuleMinutes;
            activity.SaldoReport0Minutes = dayTotals.SaldoReport0Minutes;
            activity.SaldoReport1Minutes = dayTotals.SaldoReport1Minutes;
            activity.SaldoReport2Minutes = dayTotals.SaldoReport2Minutes;
            activity.SaldoReport3Minutes = dayTotals.SaldoReport3Minutes;
            activity.SaldoReport4Minutes = dayTotals.SaldoReport4Minutes;

            // These balance totals come straight from the view, so they reflect whatever the saldo
            // update in GetDriverDayActivities wrote.
            activity.LawSaldoMinutes = dayTotals.LawSaldoMinutes;
            activity.PaidSaldoMinutes = dayTotals.PaidSaldoMinutes;

            activity.SaldoReportMinutes = dayTotals.SaldoReportMinutes;

            activity.ShiftExeed1 = dayTotals.ShiftExeed1;
            activity.ShiftExeed2 = dayTotals.ShiftExeed2;

            activity.IsNewYear = dayTotals.IsNewYear;
            activity.IsStartCalculation = dayTotals.IsStartCalculation;
            activity.IsLawStart = dayTotals.IsLawStart;
            activity.IsStart = dayTotals.IsStart;

            activity.LawPrevSaldoStandbyMinutes = dayTotals.LawPrevSaldoStandbyMinutes;
            activity.PrevSaldoStandbyPaidMinutes = dayTotals.PrevSaldoStandbyPaidMinutes;
            activity.PrevSaldoVacationMinutes = dayTotals.PrevSaldoVacationMinutes;
            activity.PrevSaldoReportStandbyPaidMinutes = dayTotals.PrevSaldoReportStandbyPaidMinutes;
            activity.PrevSaldoCardShortPauseMinutes = dayTotals.PrevSaldoCardShortPauseMinutes;
            activity.PrevSaldoLawOtherMinutes = dayTotals.PrevSaldoLawOtherMinutes;
            activity.PrevSaldoPaidOtherMinutes = dayTotals.PrevSaldoPaidOtherMinutes;
            activity.PrevSaldoTimaWorkMinutes = dayTotals.PrevSaldoTimaWorkMinutes;
            activity.PrevSaldoTimaRuleMinutes = dayTotals.PrevSaldoTimaRuleMinutes;
            activity.PrevSaldoReport0Minutes = dayTotals.PrevSaldoReport0Minutes;
            activity.PrevSaldoReport1Minutes = dayTotals.PrevSaldoReport1Minutes;
            activity.PrevSaldoReport2Minutes = dayTotals.PrevSaldoReport2Minutes;
            activity.PrevSaldoReport3Minutes = dayTotals.PrevSaldoReport3Minutes;
            activity.PrevSaldoReport4Minutes = dayTotals.PrevSaldoReport4Minutes;


            activity.LawPrevSaldoMinutes = dayTotals.LawPrevSaldoMinutes;
            activity.PaidPrevSaldoMinutes = dayTotals.PaidPrevSaldoMinutes;

            activity.PrevSaldoReportMinutes = dayTotals.PrevSaldoReportMinutes;

            activity.HasArgNightWork = dayTotals.HasArgNightWork;
            activity.ArgNightworkMinutes = dayTotals.ArgNightworkMinutes;
            activity.ArgBandNightworkMinutes = dayTotals.ArgBandNightworkMinutes;
            activity.ArgYearNightworkMinutes = dayTotals.ArgYearNightworkMinutes;
            activity.ArgNightworkDays = dayTotals.ArgNightworkDays;

            activity.ArgTimeCompensation100OfMinutes = dayTotals.ArgTimeCompensation100OfMinutes;
            activity.ArgSalaryCompensationMinutes = dayTotals.ArgSalaryCompensationMinutes;
            activity.ArgBandTimeSalaryCompensationMinutes = dayTotals.ArgBandTimeSalaryCompensationMinutes;
        }

        /// <summary>
        /// Builds day rows from the rules evaluation: one row per day, or one per vehicle used that
        /// day. Period bounds come from the drive periods that start on the day. Times are
        /// calculated for the full calendar day from midnight to midnight.
        /// </summary>
        private static void AddDayActivitiesDriverRules(DriverInfringementRules rules, List<DriverTimeActivities> driverTimeActivities,
                                                        DriverTimeActivitiesListSettings listSettings, Driver driver, DateTime dateStart, DateTime dateEnd,
                                                        DateTime lastCollectionDateTime, SortedDictionary<DateTime, string> listPlaceOfEntries,
                                                        List<DriverSupplement> driverSupplements, List<DriverVehicleDay> listOfUsedVehicles, DriverDayActivityExtendedViewTbl tableTotals)
        {
            // loop through all dates in the period
            for (var day = dateStart; day <= dateEnd; day = day.AddDays(1))
            {
                // Index into the day's vehicle list. The do-while runs at least once, so a day
                // with no vehicles, or no vehicle data, still gets one row.
                int counter = 0;
                List<DriverVehicleDay> listVehicleForDay = listOfUsedVehicles != null ? GetListVehicleForDay(listOfUsedVehicles, day) : null;
                DriverTimeActivities activity;
                do
                {
                    activity = GetNewDriverTimeActivities(driver, day, listPlaceOfEntries);
                    DriverVehicleDay driverVehiclePerDay = listVehicleForDay?.Count > 0 ? listVehicleForDay[counter] : null;
                    // find the events of the day
                    List<TraficActivity> perisOfDay = rules.DaysDrivePeriods(day);
                    bool hasEvent = false;
                    foreach (TraficActivity activityPeris in perisOfDay)
                    {
                        if (activityPeris.Start.Date == day.Date)
                        {
                            if (!hasEvent)
                            {
                                // The first matching period sets the start, and each later match
                                // moves the end. The row therefore spans from the first to the
                                // last matching period, as they come in the list.
                                activity.PeriodStart = activityPeris.Start;
                                hasEvent = true;
                            }
                            activity.PeriodEnd = activityPeris.End;
                        }
                    }

                    if (!hasEvent)
                    {
                        // With no period on the day, the period has zero length at the day value.
                        // This keeps both bounds inside the day.
                        activity.PeriodStart = day;
                        activity.PeriodEnd = day;
                    }

                    var planningStartTime = day.Date;
                    var planningEndTime = day.Date.AddDays(1);
                    // The same midnight-to-midnight window is used for every vehicle row of the
                    // day. Only the vehicle passed in differs between them.
                    CalcTimesDriverRules(activity, rules, planningStartTime, planningEndTime, driverVehiclePerDay);
                    if (driverVehiclePerDay != null)
                    {
                        AddVehicleUse(activity, driverVehiclePerDay);
                    }

                    var addActivity = listSettings.IncludeDaysWithoutData;
                    // A day counts as having data when any of drive, work, standby or pause is
                    // non-zero after the calculation.
                    if (activity.DriveTime != TimeSpan.Zero || activity.WorkTime != TimeSpan.Zero || activity.StandbyTime != TimeSpan.Zero || activity.PauseTime != TimeSpan.Zero)
                    {
                        addActivity = true;
                    }

                    activity.LastCollectionDateTime = lastCollectionDateTime;
                    // Called once for each vehicle row, so each vehicle row of the day carries the
                    // day's supplements again.
                    if (AddSupplementsForDay(driverTimeActivities, activity, driverSupplements, day))
                    {
                        addActivity = true;
                    }

                    // Called after CalcTimesDriverRules, so the Report columns from the view are
                    // added next to the rule-based times.
                    FillDriverTimeActivitiesReportColumnsForDay(activity, tableTotals, driver.IxDriver, day);

                    // Incremented before the loop test. Two vehicles on a day give counter values
                    // 0 and 1, so two rows; an empty list gives one pass.
                    counter++;

                    if (listSettings.IncludeDaysWithoutData || addActivity)
                    {
                        driverTimeActivities.Add(activity);
                    }

                } while (listVehicleForDay != null && counter < listVehicleForDay?.Count);

            }
        }

        /// <summary>
        /// Builds one row per shift, and per vehicle, for shifts whose date from GetShiftDate
        /// equals the loop day. Supplements and report columns go only onto the first row of each
        /// day.
        /// </summary>
        private static void AddShiftTimesActivitiesDriverRules(DriverInfringementRules rules, List<DriverTimeActivities> driverTimeActivities,
                                                               DriverTimeActivitiesListSettings listSettings, Driver driver, DateTime dateStart, DateTime dateEnd,
                                                               DateTime lastCollectionDateTime, SortedDictionary<DateTime, string> listPlaceOfEntries,
                                                               List<DriverSupplement> driverSupplements, List<DriverVehicleDay> listOfUsedVehicles, 
                                                               DriverDayActivityExtendedViewTbl tableTotals)
        {
            // loop through all times in the period
            for (DateTime day = dateStart; day <= dateEnd; day = day.AddDays(1))
            {
                var addActivity = false;
                List<DriverVehicleDay> listVehicleForDay = listOfUsedVehicles != null ? GetListVehicleForDay(listOfUsedVehicles, day) : null;
                // Takes the rules' elements for the day. Each one is converted to display time and
                // then assigned to a shift date. That date can differ from the loop day, so an
                // element fetched for one day can be skipped here and matched on another.
                List<EventElement> perisOfDay = rules.Peris.GetElementsOfDay(day);
                // Ensures the day's supplements and report columns are attached once, to the first
                // shift row of that day.
                bool alreadyAddedSupplement = false;
                for (int j = 0; j < perisOfDay.Count; j++)
                {
                    EventElement eventElement = perisOfDay[j];
                    DateTime start = eventElement.Start.ToDisplaytime(listSettings.ShowDateTimeInUtc, null);
                    DateTime end = eventElement.End.ToDisplaytime(listSettings.ShowDateTimeInUtc, null);
                    DateTime shiftDate = listSettings.GetShiftDate(start, end);

                    // The shift must start within the range, because dateEnd is 23:59:59 of the
                    // last day, and its computed shift date must be the current loop day.
                    if (start.Date >= dateStart && start.Date < dateEnd && shiftDate == day)
                    {
                        int counter = 0;
                        do
                        {
                            var driverVehiclePerDay = listVehicleForDay?.Count > 0 ? listVehicleForDay[counter] : null;
                            addActivity = true;
                            // The row's Date is the calendar day on which the shift started.
                            // ShiftDate, set next, may be a different day.
                            DriverTimeActivities activity = GetNewDriverTimeActivities(driver, start.Date, listPlaceOfEntries);

                            activity.ShiftDate = shiftDate;
                            activity.PeriodStart = start;
                            activity.PeriodEnd = end;
                            activity.LastCollectionDateTime = lastCollectionDateTime;

                            // Unlike the day path, times are calculated over the shift's own start
                            // and end rather than a whole calendar day.
                            CalcTimesDriverRules(activity, rules, start, end, driverVehiclePerDay);
                            if (driverVehiclePerDay != null)
                            {
                                AddVehicleUse(activity, driverVehiclePerDay);
                            }

                            if (!alreadyAddedSupplement)
                            {
                                alreadyAddedSupplement = true;
                                AddSupplementsForDay(driverTimeActivities, activity, driverSupplements, day);
                                FillDriverTimeActivitiesReportColumnsForDay(activity, tableTotals, driver.IxDriver, day);
                            }

                            // Shift rows are always added, even when all calculated times are
                            // zero.
                            driverTimeActivities.Add(activity);

                            counter++;
                        } while (listVehicleForDay != null && counter < listVehicleForDay?.Count);
                    }
                }

                // Placeholder row for a day without shifts. When IncludeDaysWithoutData is off,
                // such a day gets no row, and its supplements are not emitted either.
                if (listSettings.IncludeDaysWithoutData && !addActivity)
                {
                    DriverTimeActivities activity = GetNewDriverTimeActivities(driver, day, listPlaceOfEntries);
                    AddSupplementsForDay(driverTimeActivities, activity, driverSupplements, day);
                    driverTimeActivities.Add(activity);
                }
            }
        }

        /// <summary>
        /// Creates a blank row holding only driver identity, date, country and weekday target.
        /// Every other field keeps its default until a caller fills it.
        /// </summary>
        private static DriverTimeActivities GetNewDriverTimeActivities(Driver driver, DateTime day, SortedDictionary<DateTime, string> listPlaceOfEntries)
        {
            string country;
            // The country lookup uses day as an exact key. A null dictionary or a missing key
            // leaves the country empty.
            if (listPlaceOfEntries == null || !listPlaceOfEntries.TryGetValue(day, out country))
            {
                country = "";
            }

            int target;
            // Weekends get a target of zero. On other days TargetTime is cast to whole minutes
            // first and then integer-divided by 5, so 482.5 minutes gives 482, which gives 96.
            if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
            {
                target = 0;
            }
            else
            {
                // minutes -> blocks of 5 minutes
                target = (int)driver.TargetTime.TotalMinutes / 5;
            }

            return new DriverTimeActivities
            {
                PersonalNumber = driver.PersonalID,
                Name = driver.SurName,
                FirstName = driver.FirstName,
                FullName = driver.FirstName + " " + driver.SurName,
                Date = day,
                CountryCode = country,
                Target = target
            };
        }

        /// <summary>
        /// Opens its own connection and can run the saldo update for this single driver before
        /// loading. The table is then built inside the using block, while that connection is still
        /// open.
        /// </summary>
        private static DriverDayActivityExtendedViewTbl GetDriverDayActivities(long driverId, DateTime from, DateTime to, bool displayUtc, string timeZoneInfoId, 
                                                                               bool updateDbDriverListSaldo = false, DriverDayActivityExtendedViewTbl.LoadSelector loadSelector = DriverDayActivityExtendedViewTbl.LoadSelector.DayActivties)
        {
            using (var conn = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
            {
                if (updateDbDriverListSaldo)
                {
                    // Both callers in this class pass true, so the saldo update runs every time
                    // the view is loaded from here.
                    ClientAdapter.UpdateDBDriverListSaldo(conn, new List<long> { driverId }, null, displayUtc, timeZoneInfoId);
                }

                return new DriverDayActivityExtendedViewTbl(conn, driverId.ToString(), from, to, loadSelector, MainProperties.ToCommonProperties().GSettings);
            }
        }

        /// <summary>
        /// Returns null for null input, otherwise a possibly empty list. Entries match when the
        /// vehicle day's date equals day exactly.
        /// </summary>
        private static List<DriverVehicleDay> GetListVehicleForDay(List<DriverVehicleDay> listOfUsedVehicles, DateTime day)
        {
            if (listOfUsedVehicles == null)
            {
                return null;
            }
           
            return listOfUsedVehicles.Where(x => x.Day.Date.Equals(day)).ToList();
           
        }

        /// <summary>
        /// Splits one day into one row per vehicle. The first vehicle goes onto the given row,
        /// which holds the totals. Each further vehicle gets a fresh blank row, so with three
        /// vehicles only the first of the three rows carries times and supplements.
        /// </summary>
        private static List<DriverTimeActivities> GetDriverTimeActivitiesWithVehicles(DriverTimeActivities activity, List<DriverVehicleDay> listOfUsedVehicles,
                                                                                      Driver driver, SortedDictionary<DateTime, string> listPlaceOfEntries, DateTime day)
        {
            List<DriverVehicleDay> listVehicleForDay = GetListVehicleForDay(listOfUsedVehicles, day);
            List<DriverTimeActivities> resultDayActivities = new List<DriverTimeActivities>() {activity};
            // A null list, or no vehicles on the day, leaves the single row with empty vehicle
            // columns.
            if (listVehicleForDay != null)
            {
                for (int i = 0; i < listVehicleForDay.Count; i++)
                {
                    if (i > 0)
                    {
                        activity = GetNewDriverTimeActivities(driver, day, listPlaceOfEntries);
                        resultDayActivities.Add(activity);
                    }

                    AddVehicleUse(activity, listVehicleForDay[i]);
                }
            }
                
            return resultDayActivities;
        }

        /// <summary>
        /// Copies fleet number, plate, label and the start and end kilometre readings onto the row.
        /// The row's times are left unchanged.
        /// </summary>
        private static void AddVehicleUse(DriverTimeActivities activity, DriverVehicleDay driverVehiclePerDay)
        {
            activity.UsedVehicleFleetNr      = driverVehiclePerDay.FleetNr;
            activity.UsedVehicleLicencePlate = driverVehiclePerDay.LicencePlate;
            activity.UsedVehicleLabel        = driverVehiclePerDay.Label;
            activity.UsedVehicleStartKm      = driverVehiclePerDay.KmStart;
            activity.UsedVehicleEndKm        = driverVehiclePerDay.KmEnd;
        }

        /// <summary>
        /// Places the day's supplements. The first Suplylon supplement goes into the row's type 1
        /// slot and the first Inconveniences one into its type 2 slot. Any later one fills the
        /// first row in the list that has the same day, person and name and an empty slot of that
        /// type, or a new row if none exists. Expense values add up into type 3. Returns true when
        /// any supplement falls on the day.
        /// </summary>
        private static bool AddSupplementsForDay(List<DriverTimeActivities> driverTimeActivities, DriverTimeActivities activity, List<DriverSupplement> driverSupplements, DateTime day)
        {
            if (driverSupplements == null)
            {
                return false;
            }
            
            // find all supplements for the given day
            List<DriverSupplement> supplementsOnDay = driverSupplements.Where(x => x.Date.Equals(day)).ToList();

            // Reset before summing, so a repeated call on the same row does not add the expenses
            // twice.
            activity.SupplementType3Total = 0;
            
            for (var i = 0; i < supplementsOnDay.Count(); i++)
            {
                DriverSupplement supplement = supplementsOnDay[i];
                var supplementDescription = GetSupplementDescription(supplement);
                
                if (supplement.SupplementCategory == SupplementsCategory.Suplylon)
                {
                    // The slot counts as free when description and value together concatenate to
                    // an empty string.
                    if (string.IsNullOrEmpty(activity.SupplementType1Description + activity.SupplementType1Value))
                    {
                        activity.SupplementType1Description = supplementDescription;
                        activity.SupplementType1Value = supplement.Value;
                    }
                    else
                    {
                        // this supplement has to be on another line so we add a new line in that day
                        DriverTimeActivities emptyLineWithSupplement = driverTimeActivities.FirstOrDefault(x =>
                            x.Date == day && x.PersonalNumber == activity.PersonalNumber && x.FullName == activity.FullName &&
                            string.IsNullOrEmpty(x.SupplementType1Description + x.SupplementType1Value));

                        // An overflow row made for a type 2 supplement has an empty type 1 slot. A
                        // later type 1 supplement can therefore fill it, and the two categories
                        // share extra rows instead of each adding its own.
                        if (emptyLineWithSupplement == null)
                        {
                            // The overflow row is appended straight to the result list and carries
                            // no times, country or target.
                            driverTimeActivities.Add(new DriverTimeActivities
                            {
                                PersonalNumber = activity.PersonalNumber,
                                Name = activity.Name,
                                FirstName = activity.FirstName,
                                FullName = activity.FirstName + " " + activity.Name,
                                Date = day,
                                SupplementType1Description = supplementDescription,
                                SupplementType1Value = supplement.Value
                            });
                        }
                        else
                        {
                            emptyLineWithSupplement.SupplementType1Description = supplementDescription;
                            emptyLineWithSupplement.SupplementType1Value = supplement.Value;
                        }
                    }
                }
                else if (supplement.SupplementCategory == SupplementsCategory.Inconveniences)
                {
                    if (string.IsNullOrEmpty(activity.SupplementType2Description + activity.SupplementType2Value))
                    {
                        activity.SupplementType2Description = supplementDescription;
                        activity.SupplementType2Value = supplement.Value;
                    }
                    else
                    {
                        // this supplement has to be on another line so we add a new line in that day
                        DriverTimeActivities emptyLineWithSupplement = driverTimeActivities.FirstOrDefault(x =>
                            x.Date == day && x.PersonalNumber == activity.PersonalNumber && x.FullName == activity.FullName &&
                            string.IsNullOrEmpty(x.SupplementType2Description + x.SupplementType2Value));

                        if (emptyLineWithSupplement == null)
                        {
                            driverTimeActivities.Add(new DriverTimeActivities
                            {
                                PersonalNumber = activity.PersonalNumber,
                                Name = activity.Name,
                                FirstName = activity.FirstName,
                                FullName = activity.FirstName + " " + activity.Name,
                                Date = day,
                                SupplementType2Description = supplementDescription,
                                SupplementType2Value = supplement.Value
                            });
                        }
                        else
                        {
                            emptyLineWithSupplement.SupplementType2Description = supplementDescription;
                            emptyLineWithSupplement.SupplementType2Value = supplement.Value;
                        }
                    }
                }
                else if (supplement.SupplementCategory == SupplementsCategory.SupplementExpence)
                {
                    // Expenses without a value are skipped and not counted as zero.
                    if (supplement.ExpenseValue.HasValue)
                    {
                        activity.SupplementType3Total += supplement.ExpenseValue.Value;
                    }
                }
            }

            // True even when the supplements only added to the expense total.
            return supplementsOnDay.Any();
        }

        /// <summary>
        /// Looks up the text of the supplement's base type in the cache. An unknown type id gives
        /// an empty description.
        /// </summary>
        private static string GetSupplementDescription(DriverSupplement supplement)
        {
            return BaseSupplementTypes.FirstOrDefault(x => x.Id == supplement.SupplementBaseTypeId)?.Text ?? "";
        }
        
        
        /// <summary>
        /// Runs a full export with fixed settings for the given drivers and range. It writes
        /// export.csv in the current working directory using the default DriverDayActivityExtended
        /// mode.
        /// </summary>
        public static void ExportTest(long[] driverIds, DateTime start, DateTime end)
        {
            // Fixed values for this run: at least 7 hours of daily rest, at most 29 minutes of
            // standby, and short pauses not counted as work.
            var settings = new DriverTimeActivitiesListSettings()
            {
                DriverIds = driverIds,
                From = start,
                To = end,
                MinimumDailyRestInMinutes = 7 * 60,
                MaximumStandByTimeInMinutes = 29,
                PauseLessThan15MinAsWork = false
            };
            
            var fileName = System.IO.Path.Combine(Directory.GetCurrentDirectory(), "export.csv");
            var columns = DriverTimeActivitiesColumns.GetColumnsForExport(false);
            // The load flags are set from the columns before the list is built.
            settings.SetLoadFlags(columns);
            // Must follow SetLoadFlags, because the Load flags on settings decide which data
            // GetDriverTimeActivitiesList fetches.
            var list = GetDriverTimeActivitiesList(settings);
            
            // TimeSpans are written as total minutes padded to four digits, so 95 minutes becomes
            // "0095". Dates use day.month.year and 24-hour time.
            var exportSettings = new GenericListExportSettings()
            {
                ObjectPropertiesBindingFlags = BindingFlags.Instance | BindingFlags.Public,
                TimeSpanFormat = "0000",
                TimeSpanTotalInMinutes = true,
                TimeSpanTotalInHours = false,
                DateTimeFormat = "dd.MM.yyyy HH:mm"
            };

            GenericListExport.ToCsv(list, fileName, columns, null, exportSettings);
        }
    }
}
