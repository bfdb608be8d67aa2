/*
 * Builds the on-screen schedule for one driver, vehicle or company task. The constructor resets
 * all state, fills a header line with collection and expiry columns, and then appends one line for
 * each further check; every line is made of status items that carry a width and a date. Statuses
 * that the checks pass to SetGlobalStatus are ORed into a combined status and kept as per-severity
 * counts, minimum sort values and sums. Day counts are first scaled by SetGlobalDayStatus. Compare
 * and the legacy sortval read those tallies, filtered by which severities the parent list shows.
 * MergeAwg runs after construction with a cursor shared across schedules and adds the week-average
 * line.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.TPlus.Wrapper;
using System;
using System.Collections.Generic;
using System.Drawing;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.TaskSchedule
{
    /// <summary>
    /// After InitFromTask resets them, Lines and the global tallies only grow. Each per-line status
    /// field is copied from its line's Status at the moment that line is appended.
    /// </summary>
    public class TaskSchedule : IComparable<TaskSchedule>
    {
        /// <summary>
        /// Task kind chosen by the caller. It decides which lines the constructor builds, the
        /// vehicle or driver wording in SetRenew, and the first key in CompareLabel.
        /// </summary>
        private GaltaFen.DataContract.TasksParams.TaskType _source;
        /// <summary>
        /// ORed combination of every status passed to SetGlobalStatus, so it can hold Missed and
        /// Warn at once. CompareStatusAndLabel therefore masks single flags out of it.
        /// </summary>
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _globalStatus;
        /// <summary>
        /// Per-line statuses start as Skip in InitFromTask and stay Skip when their line is not
        /// built. The legacy int properties convert them with ToLegacyStatus.
        /// </summary>
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _headerStatus;
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _gapStatus;
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _vehicleLockStatus;
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _driverVerifyStatus;
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _driverLicenseVerifyStatus;
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _drvlicexpiryStatus;
        /// <summary>
        /// These two public fields are assigned only when their Bkfq line is actually added, and
        /// InitFromTask does not reset them.
        /// </summary>
        public GaltaFen.DataContract.TasksParams.TaskScheduleStatus DriverBkfqCardExpiryStatus;
        public GaltaFen.DataContract.TasksParams.TaskScheduleStatus DriverBkfqModulesNextStatus;
        private GaltaFen.DataContract.TasksParams.TaskScheduleStatus _avgStatus;
        public RectangleF? Pos;
        /// <summary>
        /// Supplies options, column widths, Today, the verify window, AwgStart and which severities
        /// are shown. It is dereferenced during construction, so it must not be null.
        /// </summary>
        private TaskScheduleList _parent;
        /// <summary>
        /// Per-severity tallies: how many Missed and Warn items were counted, the smallest sort
        /// value seen (the "max sort") and the sum of sort values. OK keeps only the smallest value
        /// and the sum, with no count.
        /// </summary>
        private int _globalMissedStatusCount;
        private int _globalMissedSumSort;
        private int _globalWarnStatusCount;
        private int _globalWarnSumSort;
        private int _globalOkSumSort;
        public Tasks CurrentTask { get; private set; }
        /// <summary>
        /// Task Id. It is the last tie-breaker in CompareLabel and the join key against Driverid in
        /// MergeAwg.
        /// </summary>
        public long Key => CurrentTask.Id;
        public string Label => CurrentTask.Label;
        public long? GroupId => CurrentTask.GroupId;
        public string GroupFullPath => CurrentTask.GroupFullPath;
        /// <summary>
        /// Drops everything up to and including the first '.'. For example, "A.B.C" gives "B.C".
        /// With no '.', IndexOf returns -1, so Remove(0, 0) keeps the whole path, and a null path
        /// gives "".
        /// </summary>
        public string GroupName => CurrentTask.GroupFullPath == null ? "" : CurrentTask.GroupFullPath.Remove(0, CurrentTask.GroupFullPath.IndexOf('.') + 1);
        public int type => (int)_source;
        /// <summary>
        /// Legacy single-number sort; see GetLegacySort for how status counts and the smallest sort
        /// value are packed into it.
        /// </summary>
        public long sortval => GetLegacySort();
        /// <summary>
        /// Legacy severity codes from ToLegacyStatus: 3 for Missed, 2 for Warn, 1 for Ok, 0
        /// otherwise.
        /// </summary>
        public int status => ToLegacyStatus(_headerStatus);
        public int gapStatus => ToLegacyStatus(_gapStatus);
        public int lockStatus => ToLegacyStatus(_vehicleLockStatus);
        public int verifyStatus => ToLegacyStatus(_driverVerifyStatus);
        /// <summary>
        /// Date shown on the verify line; set only by AddDriverVerifyLine.
        /// </summary>
        public DateTime? verifyLast { get; private set; }
        public GaltaFen.DataContract.TasksParams.TaskScheduleStatus licVerifyStatus => _driverLicenseVerifyStatus;
        /// <summary>
        /// Both stay null unless AddDriverLicenseVerifyLine passes its checks.
        /// </summary>
        public DateTime? licVerifyNextCheck { get; private set; }
        public int? licVerifyNextIn { get; private set; }
        public int drvlicexpiryStatus => ToLegacyStatus(_drvlicexpiryStatus);
        /// <summary>
        /// The card-expiry pair is set by AddDriverBkfqCardExpiry whenever the task has a card
        /// expiry, and the modules pair by AddDriverBkfqModulesTodo. A pair stays null when its
        /// method returns early.
        /// </summary>
        public DateTime? drvBkfqCardExpiry { get; private set; }
        public int? drvBkfqCardExpiryNextIn { get; private set; }
        public DateTime? drvBkfqModulesNext { get; private set; }
        public int? drvBkfqModulesNextIn { get; private set; }
        public int avgStatus => ToLegacyStatus(_avgStatus);
        public GaltaFen.DataContract.TasksParams.TaskScheduleStatus avgStatusEnum => _avgStatus;
        /// <summary>
        /// All avgN properties return null while _avgRows is null, which is the case before
        /// MergeAwg, with no rows, or with a stale last download. Otherwise index N is the N-th row
        /// merged for this driver, in table order.
        /// </summary>
        public int? avg0Year => _avgRows?[0].UptoY;
        public int? avg0Week => _avgRows?[0].UptoWk;
        public int? avg0LawWeekAverageMinutes => _avgRows?[0].LawWeekAverageMinutes;
        public int? avg1Year => _avgRows?[1].UptoY;
        public int? avg1Week => _avgRows?[1].UptoWk;
        public int? avg1WeekTargetMinutes => _avgRows?[1].WeekTargetMinutes;
        public int? avg1LawWeekTargetAverageMinutes => _avgRows?[1].LawWeekTargetAverageMinutes;
        public int? avg2Year => _avgRows?[2].UptoY;
        public int? avg2Week => _avgRows?[2].UptoWk;
        public int? avg2WeekTargetMinutes => _avgRows?[2].WeekTargetMinutes;
        public int? avg2LawWeekTargetAverageMinutes => _avgRows?[2].LawWeekTargetAverageMinutes;
        public int? avg3Year => _avgRows?[3].UptoY;
        public int? avg3Week => _avgRows?[3].UptoWk;
        public int? avg3WeekTargetMinutes => _avgRows?[3].WeekTargetMinutes;
        public int? avg3LawWeekTargetAverageMinutes => _avgRows?[3].LawWeekTargetAverageMinutes;
        public int? avg4Year => _avgRows?[4].UptoY;
        public int? avg4Week => _avgRows?[4].UptoWk;
        public int? avg4WeekTargetMinutes => _avgRows?[4].WeekTargetMinutes;
        public int? avg4LawWeekTargetAverageMinutes => _avgRows?[4].LawWeekTargetAverageMinutes;

        public int CompareTo(TaskSchedule other) => Compare(this, other);

        /// <summary>
        /// Ascending order. GlobalStatusSort is negative and grows with problem counts: one missed
        /// item (-1000000) sorts before five warnings (-5000). Ties fall to the smallest sort
        /// value, then the sum, then type, label and key.
        /// </summary>
        public static int Compare(TaskSchedule a, TaskSchedule b)
        {
            int result = a.GlobalStatusSort.CompareTo(b.GlobalStatusSort);
            if (result == 0)
                result = a.GlobalMaxSort.CompareTo(b.GlobalMaxSort);
            if (result == 0)
                result = a.GlobalSumSort.CompareTo(b.GlobalSumSort);
            if (result == 0)
                result = CompareLabel(a, b);

            return result;
        }

        public int CompareStatusAndLabelTo(TaskSchedule other)
            => CompareStatusAndLabel(this, other);

        /// <summary>
        /// Looks only at whether Missed or Warn is present in _globalStatus, not at how many items
        /// carried them. The negation puts schedules that have the flag first.
        /// </summary>
        public static int CompareStatusAndLabel(TaskSchedule a, TaskSchedule b)
        {
            // Each masked value is either Missed or zero, so this step only separates "has Missed"
            // from "has none".
            int result = -((a._globalStatus & TasksParams.TaskScheduleStatus.Missed)).CompareTo(b._globalStatus & TasksParams.TaskScheduleStatus.Missed);
            if (result == 0)
                result = -((a._globalStatus & TasksParams.TaskScheduleStatus.Warn)).CompareTo(b._globalStatus & TasksParams.TaskScheduleStatus.Warn);
            if (result == 0)
                result = CompareLabel(a, b);
            return result;
        }

        public int CompareLabelTo(TaskSchedule other) => CompareLabel(this, other);

        /// <summary>
        /// Orders by task type, then label under invariant culture, then Id. Two tasks with equal
        /// type and label therefore still get a stable order.
        /// </summary>
        public static int CompareLabel(TaskSchedule a, TaskSchedule b)
        {
            int result = a.type.CompareTo(b.type);
            if (result == 0)
                result = string.Compare(a.Label, b.Label, StringComparison.InvariantCulture);
            if (result == 0)
                result = a.Key.CompareTo(b.Key);
            return result;
        }

        public TasksParams.TaskType Source => _source;

        /// <summary>
        /// int.MaxValue means no sort value has been tallied yet. GlobalMaxSort returns it
        /// unchanged when nothing of a shown severity was recorded.
        /// </summary>
        private int _globalMissedMaxSort = int.MaxValue;
        private int _globalWarnMaxSort = int.MaxValue;
        private int _globalOkMaxSort = int.MaxValue;
        /// <summary>
        /// Week-average rows for this driver. MergeAwg fills it and sets it back to null when no
        /// usable rows remain.
        /// </summary>
        private List<DriverWeekAverageLawRow> _avgRows { get; set; }

        /// <summary>
        /// Builds the header line column by column, and then the extra lines for the task kind; the
        /// item order on the header line follows the call order below. Any source other than the
        /// three listed gets only the reset and no header line.
        /// </summary>
        public TaskSchedule(TaskScheduleList parent, Tasks task, TasksParams.TaskType source)
        {
            // Must be assigned before InitFromTask, which reads _parent.Options.
            _parent = parent;
            CurrentTask = task;
            InitFromTask(task, source);
            TaskScheduleLine headerLine = new TaskScheduleLine();
            // The leading label item uses Skip, so it never affects the tallies. Its date falls
            // back to Today when the task was never collected.
            headerLine.Add(new TaskScheduleItem(TasksParams.TaskScheduleStatus.Skip, task.Label, 0, task.LastCollection ?? _parent.Today));

            switch (source)
            {
                case TasksParams.TaskType.Driver:
                    SetNextCollection(headerLine, task, _parent.Options.DriverMissedDays, _parent.Options.DriverWarnDays, _parent.Options.ShowDriverArchive);
                    SetRenew(task, headerLine, _parent.Options.DriverWarnValidDays, _parent.Options.ShowDriverRenew, false);
                    // The licence-expiry status is written straight into _drvlicexpiryStatus
                    // through the ref parameter.
                    SetRenew(task, task.DriverLicenseExpiry, headerLine, _parent.Options.DrvLicExpiryWarnDays, _parent.Options.ShowDrvlicexpiry, ref _drvlicexpiryStatus);
                    AddHeaderLine(headerLine);
                    AddGapLine(task, _parent.Options.ShowDriverArchiveGaps);
                    // The driver-only lines follow in this order: gaps, verification, licence
                    // checks, qualification card, modules, documents.
                    AddDriverVerifyLine(task, _parent.Options.ShowDriverVerifyMask);
                    AddDriverLicenseVerifyLine(task, _parent.Options.ShowDriverLicenseControl);
                    AddDriverBkfqCardExpiry(task);
                    AddDriverBkfqModulesTodo(task);
                    AddDocumentExpiry(task);
                    break;

                case TasksParams.TaskType.Vehicle:
                    SetNextCollection(headerLine, task, _parent.Options.VehicleMissedDays, _parent.Options.VehicleWarnDays, _parent.Options.ShowVehicleArchive);
                    SetRenew(task, headerLine, _parent.Options.VehicleWarnValidDays, _parent.Options.ShowVehicleCalibration);
                    // Passing isDummyLine makes the expiry null, so this call only adds two "-"
                    // placeholders with Skip status. That gives the vehicle header as many column
                    // slots as a driver's two expiry calls.
                    SetRenew(task, headerLine, 0, false, true);
                    AddHeaderLine(headerLine);
                    AddGapLine(task, _parent.Options.ShowVehicleArchiveGaps);
                    AddVehicleLockLine(task, _parent.Options.ShowVehicleCompanyLocks);
                    AddDocumentExpiry(task);
                    break;

                case TasksParams.TaskType.Company:
                    SetNextCollection(headerLine, task, _parent.Options.CompanyCardMissedDays, _parent.Options.CompanyCardWarnDays, _parent.Options.ShowCompany);
                    // The company card uses CompanyCardWarnDays and ShowCompany both for its
                    // collection and for its validity column.
                    SetRenew(task, task.ValidUntil, headerLine, _parent.Options.CompanyCardWarnDays, _parent.Options.ShowCompany, false);
                    SetRenew(task, headerLine, 0, false, true);
                    AddHeaderLine(headerLine);
                    break;
            }
        }

        /// <summary>
        /// Merge-join over a table whose rows are walked by ascending Driverid, starting at
        /// avgPointer. Rows with a smaller id are stepped over, rows equal to Key are kept, and the
        /// walk stops at the first larger id. The returned cursor lets the next schedule, with a
        /// larger Key, continue where this one stopped.
        /// </summary>
        public int MergeAwg(DriverWeekAverageLawTbl _driversWeekAverage, int avgPointer)
        {
            // Replaces any rows from an earlier call.
            _avgRows = new List<DriverWeekAverageLawRow>();
            // A task never collected gets MinValue, so if it has rows it always falls into the
            // stale-download branch.
            DateTime lastCollection = CurrentTask.LastCollection ?? DateTime.MinValue;

            while (avgPointer < _driversWeekAverage.Count)
            {
                DriverWeekAverageLawRow driverWeekAverageLawRow = _driversWeekAverage[avgPointer];
                if (driverWeekAverageLawRow.Driverid >= Key)
                {
                    // Leaving the pointer on the first row of the next driver is what makes the
                    // returned value reusable.
                    if (driverWeekAverageLawRow.Driverid > Key)
                        break;

                    _avgRows.Add(driverWeekAverageLawRow);
                }

                ++avgPointer;
            }

            TasksParams.TaskScheduleStatus st = TasksParams.TaskScheduleStatus.Skip;
            TaskScheduleLine awgLine = new TaskScheduleLine();
            string txt = "_";
            string toolTipText = "";
            // _avgRows was just created, so this tests for an empty result and never for null. No
            // rows yields a Skip status that adds nothing to the global tallies.
            if (_avgRows?.Count < 1)
            {
                st = TasksParams.TaskScheduleStatus.Skip;
                SetGlobalStatus(st);
                txt = TextResources.GetText(5919, "Wochendurchschnitt: ungenügend Archivierte Daten vorhanden.",  ToStr(_parent.AwgStart));
                awgLine.Add(new TaskScheduleItem(st, txt, 0, _parent.AwgStart));
                _avgRows = null;
            }
            else if (lastCollection < DateTime.Now.AddDays(-14.0))
            {
                st = TasksParams.TaskScheduleStatus.Warn;
                SetGlobalStatus(st);
                txt = TextResources.GetText(9103, "Wochendurchschnitt: Keine Berechnung möglich, der Letzte Download erfolgte vor {0} Wochen",  ((DateTime.Now - lastCollection).Days / 7));
                awgLine.Add(new TaskScheduleItem(st, txt, 0, _parent.AwgStart));
                _avgRows = null;
            }
            else
            {
                // Width of each week item: the icon and HH:MM columns plus a fixed 130.
                int num = _parent.IconWidth + _parent.HhmmWidth + 130;
                for (int index = 0; index < _avgRows.Count; ++index)
                {
                    DriverWeekAverageLawRow avgRow = _avgRows[index];
                    st = TasksParams.TaskScheduleStatus.Ok;
                    // A negative law reserve means the average is already exceeded. The item
                    // becomes Missed, and the raw reserve minutes become its sort value, so larger
                    // overruns rank earlier.
                    if (avgRow.LawReserveMinutes < 0)
                    {
                        st = TasksParams.TaskScheduleStatus.Missed;
                        toolTipText = TextResources.GetText(9094, "Der Wochendurchschnitt von {0} überschreitet in KW{1} den zulässige Wochendurchschnitt von {2} bereits um {3} Arbeitsstunden.",  EntityRow.ToHHMM(avgRow.LawWeekAverageMinutes), avgRow.UptoWk, EntityRow.ToHHMM(2880), EntityRow.ToHHMM(avgRow.LawTargetReserveMinutes));
                    }
                    else if (avgRow.WeekLawMinutes < 2880)
                    {
                        st = TasksParams.TaskScheduleStatus.Warn;
                        toolTipText = TextResources.GetText(9095, "Vom {0:d}, bis Ende KW{1} sind nur noch {2} zusätzliche Arbeitsstunden zulässig um den gesetzlichen Wochendurchschnitt von {3} einzuhalten!",  lastCollection, avgRow.UptoWk, EntityRow.ToHHMM(avgRow.LawTargetReserveMinutes), EntityRow.ToHHMM(2880));
                    }
                    else
                    {
                        toolTipText = TextResources.GetText(9096, "Vom {0:d}, bis Ende KW{1} sind noch {2} zusätzliche Arbeitsstunden zulässig um den gesetzlichen Wochendurchschnitt von {3} einzuhalten!",  lastCollection, avgRow.UptoWk, EntityRow.ToHHMM(avgRow.LawTargetReserveMinutes), EntityRow.ToHHMM(2880));
                    }
                    // The first row also gets a Skip caption item ahead of the per-week items.
                    if (index == 0)
                    {
                        txt = TextResources.GetText(9097, "Wochendurchschnitt, Verbleibende Arbeitszeit ab dem letztem Download vom {0:d}:",  lastCollection);
                        awgLine.Add(new TaskScheduleItem(TasksParams.TaskScheduleStatus.Skip, txt, 0, _parent.Today));
                    }
                    txt = TextResources.GetText(9104, "| - bis Ende Kw{0}: {1} ",  avgRow.UptoWk, EntityRow.ToHHMM(avgRow.LawTargetReserveMinutes));
                    // For a week that is only partly archived, the time already archived is put in
                    // front of the tooltip.
                    if (!avgRow.WeekIsFullyArchived && avgRow.LocalPaidMinutes > 0)
                        toolTipText = TextResources.GetText(9098, "In dieser Woche bereits archivierte Arbeitszeit: {0}.",  EntityRow.ToHHMM(avgRow.LocalPaidMinutes)) + "\n" + toolTipText;
                    TaskScheduleItem taskScheduleItem = new TaskScheduleItem(st, txt, num, avgRow.Upto_date, toolTipText);
                    awgLine.Add(taskScheduleItem);
                    // Reserve minutes are passed raw, not day-scaled, so they compare against
                    // day-scaled values on the other lines; see SetGlobalDayStatus.
                    SetGlobalStatus(st, avgRow.LawReserveMinutes);
                }
            }
            // The week-average line is appended after everything the constructor added, so it is
            // always the last line.
            _avgStatus = awgLine.Status;
            Lines.Add(awgLine);
            return avgPointer;
        }

        /// <summary>
        /// Hit test over lines laid out top to bottom and items left to right. The code relies on
        /// that order rather than testing the full rectangles.
        /// </summary>
        public TaskScheduleItem GetItemAt(Point pos)
        {
            foreach (TaskScheduleLine line in Lines)
            {
                var linePos = line.Pos;
                // Lines without a Pos are skipped. The first line whose bottom is at or below the
                // point's Y is searched.
                if (linePos != null && !(linePos.Value.Bottom < pos.Y))
                {
                    foreach (TaskScheduleItem taskScheduleItem in line)
                    {
                        // Returns the first item whose right edge reaches X. If none does, the
                        // search continues with the later lines.
                        if (!(taskScheduleItem.Pos.Value.Right < pos.X))
                            return taskScheduleItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both ToStr overloads print "-" for a missing value, which keeps empty columns visible.
        /// </summary>
        public static string ToStr(DateTime? d) => !d.HasValue ? "-" : d.Value.ToShortDateString();

        public static string ToStr(int? d) => !d.HasValue ? "-" : d.Value.ToString();

        public override string ToString()
            => $"{_source} {Label};{Key} {_globalStatus};{GlobalStatusSort};{GlobalMaxSort};{GlobalSumSort}";

        /// <summary>
        /// Created in InitFromTask before any line is added.
        /// </summary>
        public TaskScheduleLines Lines { get; set; }

        /// <summary>
        /// Adds the next-collection, last-collection, remaining-days and last-event columns to the
        /// header line. When show is false the status becomes Skip, so nothing is tallied globally.
        /// </summary>
        private void SetNextCollection(
          TaskScheduleLine line,
          Tasks task,
          int missedDays,
          int warnDays,
          bool show)
        {
            TasksParams.TaskScheduleStatus st = TasksParams.TaskScheduleStatus.Skip;

            // Returns the last collection date and, through the out parameters, the rule status,
            // due date, limit date, days until due and a fallback text.
            DateTime? lastCollectionDate = TasksRules.CalcNextCollection(task, missedDays, warnDays, out TasksParams.TaskScheduleStatus ruleStatus, out DateTime? dueDate, out DateTime? limitDate, out int? daysUntilDue, out string infoText);
            st = ruleStatus;

            // When hidden, the columns are still added so the layout stays the same, but with Skip
            // status nothing is tallied.
            if (!show)
                st = TasksParams.TaskScheduleStatus.Skip;

            if (lastCollectionDate.HasValue)
            {
                line.Add(new TaskScheduleItem(TasksParams.TaskScheduleStatus.Skip, ToStr(lastCollectionDate), _parent.DateWidth, lastCollectionDate.Value));
                // When the last collection lies before the limit date (the end date), the due date
                // and the days left are shown with the rule's status, and the days feed the global
                // sort. Otherwise the item is marked OK and infoText spans the due-date and days
                // columns.
                if (lastCollectionDate.Value < limitDate)
                {
                    line.Add(new TaskScheduleItem(st, ToStr(dueDate), _parent.DateWidth + _parent.IconWidth, lastCollectionDate.Value));
                    line.Add(TaskScheduleItem.NewItemRightAlign(TasksParams.TaskScheduleStatus.Skip, ToStr(daysUntilDue), _parent.NumberWidth, lastCollectionDate.Value));
                    if (show)
                    {
                        // Days until due go through SetGlobalDayStatus. For example, 3 days
                        // becomes 3 * 1440 - 1000000 = -995680. Without a day count nothing is
                        // tallied.
                        if (daysUntilDue.HasValue)
                            SetGlobalDayStatus(st, daysUntilDue.Value);
                    }
                }
                else
                {
                    if (show)
                        st = SetGlobalStatus(TasksParams.TaskScheduleStatus.Ok);
                    line.Add(new TaskScheduleItem(st, infoText, _parent.DateWidth + _parent.IconWidth + _parent.NumberWidth, lastCollectionDate.Value));
                }
            }
            else
            {
                // With no last collection, three "-" placeholders keep the column layout
                // identical.
                line.Add(new TaskScheduleItem(TasksParams.TaskScheduleStatus.Skip, "-", _parent.DateWidth, _parent.Today));
                line.Add(new TaskScheduleItem(st, "-", _parent.DateWidth + _parent.IconWidth, _parent.Today));
                line.Add(TaskScheduleItem.NewItemRightAlign(TasksParams.TaskScheduleStatus.Skip, "-", _parent.NumberWidth, _parent.Today));
            }
            // The last-event column is added in both branches, making four columns in every case.
            line.Add(new TaskScheduleItem(TasksParams.TaskScheduleStatus.Skip, ToStr(task.LastEvent), _parent.DateWidth, lastCollectionDate ?? _parent.Today));
        }

        /// <summary>
        /// Expiry comes from task.ValidUntil unless isDummyLine forces null, which yields "-"
        /// placeholders. The resulting status is discarded; only the day count is returned.
        /// </summary>
        private int? SetRenew(
          Tasks task,
          TaskScheduleLine line,
          int warnDays,
          bool show,
          bool isDummyLine = false)
        {
            TasksParams.TaskScheduleStatus status = TasksParams.TaskScheduleStatus.Skip;

            var tt = task;
            var ff = isDummyLine ? null : task.ValidUntil;
            var ren = SetRenew(tt, ff, line, warnDays, show, ref status);
            return ren;
        }

        /// <summary>
        /// Same as the ref overload, but the status it produces is thrown away.
        /// </summary>
        private int? SetRenew(
          Tasks task,
          DateTime? expiry,
          TaskScheduleLine line,
          int warnDays,
          bool show,
          bool isDummyLine = false)
        {
            TasksParams.TaskScheduleStatus status = TasksParams.TaskScheduleStatus.Skip;
            return SetRenew(task, expiry, line, warnDays, show, ref status);
        }

        /// <summary>
        /// Adds an expiry-date column and a days-left column, or one wider text item when no day
        /// count comes back. The status is reported through the ref parameter and tallied only when
        /// show is true.
        /// </summary>
        private int? SetRenew(
          Tasks task,
          DateTime? expiry,
          TaskScheduleLine line,
          int warnDays,
          bool show,
          ref TasksParams.TaskScheduleStatus status)
        {
            // Reset first, so the caller's field ends up as Skip whenever the line is hidden or
            // the expiry is unusable.
            status = TasksParams.TaskScheduleStatus.Skip;
            int? daysLeft = new int?();

            // Expiry values not strictly between the two bounds are treated as missing and produce
            // placeholders.
            if (expiry.HasValue && expiry.Value > new DateTime(1970, 1, 1) && expiry.Value < new DateTime(2200, 1, 1))
            {
                // Days left are computed against task.DateEnd.
                daysLeft = TasksRules.CalcNumDaysLeftUntilExpiration(expiry.Value, task.DateEnd);
                if (daysLeft.HasValue)
                {
                    if (show)
                        status = SetStatusFromDays(daysLeft.Value, warnDays);
                    line.Add(new TaskScheduleItem(status, ToStr(expiry), _parent.DateWidth + _parent.IconWidth, task.LastEvent ?? _parent.Today));
                    line.Add(TaskScheduleItem.NewItemRightAlign(TasksParams.TaskScheduleStatus.Skip, ToStr(daysLeft), _parent.NumberWidth, task.LastEvent ?? _parent.Today));
                }
                else
                {
                    // With no day count, the item is shown as Ok with a text spanning both
                    // columns, wording it for vehicles or for everything else.
                    if (show)
                        status = SetGlobalStatus(TasksParams.TaskScheduleStatus.Ok);
                    string nextText = _source == TasksParams.TaskType.Vehicle ? TextResources.GetText(5932, "nach Außerbetriebnahme") : TextResources.GetText(5933, "nach Austritt");
                    line.Add(new TaskScheduleItem(status, nextText, _parent.DateWidth + _parent.IconWidth + _parent.NumberWidth, task.LastEvent ?? _parent.Today));
                }
                return daysLeft;
            }

            line.Add(new TaskScheduleItem(status, "-", _parent.DateWidth + _parent.IconWidth, task.LastEvent ?? _parent.Today));
            line.Add(TaskScheduleItem.NewItemRightAlign(TasksParams.TaskScheduleStatus.Skip, "-", _parent.NumberWidth, task.LastEvent ?? _parent.Today));
            return daysLeft;
        }

        /// <summary>
        /// Must run after all header columns are added, so the captured status covers all of them.
        /// </summary>
        private void AddHeaderLine(TaskScheduleLine headerLine)
        {
            _headerStatus = headerLine.Status;
            Lines.Add(headerLine);
        }

        private void AddGapLine(Tasks task, bool show)
        {
            if (!show)
                return;

            if (task.LastGapStart.HasValue && task.LastGapEnd.HasValue)
            {
                // Days from today to the gap end, which is negative for a past gap. A gap that
                // ended 5 days ago gives -5, scaled to -1007200.
                int sort = (task.LastGapEnd.Value - DateTime.Today).Days;
                TasksParams.TaskScheduleStatus taskScheduleStatus = SetGlobalDayStatus(TasksParams.TaskScheduleStatus.Missed, sort);
                string txt = TextResources.GetText(5123, "Archivierungslücke: {0} - {1}", ToStr(task.LastGapStart.Value), ToStr(task.LastGapEnd.Value));
                TaskScheduleLine taskScheduleLine = new TaskScheduleLine();
                taskScheduleLine.Add(new TaskScheduleItem(taskScheduleStatus, txt, 0, task.LastCollection ?? task.LastGapEnd.Value));
                _gapStatus = taskScheduleLine.Status;
                Lines.Add(taskScheduleLine);
            }
            // The missing-data line is independent of the gap line and, when present, overwrites
            // _gapStatus. Its Missed status goes into the line only, with no global tally call.
            if (!task.LastMissingDay.HasValue)
                return;

            TasksParams.TaskScheduleStatus st = TasksParams.TaskScheduleStatus.Missed;
            string missingDataText = TextResources.GetText(9099, "Letzte fehlende Fahrzeugdaten durch einen Signaturfehler: {0}", ToStr(task.LastMissingDay.Value));
            TaskScheduleLine missingDataLine = new TaskScheduleLine();
            // The item date falls back from the last collection to the gap end and then to Today.
            missingDataLine.Add(new TaskScheduleItem(st, missingDataText, 0, task.LastCollection ?? task.LastGapEnd ?? _parent.Today));
            _gapStatus = missingDataLine.Status;
            Lines.Add(missingDataLine);
        }

        private void AddVehicleLockLine(Tasks task, bool show)
        {
            // Needs both the option and a lock date; nothing is added otherwise.
            if (!show || !task.LockDate.HasValue)
                return;
            string lockDetails = null;
            // LockBy holds a stored company-locks record, which is parsed here to build the detail
            // text.
            if (task.LockBy != null)
            {
                // The stored lock record carries no generation: read in the first-generation layout.
                VuCompanyLocksRecord vuCompanyLocksRecord = new VuCompanyLocksRecord(new BsBufferItem(task.LockBy), DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Gen1);
                // A lock-out time in year 2106 or later is shown as an open lock, "> lock-in
                // date", instead of a range.
                if (vuCompanyLocksRecord.LockOutTime.Year < 2106)
                    lockDetails = $"{vuCompanyLocksRecord.CompanyCardNumber.FullCardNumber.CardNumber} {vuCompanyLocksRecord.CompanyCardNumber.FullCardNumber.CardIssuingMemberState} {vuCompanyLocksRecord.CompanyName} {ToStr(vuCompanyLocksRecord.LockInTime)}-{ToStr(vuCompanyLocksRecord.LockOutTime)} {vuCompanyLocksRecord.CompanyAddress}";
                else
                    lockDetails = $"{vuCompanyLocksRecord.CompanyCardNumber.FullCardNumber.CardNumber} {vuCompanyLocksRecord.CompanyCardNumber.FullCardNumber.CardIssuingMemberState} {vuCompanyLocksRecord.CompanyName} > {ToStr(vuCompanyLocksRecord.LockInTime)} {vuCompanyLocksRecord.CompanyAddress}";
            }
            string lockText;
            TasksParams.TaskScheduleStatus st;
            // LockEver > 0 means Missed. A lock dated from the day before the last event's date
            // onward, or no last event at all, means Warn. An older lock is Ok. For example, a
            // lock two days before the last event's date gives Ok.
            if (task.LockEver > 0)
            {
                st = TasksParams.TaskScheduleStatus.Missed;
                lockText = lockDetails == null ? TextResources.GetText(5129, "Unternehmenssperre? Keine Fahrdaten obwohl gefahrene km gespeichert wurden") : TextResources.GetText(5934, "Durchgehende Unternehmenssperre von: {0}", lockDetails);
            }
            else if (!task.LastEvent.HasValue || (task.LockDate.HasValue && task.LockDate.Value >= task.LastEvent.Value.Date.AddDays(-1.0)))
            {
                st = TasksParams.TaskScheduleStatus.Warn;
                lockText = lockDetails == null ? TextResources.GetText(5951, "Unternehmenssperre? Seit dem {0} keine Fahrdaten obwohl gefahrene km gespeichert wurden", ToStr(task.LockDate)) : TextResources.GetText(5935, "Aktive Unternehmenssperre seit dem {0} von: {1}", ToStr(task.LockDate), lockDetails);
            }
            else
            {
                st = TasksParams.TaskScheduleStatus.Ok;
                lockText = lockDetails == null ? TextResources.GetText(5125, "Unternehmenssperre? Am {0} keine Fahrdaten obwohl gefahrene km gespeichert wurden", ToStr(task.LockDate)) : TextResources.GetText(5952, "Keine Daten am {0} wegen Unternehmenssperre von: {1}", ToStr(task.LockDate), lockDetails);
            }
            // Days from today to the lock date, day-scaled before tallying, so more recent locks
            // get larger sort values.
            int lockDays = (task.LockDate.Value.Date - DateTime.Today).Days;
            TasksParams.TaskScheduleStatus taskScheduleStatus = SetGlobalDayStatus(st, lockDays);
            TaskScheduleLine taskScheduleLine = new TaskScheduleLine();
            taskScheduleLine.Add(new TaskScheduleItem(taskScheduleStatus, lockText, 0, task.LastCollection ?? task.LastGapEnd));
            _vehicleLockStatus = taskScheduleLine.Status;
            Lines.Add(taskScheduleLine);
        }

        private void AddDriverVerifyLine(Tasks task, bool show)
        {
            if (!show)
                return;

            // The verify window is the overlap of the parent's window and the task's employment
            // dates: the later start and the earlier end.
            DateTime firstVerifyDay = _parent.DriverVerifyStart > (task.DateStart ?? DateTime.MinValue)
                ? _parent.DriverVerifyStart : task.DateStart.Value;

            DateTime lastVerifyDay = _parent.DriverVerifyEnd < (task.DateEnd ?? DateTime.MaxValue)
                ? _parent.DriverVerifyEnd : task.DateEnd.Value;

            TasksParams.TaskScheduleStatus st = TasksParams.TaskScheduleStatus.Ok;
            string txt = TextResources.GetText(5248, "Fahrerdaten verifiziert");
            // sort collects negative day counts, so more unverified days give a smaller value and
            // an earlier rank.
            int sort = 0;
            if (task.VerifyGapStart.HasValue && task.VerifyGapEnd.HasValue)
            {
                // A gap running 10 days from start to end adds -10.
                sort += (task.VerifyGapStart.Value - task.VerifyGapEnd.Value).Days;
                st = TasksParams.TaskScheduleStatus.Warn;
                verifyLast = task.VerifyGapEnd.Value;
                txt = TextResources.GetText(5861, "Fahrerdaten noch nicht verifiziert zwischen dem {0} und {1}", ToStr(task.VerifyGapStart.Value), ToStr(task.VerifyGapEnd));
            }

            if (!task.VerifyLogEnd.HasValue)
            {
                // With no verify log, the whole window counts. A 30-day window adds -30.
                sort += (firstVerifyDay - lastVerifyDay).Days;
                st = TasksParams.TaskScheduleStatus.Warn;
                verifyLast = lastVerifyDay;
                txt = TextResources.GetText(5247, "Fahrerdaten verifizieren");
            }
            else
            {
                if (task.VerifyLogEnd.Value < lastVerifyDay)
                {
                    sort += (task.VerifyLogEnd.Value - lastVerifyDay).Days;
                    st = TasksParams.TaskScheduleStatus.Warn;
                    verifyLast = lastVerifyDay;
                }
                else
                {
                    // This changes the caller's task: a log end that reaches the window end is
                    // cleared so the text below leaves it out. The start is handled the same way
                    // further down.
                    task.VerifyLogEnd = new DateTime?();
                }
                // A null log start compares as false here, so it goes to the else branch and stays
                // null.
                if (task.VerifyLogStart > firstVerifyDay)
                {
                    sort += (firstVerifyDay - task.VerifyLogStart.Value).Days;
                    st = TasksParams.TaskScheduleStatus.Warn;
                    if (!verifyLast.HasValue)
                        verifyLast = task.VerifyLogStart;
                }
                else
                    task.VerifyLogStart = new DateTime?();

                // The text depends on which log bounds survived the clearing above. If both were
                // cleared, the earlier text stays.
                if (task.VerifyLogStart.HasValue && task.VerifyLogEnd.HasValue)
                    txt = TextResources.GetText(5249, "Fahrerdaten letztmals verifiziert vom {0} bis {1}", ToStr(task.VerifyLogStart), ToStr(task.VerifyLogEnd));
                else if (task.VerifyLogStart.HasValue)
                    txt = TextResources.GetText(5250, "Fahrerdaten letztmals verifiziert ab {0}", ToStr(task.VerifyLogStart));
                else if (task.VerifyLogEnd.HasValue)
                    txt = TextResources.GetText(5251, "Fahrerdaten letztmals verifiziert bis {0}", ToStr(task.VerifyLogEnd));
            }

            // Changed data overrides everything above: the status becomes Missed and sort is
            // replaced, not added to.
            if (task.VerifyChangeStart.HasValue && task.VerifyChangeEnd.HasValue)
            {
                sort = (task.VerifyChangeStart.Value - task.VerifyChangeEnd.Value).Days;
                st = TasksParams.TaskScheduleStatus.Missed;
                if (!verifyLast.HasValue || verifyLast.Value < task.VerifyChangeEnd.Value)
                    verifyLast = task.VerifyChangeEnd.Value;
                txt += TextResources.GetText(5252, ", geänderte oder neue Daten vom {0} bis {1}", ToStr(task.VerifyChangeStart.Value), ToStr(task.VerifyChangeEnd.Value));
            }
            // Falls back to the window end so the item always has a date.
            if (!verifyLast.HasValue)
                verifyLast = lastVerifyDay;
            // sort is passed in days, without the scaling of SetGlobalDayStatus.
            TasksParams.TaskScheduleStatus globalStatus = SetGlobalStatus(st, sort);
            TaskScheduleLine taskScheduleLine = new TaskScheduleLine();
            taskScheduleLine.Add(new TaskScheduleItem(globalStatus, txt, 0, verifyLast.Value));
            _driverVerifyStatus = taskScheduleLine.Status;
            Lines.Add(taskScheduleLine);
        }

        private void AddDriverLicenseVerifyLine(Tasks task, bool show)
        {
            // Needs a check interval and at least one configured check; a null check count counts
            // as zero.
            if (!show || !task.LicVerifyCheckInterval.HasValue)
                return;
            int? licVerifyChecks = task.LicVerifyChecks;
            if (!(licVerifyChecks.GetValueOrDefault() > 0))
                return;

            if (task.LicVerifyLastCheck.HasValue)
            {
                DateTime date = task.LicVerifyLastCheck.Value.Date;
                // Next check is the last check's date plus the interval. A check 10 days ago with
                // a 30-day interval gives 20 days from today.
                licVerifyNextCheck = date.AddDays(task.LicVerifyCheckInterval.Value);
            }
            else
                licVerifyNextCheck = DateTime.Today;

            TimeSpan timeSpan = licVerifyNextCheck.Value - DateTime.Today;
            licVerifyNextIn = timeSpan.Days;

            int sort = licVerifyNextIn ?? -1000;
            // Tallied with day scaling through SetStatusFromDays.
            TasksParams.TaskScheduleStatus st = SetStatusFromDays(sort, _parent.Options.LicenseWarnDays);

            string txt = TextResources.GetText(5936, "Nachste Führerscheinkontrolle in {0} Tagen am {1}", ToStr(licVerifyNextIn), ToStr(licVerifyNextCheck));

            TaskScheduleLine taskScheduleLine = new TaskScheduleLine();

            taskScheduleLine.Add(new TaskScheduleItem(st, txt, 0, task.LicVerifyLastCheck ?? _parent.Today));
            _driverLicenseVerifyStatus = taskScheduleLine.Status;
            Lines.Add(taskScheduleLine);
        }

        private void AddDriverBkfqCardExpiry(Tasks task)
        {
            if (!task.DriverBkfqCardExpiry.HasValue)
                return;
            drvBkfqCardExpiry = task.DriverBkfqCardExpiry;
            // TimeSpan.Days truncates toward zero. 36 hours left gives 1, and 12 hours past gives
            // 0.
            drvBkfqCardExpiryNextIn = drvBkfqCardExpiry.Value.Subtract(DateTime.Now).Days;
            TasksParams.TaskScheduleStatus taskScheduleStatus = SetStatusFromDays(drvBkfqCardExpiryNextIn ?? -1000, _parent.Options.BKFQCardExpirationDateWarnDays);
            // Only Missed or Warn produce a line. An Ok status from SetStatusFromDays has already
            // been tallied with its sort value.
            switch (taskScheduleStatus)
            {
                case TasksParams.TaskScheduleStatus.Missed:
                case TasksParams.TaskScheduleStatus.Warn:
                    string txt = "";
                    // The compilation flag picks between the two wordings of the qualification
                    // card.
                    if (CompilationFlags.IsObrebex)
                        txt = TextResources.GetText(9100, "Fähigkeitsausweis (Fahrerqualifizierungsnachweis) läuft in {0} Tagen am {1} ab", ToStr(drvBkfqCardExpiryNextIn), ToStr(drvBkfqCardExpiry));
                    else
                        txt = TextResources.GetText(9101, "Fahrerqualifizierungsnachweis läuft in {0} Tagen am {1} ab", ToStr(drvBkfqCardExpiryNextIn), ToStr(drvBkfqCardExpiry));
                    TaskScheduleLine taskScheduleLine = new TaskScheduleLine();
                    taskScheduleLine.Add(new TaskScheduleItem(taskScheduleStatus, txt, 0, task.DriverBkfqCardExpiry ?? _parent.Today));
                    DriverBkfqCardExpiryStatus = taskScheduleStatus;
                    Lines.Add(taskScheduleLine);
                    break;
            }
        }

        private void AddDriverBkfqModulesTodo(Tasks task)
        {
            if (!task.DriverBkfqModulesTodo.HasValue || !task.DriverBkfqModulesTodoNext.HasValue || !task.DriverBkfqModulesTodoWarnMonths.HasValue)
                return;
            // A count of zero means nothing is to do, so no line is added.
            if (task.DriverBkfqModulesTodo == 0)
                return;
            drvBkfqModulesNext = task.DriverBkfqModulesTodoNext;
            drvBkfqModulesNextIn = drvBkfqModulesNext.Value.Subtract(DateTime.Now).Days;
            // Integer division. 180 days left with 3 modules gives 60 days per module.
            int daysPerModule = drvBkfqModulesNextIn.Value / task.DriverBkfqModulesTodo.Value;
            TasksParams.TaskScheduleStatus dom = TasksParams.TaskScheduleStatus.Ok;
            bool isWarn = false;
            if (daysPerModule > 0)
            {
                // Months are taken as 30 days. With 3 warn months the limit is 90 days, so 60 days
                // per module warns.
                if (TimeSpan.FromDays(daysPerModule) < new TimeSpan(30 * task.DriverBkfqModulesTodoWarnMonths.Value, 0, 0, 0, 0))
                {
                    dom = TasksParams.TaskScheduleStatus.Warn;
                    isWarn = true;
                }
            }
            // Outside the warning case, a passed due date makes it Missed.
            if (!isWarn)
            {
                if (task.DriverBkfqModulesTodoNext < DateTime.Now)
                    dom = TasksParams.TaskScheduleStatus.Missed;
            }
            // This status goes only into the line and DriverBkfqModulesNextStatus; no global tally
            // call is made for it.
            switch (dom)
            {
                case TasksParams.TaskScheduleStatus.Missed:
                case TasksParams.TaskScheduleStatus.Warn:
                    string moduleName = CompilationFlags.IsObrebex ? TextResources.GetText(7793, "CZV") : TextResources.GetText(7522, "BKrFQ");
                    string fmt = TextResources.GetText(9174, "Es fehlen noch {0} {1}-Module bis zum Termin am {2}", task.DriverBkfqModulesTodo, moduleName, (drvBkfqModulesNext.Value.Date).ToShortDateString());
                    TaskScheduleLine taskScheduleLine = new TaskScheduleLine();
                    taskScheduleLine.Add(new TaskScheduleItem(dom, fmt, 0, task.DriverBkfqModulesTodoNext ?? _parent.Today));
                    DriverBkfqModulesNextStatus = dom;
                    Lines.Add(taskScheduleLine);
                    break;
            }
        }

        /// <summary>
        /// Only documents in the warn or missed range get a line, one per document. The status is
        /// carried from the first loop to the second, so it is tallied globally once.
        /// </summary>
        private void AddDocumentExpiry(Tasks task)
        {
            if (task.DocumentsWithExpirationDate == null)
                return;

            var dictionary = new Dictionary<string, Tuple<int, DateTime, TasksParams.TaskScheduleStatus>>();
            foreach (KeyValuePair<string, DateTime> keyValuePair in task.DocumentsWithExpirationDate)
            {
                // Whole days from now, truncated toward zero, like the card expiry.
                int daysLeft = keyValuePair.Value.Subtract(DateTime.Now).Days;
                // SetStatusFromDays tallies each document here, including those that end up with
                // no line.
                TasksParams.TaskScheduleStatus taskScheduleStatus = SetStatusFromDays(daysLeft, _parent.Options.DocumentExpirationWarnDays);
                if (taskScheduleStatus == TasksParams.TaskScheduleStatus.Missed || taskScheduleStatus == TasksParams.TaskScheduleStatus.Warn)
                    dictionary.Add(keyValuePair.Key, Tuple.Create(daysLeft, keyValuePair.Value, taskScheduleStatus));
            }
            foreach (KeyValuePair<string, Tuple<int, DateTime, TasksParams.TaskScheduleStatus>> keyValuePair in dictionary)
            {
                string txt = "";
                txt = TextResources.GetText(9102, "Dokument \"{0}\" läuft in {1} Tagen am {2} ab", keyValuePair.Key, ToStr(keyValuePair.Value.Item1), ToStr(keyValuePair.Value.Item2));
                TaskScheduleLine taskScheduleLine = new TaskScheduleLine();
                taskScheduleLine.Add(new TaskScheduleItem(keyValuePair.Value.Item3, txt, 0, keyValuePair.Value.Item2));
                Lines.Add(taskScheduleLine);
            }
        }

        /// <summary>
        /// Asks the rules for a status from a day count and the limits, then tallies it with day
        /// scaling. Every caller therefore affects the global sort.
        /// </summary>
        private TasksParams.TaskScheduleStatus SetStatusFromDays(int sort, int warnLimit, int missLimit = 0)
        {
            TasksParams.TaskScheduleStatus status = TasksRules.SetStatusFromDays(sort, warnLimit, missLimit);

            return SetGlobalDayStatus(status, sort);
        }

        /// <summary>
        /// Resets every status and tally for a fresh schedule. It reads _parent.Options, so _parent
        /// must be set first.
        /// </summary>
        private void InitFromTask(Tasks task, TasksParams.TaskType source)
        {
            _source = source;
            _globalStatus = TasksParams.TaskScheduleStatus.Skip;
            _globalMissedStatusCount = 0;
            _globalMissedMaxSort = int.MaxValue;
            _globalMissedSumSort = 0;
            _globalWarnStatusCount = 0;
            _globalWarnMaxSort = int.MaxValue;
            _globalWarnSumSort = 0;
            _globalOkMaxSort = int.MaxValue;
            _globalOkSumSort = 0;
            _headerStatus = TasksParams.TaskScheduleStatus.Skip;
            _gapStatus = TasksParams.TaskScheduleStatus.Skip;
            _vehicleLockStatus = TasksParams.TaskScheduleStatus.Skip;
            _driverVerifyStatus = TasksParams.TaskScheduleStatus.Skip;
            _drvlicexpiryStatus = TasksParams.TaskScheduleStatus.Skip;
            _driverLicenseVerifyStatus = TasksParams.TaskScheduleStatus.Skip;
            _avgStatus = TasksParams.TaskScheduleStatus.Skip;
            licVerifyNextCheck = new DateTime?();
            licVerifyNextIn = new int?();
            verifyLast = new DateTime?();
            _avgRows = null;
            // Created here so the constructor's later steps can add lines.
            Lines = new TaskScheduleLines();
            // Lets the rules fill derived values into the task before SetNextCollection and the
            // other checks read it.
            TasksRules.SetValuesInTask(task, _parent.Options);
        }

        /// <summary>
        /// Weights shown counts so that missed always outweigh warnings in practice. Two missed and
        /// three warn give -(2000000 + 3000) = -2003000. Hidden severities count as zero.
        /// </summary>
        private int GlobalStatusSort
        {
            get
            {
                int missedWeight = _parent.GetShow(TasksParams.TaskScheduleStatus.Missed) ? _globalMissedStatusCount * 1000000 : 0;
                int warnWeight = !_parent.GetShow(TasksParams.TaskScheduleStatus.Warn) ? 0 : _globalWarnStatusCount * 1000;
                return -(missedWeight + warnWeight);
            }
        }

        /// <summary>
        /// Smallest tallied sort value among the shown severities, or int.MaxValue when there is
        /// none. A smaller value means a more urgent item.
        /// </summary>
        private int GlobalMaxSort
        {
            get
            {
                int maxSort = int.MaxValue;
                if (_parent.GetShow(TasksParams.TaskScheduleStatus.Missed))
                    maxSort = _globalMissedMaxSort;
                if (_parent.GetShow(TasksParams.TaskScheduleStatus.Warn))
                    maxSort = Math.Min(maxSort, _globalWarnMaxSort);
                if (_parent.GetShow(TasksParams.TaskScheduleStatus.Ok))
                    maxSort = Math.Min(maxSort, _globalOkMaxSort);
                return maxSort;
            }
        }

        /// <summary>
        /// Sum of tallied sort values over the shown severities, used as the third key in Compare.
        /// </summary>
        private int GlobalSumSort
        {
            get
            {
                int sum = 0;
                if (_parent.GetShow(TasksParams.TaskScheduleStatus.Missed))
                    sum = _globalMissedSumSort;
                if (_parent.GetShow(TasksParams.TaskScheduleStatus.Warn))
                    sum += _globalWarnSumSort;
                if (_parent.GetShow(TasksParams.TaskScheduleStatus.Ok))
                    sum += _globalOkSumSort;
                return sum;
            }
        }

        /// <summary>
        /// Below the threshold, days are turned into minutes and shifted by -1000000. For example,
        /// -3 gives -4320 - 1000000 = -1004320. Values from 1491308 up, including the int.MaxValue
        /// default, pass through unscaled, and SetGlobalStatus then leaves the max and sum values
        /// untouched.
        /// </summary>
        private TasksParams.TaskScheduleStatus SetGlobalDayStatus(TasksParams.TaskScheduleStatus itemStatus, int sort = int.MaxValue)
        {
            if (sort < 1491308)
                sort = sort * 1440 - 1000000;
            return SetGlobalStatus(itemStatus, sort);
        }

        /// <summary>
        /// Skip is ignored entirely. Other statuses are OR-ed into _globalStatus and counted. A
        /// sort of int.MaxValue still counts toward the missed or warn count but leaves the max and
        /// sum values untouched. OK items are never counted, only their sort values are kept.
        /// </summary>
        private TasksParams.TaskScheduleStatus SetGlobalStatus(TasksParams.TaskScheduleStatus itemStatus, int sort = int.MaxValue)
        {
            if (itemStatus == TasksParams.TaskScheduleStatus.Skip)
                return itemStatus;
            _globalStatus |= itemStatus;
            if ((itemStatus & TasksParams.TaskScheduleStatus.Missed) == TasksParams.TaskScheduleStatus.Missed)
            {
                ++_globalMissedStatusCount;
                if (sort < int.MaxValue)
                {
                    _globalMissedMaxSort = Math.Min(_globalMissedMaxSort, sort);
                    _globalMissedSumSort += sort;
                }
            }
            if ((itemStatus & TasksParams.TaskScheduleStatus.Warn) == TasksParams.TaskScheduleStatus.Warn)
            {
                ++_globalWarnStatusCount;
                if (sort < int.MaxValue)
                {
                    _globalWarnMaxSort = Math.Min(_globalWarnMaxSort, sort);
                    _globalWarnSumSort += sort;
                }
            }
            if ((itemStatus & TasksParams.TaskScheduleStatus.Ok) == TasksParams.TaskScheduleStatus.Ok && sort < int.MaxValue)
            {
                _globalOkMaxSort = Math.Min(_globalOkMaxSort, sort);
                _globalOkSumSort += sort;
            }
            return itemStatus;
        }

        /// <summary>
        /// GlobalStatusSort is zero or negative, so the shift adds a large positive amount. One
        /// missed item gives GlobalMaxSort + 1000000 * 2^31, so a higher sortval means more
        /// problems, the opposite direction to Compare.
        /// </summary>
        private long GetLegacySort() => GlobalMaxSort - ((long)GlobalStatusSort << 31);

        /// <summary>
        /// Relies on the enum ordering Missed &gt; Warn &gt; Ok &gt; Skip, so a combined flag value
        /// maps to its most severe part: 3, 2, 1 or 0.
        /// </summary>
        private int ToLegacyStatus(TasksParams.TaskScheduleStatus st)
        {
            if (st >= TasksParams.TaskScheduleStatus.Missed)
                return 3;
            if (st >= TasksParams.TaskScheduleStatus.Warn)
                return 2;
            return st >= TasksParams.TaskScheduleStatus.Ok ? 1 : 0;
        }
    }
}
