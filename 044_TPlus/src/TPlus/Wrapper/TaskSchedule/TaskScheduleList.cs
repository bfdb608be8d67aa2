/*
 * Builds and holds the flat task schedule list of driver, vehicle and company-card entries, loaded
 * through TasksScheduleBuilder into separate caches. Refresh is the entry point: LocalRefreshData
 * reloads each enabled group, and if any data changed or a display option changed, it rebuilds the
 * options header text and re-sorts. The constructor scales the column widths before Init builds
 * the two-row column header, so the header uses the scaled values. GroupFilter must be set before
 * Refresh, because both the data load and the options text dereference it. GetScheduleAt hit-tests
 * entries by their vertical Pos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using GaltaFen.DataContract;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using TachoPlus.Infringements;

namespace TPlus.Wrapper.TaskSchedule
{
    public class TaskScheduleList : List<TaskSchedule>
    {
        /// <summary>
        /// Options is shared with TasksParamsForSyncRules.InitOptions and the builder. Its Reload
        /// flag decides whether vehicle and company data are fetched again.
        /// </summary>
        public TasksParams Options { get; } = new TasksParams();

        private CommonSettings _globalSettings;
        private DocumentLoader _documentLoader;

        /// <summary>
        /// This is a bit mask of the statuses to show. While it is not above Skip, UpdateOptions
        /// shows the prompt to pick an option instead of a status line.
        /// </summary>
        private TasksParams.TaskScheduleStatus _showStatus = TasksParams.TaskScheduleStatus.Skip;
        private TaskScheduleSortBy _sortBy;
        /// <summary>
        /// This starts true so that the first Refresh always builds the options header and sorts,
        /// even when no data was reported as updated.
        /// </summary>
        private bool _optionsChanged = true;

        /// <summary>
        /// The new order is not applied here. It only flags a change when the value actually
        /// differs, and the sort happens at the next Refresh.
        /// </summary>
        public TaskScheduleSortBy SortBy 
        { 
            get { return _sortBy; }
            set
            {
                if (_sortBy == value) return;
                _optionsChanged = true;
                _sortBy = value;
            }
        }

        public EntityFilter GroupFilter { get; set; }
        public string LabelFilter { get; set; }

        /// <summary>
        /// These are copied into Options at the start of each driver refresh.
        /// </summary>
        public DateTime DriverVerifyStart { get; set; }
        public DateTime DriverVerifyEnd { get; set; }

        /// <summary>
        /// Set to the current local date at the start of every data refresh. AwgStart is derived
        /// from it.
        /// </summary>
        public DateTime Today { get; private set; }
        /// <summary>
        /// Monday of the current week. DayOfWeek counts Sunday as 0, so on a Sunday this gives the
        /// preceding Monday; e.g. Wednesday 2 (value 3) gives -2 days, Monday.
        /// </summary>
        public DateTime AwgStart { get {
            return Today.StartOfWeek(DayOfWeek.Monday);
        } }

        public Dictionary<int, Bitmap> TypeImages { get; set; }
        public Dictionary<int, Bitmap> TypeImages_Sources { get; set; }

        /// <summary>
        /// Init and any Refresh that rebuilt the list set this to true. Nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool HasChanges { get; set; }
        public float Height { get; set; }

        /// <summary>
        /// These are base column widths, scaled once by the constructor's widthFactor and truncated
        /// to int.
        /// </summary>
        public int IconWidth = 16;
        public int DateWidth = 100;
        public int NumberWidth = 58;
        public int HhmmWidth = 40;
        public int KwWidth = 48;
        public int ToWidth = 12;
        /// <summary>
        /// Two header lines built once in Init, with widths taken from the scaled column widths.
        /// </summary>
        public TaskScheduleLines RowHeader { get; private set; }
        /// <summary>
        /// Rebuilt on each Refresh that finds changes, to describe the active group, masks and
        /// status filter.
        /// </summary>
        public TaskScheduleLines OptionsHeader { get; private set; }

        private Stopwatch _stw = new Stopwatch();
        /// <summary>
        /// The per-group caches persist between refreshes. A refresh that skips a group keeps its
        /// previous entries, which are copied into the list again whenever it is rebuilt.
        /// </summary>
        private List<TaskSchedule> _drivers = new List<TaskSchedule>();
        /// <summary>
        /// This table is reused across refreshes. Its Refresh receives Options.Reload to decide how
        /// much to recompute.
        /// </summary>
        private DriverWeekAverageLawTbl _driversWeekAverage = new DriverWeekAverageLawTbl();
        private List<TaskSchedule> _vehicles = new List<TaskSchedule>();
        private List<TaskSchedule> _companyCards = new List<TaskSchedule>();

        /// <summary>
        /// Widths must be scaled before Init, because Init copies them into the header items.
        /// </summary>
        public TaskScheduleList(float widthFactor, CommonSettings globalSettings, DocumentLoader documentLoader)
        {
            _globalSettings = globalSettings;
            _documentLoader = documentLoader;
            SetCommonListWidth(widthFactor);
            Init();
        }

        /// <summary>
        /// Each width is multiplied and truncated. For example, a factor of 1.25 turns DateWidth
        /// 100 into 125 and NumberWidth 58 into 72 (from 72.5). A second call would compound the
        /// scaling.
        /// </summary>
        private void SetCommonListWidth(float widthFactor)
        {
            IconWidth = (int)(IconWidth * widthFactor);
            DateWidth = (int)(DateWidth * widthFactor);
            NumberWidth = (int)(NumberWidth * widthFactor);
            HhmmWidth = (int)(HhmmWidth * widthFactor);
            KwWidth = (int)(KwWidth * widthFactor);
            ToWidth = (int)(ToWidth * widthFactor);
        }

        /// <summary>
        /// A true val sets the given bits and a false val clears them. For example, with a mask of
        /// Missed, SetShow(Warn, true) gives Missed|Warn. The change flag is only raised when the
        /// mask really changes.
        /// </summary>
        public void SetShow(TasksParams.TaskScheduleStatus stati, bool val)
        {
            var t = _showStatus;
            if (val)
                t = t | stati;
            else
                t = t & ~stati;
            if (t != _showStatus)
            {
                _optionsChanged = true;
                _showStatus = t;
            }
        }
        /// <summary>
        /// When the stored mask holds only bits up to Ok, any asked status above Ok masks
        /// to Skip. Once a higher bit is stored, plain AND applies. This relies on the enum's
        /// ordering.
        /// </summary>
        public TasksParams.TaskScheduleStatus MaskShow(TasksParams.TaskScheduleStatus stati)
        {
            if (_showStatus > TasksParams.TaskScheduleStatus.Ok)
                return _showStatus & stati;
            if (stati > TasksParams.TaskScheduleStatus.Ok)
                return TasksParams.TaskScheduleStatus.Skip;
            return _showStatus & stati;
        }
        /// <summary>
        /// Returns true when the masked result lies above Skip, so it inherits MaskShow's rule for
        /// statuses above Ok.
        /// </summary>
        public bool GetShow(TasksParams.TaskScheduleStatus stati)
        {
            return MaskShow(stati) > TasksParams.TaskScheduleStatus.Skip;
        }

        /// <summary>
        /// Reports progress 1 first, then reloads data. LocalRefreshData sits on the left of the OR
        /// so it runs on every call, even when an option change alone would already force the
        /// rebuild. Returns false when nothing was rebuilt.
        /// </summary>
        public async Task<bool> Refresh(bool reload, UpdateInfo infoHandler)
        {
            SetInfo(infoHandler, TextResources.GetText(6018, "Initialisierung"), 1);
            if (await LocalRefreshData(reload, infoHandler) || _optionsChanged)
            {
                _optionsChanged = false;
                UpdateOptions();
                ReSort();
                HasChanges = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry whose Pos spans pos.Y, with both edges inclusive. X is ignored
        /// and entries without Pos are skipped. Because the list is kept in sort order, an overlap
        /// resolves to the earlier entry. Returns null when nothing matches.
        /// </summary>
        public TaskSchedule GetScheduleAt(Point pos)
        {
            foreach (var item in this)
            {
                if (item.Pos != null)
                {
                    if (item.Pos.Value.Bottom < pos.Y)
                        continue;
                    if (item.Pos.Value.Top > pos.Y)
                        continue;
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends a semicolon-separated status string to the handler: message key, progress, list
        /// title, header and detail. For example, progress 10 with an empty detail gives
        /// "Generic01;10;&lt;title&gt;;&lt;header&gt;;". The handler can set abort through ref.
        /// Without a handler it returns false.
        /// </summary>
        private bool SetInfo(UpdateInfo infoHandler, string header, int progress = 0, string detail = "", bool allowAbort = false)
        {
            if (infoHandler == null) return false;
            var abort = false;
            var status = string.Format("{0};{1};{2};{3};{4}",
                allowAbort ? "GenericAbort01" : "Generic01", progress, TextResources.GetText(5541, "Aufgabenliste"), header, detail);
            infoHandler(status, ref abort);

            return abort;
        }

        public override string ToString()
        {
            return string.Format("{0}-{1} {2}", TaskSchedule.ToStr(DriverVerifyStart), TaskSchedule.ToStr(DriverVerifyEnd), Options);
        }

        /// <summary>
        /// Builds the two header rows so that each top cell spans the cells beneath it. For
        /// example, "Nächste fällig" has width DateWidth+IconWidth+NumberWidth, which equals the
        /// sub row's date cell (DateWidth+IconWidth) plus its days cell (NumberWidth). Both rows
        /// therefore end with the same total Width. The name column has width 0 in both rows.
        /// </summary>
        private void Init()
        {
            Height = 0f;
            RowHeader = new TaskScheduleLines();
            var row = new TaskScheduleLine();
            var subRow = new TaskScheduleLine();
            row.Add(new TaskScheduleItem(TextResources.GetText(5909, "Name / Kennzeichen"), 0));
            // A width-0 cell keeps the sub row's later cells under the matching top-row cells.
            subRow.Add(new TaskScheduleItem(TextResources.GetText(0, ""), 0));
            row.Add(new TaskScheduleItem(TextResources.GetText(812, "Letzte"), DateWidth));
            subRow.Add(new TaskScheduleItem(TextResources.GetText(815, "Archivierung"), DateWidth));
            row.Add(new TaskScheduleItem(TextResources.GetText(1442, "Nächste fällig"), DateWidth + IconWidth + NumberWidth));
            subRow.Add(new TaskScheduleItem(TextResources.GetText(76, "Datum"), DateWidth + IconWidth));
            subRow.Add(TaskScheduleItem.NewItemRightAlign(TextResources.GetText(757, "Tage"), NumberWidth));
            row.Add(new TaskScheduleItem(TextResources.GetText(812, "Letzte"), DateWidth));
            subRow.Add(new TaskScheduleItem(TextResources.GetText(1444, "Aktivität"), DateWidth));
            row.Add(new TaskScheduleItem(TextResources.GetText(4235, "Ablauf Karte / Kalibrierung"), DateWidth + IconWidth + NumberWidth));
            subRow.Add(new TaskScheduleItem(TextResources.GetText(76, "Datum"), DateWidth + IconWidth));
            subRow.Add(TaskScheduleItem.NewItemRightAlign(TextResources.GetText(757, "Tage"), NumberWidth));
            row.Add(new TaskScheduleItem(TextResources.GetText(5950, "Ablauf Führerschein"), DateWidth + IconWidth + NumberWidth));
            subRow.Add(new TaskScheduleItem(TextResources.GetText(76, "Datum"), DateWidth + IconWidth));
            subRow.Add(TaskScheduleItem.NewItemRightAlign(TextResources.GetText(757, "Tage"), NumberWidth));
            RowHeader.Add(row);
            RowHeader.Add(subRow);

            OptionsHeader = new TaskScheduleLines();
            HasChanges = true;
        }

        /// <summary>
        /// Clears and refills OptionsHeader with a group line, one line per enabled mask listing
        /// its active sub-options joined by ", ", and then either a status line or a prompt. A null
        /// GroupFilter throws at the first line.
        /// </summary>
        private void UpdateOptions()
        {
            OptionsHeader.Clear();
            var row = new TaskScheduleLine();
            var info = TextResources.GetText(5956, "Gruppe: ") + GroupFilter.Value;
            row.Add(new TaskScheduleItem(info, 0));
            OptionsHeader.Add(row);

            if (Options.ShowDriverMask)
            {
                row = new TaskScheduleLine();
                info = "";
                if (Options.ShowDriverArchive)
                    info += TextResources.GetText(5910, " Daten archivieren");
                if (Options.ShowDriverRenew)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5911, "Karte erneuern");
                if (Options.ShowDriverArchiveGaps)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5132, "Archivierungslücken");
                if (Options.ShowDrvlicexpiry)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5912, "Führerschein erneuern");
                if (Options.ShowDriverVerify)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5913, "Daten überprüfen");
                if (Options.ShowDriverWeekAverage)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5290, "Wochendurchschnitt");
                if (Options.ShowDriverLicenseControl)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(4677, "Führerscheinkontrolle");
                // The label is placed in front of the joined list only after the list is complete,
                // so the first option gets no leading comma.
                info = TextResources.GetText(912, "Fahrer:") + " " + info;
                row.Add(new TaskScheduleItem(info, 0));
                OptionsHeader.Add(row);
            }

            if (Options.ShowVehicleMask)
            {
                row = new TaskScheduleLine();
                info = "";
                if (Options.ShowVehicleArchive)
                    info += TextResources.GetText(5915, "Daten archivieren");
                if (Options.ShowVehicleCalibration)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5916, "Kalibrieren");
                if (Options.ShowVehicleArchiveGaps)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5132, "Archivierungslücken");
                if (Options.ShowVehicleCompanyLocks)
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(5917, "Unternehmenssperren");
                info = TextResources.GetText(5914, "Fahrzeug: ") + " " + info;
                row.Add(new TaskScheduleItem(info, 0));
                OptionsHeader.Add(row);
            }

            if (Options.ShowCompanyMask)
            {
                row = new TaskScheduleLine();
                info = TextResources.GetText(5918, "Unternehmenskarten: Daten archivieren");
                row.Add(new TaskScheduleItem(info, 0));
                OptionsHeader.Add(row);
            }

            // The group line added above keeps Count above zero, so only _showStatus decides this
            // branch.
            if (_showStatus > TasksParams.TaskScheduleStatus.Skip && OptionsHeader.Count > 0)
            {
                row = new TaskScheduleLine();
                info = "";
                if (GetShow(TasksParams.TaskScheduleStatus.Missed))
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(3320, "überfällige");
                if (GetShow(TasksParams.TaskScheduleStatus.Warn))
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(3321, "fällige");
                if (GetShow(TasksParams.TaskScheduleStatus.Ok))
                    info += (info.Length > 0 ? ", " : "") + TextResources.GetText(4390, "noch nicht fällige");
                // The joined status names are passed as the argument for the text's {0}
                // placeholder.
                info = TextResources.GetText(4349, "Anzeige: {0} Aufgaben;", info);
                row.Add(new TaskScheduleItem(info, 0));
                OptionsHeader.Add(row);
            }
            else
            {
                // With no status selected, a single prompt line replaces the status line.
                row = new TaskScheduleLine();
                info = TextResources.GetText(3323, "Bitte wählen Sie mindestens eine Anzeigeoption aus");
                row.Add(new TaskScheduleItem(info, 0));
                OptionsHeader.Add(row);
                return;
            }
        }

        /// <summary>
        /// The stopwatch times the whole load. InitOptions fills Options from the settings, user,
        /// reload flag and group condition before any group is loaded. updated starts from
        /// Options.Reload, so a reload rebuilds the list even when every group refresh returns
        /// false.
        /// </summary>
        private async Task<bool> LocalRefreshData(bool reload, UpdateInfo infoHandler)
        {
            _stw.Restart();

            Today = DateTime.Now.Date;

            TasksParamsForSyncRules.InitOptions(_globalSettings, Options, Options.UserId, reload, GroupFilter.SqlCondition.Trim());

            var updated = Options.Reload;

            if (Options.ShowDriverMask)
            {
                var driverUpdated = await RefreshDriverData(infoHandler);
                // The driver result is ORed into Options.Reload before the vehicle and company
                // refreshes check it, so fresh driver data also reloads those groups. A
                // week-average change only affects updated.
                Options.Reload |= driverUpdated;
                if (Options.ShowDriverWeekAverage)
                    driverUpdated |= RefreshDriverWeekAverage(infoHandler);
                updated |= driverUpdated;
            }

            if (Options.ShowVehicleMask)
            {
                SetInfo(infoHandler, TextResources.GetText(6019, "Fahrzeugdaten laden"), 10);
                updated |= await RefreshVehicleData();
            }

            if (Options.ShowCompanyMask)
            {
                SetInfo(infoHandler, TextResources.GetText(6020, "Unternehmenskartendaten laden"), 10);
                updated |= RefreshCompanyCardData();
            }

            // The list is rebuilt from the caches in the order drivers, vehicles, company cards.
            // List.Sort is not stable, so entries that compare equal may change places after
            // ReSort.
            if (updated)
            {
                this.Clear();
                if (Options.ShowDriverMask)
                    this.AddRange(_drivers);
                if (Options.ShowVehicleMask)
                    this.AddRange(_vehicles);
                if (Options.ShowCompanyMask)
                    this.AddRange(_companyCards);
            }

            _stw.Stop();

            return updated;
        }

        /// <summary>
        /// Copies the verify range into Options and, when verification is shown, first updates
        /// driver balances in the database. It then loads drivers through the builder and wraps
        /// each one. Returns false only when the builder returns null, which leaves the previous
        /// _drivers in place.
        /// </summary>
        private async Task<bool> RefreshDriverData(UpdateInfo infoHandler)
        {
            Options.DriverVerifyStart = DriverVerifyStart;
            Options.DriverVerifyEnd = DriverVerifyEnd;
            if (Options.ShowDriverVerifyMask)
            {
                using (SqlConnection con = new SqlConnectionWrapper(Options.ConnectionString, IsolationLevel.Unspecified).Connection)
                {
                    // The time zone index is read on the same connection before the balance update
                    // that uses the time zone settings.
                    Options.Timezone = ClientAdapter.RetreiveTimeZoneIndex(con, Options.TimeZoneId, Options.ShowUtc);
                    // Limits the balance update to active drivers of this user whose end date is
                    // not before Options.Retain, formatted as yyyyMMdd, within the group
                    // condition.
                    var whereStmt = $"where is_activ = 1 and ix_user = {Options.UserId} and dbo.f_topdate(date_end) >= N'{Options.Retain:yyyyMMdd}' and {Options.GroupFilterCondition}";
                    var saldoChange = ClientAdapter.UpdateDBDriverSaldo(con, whereStmt, infoHandler, Options.ShowUtc, Options.TimeZoneId, false, false);
                    // A positive balance change sets Options.Reload, which is passed on to the
                    // later vehicle and company checks.
                    if (saldoChange > 0)
                        Options.Reload = true;
                }
                SetInfo(infoHandler, TextResources.GetText(6021, "Fahrerdaten laden"), 20);
            }
            if (Options.ShowDriverLicenseControl)
            {
                // Convert.ToInt32 throws when the setting can't be converted to an int.
                Options.LicenseMissedDays = Convert.ToInt32(_globalSettings.PaneTodo.LicenseMissedDays);
            }

            var drivers = await new TasksScheduleBuilder(Options.ConnectionString, _documentLoader).RunDriverData(Options);
            if (drivers == null) return false;

            SetInfo(infoHandler, TextResources.GetText(6021, "Fahrerdaten laden"), 80);
            _drivers.Clear();
            foreach (var driver in drivers)
            {
                // Each entry is given a reference to this list.
                _drivers.Add(new TaskSchedule(this, driver, TasksParams.TaskType.Driver));
            }
            return true;
        }

        /// <summary>
        /// Refreshes week averages for the week starting at AwgStart and running seven days. When
        /// that succeeds, it merges them only into drivers whose law counts as a week-average law.
        /// The counter c is passed into each MergeAwg call and replaced by its return value. The
        /// refresh result is returned whether or not any driver merged.
        /// </summary>
        private bool RefreshDriverWeekAverage(UpdateInfo infoHandler)
        {
            SetInfo(infoHandler, TextResources.GetText(6022, "Wochendurchschnitt laden"), 10);
            bool result;
            using (SqlConnection con = new SqlConnectionWrapper(Options.ConnectionString, IsolationLevel.Unspecified).Connection)
            {
                var whereStmt = $@"
                        is_activ = 1 and ix_user = {Options.UserId} and dbo.f_topdate(date_end) >= N'{AwgStart:yyyyMMdd}' and {GroupFilter.SqlCondition.Trim()} 
                   ";
                result = _driversWeekAverage.Refresh(con, _globalSettings, whereStmt, AwgStart, AwgStart.AddDays(7), Options.Reload, infoHandler, true, Options.TimeZoneId, Options.ShowUtc);
                SetInfo(infoHandler, TextResources.GetText(6022, "Wochendurchschnitt laden"), 80);
                if (result)
                {
                    var c = 0;
                    foreach (var driver in _drivers)
                    {
                        // Each driver triggers its own law lookup through PropItem, using the
                        // connection string and user id.
                        var law = GetLawOfDriver(driver.Key);
                        if (LawSettings.IsWeekAverageLaw(law, _globalSettings))
                            c = driver.MergeAwg(_driversWeekAverage, c);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Without Options.Reload, the cached vehicles are kept and false is returned, so vehicles
        /// alone don't trigger a rebuild.
        /// </summary>
        private async Task<bool> RefreshVehicleData()
        {
            if (!Options.Reload) return false;

            var vehicles = await  new TasksScheduleBuilder(Options.ConnectionString, _documentLoader).RunVehicleData(Options);
            _vehicles.Clear();
            foreach (var vehicle in vehicles)
            {
                _vehicles.Add(new TaskSchedule(this, vehicle, TasksParams.TaskType.Vehicle));
            }
            return true;
        }

        /// <summary>
        /// Follows the same Reload rule as vehicles, but the builder call here is synchronous.
        /// </summary>
        private bool RefreshCompanyCardData()
        {
            if (!Options.Reload) return false;

            var companyCards = new TasksScheduleBuilder(Options.ConnectionString, _documentLoader).RunCompanyData(Options);
            _companyCards.Clear();
            foreach (var companyCard in companyCards)
            {
                _companyCards.Add(new TaskSchedule(this, companyCard, TasksParams.TaskType.Company));
            }
            return true;
        }

        /// <summary>
        /// Time and any unlisted value both sort with TaskSchedule.Compare.
        /// </summary>
        private void ReSort()
        {
            switch (SortBy)
            {
                case TaskScheduleSortBy.Time:
                default:
                    Sort(TaskSchedule.Compare);
                    break;
                case TaskScheduleSortBy.Name:
                    Sort(TaskSchedule.CompareLabel);
                    break;
                case TaskScheduleSortBy.StatusAndName:
                    Sort(TaskSchedule.CompareStatusAndLabel);
                    break;
            }
        }

        /// <summary>
        /// The default law from the global settings is passed to PropItem.GetLawOfDriver with the
        /// driver key, connection string and user id.
        /// </summary>
        private GaltaFen.DataContract.Infringements.Laws GetLawOfDriver(long ixDriver)
        {
            return PropItem.GetLawOfDriver(ixDriver, Options.ConnectionString, Options.UserId,
                LawSettings.GetDefaultLaw(_globalSettings));
        }
    }
}
