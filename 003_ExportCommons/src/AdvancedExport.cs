/*
 * Runs a configurable export that turns per-driver tachograph data into rows of a DataTable, which
 * AdvancedExportToFile then writes to a file. Export first builds a ProcessHelper from the
 * configuration, which decides the output columns, the export-code rows, the parsed expressions
 * and the data sources that must be loaded. Drivers are then taken one at a time from the driver
 * list and from each group. For each driver, only the needed sources are loaded into the helper,
 * and the helper's period lists are sliced according to the GroupBy setting. AddRow fills one
 * table row from those period lists, either by reading single values or by summing numeric and
 * TimeSpan fields. The helper is shared state that every step reads and writes, so ResetDriverData
 * and ResetPeriodLists must run before each driver and before each source.
 */
using NCalc;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using Tplus.Server.DBEntities.SqlLoaders;
using TPlus.Wrapper.Export;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
 

namespace ExportCommons
{
    public partial class AdvancedExport
    {
        /// <summary>
        /// Its ExportColumnsList entries are linked to their ExportColumn objects in the
        /// constructor, and BuildProcessHelper writes DataSourceFieldType back into those same
        /// objects.
        /// </summary>
        private ExportConfiguration _exportConfiguration;
        private List<ExportColumn> _exportColumns;
        private ExportColumnLoader _exportColumnLoader;
        private DriverSupplementLoader _driverSupplementLoader;
        private DriverViewLoader _driverLoader;
        private SupplementBaseTypesLoader _supplementBaseTypeLoader;

        /// <summary>
        /// Not read anywhere in this class after the constructor creates it.
        /// </summary>
        private DataStoreService _dss;
        private CommonSettings _gsettings;
        private DBTimeZone _dbTimeZone;
        private static readonly Dictionary<string, Type> _listDataFieldsDriverObject;
        private static readonly Dictionary<string, Type> _listDataFieldsParameters;
        private static readonly Dictionary<string, Type> _listDataFieldsDriverTimeActivitiesObject;
        private static readonly Dictionary<string, Type> _listDataFieldsSupplementsObject;
        private static readonly Dictionary<string, Type> _listDataFieldsDriverDayActivityExtendedObject;
        private static readonly Dictionary<string, Type> _listDataFieldsVehiclesDrivenByDriverObject;
        private static readonly Dictionary<string, Type> _listDataFieldsDriverEventsObject;
        
        public static SupplementsCategory[] SupplementCategoriesToLoad;

        private string _connectionString;
        /// <summary>
        /// Loaded lazily by the property below with one query on first use, then reused for every
        /// driver and column of this export.
        /// </summary>
        private List<SupplementTyp> _supplementBaseTypesList;

        /// <summary>
        /// Supplement totals look up each base type Id here to learn its category, and from that
        /// whether its values are times.
        /// </summary>
        private List<SupplementTyp> SupplementBaseTypesList
        {
            get
            {
                if (_supplementBaseTypesList == null)
                {
                    _supplementBaseTypesList = LoadSupplementBaseTypes();
                }
                return _supplementBaseTypesList;
            }
            set { _supplementBaseTypesList = value; }
        }
        private static AdvancedExportDataSourceType[] _dataSourcesNotToFillTable;

        /// <summary>
        /// When connectionString is null, the data store and the supplement-type query fall back to
        /// MainProperties.ConnectionString. The column list comes from the database only when
        /// listOfExportColumns is not supplied.
        /// </summary>
        public AdvancedExport(ExportConfiguration exportConfiguration, string connectionString = null, List<ExportColumn> listOfExportColumns = null)
        {
            _connectionString = connectionString ?? MainProperties.ConnectionString;
            _exportConfiguration = exportConfiguration;
            _gsettings = MainProperties.ToCommonProperties(Laws.None).GSettings;
            _exportColumnLoader = new ExportColumnLoader(connectionString);
            _driverLoader = new DriverViewLoader(connectionString);
            _driverSupplementLoader = new DriverSupplementLoader();
            _supplementBaseTypeLoader = new SupplementBaseTypesLoader();

            _dss = new DataStoreService(_connectionString, true);
            // This is the full catalogue of export columns. Configuration entries point into it by
            // ExportColumnId.
            _exportColumns = listOfExportColumns ?? _exportColumnLoader.GetAll();

            // If any configuration entry arrives without its ExportColumn object, all entries are
            // re-linked by Id. An Id with no match leaves that entry's ExportColumn as null.
            if (_exportConfiguration.ExportColumnsList.Any(x => x.ExportColumn == null)) {
                SetExportColumnsInExportConfiguration();
            }
        }

        /// <summary>
        /// The order matters. InitExport sets up the time zone and the activity-list settings that
        /// loading relies on, loading fills helper.ResultTable, and only then is the file name
        /// built and the table written.
        /// </summary>
        public async Task Export(AdvancedExportParameters parameters, IProgress<ProgressInfo> progress, CancellationToken cancellationToken = default(CancellationToken))
        {
            ProcessHelper helper = InitExport(parameters, progress, cancellationToken);
            await LoadAndProcessEntities(parameters, helper);
            // Built after loading, so a [datetime] token in the file name reflects the time the
            // export finished loading rather than the time it started.
            var path = GetExportFullPath(helper, parameters);
            AdvancedExportToFile advancedExportToFile = new AdvancedExportToFile(_exportConfiguration, helper);
            advancedExportToFile.ExportToFile(path);
        }

        /// <summary>
        /// Not to be used outside unit test environment.
        /// </summary>
        internal ProcessHelper GetExportHelper(AdvancedExportParameters parameters)
        {
            // Runs the same set-up as Export but with no progress sink and a token that never
            // cancels, so a test can inspect the built columns and rows without loading any data.
            return InitExport(parameters, null, default(CancellationToken));
        }

        /// <summary>
        /// Builds the helper and mutates parameters in place. DisplayTimeZoneInfo and
        /// DriverTimeListSettings are read later by LoadDriverData, so this must run before any
        /// driver is processed.
        /// </summary>
        private ProcessHelper InitExport(AdvancedExportParameters parameters, IProgress<ProgressInfo> progress, CancellationToken cancellationToken = default(CancellationToken))
        {
            ProcessHelper helper = BuildProcessHelper(_exportConfiguration, parameters);

            helper.Progress = progress;
            helper.CancellationToken = cancellationToken;

            // Must run before SetParametersForDriverActivitiesList and before loading, because the
            // loaders use parameters.DisplayTimeZoneInfo.Id and _dbTimeZone.TzIndex.
            LoadTimeZoneSetting(parameters);
            SetParametersForDriverActivitiesList(parameters);

            return helper;
        }

        /// <summary>
        /// The folder is chosen in this order: a path given with the call, then the configured
        /// ExportPath, then a local temporary folder. The folder is created if it is missing.
        /// </summary>
        private string GetExportFullPath(ProcessHelper helper, AdvancedExportParameters parameters)
        {
            var fileName = GetFileNameFromTemplate(parameters, helper);
            // Only a null call path falls back to the configuration. An empty string is kept here
            // and then replaced by the temporary folder below.
            var path = parameters.ExportPath ?? _exportConfiguration.ExportPath;
            if (string.IsNullOrEmpty(path))
            {
                path = FileUtils.GetLocalTemporaryPath("TachoPlusExport");
            }

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return Path.Combine(path, fileName);
        }

        /// <summary>
        /// Sets _dbTimeZone for this export. When the caller gives no display zone, the user's pane
        /// time zone is used and written back into parameters, so every later step sees a non-null
        /// DisplayTimeZoneInfo.
        /// </summary>
        private void LoadTimeZoneSetting(AdvancedExportParameters parameters)
        {
            using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                if (parameters.DisplayTimeZoneInfo == null)
                {
                    _dbTimeZone = new DBTimeZone(conn, _gsettings.PaneUser.TimeZone, false);
                    parameters.DisplayTimeZoneInfo = _dbTimeZone.TimeZoneInfoObj;
                }
                else
                {
                    _dbTimeZone = new DBTimeZone(conn, parameters.DisplayTimeZoneInfo.Id, false);
                }
            }
        }

        /// <summary>
        /// Supplements and used vehicles are turned off inside the activity list, because
        /// LoadDriverData loads them as separate sources. Each configuration value overrides the
        /// caller's setting only when it is non-null.
        /// </summary>
        private void SetParametersForDriverActivitiesList(AdvancedExportParameters parameters)
        {
            parameters.DriverTimeListSettings.LoadSupplements = false;
            parameters.DriverTimeListSettings.LoadUsedVehicles = false;

            //overwrite settings if needed
            if (_exportConfiguration.DriverTimeActivitiesIsShiftTimes != null)
                parameters.DriverTimeListSettings.IsShiftTimes = _exportConfiguration.DriverTimeActivitiesIsShiftTimes.Value;

            if (_exportConfiguration.DriverTimeActivitiesMinimumDailyRestInMinutes != null)
                parameters.DriverTimeListSettings.MinimumDailyRestInMinutes = _exportConfiguration.DriverTimeActivitiesMinimumDailyRestInMinutes.Value;

            if (_exportConfiguration.DriverTimeActivitiesMaximumStandByTimeInMinutes != null)
                parameters.DriverTimeListSettings.MaximumStandByTimeInMinutes = _exportConfiguration.DriverTimeActivitiesMaximumStandByTimeInMinutes.Value;

            if (_exportConfiguration.DriverTimeActivitiesPauseLessThan15MinAsWork != null)
                parameters.DriverTimeListSettings.PauseLessThan15MinAsWork = _exportConfiguration.DriverTimeActivitiesPauseLessThan15MinAsWork.Value;

            if (_exportConfiguration.DriverTimeActivitiesShiftDateSetting != null)
                parameters.DriverTimeListSettings.ShiftDateSetting = _exportConfiguration.DriverTimeActivitiesShiftDateSetting.Value;
        }

        /// <summary>
        /// Drivers named directly are processed first, then the drivers of each group in order.
        /// Nothing here removes repeats, so a driver reached through more than one list or group is
        /// processed, and exported, once per occurrence.
        /// </summary>
        private async Task LoadAndProcessEntities(AdvancedExportParameters parameters, ProcessHelper helper)
        {
            if (parameters.DriverList != null)
            {
                await ProcessDriverList(parameters.DriverList, parameters, helper);
            }

            if (parameters.GroupList != null)
            {
                foreach (var group in parameters.GroupList)
                {
                    // Entries that are not groups are skipped. Each group is expanded to its
                    // drivers on its own and processed before the next group is expanded.
                    if (group.Type == EntityType.Group)
                    {
                        var driverList = new List<EntityFilter>();
                        AddDriversInGroupList(driverList, group.Key, parameters.DeepLoadGroups);
                        await ProcessDriverList(driverList, parameters, helper);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a SQL condition for DriverFilter. With deepLoad, group 0 gives "1=1", which
        /// matches every driver. Any other id matches drivers whose parentlist contains ",id,"; for
        /// example id 7 gives parentlist like '%,7,%', which also reaches subgroups. Without
        /// deepLoad, only drivers with ix_group equal to the id match. Inactive drivers are
        /// excluded unless withInactive is true.
        /// </summary>
        private void AddDriversInGroupList(List<EntityFilter> driverList, long groupId, bool deepLoad, bool withInactive = false)
        {
            string filterString;
            if (deepLoad)
            {
                //grupid = 0 => all drivers
                if (groupId == 0)
                {
                    filterString = " 1=1 ";
                }
                else
                {
                    filterString = string.Format(" parentlist like '%,{0},%' ", groupId);
                }                
            }
            else
            {
                filterString = string.Format(" ix_group = {0} ", groupId);

            }
            var filter = new FilterCondition(true) { SqlCondition = filterString, };
            var filterResult = DriverFilter.GetFilter(filter, null, null, false, withInactive, "", 0);

            driverList.AddRange(filterResult);


        }

        /// <summary>
        /// Entries whose Type is not Driver are skipped.
        /// </summary>
        private async Task ProcessDriverList(List<EntityFilter> driverList, AdvancedExportParameters parameters, ProcessHelper helper)
        {
            foreach (var driver in driverList)
            {
                if (driver.Type == EntityType.Driver)
                {
                    // Cancellation is checked once per driver, before any of that driver's data is
                    // loaded, so a driver already being processed finishes first.
                    helper.CancellationToken.ThrowIfCancellationRequested();
                    if (helper.Progress != null)
                    {
                        helper.Progress.Report(new ProgressInfo { DriverName = driver.Value, GroupName = driver.GroupName });
                    }

                    await ProcessDriver(driver.Key, parameters, helper);
                }
            }
        }

        /// <summary>
        /// Handles one driver from loading to rows. A driver whose data does not load adds no rows.
        /// Otherwise rows are added to helper.ResultTable according to the GroupBy setting and the
        /// line-per-export-code setting.
        /// </summary>
        internal async Task ProcessDriver(long driverId, AdvancedExportParameters parameters, ProcessHelper helper)
        {
            // Clears the previous driver's lists so that no data from one driver appears in
            // another driver's rows.
            helper.ResetDriverData();

            LoadDriverDataResult loadDriverDataResult = await LoadDriverData(driverId, parameters, helper);
            if (!loadDriverDataResult.IsDataLoaded)
                return;

            var fromDate = loadDriverDataResult.FromDate;

            // NoGrouping writes one row per source item. Day writes one row, or one row per export
            // code, for each calendar day. SelectedPeriod writes the same for the whole range.
            switch (_exportConfiguration.GroupBy)
            {
                case ExportConfigurationGroupBy.NoGrouping:
                    if (_exportConfiguration.IsLinePerExportCode)
                    {
                        FillTableLinePerExportCodeNoGrouping(parameters, helper);
                    }
                    else
                    {
                        FillTableNormalModeNoGrouping(parameters, helper);
                    }
                    break;

                case ExportConfigurationGroupBy.Day:
                    // ToDateInclusive is ToDate plus one day, so from 1 to 3 of a month the loop
                    // visits days 1, 2 and 3. Each list is filtered by an exact match on its date,
                    // so items whose date carries a time of day do not match.
                    for (var day = fromDate; day < loadDriverDataResult.ToDateInclusive; day = day.AddDays(1))
                    {
                        // The null-conditional operators keep period lists null for sources that
                        // were not loaded. Code that reads them later has to allow for that.
                        helper.PeriodDriverTimeActivitiesList = helper.DriverTimeActivitiesList?.Where(x => x.Date.Equals(day)).ToList();
                        helper.PeriodDriverSupplementList = helper.DriverSupplementList?.Where(x => x.Date.Equals(day)).ToList();
                        helper.PeriodDriverDayActivityExtendedList = helper.DriverDayActivityExtendedList?.Where(x => x.Day_date.Equals(day)).ToList();
                        helper.PeriodVehiclesDrivenByDriver = helper.VehiclesDrivenByDriver?.Where(x => x.Day.Date.Equals(day)).ToList();

                        if (_exportConfiguration.IsLinePerExportCode)
                        {
                            FillTableLinePerExportCode(parameters, helper, day);
                        }
                        else
                        {
                            FillTableNormalMode(parameters, helper);
                        }
                    }
                    break;
                // The whole loaded range counts as one period, so the period lists are the full
                // lists themselves.
                case ExportConfigurationGroupBy.SelectedPeriod:
                    helper.PeriodDriverSupplementList = helper.DriverSupplementList;
                    helper.PeriodDriverTimeActivitiesList = helper.DriverTimeActivitiesList;
                    helper.PeriodDriverDayActivityExtendedList = helper.DriverDayActivityExtendedList;
                    helper.PeriodVehiclesDrivenByDriver = helper.VehiclesDrivenByDriver;

                    if (_exportConfiguration.IsLinePerExportCode)
                    {
                        FillTableLinePerExportCode(parameters, helper, null);
                    }
                    else
                    {
                        FillTableNormalMode(parameters, helper);
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// IsDataLoaded is false when the driver is skipped, and the dates are then not meaningful.
        /// ToDateInclusive is ToDate plus one day and serves as the exclusive upper bound.
        /// </summary>
        private class LoadDriverDataResult
        {
            public bool IsDataLoaded { get; set; }
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
            public DateTime ToDateInclusive { get; set; }
        }

        /// <summary>
        /// Fills only the helper lists that the configuration needs, each for the driver's clamped
        /// date range. The driver is loaded first, because its entry dates decide that range.
        /// </summary>
        private async Task<LoadDriverDataResult> LoadDriverData(long driverId, AdvancedExportParameters parameters, ProcessHelper helper)
        {
            //load driver
            var result = new LoadDriverDataResult();

            helper.Driver = await _driverLoader.GetById(driverId, true);
            // Stops early when the loaded driver reports IsNotNull as false, or when
            // GetDriverDataDates finds the driver's entry dates entirely outside the requested
            // range.
            if (helper.Driver?.IsNotNull == false || !GetDriverDataDates(parameters, helper, result)) {
                result.IsDataLoaded = false;
                return result;
            }

            //load used loaders
            parameters.DriverTimeListSettings.DriverIds = new[] { driverId };
            // The activity list uses the driver's clamped range, like the other sources.
            parameters.DriverTimeListSettings.From = result.FromDate.Date;
            parameters.DriverTimeListSettings.To = result.ToDate.Date;

            // The activity list is loaded through the static list API with the settings prepared
            // in InitExport. The other sources below share one connection.
            if (helper.NeedsToLoadDataSource(AdvancedExportDataSourceType.DriverTimeActivities))
            {
                helper.DriverTimeActivitiesList = DriverTimeActivitiesList.GetDriverTimeActivitiesList(parameters.DriverTimeListSettings, parameters.DriverTimeListMode);
            }

            using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                if (helper.NeedsToLoadDataSource(AdvancedExportDataSourceType.DriverSupplement))
                {
                    // The load is limited to the collected base type Ids and ordered by date
                    // ascending. A null Id list is passed on as null.
                    helper.DriverSupplementList = _driverSupplementLoader.GetList(driverId, null, result.FromDate, result.ToDate, null,
                        helper.ListOfSupplementBaseTypeIdsToLoad?.ToArray(),
                        conn, DriverSupplementLoader.OrderByDateAsc);
                }

                if (helper.NeedsToLoadDataSource(AdvancedExportDataSourceType.DriverDayActivityExtended))
                {
                    helper.DriverDayActivityExtendedList = DriverDayActivityExtendedViewTbl.UpdateAndLoad(conn, new long[] { driverId },
                        result.FromDate, result.ToDate, _gsettings, DriverDayActivityExtendedViewTbl.LoadSelector.DayActivties, null, null,
                        parameters.DisplayTimeZoneInfo.Id).ToList();
                }

                if (helper.NeedsToLoadDataSource(AdvancedExportDataSourceType.VehiclesDrivenByDriver))
                {
                    var vehicleDays = DriverItemSet.GetVehicleUsedByDriversPerDay(new List<long> { driverId },
                        result.FromDate, result.ToDate, conn);
                    helper.VehiclesDrivenByDriver = vehicleDays;
                }
                if (helper.NeedsToLoadDataSource(AdvancedExportDataSourceType.DriverEvents))
                {
                    // Driver saldo data is refreshed before shifts are read. The shift window runs
                    // from the day before FromDate up to ToDateInclusive, and the event list is
                    // then cut to FromDate through ToDateInclusive.
                    ClientAdapter.UpdateDBDriverListSaldo(conn, new[] { driverId }, null, false, parameters.DisplayTimeZoneInfo.Id, false);
                    var postdateShifts = new DriverDayActivitiesPostdateShifts(driverId, result.FromDate.AddDays(-1), result.ToDateInclusive, _dbTimeZone.TzIndex);
                    await postdateShifts.Load(this._connectionString).ConfigureAwait(true);
                    // The configuration decides which event types are summed together, whether
                    // events without a card are ignored, and whether consecutive events of the
                    // same type are merged.
                    var eventsToSumTogether = GetEventTypesToSumTogether(_exportConfiguration.SumWorkDriveStandByInDriverEvents, _exportConfiguration.SumEventTypesInDriverEvents);
                    var events = ExportEventsCalculation.GetDriverEventExportList(driverId, postdateShifts.Shifts, result.FromDate, result.ToDateInclusive,
                        eventsToSumTogether, _exportConfiguration.IgnoreNoCardEventsInDriverEvents, _exportConfiguration.GroupConsecutiveSameTypeEventsInDriverEvents, _gsettings, parameters.DisplayTimeZoneInfo, conn);
                    helper.DriverEvents = events;
                }
            }

            result.IsDataLoaded = true;
            return result;
        }

        /// <summary>
        /// Clamps the requested range to the driver's entry dates when FilterDriversByEntryDates is
        /// set. Example: a request for the 1st to the 31st, with a start date of the 10th and no
        /// real end date, gives the 10th to the 31st. A start date after the 31st returns false.
        /// Without the filter, the requested dates are used unchanged.
        /// </summary>
        private bool GetDriverDataDates(AdvancedExportParameters parameters, ProcessHelper helper, LoadDriverDataResult result)
        {
            var continueLoad = true;

            if (parameters.FilterDriversByEntryDates)
            {
                // A start date at or below the SQL minimum date means none is set, so the
                // requested FromDate is kept.
                if (helper.Driver.StartDate > SqlDateTime.MinValue)
                {
                    if (helper.Driver.StartDate < parameters.FromDate)
                    {
                        result.FromDate = parameters.FromDate;
                    }
                    else
                    {
                        if (helper.Driver.StartDate > parameters.ToDate)
                        {
                            continueLoad = false;
                        }
                        else
                        {
                            // The driver's start date is cut to midnight. The requested FromDate
                            // is copied as given, including any time of day.
                            result.FromDate = helper.Driver.StartDate.Date;
                        }
                    }
                }
                else
                {
                    result.FromDate = parameters.FromDate;
                }

                // An end date at or above the SQL maximum date means none is set. An end date
                // before FromDate means the driver left before the range began, and the driver is
                // skipped.
                if (helper.Driver.EndDate < SqlDateTime.MaxValue)
                {
                    if (helper.Driver.EndDate > parameters.ToDate)
                    {
                        result.ToDate = parameters.ToDate;
                    }
                    else
                    {
                        if (helper.Driver.EndDate < parameters.FromDate)
                        {
                            continueLoad = false;
                        }
                        else
                        {
                            result.ToDate = helper.Driver.EndDate.Date;
                        }
                    }
                }
                else
                {
                    result.ToDate = parameters.ToDate;
                }
            }
            else
            {
                result.FromDate = parameters.FromDate;
                result.ToDate = parameters.ToDate;
            }

            // This is the exclusive end for day loops and the inclusive end for the event window.
            // For a ToDate on the 31st, it is the 1st of the next month.
            result.ToDateInclusive = result.ToDate.AddDays(1);

            return continueLoad;
        }

        /// <summary>
        /// Writes one row from whatever the period lists currently hold. Summable columns are
        /// totalled over the period, and the other columns take the first item.
        /// </summary>
        private void FillTableNormalMode(AdvancedExportParameters parameters, ProcessHelper helper)
        {
            AddRow(parameters, helper, null, null, null);
        }

        /// <summary>
        /// Each used source is walked on its own, one row per item, so the number of rows equals
        /// the sum of the source counts. Sources in _dataSourcesNotToFillTable produce no rows of
        /// their own.
        /// </summary>
        private void FillTableNormalModeNoGrouping(AdvancedExportParameters parameters, ProcessHelper helper)
        {
            foreach (var dataSourceType in helper.ListOfUsedDataSources)
            {
                if (!_dataSourcesNotToFillTable.Contains(dataSourceType))
                {
                    //first non useful data for export said, had to loop the dataSources and see if the columns data exists for each row
                    FillTableLineForDataSourceNoGrouping(parameters, helper, dataSourceType, null);
                }
            }
        }

        /// <summary>
        /// Writes one row per row-type configuration column, for example one row per supplement
        /// code. dayDate fills a DayDate special column, and it is null in SelectedPeriod mode.
        /// </summary>
        private void FillTableLinePerExportCode(AdvancedExportParameters parameters, ProcessHelper helper, DateTime? dayDate)
        {
            foreach (var exportCodeRow in helper.ProcessRowList)
            {
                AddRow(parameters, helper, exportCodeRow, dayDate, null);
            }
        }

        /// <summary>
        /// Each export-code row walks only the source of its own column. A row whose column has no
        /// DataSourceType writes nothing.
        /// </summary>
        private void FillTableLinePerExportCodeNoGrouping(AdvancedExportParameters parameters, ProcessHelper helper)
        {
            foreach (var exportCodeRow in helper.ProcessRowList)
            {
                if (exportCodeRow.ExportColumn.DataSourceType.HasValue)
                {
                    FillTableLineForDataSourceNoGrouping(parameters, helper, exportCodeRow.ExportColumn.DataSourceType.Value, exportCodeRow);
                }
            }
        }

        /// <summary>
        /// Each item is put alone into its period list before AddRow, so within that row a
        /// FirstOrDefault or a sum covers exactly that one item. A null list gives no iterations,
        /// because comparing with a null Count is false.
        /// </summary>
        private void FillTableLineForDataSourceNoGrouping(AdvancedExportParameters parameters, ProcessHelper helper, AdvancedExportDataSourceType dataSourceType, ExportConfigurationColumn exportCodeRow)
        {
            switch (dataSourceType)
            {
                case AdvancedExportDataSourceType.DriverTimeActivities:
                    // Clears every period list, so in this row the columns of other sources read
                    // only what ResetPeriodLists leaves behind.
                    helper.ResetPeriodLists();
                    for (int i = 0; i < helper.DriverTimeActivitiesList?.Count; i++)
                    {
                        var item = helper.DriverTimeActivitiesList[i];
                        helper.PeriodDriverTimeActivitiesList.Clear();
                        helper.PeriodDriverTimeActivitiesList.Add(item);
                        AddRow(parameters, helper, exportCodeRow, null, null);
                    }
                    break;

                case AdvancedExportDataSourceType.DriverSupplement:
                    helper.ResetPeriodLists();
                    for (int i = 0; i < helper.DriverSupplementList?.Count; i++)
                    {
                        var item = helper.DriverSupplementList[i];
                        helper.PeriodDriverSupplementList.Clear();
                        helper.PeriodDriverSupplementList.Add(item);
                        AddRow(parameters, helper, exportCodeRow, null, null);
                    }
                    break;

                case AdvancedExportDataSourceType.DriverDayActivityExtended:
                    helper.ResetPeriodLists();
                    for (int i = 0; i < helper.DriverDayActivityExtendedList?.Count; i++)
                    {
                        var item = helper.DriverDayActivityExtendedList[i];
                        helper.PeriodDriverDayActivityExtendedList.Clear();
                        helper.PeriodDriverDayActivityExtendedList.Add(item);
                        AddRow(parameters, helper, exportCodeRow, null, null);
                    }
                    break;
                case AdvancedExportDataSourceType.VehiclesDrivenByDriver:
                    helper.ResetPeriodLists();
                    if (helper.VehiclesDrivenByDriver != null)
                    {
                        for (int i = 0; i < helper.VehiclesDrivenByDriver.Count; i++)
                        {
                            var vehicleDay = helper.VehiclesDrivenByDriver[i];
                            helper.PeriodVehiclesDrivenByDriver.Clear();
                            helper.PeriodVehiclesDrivenByDriver.Add(vehicleDay);
                            AddRow(parameters, helper, exportCodeRow, null, null);
                        }
                    }
                    break;
                // Events are passed through RowEventExport rather than through a period list, and
                // period lists are not reset here. A null event list adds no rows.
                case AdvancedExportDataSourceType.DriverEvents:
                    if (helper.DriverEvents != null)
                    {
                        for (int i = 0; i < helper.DriverEvents.Count; i++)
                        {
                            helper.RowEventExport = helper.DriverEvents[i];
                            AddRow(parameters, helper, exportCodeRow, null, null);
                        }
                    }

                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Builds one DataRow with a cell for each entry of ProcessColumnList, in order, because
        /// the table columns were added in that same order. A column that is skipped with continue
        /// keeps the new row's default value. The finished row is dropped if SkipRowFunc returns
        /// true.
        /// </summary>
        private void AddRow(AdvancedExportParameters parameters, ProcessHelper helper, ExportConfigurationColumn exportCodeRow, DateTime? dayDate, List<SupplementsCategory> supplementCategoriesToIncludeInNormalMode)
        {
            DataRow dtRow = helper.ResultTable.NewRow();

            for (int dataRowColumnIndex = 0; dataRowColumnIndex < helper.ProcessColumnList.Count; dataRowColumnIndex++)
            {
                var configuredColumn = helper.ProcessColumnList[dataRowColumnIndex];

                // The dictionaries are keyed by configuration column. A missing entry leaves the
                // out variable null, and null means no per-line filter.
                var hasPostSumExpressionHelper = helper.ColumnPostSumExpressionsDict.TryGetValue(configuredColumn, out ExpressionHelper postSumExpressionHelper);
                helper.ColumnIsLineToBeProcessedExpressionsDict.TryGetValue(configuredColumn, out ExpressionHelper isLineToBeProcessedExpressionHelper);

                switch (configuredColumn.ExportColumn.DataSourceType)
                {
                    case AdvancedExportDataSourceType.Undefined:
                        // Undefined columns get an empty string here. For configurations of the
                        // older kind, the DataColumn.Expression set in BuildProcessHelper then
                        // computes the value from other cells.
                        dtRow[dataRowColumnIndex] = "";
                        break;
                    case AdvancedExportDataSourceType.Parameters:
                        dtRow[dataRowColumnIndex] = GetObjectValueForDataRow(parameters, configuredColumn.ExportColumn.ParameterName, configuredColumn.ExportColumn);
                        break;
                    case AdvancedExportDataSourceType.Driver:
                        dtRow[dataRowColumnIndex] = GetObjectValueForDataRow(helper.Driver, configuredColumn.ExportColumn.DataSourceFieldName, configuredColumn.ExportColumn);
                        break;

                    case AdvancedExportDataSourceType.DriverTimeActivities:
                        // A single value is read from the first item when the mode is
                        // line-per-export-code or the field type cannot be summed. Otherwise the
                        // whole period is totalled, either through the column's expression or by
                        // summing the field directly.
                        if (_exportConfiguration.IsLinePerExportCode || !CanTypeBeSummed(configuredColumn.ExportColumn.DataSourceFieldType))
                        {
                            var driverTimeActivity = helper.PeriodDriverTimeActivitiesList.FirstOrDefault();
                            // With no item in the period, the cell is left at its default value
                            // instead of being written.
                            if (driverTimeActivity == null)
                                continue;

                            dtRow[dataRowColumnIndex] = GetObjectValueForDataRow(driverTimeActivity, configuredColumn.ExportColumn.DataSourceFieldName, configuredColumn.ExportColumn);
                        }
                        else
                        {
                            if (hasPostSumExpressionHelper)
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForExpression(configuredColumn, postSumExpressionHelper, isLineToBeProcessedExpressionHelper, helper.PeriodDriverTimeActivitiesList, true);
                            }
                            else
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForField(configuredColumn, helper.PeriodDriverTimeActivitiesList, isLineToBeProcessedExpressionHelper);
                            }
                        }
                        break;

                    case AdvancedExportDataSourceType.DriverDayActivityExtended:
                        if (_exportConfiguration.IsLinePerExportCode || !CanTypeBeSummed(configuredColumn.ExportColumn.DataSourceFieldType))
                        {
                            var dayActivityExtended = helper.PeriodDriverDayActivityExtendedList.FirstOrDefault();
                            if (dayActivityExtended == null)
                                continue;

                            dtRow[dataRowColumnIndex] = GetObjectValueForDataRow(dayActivityExtended, configuredColumn.ExportColumn.DataSourceFieldName, configuredColumn.ExportColumn);
                        }
                        else
                        {
                            if (hasPostSumExpressionHelper)
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForExpression(configuredColumn, postSumExpressionHelper, isLineToBeProcessedExpressionHelper, helper.PeriodDriverDayActivityExtendedList, true);
                            }
                            else
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForField(configuredColumn, helper.PeriodDriverDayActivityExtendedList, isLineToBeProcessedExpressionHelper);
                            }
                        }
                        break;

                    case AdvancedExportDataSourceType.DriverSupplement:
                        // In line-per-export-code mode the supplement type comes from the row's
                        // column, otherwise from the cell's own column. A null type means
                        // supplements of any type match.
                        int? onlyForSupplementBaseTypeId = null;
                        if(exportCodeRow != null)
                        {
                            onlyForSupplementBaseTypeId = exportCodeRow.ExportColumn.SupplementBaseTypeId;
                        }
                        else
                        {
                            onlyForSupplementBaseTypeId = configuredColumn.ExportColumn.SupplementBaseTypeId;
                        }

                        // The && binds tighter than ||. So in normal mode a column whose field is
                        // "Value" is always summed, even when its declared type cannot be summed,
                        // while other fields that cannot be summed take the first match.
                        if (_exportConfiguration.IsLinePerExportCode || !configuredColumn.ExportColumn.DataSourceFieldName.Equals("Value") && !CanTypeBeSummed(configuredColumn.ExportColumn.DataSourceFieldType))
                        {
                            // A null period list gives a null supplement, which leaves the cell at
                            // its default value.
                            var driverSupplement = helper.PeriodDriverSupplementList?.FirstOrDefault(x => !onlyForSupplementBaseTypeId.HasValue || x.SupplementBaseTypeId == onlyForSupplementBaseTypeId.Value);
                            if (driverSupplement == null)
                                continue;

                            dtRow[dataRowColumnIndex] = GetObjectValueForDataRow(driverSupplement, configuredColumn.ExportColumn.DataSourceFieldName, configuredColumn.ExportColumn);
                        }
                        else
                        {
                            if (hasPostSumExpressionHelper)
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForExpressionForDriverSupplement(configuredColumn, helper, postSumExpressionHelper, isLineToBeProcessedExpressionHelper);
                            }
                            else
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForFieldForDriverSupplement(helper, configuredColumn, onlyForSupplementBaseTypeId, isLineToBeProcessedExpressionHelper, supplementCategoriesToIncludeInNormalMode);
                            }
                        }
                        break;
                    // The values of every vehicle-day in the period are joined, each followed by
                    // ", ". For example, values A and B give "A, B, ", and no values give an empty
                    // string.
                    case AdvancedExportDataSourceType.VehiclesDrivenByDriver:
                        var driverVehicle = "";
                        foreach (var vehicleDay in helper.PeriodVehiclesDrivenByDriver)
                        {
                            var value = GetObjectValue(vehicleDay, configuredColumn.ExportColumn.DataSourceFieldName, configuredColumn.ExportColumn);
                            if (value != null)
                            {
                                driverVehicle += value + ", ";
                            }
                        }
                        dtRow[dataRowColumnIndex] = driverVehicle;
                        break;
                    case AdvancedExportDataSourceType.DriverEvents:
                        // This is set only by the event branch of the NoGrouping loop. In other
                        // modes the cell is left at its default value.
                        if (helper.RowEventExport == null)
                            continue;

                        var driverEvent = GetObjectValue(helper.RowEventExport, configuredColumn.ExportColumn.DataSourceFieldName, configuredColumn.ExportColumn);
                        dtRow[dataRowColumnIndex] = driverEvent;

                        break;
                    case AdvancedExportDataSourceType.SpecialValue:
                        // Special values describe an export-code row, so they are filled only when
                        // a row column is passed in.
                        if (exportCodeRow == null)
                            continue;

                        ProcessSpecialValue(helper, exportCodeRow, configuredColumn, dtRow, dataRowColumnIndex, dayDate);
                        break;
                    // A value is written only when the cell's column has an expression flagged for
                    // multiple sources. When exportCodeRow is present, the calculation is done for
                    // the row rather than for the cell's column.
                    case AdvancedExportDataSourceType.MultipleSources: {
                            if (hasPostSumExpressionHelper && postSumExpressionHelper?.HasMultipleSources == true)
                            {
                                dtRow[dataRowColumnIndex] = CalculateTotalForExpressionMultipleSources(exportCodeRow ?? configuredColumn, helper, postSumExpressionHelper);
                            }
                        }
                        break;
                }
            }

            // The skip test sees the fully filled row, so a script can check any cell before the
            // row is added to ResultTable.
            var skipRow = false;
            if (helper.SkipRowFunc != null)
            {
                skipRow = helper.SkipRowFunc.Invoke(dtRow);
            }

            if (!skipRow)
                helper.ResultTable.Rows.Add(dtRow);
        }

        /// <summary>
        /// Fills a special-value cell from the export-code row. configuredColumn picks which
        /// special value is written, and exportCodeRow supplies the name, code, date or total.
        /// </summary>
        private void ProcessSpecialValue(ProcessHelper helper, ExportConfigurationColumn exportCodeRow, ExportConfigurationColumn configuredColumn, DataRow dtRow, int dataRowColumnIndex, DateTime? dayDate)
        {
            switch (configuredColumn.ExportColumn.SpecialValue.Value)
            {
                case SpecialColumnValue.ColumnName:
                    // A name or code set on the configuration entry takes precedence over the one
                    // on the catalogue column.
                    dtRow[dataRowColumnIndex] = exportCodeRow.ColumnName ?? exportCodeRow.ExportColumn.ColumnName;
                    break;
                case SpecialColumnValue.HelperName:
                    dtRow[dataRowColumnIndex] = exportCodeRow.ExportColumn.HelperName;
                    break;
                case SpecialColumnValue.DayDate: {
                        // In Day mode the loop's day is written directly. In other modes the date
                        // is taken from the first period item of the row's own source.
                        if (dayDate != null)
                        {
                            dtRow[dataRowColumnIndex] = dayDate.Value;
                            return;
                        }

                        DateTime? date = null;
                        switch (exportCodeRow.ExportColumn.DataSourceType)
                        {
                            case AdvancedExportDataSourceType.DriverTimeActivities:
                                date = helper.PeriodDriverTimeActivitiesList?.FirstOrDefault()?.Date;
                                break;
                            case AdvancedExportDataSourceType.DriverSupplement:
                                date = helper.PeriodDriverSupplementList?.FirstOrDefault()?.Date;
                                break;
                            case AdvancedExportDataSourceType.DriverDayActivityExtended:
                                date = helper.PeriodDriverDayActivityExtendedList?.FirstOrDefault()?.Day_date;
                                break;
                            case AdvancedExportDataSourceType.VehiclesDrivenByDriver:
                                date = helper.PeriodVehiclesDrivenByDriver?.FirstOrDefault()?.Day;
                                break;
                            case AdvancedExportDataSourceType.DriverEvents:
                                // Events have no period list, so a DayDate for an event row cannot
                                // be worked out outside NoGrouping mode.
                                throw new NotSupportedException($"{configuredColumn.ExportColumn.DataSourceType} is only supported in NoGroup mode");
                        }
                        if (date != null)
                        {
                            dtRow[dataRowColumnIndex] = date.Value;
                        }

                    }
                    break;
                case SpecialColumnValue.ExportCode:
                    var exportCode = exportCodeRow.ExportCode ?? exportCodeRow.ExportColumn.ExportCode;
                    dtRow[dataRowColumnIndex] = exportCode;
                    break;
                // Writes the row's numeric total. It is null when the row's source is not handled
                // by ProcessSpecialValueTotalValueNumeric, and the cell is then left at its
                // default value.
                case SpecialColumnValue.TotalValueNumeric: {
                        var date = ProcessSpecialValueTotalValueNumeric(helper, exportCodeRow);
                        if (date != null)
                        {
                            dtRow[dataRowColumnIndex] = date.Value;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Totals the export-code row over the current period as a double. TimeSpan values become
        /// seconds; for example, periods of 1:00 and 0:30 give 5400. An expression with multiple
        /// sources takes precedence over the row's own source.
        /// </summary>
        private double? ProcessSpecialValueTotalValueNumeric(ProcessHelper helper, ExportConfigurationColumn exportCodeRow)
        {
            double? value = null;
            var hasExpressionHelper = helper.ColumnPostSumExpressionsDict.TryGetValue(exportCodeRow, out ExpressionHelper postSumExpressionHelper);
            helper.ColumnIsLineToBeProcessedExpressionsDict.TryGetValue(exportCodeRow, out ExpressionHelper isLineToBeProcessedExpressionHelper);

            if (hasExpressionHelper && postSumExpressionHelper.HasMultipleSources)
            {
                value = CalculateTotalForExpressionMultipleSources(exportCodeRow, helper, postSumExpressionHelper);
            }
            else {
                switch (exportCodeRow.ExportColumn.DataSourceType)
                {
                    case AdvancedExportDataSourceType.DriverTimeActivities:
                        if (hasExpressionHelper)
                        {
                            value = CalculateTotalForExpression(exportCodeRow, postSumExpressionHelper, isLineToBeProcessedExpressionHelper, helper.PeriodDriverTimeActivitiesList, true);
                        }
                        else
                        {
                            value = CalculateTotalForField(exportCodeRow, helper.PeriodDriverTimeActivitiesList, isLineToBeProcessedExpressionHelper, true);
                        }
                        break;
                    case AdvancedExportDataSourceType.DriverDayActivityExtended:
                        if (hasExpressionHelper)
                        {
                            value = CalculateTotalForExpression(exportCodeRow, postSumExpressionHelper, isLineToBeProcessedExpressionHelper, helper.PeriodDriverDayActivityExtendedList, true);
                        }
                        else
                        {
                            value = CalculateTotalForField(exportCodeRow, helper.PeriodDriverDayActivityExtendedList, isLineToBeProcessedExpressionHelper, true);
                        }
                        break;
                    case AdvancedExportDataSourceType.DriverSupplement:
                        if (hasExpressionHelper)
                        {
                            value = CalculateTotalForExpressionForDriverSupplement(exportCodeRow, helper, postSumExpressionHelper, isLineToBeProcessedExpressionHelper);
                        }
                        else
                        {
                            // The row's SupplementBaseTypeId is read with .Value, so a supplement
                            // row is expected to have one.
                            value = CalculateTotalForFieldForDriverSupplement(helper, exportCodeRow, exportCodeRow.ExportColumn.SupplementBaseTypeId.Value, isLineToBeProcessedExpressionHelper);
                        }
                        break;
                    case AdvancedExportDataSourceType.VehiclesDrivenByDriver:
                    case AdvancedExportDataSourceType.DriverEvents:
                        throw new NotSupportedException($"DataSourceType {exportCodeRow.ExportColumn.DataSourceType} is not supported for this configuration type (Special Value)");
                }
            }

            return value;
        }

        /// <summary>
        /// Only support for a list of a single object
        /// </summary>
        private dynamic CalculateTotalForField<T>(ExportConfigurationColumn column, List<T> list, ExpressionHelper isLineToBeProcessedExpression, bool convertTimeSpanToDouble = false)
        {
            // The running total starts at the zero of the column's field type. Each item that
            // passes the line filter and has a non-null value is added with AddToTotal. With
            // convertTimeSpanToDouble set, a TimeSpan total is returned in seconds; otherwise the
            // typed total is returned as it stands.
            object value = GetInitialValue(column);
            for (int i = 0; i < list?.Count; i++)
            {
                var item = list[i];
                if (isLineToBeProcessedExpression == null || isLineToBeProcessedExpression.EvaluateBoolean(item)) {
                    object val = GetObjectValue(item, column.ExportColumn.DataSourceFieldName, column.ExportColumn);
                    if (val != null) {
                        AddToTotal(ref value, val, column.ExportColumn.DataSourceFieldType);
                    }
                }
            }

            if (convertTimeSpanToDouble && value is TimeSpan) {
                return ((TimeSpan)value).TotalSeconds;
            }

            return value;
        }

        /// <summary>
        /// Each parameter of the expression is set to a total from its own source, and then the
        /// expression is evaluated as a double. Activity and day-activity parameters are summed
        /// with TimeSpans converted to seconds. A supplement parameter sums the Value field of its
        /// base type.
        /// </summary>
        private dynamic CalculateTotalForExpressionMultipleSources(ExportConfigurationColumn column, ProcessHelper helper, ExpressionHelper postSumExpressionHelper)
        {
            for (int i = 0; i < postSumExpressionHelper.Parameters.Count; i++)
            {
                var param = postSumExpressionHelper.Parameters[i];
                switch (param.DataSourceType)
                {
                    case AdvancedExportDataSourceType.DriverTimeActivities:
                        CalculateExpressionParameterTotal(postSumExpressionHelper, null, param, column.ExportColumn.DataSourceFieldType, helper.PeriodDriverTimeActivitiesList, true);
                        break;
                    case AdvancedExportDataSourceType.DriverDayActivityExtended:
                        CalculateExpressionParameterTotal(postSumExpressionHelper, null, param, column.ExportColumn.DataSourceFieldType, helper.PeriodDriverDayActivityExtendedList, true);
                        break;
                    case AdvancedExportDataSourceType.DriverSupplement:
                        // First throws when the parameter's base type Id is not among the loaded
                        // supplement base types.
                        var baseType = SupplementBaseTypesList.First(x => x.Id == param.SupplementBaseTypeId.Value);
                        var isTimeValue = IsSupplementCategoryTimeBased(baseType.TypeId);
                        if (param.PInfo == null)
                        {
                            // The PropertyInfo is resolved once and cached on the parameter, using
                            // the time flag of the first base type seen.
                            param.PInfo = ExpressionHelper.GetPropertyInfoForDriverSupplement(new DriverSupplement(), "Value", isTimeValue);
                        }
                        var total = CalculateTotalForFieldForDriverSupplement(helper.PeriodDriverSupplementList, param.PInfo, typeof(double), baseType.Id, null, isTimeValue, null);
                        postSumExpressionHelper.SetParameterValue(param.ParamName, total);
                        break;

                    case AdvancedExportDataSourceType.VehiclesDrivenByDriver:
                    case AdvancedExportDataSourceType.DriverEvents:
                        throw new NotSupportedException($"DataSourceType {param.DataSourceType} is not supported in this mode (expression with multiple sources)");
                }
            }

            return postSumExpressionHelper.EvaluateDouble();
        }

        /// <summary>
        /// Only support for a list of a single object
        /// </summary>
        private dynamic CalculateTotalForExpression<T>(ExportConfigurationColumn column, ExpressionHelper postSumExpressionHelper, ExpressionHelper isLineToBeProcessedExpressionHelper, List<T> list, bool convertTimeSpanToDouble = false)
        {
            // Every parameter is totalled over the same single-source list, under the same line
            // filter, before the expression is evaluated as a double.
            for (int i = 0; i < postSumExpressionHelper.Parameters.Count; i++)
            {
                var param = postSumExpressionHelper.Parameters[i];
                CalculateExpressionParameterTotal(postSumExpressionHelper, isLineToBeProcessedExpressionHelper, param, column.ExportColumn.DataSourceFieldType, list, convertTimeSpanToDouble);
            }
            
            return postSumExpressionHelper.EvaluateDouble();
        }

        /// <summary>
        /// Resolves the parameter's property from the first list item and caches it, so an empty
        /// list with no cached property leaves the value at its initial zero. Each value that
        /// passes the filter is added using its runtime type, after TimeSpans are converted to
        /// seconds when asked. The total is pushed into the expression and also returned.
        /// </summary>
        private object CalculateExpressionParameterTotal<T>(ExpressionHelper postSumExpressionHelper,  ExpressionHelper isLineToBeProcessedExpressionHelper, ExpressionParam param, Type valueType, List<T> list, bool convertTimeSpanToDouble = false)
        {
            object paramValue = GetInitialValue(valueType);
            if (param.PInfo == null && list?.Count > 0)
            {
                var listItem = list[0];
                param.PInfo = ExpressionHelper.GetPropertyInfo(listItem, param.DataSourceFieldName);
            }
            for (int i = 0; i < list?.Count; i++)
            {
                var item = list[i];
                if (isLineToBeProcessedExpressionHelper == null || isLineToBeProcessedExpressionHelper.EvaluateBoolean(item))
                {
                    var val = param.PInfo.GetValue(item, null);
                    if (val != null)
                    {
                        if (convertTimeSpanToDouble && val is TimeSpan)
                        {
                            val = ((TimeSpan)val).TotalSeconds;
                        }
                        AddToTotal(ref paramValue, val, val.GetType());
                    }
                }
            }
            postSumExpressionHelper.SetParameterValue(param.ParamName, paramValue);

            return paramValue;
        }

        /// <summary>
        /// Only support for a list of a single object
        /// </summary>
        private dynamic CalculateTotalForExpressionForDriverSupplement(ExportConfigurationColumn column, ProcessHelper helper, ExpressionHelper postSumExpressionHelper, ExpressionHelper isLineToBeProcessedExpressionHelper)
        {
            // Only parameters with a supplement base type Id are set, each to the total for that
            // type. Other parameters keep whatever value they had before the expression is
            // evaluated.
            foreach (var param in postSumExpressionHelper.Parameters)
            {
                if (param.SupplementBaseTypeId.HasValue)
                {
                    var total = CalculateTotalForFieldForDriverSupplement(helper, column, param.SupplementBaseTypeId.Value, isLineToBeProcessedExpressionHelper);
                    postSumExpressionHelper.SetParameterValue(param.ParamName, total);
                }
            }

            return postSumExpressionHelper.EvaluateDouble();
        }

        /// <summary>
        /// The time flag is taken, in order, from the given base type, from the first requested
        /// category, or from the first supplement in the period. A base type Id that is not found
        /// returns 0. The field's PropertyInfo is cached on the export column, using the time flag
        /// of the first call.
        /// </summary>
        private dynamic CalculateTotalForFieldForDriverSupplement(ProcessHelper helper, ExportConfigurationColumn column, int? supplementBaseTypeId, ExpressionHelper isLineToBeProcessedExpressionHelper, 
            List<SupplementsCategory> supplementCategoriesToIncludeInNormalMode = null)
        {
            
            bool isTimeValue = false;
            if (supplementBaseTypeId != null)
            {
                var bType = SupplementBaseTypesList.FirstOrDefault(x => x.Id == supplementBaseTypeId.Value);
                if (bType == null)
                    return 0;

                isTimeValue = IsSupplementCategoryTimeBased(bType.TypeId);
            }
            else if(supplementCategoriesToIncludeInNormalMode?.Count > 0)
            {
                isTimeValue = IsSupplementCategoryTimeBased(supplementCategoriesToIncludeInNormalMode.First());
            }
            else if (helper.PeriodDriverSupplementList?.Count > 0)
            {
                isTimeValue = IsSupplementCategoryTimeBased(helper.PeriodDriverSupplementList.First().SupplementCategory);
            }
            
            if (column.ExportColumn.DataSourceFieldPropertyInfo == null) {
                DriverSupplement nSupplement = new DriverSupplement();
                column.ExportColumn.DataSourceFieldPropertyInfo = ExpressionHelper.GetPropertyInfoForDriverSupplement(nSupplement, column.ExportColumn.DataSourceFieldName, isTimeValue);
            }

            return CalculateTotalForFieldForDriverSupplement(helper.PeriodDriverSupplementList, column.ExportColumn.DataSourceFieldPropertyInfo, column.ExportColumn.DataSourceFieldType, 
                supplementBaseTypeId, supplementCategoriesToIncludeInNormalMode, isTimeValue, isLineToBeProcessedExpressionHelper);
        }



        /// <summary>
        /// Sums one field over the supplements that match the base type, or that match the category
        /// list when no type is given; a null category list lets every supplement through. For
        /// time-based values, an int is added as it is and a string is parsed to minutes and
        /// multiplied by 60, so 90 minutes adds 5400. A "Value" field is totalled as a double.
        /// </summary>
        private dynamic CalculateTotalForFieldForDriverSupplement(List<DriverSupplement> list, PropertyInfo fieldPropertyInfo, Type dataSourceType, 
            int? supplementBaseTypeId, List<SupplementsCategory> supplementCategoriesToInclude, bool isTimeValue, ExpressionHelper isLineToBeProcessedExpressionHelper)
        {
            dynamic value;
            bool isValueField = false;

            if (fieldPropertyInfo.Name.Equals("Value", StringComparison.OrdinalIgnoreCase))
            {
                isValueField = true;
                dataSourceType = typeof(double);
            }

            value = GetInitialValue(dataSourceType);

            for (int i = 0; i < list?.Count; i++)
            {
                var item = list[i];
                if (isLineToBeProcessedExpressionHelper != null && !isLineToBeProcessedExpressionHelper.EvaluateBoolean(item))
                {
                    continue;
                }
                
                if (supplementBaseTypeId != null)
                {
                    if (item.SupplementBaseTypeId != supplementBaseTypeId.Value)
                    {
                        continue;
                    }
                }
                else if (supplementCategoriesToInclude?.Contains(item.SupplementCategory) == false)
                {
                    continue;
                }

                object val = fieldPropertyInfo.GetValue(item, null);
                if (val != null)
                {
                    if (isTimeValue)
                    {
                        if (val is int?)
                        {
                            int? nval = val as int?;
                            if (nval != null)
                            {
                                value += (int)nval;
                            }
                        }
                        else
                        {
                            var stringVal = (string)val;
                            value += TplusConverter.ParseMinutes(stringVal) * 60;
                        }
                    }
                    else
                    {
                        if (isValueField)
                        {
                            // Converted with the invariant culture, so a string value must use "."
                            // as its decimal separator.
                            val = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                        }
                        AddToTotal(ref value, val, dataSourceType);
                    }
                }
            }

            return value;
        }

        private object GetInitialValue(ExportConfigurationColumn column)
        {
            return GetInitialValue(column.ExportColumn.DataSourceFieldType);
        }

        /// <summary>
        /// Adds value to total through dynamic arithmetic, choosing the cast from objectType.
        /// Nullable values that are null are ignored. A type that is not listed leaves the total
        /// unchanged. The listed types match those accepted by CanTypeBeSummed.
        /// </summary>
        private void AddToTotal(ref dynamic total, object value, System.Type objectType)
        {
            if (objectType == typeof(TimeSpan))
            {
                total = total + (TimeSpan)value;
                return;
            }

            if (objectType == typeof(TimeSpan?))
            {
                var tv = (TimeSpan?)value;
                if (tv != null)
                {
                    total += tv.Value;
                }

                return;
            }
            if (objectType == typeof(byte))
            {
                total = total + (byte)value;
                return;
            }

            if (objectType == typeof(int))
            {
                total = total + (int)value;
                return;
            }

            if (objectType == typeof(short))
            {
                total = total + (short)value;
                return;
            }

            if (objectType == typeof(float))
            {
                total = total + (float)value;
                return;
            }

            if (objectType == typeof(double))
            {
                total = total + (double)value;
                return;
            }

            if (objectType == typeof(byte?))
            {
                var bv = (byte?)value;
                if (bv != null)
                {
                    total += bv.Value;
                }

                return;
            }

            if (objectType == typeof(short?))
            {
                var sv = (short?)value;
                if (sv != null)
                {
                    total += sv.Value;
                }

                return;
            }

            if (objectType == typeof(int?))
            {
                var iv = (int?)value;
                if (iv != null)
                {
                    total += iv.Value;
                }

                return;
            }

            if (objectType == typeof(float?))
            {
                var fv = (float?)value;
                if (fv != null)
                {
                    total += fv.Value;
                }

                return;
            }

            if (objectType == typeof(double?))
            {
                var dv = (double?)value;
                if (dv != null)
                {
                    total += dv.Value;
                }

                return;
            }
        }
        /// <summary>
        /// Returns the zero used as the starting sum, typed to match the field, so the dynamic
        /// additions stay in that type; for example, TimeSpan gives TimeSpan.Zero. Types that
        /// cannot be summed get their default value.
        /// </summary>
        private object GetInitialValue(Type type)
        {
            object value;
            if (type == typeof(int) || type == typeof(int?))
            {
                value = 0;
            }
            else if (type == typeof(short) || type == typeof(short?))
            {
                value = (short)0;
            }
            else if (type == typeof(byte) || type == typeof(byte?))
            {
                value = (byte)0;
            }
            else if (type == typeof(float) || type == typeof(float?))
            {
                value = 0f;
            }
            else if (type == typeof(double) || type == typeof(double?))
            {
                value = 0.0;
            }
            else if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
            {
                value = TimeSpan.Zero;
            }
            else
            {
                value = ReflectionUtils.GetDefault(type);
            }

            return value;

        }

        /// <summary>
        /// The PropertyInfo is resolved on the first call and cached on the ExportColumn. Every
        /// later object passed for that column must therefore have the same property.
        /// </summary>
        private object GetObjectValue(object obj, string propertyName, ExportColumn exportColumn)
        {
            
            if (exportColumn.DataSourceFieldPropertyInfo == null)
            {
                exportColumn.DataSourceFieldPropertyInfo = ExpressionHelper.GetPropertyInfo(obj, propertyName);
            }

            return exportColumn.DataSourceFieldPropertyInfo.GetValue(obj, null);
        }

        /// <summary>
        /// Return DBNull if null because DataRow wont accept null values.
        /// </summary>
        private object GetObjectValueForDataRow(object obj, string propertyName, ExportColumn exportColumn)
        {
            // DataRow cells cannot hold null, so a null value becomes DBNull.
            var val = GetObjectValue(obj, propertyName, exportColumn);
            return val ?? DBNull.Value;
        }

        private List<SupplementTyp> LoadSupplementBaseTypes()
        {
            using (var conn = new SqlConnectionWrapper(_connectionString))
            {
                return _supplementBaseTypeLoader.GetList(conn.Connection);
            }
        }

        #region Static Methods

        /// <summary>
        /// Works only from the configuration, with no database access. Columns are taken in OrderNr
        /// order, and each one is sorted into ProcessRowList or into ProcessColumnList together
        /// with a ResultTable column. Along the way it collects the sources and supplement types to
        /// load, the expressions, and the scripts. parameters may be null.
        /// </summary>
        private static ProcessHelper BuildProcessHelper(ExportConfiguration exportConfiguration, AdvancedExportParameters parameters)
        {
            var helper = new ProcessHelper();

            // Supplement types the caller asks for are loaded only in normal mode, so in
            // line-per-export-code mode only the types named by columns and expressions are
            // loaded.
            if (!exportConfiguration.IsLinePerExportCode)
            {
                if (parameters?.SupplementBaseTypes?.Count > 0)
                {
                    helper.ListOfSupplementBaseTypeIdsToLoad = parameters.SupplementBaseTypes.Select(x => x.Id).ToList();
                    helper.AddDataSourceToLoad(AdvancedExportDataSourceType.DriverSupplement);
                }
            }

            string error;
            // A script that is empty or does not compile gives a null function, and then every row
            // is kept.
            Func<DataRow, bool> skipRowFunc = GetSkipRowConditionFuncFromScript(exportConfiguration.SkipRowConditionScript, out error);
            if(skipRowFunc != null)
            {
                helper.SkipRowFunc = skipRowFunc;
            }

            var configColumns = exportConfiguration.ExportColumnsList.OrderBy(x => x.OrderNr).ToList();
            
            for (int i = 0; i < configColumns.Count; i++)
            {
                var configColumn = configColumns[i];
                var exportColumn = configColumn.ExportColumn;

                var exportColumnType = GetExportColumnType(exportColumn, out AdvancedExportDataSourceType exportColumnDataSourceType);
                helper.AddDataSourceToLoad(exportColumnDataSourceType);

                // The main expression throws if it does not parse. The per-line filter is parsed
                // only for an expression with a single source, and its errors are ignored, so a
                // bad filter means no filtering.
                ExpressionHelper expressionHelper = ParseAndAddExpressionToHelper(helper, exportColumn, exportColumn.Expression, "Expression", false, true);
                if (expressionHelper != null)
                {
                    helper.ColumnPostSumExpressionsDict.Add(configColumn, expressionHelper);

                    if (!expressionHelper.HasMultipleSources)
                    {
                        ExpressionHelper processLineExpressionHelper = ParseAndAddExpressionToHelper(helper, exportColumn, exportColumn.IsLineToBeProcessExpression, "IsLineToBeProcessExpression", true, false);
                        if (processLineExpressionHelper != null)
                        {
                            helper.ColumnIsLineToBeProcessedExpressionsDict.Add(configColumn, processLineExpressionHelper);
                        }
                    }
                }

                //for support old configurations, didnt want to change ExportConfigurationColumnLoader when same config used different calculations
                //we need and empty datasource, so this marks the configurations that need this adjustment
                bool isFindOldDataSourceConfiguration = !exportConfiguration.IsLinePerExportCode && exportColumn.DataSourceType == AdvancedExportDataSourceType.Undefined;

                string postCalcError;
                Func<string, string> postCalcFunc = GetPostCalculationFuncFromScript(configColumn.PostCalculationScript, out postCalcError);
                if(postCalcFunc != null) {
                    helper.ColumnPostCalculationScriptDict.Add(configColumn, postCalcFunc);
                }

                if (exportColumn.SupplementBaseTypeId != null)
                {
                    helper.ListOfSupplementBaseTypeIdsToLoad.Add(exportColumn.SupplementBaseTypeId.Value);
                    helper.AddDataSourceToLoad(AdvancedExportDataSourceType.DriverSupplement);
                }

                if (exportConfiguration.IsLinePerExportCode)
                {
                    if (IsColumnTypeForExportCodeMode(exportColumnType, exportColumnDataSourceType))
                    {
                        // In line-per-export-code mode, a supplement "Value" column becomes one
                        // output row per code, and its type is set to string.
                        if(exportColumnDataSourceType == AdvancedExportDataSourceType.DriverSupplement && exportColumn.DataSourceFieldName.Equals("Value"))
                        {
                            exportColumn.DataSourceFieldType = typeof(string);
                            helper.ProcessRowList.Add(configColumn);
                            continue;
                        }
                    }
                    else
                    {
                        // Other summable columns in this mode, such as an activity TimeSpan, also
                        // become rows. Columns that do not fit either case fall through and become
                        // table columns.
                        if (CanTypeBeSummed(exportColumnType))
                        {
                            exportColumn.DataSourceFieldType = exportColumnType;
                            helper.ProcessRowList.Add(configColumn);
                            continue;
                        }
                    }
                }

                // The field type written here is the one that AddRow and the summing methods later
                // read from the shared ExportColumn.
                exportColumn.DataSourceFieldType = exportColumnType;
                helper.ProcessColumnList.Add(configColumn);

                var dtColumn = new DataColumn(configColumn.ColumnName ?? exportColumn.ColumnName);
                dtColumn.Caption = exportColumn.TranslatedName ?? exportColumn.HelperName ?? exportColumn.ColumnName;
                dtColumn.DataType = exportColumnType;
                dtColumn.AllowDBNull = true;
                // For older configurations the DataTable computes the cell itself from the
                // expression, using the other columns of the row.
                if (isFindOldDataSourceConfiguration)
                {
                    dtColumn.Expression = exportColumn.Expression;
                }
                helper.ResultTable.Columns.Add(dtColumn);
            }

            // Columns and expressions can name the same base type more than once, so duplicate Ids
            // are removed before loading.
            helper.ListOfSupplementBaseTypeIdsToLoad = helper.ListOfSupplementBaseTypeIdsToLoad.Distinct().ToList();

            return helper;
        }

        private static Func<string, string> GetPostCalculationFuncFromScript(string postCalculationScript, out string errors)
        {
            errors = null;
            if(!string.IsNullOrEmpty(postCalculationScript)) {
                if(ExpressionHelper.GetFuncForProcessStringScript(postCalculationScript, out Func<string, string> func, out errors)) {
                    return func;
                }
            }

            return null;
        }

        private static Func<DataRow, bool> GetSkipRowConditionFuncFromScript(string skipRowConditionScript, out string errors)
        {
            errors = null;
            if (!string.IsNullOrEmpty(skipRowConditionScript))
            {
                if (ExpressionHelper.GetFuncForProcessDataRowScript(skipRowConditionScript, out Func<DataRow, bool> func, out errors))
                {
                    return func;
                }
            }

            return null;
        }        

        /// <summary>
        /// Adds the expression paramaters to the datasourcetoload.
        /// For supplement supplement base type ids are added to list of the helper.
        /// Returns null if expression is not valid.
        /// </summary>
        private static ExpressionHelper ParseAndAddExpressionToHelper(ProcessHelper helper, ExportColumn exportColumn, string expression, string expressionName, bool ignoreExpressionError, bool allowMultipleSources)
        {
            // A null or empty expression returns null and changes nothing in the helper. Otherwise
            // the parsed expression adds its supplement base type Ids and the source of each
            // parameter to what must be loaded.
            ExpressionHelper expressionHelper = null;
            if (!string.IsNullOrEmpty(expression))
            {
                expressionHelper = GetExpressionHelper(exportColumn, expression, expressionName, ignoreExpressionError, allowMultipleSources);

                if (expressionHelper != null)
                {
                    var parametersFromSupplements = expressionHelper.Parameters.Where(x => x.SupplementBaseTypeId.HasValue).Select(x => x.SupplementBaseTypeId.Value).ToList();
                    if(parametersFromSupplements.Count > 0)
                    {
                        helper.ListOfSupplementBaseTypeIdsToLoad.AddRange(parametersFromSupplements);
                    }

                    foreach (var param in expressionHelper.Parameters)
                    {
                        if (param.DataSourceType.HasValue)
                        {
                            helper.AddDataSourceToLoad(param.DataSourceType.Value);
                        }
                    }
                }
            }

            return expressionHelper;
        }

        /// <summary>
        /// A parse error throws, with the parser's message, unless ignoreError is set, in which
        /// case null is returned. A column of type MultipleSources is flagged as such when that is
        /// allowed; otherwise it also returns null or throws.
        /// </summary>
        private static ExpressionHelper GetExpressionHelper(ExportColumn exportColumn, string expression, string expressionColumnName, bool ignoreError = false, bool allowMultipleSources = true)
        {
            var helper = new ExpressionHelper(expression);
            if (helper.HasError)
            {
                if (!ignoreError)
                {
                    throw new Exception(expressionColumnName + " '" + expression + "' has error. " + helper.CompiledExpression.Error);
                }

                return null;
            }

            if (exportColumn.DataSourceType == AdvancedExportDataSourceType.MultipleSources)
            {
                if (allowMultipleSources)
                {
                    helper.HasMultipleSources = true;
                }
                else
                {
                    if (ignoreError)
                    {
                        return null;
                    }
                    throw new Exception(expressionColumnName + " '" + expression + "' doesnt support multiple sources.");
                }
            }

            return helper;
        }

        public static Dictionary<string, Type> GetListOfDataFieldsDriverObject()
        {
            return GetListOfFieldsForType(typeof(DradeVik.Tplus.Entities.Org.Driver));
        }

        /// <summary>
        /// Only the two date fields of the call parameters can be used as Parameters columns.
        /// </summary>
        public static Dictionary<string, Type> GetListOfDataFieldsParameters()
        {
            return new Dictionary<string, Type>() {
                { "FromDate", typeof(DateTime) },
                { "ToDate", typeof(DateTime) }
            };
        }

        public static Dictionary<string, Type> GetListOfDataFieldsDriverTimeActivitiesObject()
        {
            return GetListOfFieldsForType(typeof(DriverTimeActivities));
        }

        public static Dictionary<string, Type> GetListOfDataFieldsSupplementsObject()
        {
            return GetListOfFieldsForType(typeof(DriverSupplement));
        }

        public static Dictionary<string, Type> GetListOfDataFieldsDriverDayActivityExtendedObject()
        {
            return GetListOfFieldsForType(typeof(DriverDayActivityExtendedViewRow));
        }
        public static Dictionary<string, Type> GetListOfDataFieldsVehiclesDrivenByDriverObject()
        {
            return GetListOfFieldsForType(typeof(GaltaFen.DataContract.Export.DriverVehicleDay));
        }
        public static Dictionary<string, Type> GetListOfDataFieldsDriverEventsObject()
        {
            return GetListOfFieldsForType(typeof(GaltaFen.DataContract.Export.EventExport));
        }


        /// <summary>
        /// Lists the public instance properties with nullable types unwrapped, so an int? property
        /// is listed as int. Duplicate names would make Add throw.
        /// </summary>
        private static Dictionary<string, Type> GetListOfFieldsForType(Type type)
        {
            var dict = new Dictionary<string, Type>();

            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var property in properties)
            {
                Type propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                dict.Add(property.Name, propertyType);
            }

            return dict;
        }

        /// <summary>
        /// Only the two integer time categories and the two decimal time categories count as time
        /// values. Every other category, including those not listed, returns false.
        /// </summary>
        public static bool IsSupplementCategoryTimeBased(SupplementsCategory category)
        {
            bool isTimeValue = false;

            switch (category)
            {
                case SupplementsCategory.IntTimesBreak:
                case SupplementsCategory.IntTimesWork:
                    isTimeValue = true;
                    break;
                case SupplementsCategory.IntTypesEvents:
                    isTimeValue = false;
                    break;
                case SupplementsCategory.DecTimesChargeback:
                case SupplementsCategory.DecTimesChargeable:
                    isTimeValue = true;
                    break;
                case SupplementsCategory.DecTypesAbsence:
                    isTimeValue = false;
                    break;
            }

            return isTimeValue;
        }

        /// <summary>
        /// Builds a helper from the configuration, which can throw on a bad column expression, and
        /// then collects error codes. A description is produced only for post-calculation script
        /// errors. errorInfo is null when there is no such description.
        /// </summary>
        public static List<AdvancedExportConfigurationErrors> IsExportConfigurationValid(List<ExportColumn> exportColumns, ExportConfiguration exportConfiguration, out string errorInfo)
        {
            var errorInfoSb = new StringBuilder();
            var errors = new List<AdvancedExportConfigurationErrors>();

            ProcessHelper helper = BuildProcessHelper(exportConfiguration, null);

            if (exportConfiguration.IsLinePerExportCode)
            {
                // In line-per-export-code mode, at least one configured column must have a special
                // value, and at least one column must have become an export-code row.
                var specialValueExportCols = exportColumns.Where(x => x.SpecialValue != null).Select(x => x.Id).ToArray();
                if (!exportConfiguration.ExportColumnsList.Exists(x => specialValueExportCols.Contains(x.ExportColumnId)))
                {
                    errors.Add(AdvancedExportConfigurationErrors.NoSpecialColumnsForExportCodeMode);
                }

                if (helper.ProcessRowList.Count == 0)
                {
                    errors.Add(AdvancedExportConfigurationErrors.NoRowForExportCodeMode);
                }
            }

            if (exportConfiguration.IsFixedLengthOutput)
            {
                if (exportConfiguration.ExportColumnsList.Exists(x => x.FixedWidthLength == null))
                {
                    errors.Add(AdvancedExportConfigurationErrors.FixedLengthMissingInColumns);
                }
            }

            foreach (var column in exportConfiguration.ExportColumnsList)
            {
                if (!string.IsNullOrEmpty(column.PostCalculationScript))
                {
                    var isPostScriptOk = ExpressionHelper.GetFuncForProcessStringScript(column.PostCalculationScript, out Func<string, string> postScriptFunc, out string postScriptError);
                    if (!isPostScriptOk)
                    {
                        errors.Add(AdvancedExportConfigurationErrors.PostCalculationScriptError);
                        errorInfoSb.AppendLine("column " + column.ColumnName + ", PostCalculationScriptError " + postScriptError + " ");
                    }
                }
            }

            if (errorInfoSb.Length > 0)
            {
                errorInfo = errorInfoSb.ToString();
            }
            else
            {
                errorInfo = null;
            }

            return errors;
        }

        /// <summary>
        /// Checks exportColumn DB property list for multiple properties with the same name
        /// </summary>
        public static bool IsExportColumnListValid(List<ExportColumn> exportColumns)
        {
            // Returns true when at least one ColumnName is used by more than one column. For
            // example, two columns both named "Name" give true, and a list of unique names gives
            // false.
            var invalidColumnNameGroups = exportColumns.GroupBy(x => x.ColumnName).Where(g => g.Count() > 1);
            return invalidColumnNameGroups.Count() > 0;
        }

        public static List<AdvancedExportConfigurationErrors> IsExportColumnValid(ExportColumn exportColumn)
        {
            var columnErrors = new List<AdvancedExportConfigurationErrors>();
            // A column needs at least one of the following: a parameter name, a field name, a
            // supplement base type or an expression.
            if (string.IsNullOrEmpty(exportColumn.ParameterName) && string.IsNullOrEmpty(exportColumn.DataSourceFieldName) && exportColumn.SupplementBaseTypeId == null && string.IsNullOrEmpty(exportColumn.Expression))
            {
                columnErrors.Add(AdvancedExportConfigurationErrors.NoExportColumnDataSourceSpecified);
            }

            if (exportColumn.DataSourceType != null)
            {
                switch (exportColumn.DataSourceType)
                {
                    case AdvancedExportDataSourceType.Parameters:
                    case AdvancedExportDataSourceType.Driver:
                    case AdvancedExportDataSourceType.DriverTimeActivities:
                    case AdvancedExportDataSourceType.DriverDayActivityExtended:
                    case AdvancedExportDataSourceType.VehiclesDrivenByDriver:
                    case AdvancedExportDataSourceType.DriverEvents:
                        if (string.IsNullOrEmpty(exportColumn.DataSourceFieldName))
                        {
                            columnErrors.Add(AdvancedExportConfigurationErrors.DataSourceTypeMissingValue);
                        }
                        break;
                    case AdvancedExportDataSourceType.DriverSupplement:
                        if (exportColumn.SupplementBaseTypeId == null || string.IsNullOrEmpty(exportColumn.DataSourceFieldName))
                        {
                            columnErrors.Add(AdvancedExportConfigurationErrors.DataSourceTypeMissingValue);
                        }
                        break;
                    case AdvancedExportDataSourceType.SpecialValue:
                        if (exportColumn.SpecialValue == null)
                        {
                            columnErrors.Add(AdvancedExportConfigurationErrors.DataSourceTypeMissingValue);
                        }
                        break;
                }
            }

            // Special-value columns cannot have an expression, and any expression must parse.
            if (!string.IsNullOrEmpty(exportColumn.Expression))
            {
                if (exportColumn.DataSourceType == AdvancedExportDataSourceType.SpecialValue)
                {
                    columnErrors.Add(AdvancedExportConfigurationErrors.DataSourceTypeIncorrect);
                }

                var expressionHelper = new ExpressionHelper(exportColumn.Expression);
                if (expressionHelper.HasError)
                {
                    columnErrors.Add(AdvancedExportConfigurationErrors.ExpressionError);
                }
            }

            return columnErrors;
        }

        /// <summary>
        /// Parameter, driver and special-value sources always stay as table columns in
        /// line-per-export-code mode, and so do text, bool, char and byte-array fields. Any other
        /// column that can be summed becomes a row.
        /// </summary>
        public static bool IsColumnTypeForExportCodeMode(Type type, AdvancedExportDataSourceType dataSource)
        {
            bool canGroup = false;
            if (dataSource == AdvancedExportDataSourceType.Parameters || dataSource == AdvancedExportDataSourceType.Driver || dataSource == AdvancedExportDataSourceType.SpecialValue)
            {
                canGroup = true;
            }
            else if (type == typeof(string) || type == typeof(bool) || type == typeof(char) || type == typeof(byte[]))
            {
                canGroup = true;
            }

            return canGroup;
        }

        /// <summary>
        /// Covers the same numeric and TimeSpan types, nullable or not, that GetInitialValue and
        /// AddToTotal handle.
        /// </summary>
        public static bool CanTypeBeSummed(Type type)
        {
            return type == typeof(int) || type == typeof(int?) ||
                    type == typeof(short) || type == typeof(short?) ||
                    type == typeof(byte) || type == typeof(byte?) ||
                    type == typeof(float) || type == typeof(float?) ||
                    type == typeof(double) || type == typeof(double?) ||
                    type == typeof(TimeSpan) || type == typeof(TimeSpan?);
        }

        #endregion

        /// <summary>
        /// A file name given with the call takes precedence over the configured template.
        /// [datetime] becomes the local time as yyyyMMdd_HHmmss, [configname] becomes the
        /// configuration name or an empty string, and [datetimeticks] becomes the tick count. Each
        /// token reads the clock separately. A null name stays null.
        /// </summary>
        private string GetFileNameFromTemplate(AdvancedExportParameters parameters, ProcessHelper helper)
        {
            var fileName = parameters.ExportFileName;
            if(string.IsNullOrEmpty(parameters.ExportFileName))
            {
                fileName = _exportConfiguration.FileNameTemplate;
            }
            return fileName?.Replace("[datetime]", $"{DateTime.Now:yyyyMMdd_HHmmss}")
                            .Replace("[configname]", _exportConfiguration.Name ?? "")
                            .Replace("[datetimeticks]", $"{DateTime.Now.Ticks}");
        }

        /// <summary>
        /// Each configuration entry is linked to the catalogue column with the same Id. An Id with
        /// no match becomes null.
        /// </summary>
        private void SetExportColumnsInExportConfiguration()
        {
            foreach (var configColumn in this._exportConfiguration.ExportColumnsList)
            {
                configColumn.ExportColumn = this._exportColumns.FirstOrDefault(x => x.Id == configColumn.ExportColumnId);
            }
        }
    }   
}
