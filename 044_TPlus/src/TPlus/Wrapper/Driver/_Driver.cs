/*
 * Works out driver data in two parts. A static helper does the professional qualification
 * arithmetic: it counts course modules completed since the last qualification, subtracts them from
 * the required number, and moves the next qualification date back by the months those modules
 * need. DriverRules extends the shared infringement rules engine with database access through one
 * connection string. It lazily loads and caches week averages, day activity balances, the driver's
 * property item and the last card collection date. It also filters infringements already delivered
 * for an output, and its constructors pick the law settings, run the rule check and sometimes
 * store the results.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper.Infringement;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;

namespace TPlus.Wrapper.Driver
{
    public static class DriverProfessionalQualificationsCalculation
    {
        /// <summary>
        /// The count comes from CalculateCompletedModulesSinceDate using the header's last
        /// qualification date. For example, 5 required modules with 2 course modules issued after
        /// that date gives 3. With no last qualification date nothing is counted and the full
        /// required number is returned, and more completed modules than required gives a negative
        /// result.
        /// </summary>
        public static int GetNumberOfModulesToBeCompleted(List<ProfessionalDriverQualification> listAllQualifications,
                                                          DriverProfessionalDriverQualificationsHeader driverQualificationsHeader,
                                                          List<DriverProfessionalDriverQualifications> listDriverQualifications,
                                                          out int numModulesCompletedSinceLastQualification)
        {
            
            numModulesCompletedSinceLastQualification = CalculateCompletedModulesSinceDate(driverQualificationsHeader.LastQualificationDate, listAllQualifications,listDriverQualifications);

            return driverQualificationsHeader.RequiredModulesNumber - numModulesCompletedSinceLastQualification;
        }

        public static DateTime? CalculateNextAppointment(DateTime? lastQualificationDate,
                                                         DateTime? nextQualificationDate,
                                                         DateTime? lastCompletedModuleDate,
                                                         int modulesToBeCompleted,
                                                         int warningPeriodInMonths)
        {
            DateTime? result = null;

            // Both dates must be present; otherwise the result stays null. lastCompletedModuleDate
            // does not affect the result.
            if (lastQualificationDate.HasValue && nextQualificationDate.HasValue)
            {
                // Example: 3 modules still due with a 6-month warning period gives 18, so the
                // result is 18 months before the next qualification date. A negative module count
                // moves the result after that date.
                int numMonthsBasedOnModulesToBeCompleted = modulesToBeCompleted * warningPeriodInMonths;
                result = nextQualificationDate.Value.AddMonths(numMonthsBasedOnModulesToBeCompleted * -1);
            }

            return result;
        }

        public static DateTime? GetLastCompletedModuleDate(List<ProfessionalDriverQualification> listAllQualifications, List<DriverProfessionalDriverQualifications> listDriverQualifications)
        {
            // Only catalogue entries flagged as professional qualification courses count as
            // modules.
            int[] profQualificationsIdList = listAllQualifications.Where(y => y.IsProfessionalQualificationCourse).Select(x => x.Id).ToArray();
            
            // Returns the latest IssueDate among the driver's course records, or null when the
            // driver has none.
            return listDriverQualifications.Where(x => profQualificationsIdList.Contains(x.ProfessionalDriverQualificationId)).OrderByDescending(x => x.IssueDate).FirstOrDefault()?.IssueDate;
        }

        public static int CalculateCompletedModulesSinceDate(DateTime? date, List<ProfessionalDriverQualification> listAllQualifications, List<DriverProfessionalDriverQualifications> listDriverQualifications)
        {
            int numCompletedModules = 0;

            if (date.HasValue)
            {
                // Counts only records issued strictly after the date. The catalogue lookup runs
                // only for those records, and First throws if a record's qualification id has no
                // catalogue entry. With no date the count stays 0.
                numCompletedModules = listDriverQualifications.Count(x => x.IssueDate > date.Value && listAllQualifications.First(y => y.Id == x.ProfessionalDriverQualificationId).IsProfessionalQualificationCourse);
            }

            return numCompletedModules;
        }
    }
    
    public class DriverRules : DriverInfringementRules
    {
        public bool HasDb { get; set; }
        private DateTime? _lastDbDriverCardCollection;
        /// <summary>
        /// The date is read from the database on the first access and kept in the nullable field,
        /// so later reads make no database call.
        /// </summary>
        public DateTime LastDriverCardCollection
        {
            get
            {
                if(!_lastDbDriverCardCollection.HasValue)
                {
                    using (SqlConnectionWrapper connection = new SqlConnectionWrapper(_connectionString, System.Data.IsolationLevel.Unspecified))
                    {
                        _lastDbDriverCardCollection = DriverItemSet.GetLastDriverCardCollection(DriverId, connection.Connection);
                    }
                }

                return _lastDbDriverCardCollection.Value;
            }
        }

        public UpdateInfo ProgressInfo { get; set; }
        PropItem _driverPropItem;

        /// <summary>
        /// Returns null while DriverId is 0 or below. The item is rebuilt only when DriverId
        /// differs from the cached item's Id, so switching drivers never returns another driver's
        /// properties.
        /// </summary>
        public PropItem DriverPropItem
        {
            get
            {
                if (DriverId > 0)
                {
                    if (_driverPropItem == null || _driverPropItem.Id != DriverId)
                    {
                        _driverPropItem = new PropItem(DriverId, PropItem.Source.driver, _connectionString, _ixUser);
                    }
                }
                else
                    _driverPropItem = null;
                return _driverPropItem;
            }
        }

        #region members
        private readonly string _connectionString;
        public bool HasTargetValues { get; set; }
        private DriverDayActivityExtendedViewTbl _daysData;
        private List<TachoPlus.Infringements.Infringement> _filteredInfringements;
        /// <summary>
        /// -1 means no output number has been filtered yet, so the first FilteredInfringements call
        /// always builds the list.
        /// </summary>
        private int _lastOutputNr = -1;
        private DriverWeekAverageLawTbl _weekAverageTbl;
        /// <summary>
        /// These three keys record the driver and range of the last PreloadSaldo call. The -1 and
        /// MinValue starting values make a first real call miss the cache.
        /// </summary>
        private long _preloadSaldoDriver = -1;
        private DateTime _preloadSaldoFrom = DateTime.MinValue;
        private DateTime _preloadSaldoTo = DateTime.MinValue;

        public DriverWeekAverageLawTbl WeekAverageTbl
        {
            get
            {
                // LoadWeeksAverages can leave the table null when its conditions are not met, and
                // then each read of this property tries to load it again.
                if (_weekAverageTbl == null)
                {
                    LoadWeeksAverages();
                }
                return _weekAverageTbl;
            }
        }
        #endregion

        #region members
        private DradeVik.Tplus.CommonProperties.CommonSettings _gSettings;
        private long _ixUser;
        #endregion

        public DriverRules(CommonProperties properties,
                           UpdateInfo progressInfo = null)
            : base()
        {
            // Every other constructor chains to this one, so the settings, connection string and
            // user id are set before any Init call.
            ProgressInfo = progressInfo;

            _gSettings = properties.GSettings;
            _connectionString = properties.ConnectionString;
            _ixUser = properties.IxUser;

            CommonInit(new LawSettings(_gSettings, properties.Law), _gSettings.PaneView.ShowUtc, _gSettings.PaneUser.UserTimeZone);
        }
        
        public DriverRules(CommonProperties properties,
                           EventsCollection events,
                           DateTime infringementsStart,
                           DateTime infringementsEnd,
                           UpdateInfo progressInfo = null)
            : this(properties, progressInfo)
        {
            // This builds a vehicle-unit style check with no specific driver (-1), under law
            // settings built with -1L as the law. After Init, message checks run over the same
            // range and the infringements are sorted.
            Init(events,
                 true,
                 -1,
                 false,
                 infringementsStart,
                 infringementsEnd,
                 new LawSettings(_gSettings, -1L),
                 _gSettings.PaneView.ShowUtc,
                 properties.GSettings.PaneUser.UserTimeZone,
                 true,
                 null);

            CheckMessages(infringementsStart, infringementsEnd);
            Infringements.Sort();
        }

        public DriverRules(CommonProperties properties,
                           EventsCollection events,
                           DateTime checkInfringementsStart,
                           DateTime checkInfringementsEnd,
                           bool forVuMode,
                           long ixDriver,
                           bool selfDriver,
                           UpdateInfo progressInfo = null,
                           bool dontCalculateInfringementsThatDependsOnMapsDb = false)
            : this(properties, progressInfo)
        {
            // default(Laws) is passed as the law here, unlike the constructors that read the
            // driver's stored law.
            var lawSettings = new LawSettings(_gSettings, default(Laws), dontCalculateInfringementsThatDependsOnMapsDb);

            Init(events, forVuMode, ixDriver, selfDriver, checkInfringementsStart, checkInfringementsEnd, lawSettings, _gSettings.PaneView.ShowUtc, properties.GSettings.PaneUser.UserTimeZone, true, HasDb ? _weekAverageTbl : null, forVuMode);
        }

        public DriverRules(CommonProperties properties,
                           EventsCollection events,
                           DateTime checkInfringementsStart,
                           DateTime checkInfringementsEnd,
                           DriverWeekAverageLawTbl weekAverageTbl,
                           long ixDriver,
                           bool selfDriver,
                           UpdateInfo progressInfo = null)
            : this(properties, progressInfo)
        {

            // The law comes from the driver's stored properties, with the settings' default law as
            // fallback.
            var lawSettings = new LawSettings(properties.GSettings, GetLawOfDriver(properties, ixDriver));

            // A table supplied by the caller is used as given; only when none is supplied is it
            // loaded from the database.
            if (weekAverageTbl != null)
            {
                _weekAverageTbl = weekAverageTbl;
            }
            else
            {
                LoadWeeksAverages();
            }

            // A start later than DateTime.MinValue marks a database-backed check. Only then are
            // the resulting infringements stored, together with the timestamp of when the events
            // were loaded.
            bool checkFromDb = checkInfringementsStart > DateTime.MinValue;

            Init(events, false, ixDriver, selfDriver, checkInfringementsStart, checkInfringementsEnd, lawSettings, false, properties.GSettings.PaneUser.UserTimeZone, checkFromDb, _weekAverageTbl);
            if (checkFromDb)
            {
                InfringementPersist.StoreInfringements(new DradeVik.Tplus.DataStoreService(_connectionString, true), Infringements, ixDriver, LawSettings, checkInfringementsStart, checkInfringementsEnd, events.DbTimestampAtLoadTime);
            }
        }

        public DriverRules(CommonProperties properties,
                           EventsCollection events,
                           DateTime referenceDate,
                           long driverId)
            : this(properties, null)
        {
            var lawSettings = new LawSettings(properties.GSettings, GetLawOfDriver(properties, driverId));

            // The reference date is passed as both start and end, so the check covers that single
            // point in time.
            Init(events, false, driverId, false, referenceDate, referenceDate, lawSettings, _gSettings.PaneView.ShowUtc, properties.GSettings.PaneUser.UserTimeZone, true, _weekAverageTbl);
        }

        public List<TachoPlus.Infringements.Infringement> FilteredInfringements(int outputNr)
        {
            // The cached list is reused only for the same output number. Asking for another number
            // runs the database filter again and replaces the cache.
            if (_filteredInfringements == null || _lastOutputNr != outputNr)
            {
                _filteredInfringements = new List<TachoPlus.Infringements.Infringement>();
                _filteredInfringements = FilterInfringements(outputNr);
                _lastOutputNr = outputNr;
            }
            return _filteredInfringements;
        }

        public DriverDayActivityExtendedViewRow FetchDaySaldo(DateTime day)
        {
            // _daysData is filled only by PreloadSaldo, so before that call every lookup returns
            // null.
            if (_daysData == null)
            {
                return null;
            }
            // Looks up the whole-day row (DayActivties): 24 h = 1440 minutes.
            return _daysData.FindItem(DriverId, day, DriverDayActivityExtendedViewTbl.RowTypes.DayActivties, 0,
                (int)TimeSpan.FromHours(24).TotalMinutes, 0, 0, 24 * 60, 0);
        }

        private DriverDayActivityExtendedViewTbl GetDriverDayActivities(long driverId, DateTime from, DateTime to, bool displayUtc, bool updateDbDriverListSaldo = false, UpdateInfo updateInfo = null)
        {
            // The connection lives only for this method. When asked, the stored balances are
            // recalculated first, so the table read afterwards reflects them.
            using (SqlConnection conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                if (updateDbDriverListSaldo)
                {
                    ClientAdapter.UpdateDBDriverListSaldo(
                        conn,
                        new long[] { driverId },
                        updateInfo,
                        displayUtc,
                        TimeZoneInfo?.Id);
                }

                return new DriverDayActivityExtendedViewTbl(conn, driverId.ToString(), from, to, default(DriverDayActivityExtendedViewTbl.LoadSelector), _gSettings, false, null, null, false);
            }
        }

        /// <summary>
        /// Calcula o banco de horas, usado para o calculo das infrações semanais ou da semana seguinto
        /// </summary>
        /// <param name="drv">Motorista para o calculo</param>
        /// <param name="from">Dia a ser calculadas as infrações, neste caso pode ser a data de semana do dia</param>
        /// <param name="to">A data final do calculo</param>
        public void PreloadSaldo(DradeVik.Tplus.Entities.Org.Driver drv, DateTime from, DateTime to)
        {
            // The cache keys are stored before any loading. A repeated call with the same driver
            // and range therefore returns at once, even if an earlier call stopped at a missing
            // row.
            if (_preloadSaldoDriver == drv.IxDriver
                && _preloadSaldoFrom == from
                && _preloadSaldoTo == to)
            {
                return;
            }
            _preloadSaldoDriver = drv.IxDriver;
            _preloadSaldoFrom = from;
            _preloadSaldoTo = to;

            if (drv.StartCalculation > DateTime.MinValue)
            {
                _startCalculation = drv.StartCalculation.Date;
            }

            _startCalc_Law = drv.StartDate.Date;
            _balanceHoliday = drv.SaldoVacation;
            _saldoIntern = drv.SaldoIntern;
            _saldoLaw = drv.SaldoLaw;

            // Balances "to day" are read from the row of the day before from, which is the closing
            // balance of the previous day.
            from = from.AddDays(-1);

            // The loop walks back day by day until it reaches a Sunday, so the week row read below
            // always belongs to a Sunday.
            var weekStart = from.StartOfWeek(DayOfWeek.Sunday);
            while (weekStart.DayOfWeek != DayOfWeek.Sunday)
            {
                weekStart = weekStart.AddDays(-1);
            }

            if (_weekAverageTbl == null)
            {
                LoadWeeksAverages();
            }

            // The day rows are loaded for the rule range wrStart to wrEnd, not for the from and to
            // arguments. Both FetchDaySaldo calls below rely on that range holding their days.
            _daysData = GetDriverDayActivities(drv.IxDriver, wrStart, wrEnd, DisplayUTC, false, ProgressInfo);
            
            HasTargetValues = InfringementBaseLoader.HasTargetValues(drv.IxDriver, wrStart, wrEnd, _connectionString);

            // If the Sunday row or the previous-day row is missing, the method stops there.
            // Balances not yet assigned keep their earlier values.
            DriverDayActivityExtendedViewRow rdr = FetchDaySaldo(weekStart);
            if (rdr == null)
            {
                return;
            }
            _saldoInternToWeek = ToSpan(rdr.PaidSaldoMinutes);
            _saldoLawToWeek = ToSpan(rdr.LawSaldoMinutes);
            _balanceHolidayToWeek = ToSpan(rdr.Saldo_vacation);

            rdr = FetchDaySaldo(from);
            if (rdr == null)
            {
                return;
            }
            _saldoInternToDay = ToSpan(rdr.PaidSaldoMinutes);
            _balanceHolidayToDay = ToSpan(rdr.SaldoVacationMinutes);

            // These laws base the weekly allowance on standby minutes, and all other laws use the
            // plain weekly values. Example: Allow_week_law 600 and Saldo_law 540 give an
            // adjustment of -60 minutes to _maxSaldoLaw before the balance to week is subtracted.
            if (LawSettings.Law == Laws.Amialei || LawSettings.Law == Laws.RegulamentoCE561_2006_Semanal || LawSettings.Law == Laws.Dorravel || LawSettings.Law == Laws.Amialei_OSLO)
            {
                // When the previous day is itself a Sunday, _weekLaw is not recalculated.
                if (from.DayOfWeek != (int)(DayOfWeek.Sunday))
                {
                    _weekLaw = _maxSaldoLaw + new TimeSpan(0, -rdr.Allow_standby_week_law + rdr.Saldo_standby_law, 0) - _saldoLawToWeek;
                }
            }
            else
            {
                if (from.DayOfWeek != (int)(DayOfWeek.Sunday))
                {
                    _weekLaw = _maxSaldoLaw + new TimeSpan(0, -rdr.Allow_week_law + rdr.Saldo_law, 0) - _saldoLawToWeek;
                }
            }
        }

        public DriverWeekAverageLawRow WeekAveragesOf(DateTime day)
        {
            // Reading WeekAverageTbl may start the lazy load. The method returns null for a
            // negative driver id or when no averages exist.
            if (DriverId < 0 || WeekAverageTbl == null || WeekAverageTbl.Count == 0)
            {
                return null;
            }
            return WeekAverageTbl.FindItem(DriverId, day);
        }

        private int LoadWeeksAverages()
        {
            // Loading happens only outside the VU view, for a non-negative driver id and a valid
            // range that starts after the cutoff; otherwise 0 is returned and the table is left
            // untouched.
            if (!_forVuView && DriverId >= 0 && wrStart > new DateTime(1970, 1, 1) && wrStart <= wrEnd)
            {
                using (SqlConnection conn = new SqlConnectionWrapper(_connectionString).Connection)
                {
                    // The driver's stored balances are recalculated before the averages are read,
                    // so the table reflects current data.
                    ClientAdapter.UpdateDBDriverListSaldo(
                        conn,
                        new long[] { DriverId },
                        ProgressInfo,
                        DisplayUTC,
                        TimeZoneInfo?.Id);

                    // The range is extended by 7 days past wrEnd, so the week that follows the
                    // rule range is also loaded.
                    _weekAverageTbl = new DriverWeekAverageLawTbl(conn, _gSettings, DriverId, wrStart, wrEnd.AddDays(7), false, DisplayUTC, TimeZoneInfo?.Id);
                }

                return _weekAverageTbl.Count;
            }
            return 0;
        }

        protected override DradeVik.Tplus.Entities.Org.Driver RetrieveDriverByActuatorsIdentificationsFromDss(long ixActuator, DradeVik.Tplus.Entities.Org.Driver defaultDriver)
        {
            // The lookup uses its own short-lived connection, which is disposed once the driver
            // has been returned.
            DataStoreService dss = new DataStoreService(_connectionString, true);

            using (SqlConnection conn =
                   new SqlConnectionWrapper(_connectionString).Connection)
            {
                return dss.RetrieveDriverByActuatorsIdentificationsIdSync(ixActuator, conn);
            }
        }

        private List<TachoPlus.Infringements.Infringement> FilterInfringements(int outputNr)
        {
            IEnumerable<InfringementBase> filteredInfrisList;
            using (SqlConnection conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                // The loader takes the driver, the law settings hash, the infringement version and
                // the output number, and returns the infringements that still need to go to that
                // output.
                filteredInfrisList = 
                    InfringementBaseLoader.FilterAlreadyDeliveredInfris(
                    Infringements,
                    DriverId,
                    LawSettings.SettingsHash,
                    LawSettings.InfriVersion,
                    outputNr,
                    conn);
            }

            // The result is turned into a list only when it is not one already, so the cross join
            // below does not enumerate the loader's sequence again for every infringement.
            var filtered = (filteredInfrisList as IList<InfringementBase> ?? filteredInfrisList.ToList());

            // Keeps each infringement that compares equal to a returned entry, in the order of
            // Infringements. An infringement matching two returned entries appears twice.
            var filteredInfringements = (from infri in Infringements
                                         from fInfri in filtered
                                         let res = new { infri, fInfri }
                                         where res.infri.CompareTo(res.fInfri) == 0
                                         select res.infri).ToList();

            return filteredInfringements;
        }

        public static Laws GetLawOfDriver(CommonProperties properties, long ixDriver)
        {
            // The settings' default law is passed to the lookup as the fallback law.
            return PropItem.GetLawOfDriver(
                ixDriver,
                properties.ConnectionString,
                properties.IxUser,
                LawSettings.GetDefaultLaw(properties.GSettings));
        }
    }
}
