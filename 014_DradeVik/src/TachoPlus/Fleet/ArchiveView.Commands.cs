/*
 * Handles the archive form's commands: stepping or picking the shown date, printing the chart,
 * marking a cursor-selected day range as annual leave, sick leave, non-driving work or empty, and
 * opening analysis, weekly-rest and attestation views for that range. The selected range lives in
 * _cursorDateA and _cursorDateE. The entity it applies to comes either from _cKey or from the
 * filter combo box entry when one past index 0 is selected, and the order of these checks varies
 * between handlers. Range edits go both to the on-screen matrix through _archill and to the
 * database through DriverSupplements. Detail views widen the range to whole weeks plus a margin
 * before GetDetailsData or GetDetailsWRC loads the driver, actuator or event source, and those
 * loaders turn a user abort reported by dbStatus into a false result.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using DradeVik.Printing;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org.Extensions;
using SupplementModes = GaltaFen.DataContract.TachoGroups.SupplementModes;
using DradeVik.Tplus.Licenses;
using DradeVik.Tplus.Roules;
using System.Data.SqlClient;
using ViewModes = GaltaFen.DataContract.DayGraphics.ArchiveViewModes; // the archive view's modes (045 settles them there)
using DradeVik.Tplus.Utils;
using Tplus.Reader;
using TachoPlus.Parser;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using Illustrator = TachoPlus.Personal.Illustrator;
using SupplementsCategory = GaltaFen.DataContract.Calendar.SupplementsCategory;
using TachoPlus.Licensing;
using DradeVik.Tplus.Credentials;
using TachoPlus.Properties;
using DradeVik.Windows.Forms;
using ViewModesG = GaltaFen.DataContract.DayGraphics.ViewModes;
using Credential = TachoPlus.SharedControls.Credential;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Factories;
using Dradevik.Tplus.CustomConfig;
using AsyncBridge;

namespace TachoPlus.Fleet
{
    /// <summary>
    /// Summary description for ArchiveView.
    /// </summary>
    public partial class ArchiveView : Form
    {
        /// <summary>
        /// Steps the calendar forward by the configured day count, then copies the new date into
        /// the text box, because dateChanged parses the text box rather than reading the calendar.
        /// </summary>
        private void bt_DateP_Click(object sender, System.EventArgs e)
        {
            monthCalendar.SelectionStart = addSelectedDayCount(monthCalendar.SelectionStart);
            _txtBox_dateShowing.Text = monthCalendar.SelectionStart.ToShortDateString();
            dateChanged();
        }

        /// <summary>
        /// Mirror of the forward button: steps the calendar back by the configured day count and
        /// lets dateChanged pick the date up from the text box.
        /// </summary>
        private void OnClick_bt_DateM(object sender, System.EventArgs e)
        {
            monthCalendar.SelectionStart = subtractSelectedDayCount(monthCalendar.SelectionStart);
            _txtBox_dateShowing.Text = monthCalendar.SelectionStart.ToShortDateString();
            dateChanged();
        }

        /// <summary>
        /// Re-reads the date text box and redraws only when the month or year changes; a date
        /// within the month already shown is accepted but leaves _selectedDay and the display
        /// untouched. Example: moving from the 10th to the 20th of the same month only resets
        /// colours and flags, while stepping into the next month stores the new day, clears
        /// _drawMatrix and calls Display(false).
        /// </summary>
        void dateChanged()
        {
            // _displayInUse blocks nested runs while a previous call is still parsing or
            // redrawing; every return path below clears it again.
            if (_displayInUse) return;
            _displayInUse = true;
            // The data is marked stale and the range cursor hidden as soon as the date changes,
            // even if the input later turns out invalid.
            _dataUpToDate = false;
            this.lb_cursor.Visible = false;
            _txtBox_dateShowing.BackColor = Color.White;
            DateTime td = this._selectedDay;
            try
            {
                // .Date drops any time part, so a typed date and time counts as the whole day.
                // Dates earlier than the 1990 cutoff are refused: the box turns red and nothing
                // else changes.
                td = DateTime.Parse(_txtBox_dateShowing.Text, CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.AdjustToUniversal).Date;
                if (td < new DateTime(1990, 1, 1))
                {
                    _txtBox_dateShowing.BackColor = Color.Red;
                    _displayInUse = false;
                    return;
                }
            }
            catch
            {
                // Unparseable text is handled the same way as a too-early date: red background,
                // guard released, no redraw.
                _txtBox_dateShowing.BackColor = Color.Red;
                _displayInUse = false;
                return;
            }

            // allow range 
            if (td < this._selectedDay_from)
            {
                // A date before the range start pulls the start back to it, so the from date never
                // ends up after the shown date; a later date leaves the start alone.
                this._selectedDay_from = td;
                _txtBox_dateShowing_from.Text = td.ToShortDateString();
            }

            // Both month and year are compared, so the same month in a different year still counts
            // as a change.
            if (td.Month != _selectedDay.Month || td.Year != _selectedDay.Year)
            {
                this._selectedDay = td;
                _drawMatrix = null;
                Display(false);
            }
            _displayInUse = false;
        }

        /// <summary>
        /// Selects the whole date on entry so that typing replaces it instead of inserting into it.
        /// </summary>
        private void OnEnter_txtBox_dateShowing(object sender, System.EventArgs e)
        {
            _txtBox_dateShowing.SelectionStart = 0;
            _txtBox_dateShowing.SelectionLength = this._txtBox_dateShowing.TextLength;
            _txtBox_dateShowing.Select();
        }

        /// <summary>
        /// Opens the calendar over the minus button; OnDateSelected_monthCalendar hides it again
        /// once a date is picked.
        /// </summary>
        private void OnClick_bt_DateCalender(object sender, System.EventArgs e)
        {
            monthCalendar.Left = bt_DateM.Left;
            monthCalendar.Top = bt_DateM.Top;
            monthCalendar.Visible = true;
        }

        /// <summary>
        /// The picked date goes into the text box before dateChanged runs, since that method reads
        /// only the text box.
        /// </summary>
        private void OnDateSelected_monthCalendar(object sender, DateRangeEventArgs e)
        {
            _txtBox_dateShowing.Text = monthCalendar.SelectionStart.ToShortDateString();
            monthCalendar.Visible = false;
            dateChanged();
        }

        private void bt_print_Click(object sender, System.EventArgs e)
        {
            PrintDocument();
        }

        /// <summary>
        /// Builds a GraphDocument whose pages are drawn by Illustrate, picks a printer, applies
        /// orientation, colour and margin settings, and prints synchronously while a status dialog
        /// is shown.
        /// </summary>
        private void PrintDocument()
        {
            GraphDocument doc = new GraphDocument(new DradeVik.Printing.Illustrator(Illustrate));

            // printer
            string sp = Settings.GetParam("selectedPrinter", "");
            // A stored printer name is used without asking. The print dialog appears only when no
            // name is stored, and cancelling it ends the method without printing.
            if (!"".Equals(sp))
            {
                doc.PrinterSettings.PrinterName = sp;
            }
            else
            {
                PrintDialog printDlg = new PrintDialog();
                printDlg.PrinterSettings = doc.PrinterSettings;
                DialogResult res2 = printDlg.ShowDialog(this);
                if (res2 == DialogResult.OK)
                {
                    doc.PrinterSettings.PrinterName = printDlg.PrinterSettings.PrinterName;
                }
                else
                {
                    return;
                }
            }
            // IsValid is false when the chosen name matches no installed printer, which also
            // covers a system with no printer at all; the user is warned and nothing prints.
            if (!doc.PrinterSettings.IsValid)
            {
                MessageBox.Show(TextResources.GetText(1413, "Es konnten keine installierten Drucker auf Ihrem System ermittelt werden.\nSie benötigen für die gewählte Funktion mindestens einen installierten Drucker."), TextResources.GetText(414, "Keinen Drucker gefunden..."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            doc.DefaultPageSettings.Landscape = Settings.GetParam("landscape", false);
            // The printSW setting is inverted into the colour flag, and _illustrationMode is set
            // to the matching grey-scale or colour print mode.
            doc.DefaultPageSettings.Color = !Settings.GetParam("printSW", false);

            if (doc.DefaultPageSettings.Color == false)
            {
                _illustrationMode = IllustrationMode.PrintGrayScale;
            }
            else
            {
                _illustrationMode = IllustrationMode.PrintColor;
            }
            doc.DefaultPageSettings.Margins.Bottom = Settings.GetParam("border_bottom", 15);
            doc.DefaultPageSettings.Margins.Top = Settings.GetParam("border_top", 15);
            doc.DefaultPageSettings.Margins.Left = Settings.GetParam("border_left", 25);
            doc.DefaultPageSettings.Margins.Right = Settings.GetParam("border_right", 20);

            // Margins are held in hundredths of an inch. Each margin is divided by 10 with integer
            // division, converted as tenths of a millimetre into thousandths of an inch, and
            // multiplied by 10. Traced: 15 becomes 1, then 4, then 40; 25 becomes 2, then 8, then
            // 80; 20 also ends at 80.
            doc.DefaultPageSettings.Margins.Bottom =
                   PrinterUnitConvert.Convert(
                   doc.DefaultPageSettings.Margins.Bottom / 10,
                   PrinterUnit.TenthsOfAMillimeter,
                   PrinterUnit.ThousandthsOfAnInch) * 10;
            doc.DefaultPageSettings.Margins.Top = PrinterUnitConvert.Convert(
                doc.DefaultPageSettings.Margins.Top / 10,
                PrinterUnit.TenthsOfAMillimeter,
                PrinterUnit.ThousandthsOfAnInch) * 10;
            doc.DefaultPageSettings.Margins.Left = PrinterUnitConvert.Convert(
                doc.DefaultPageSettings.Margins.Left / 10,
                PrinterUnit.TenthsOfAMillimeter,
                PrinterUnit.ThousandthsOfAnInch) * 10;
            doc.DefaultPageSettings.Margins.Right = PrinterUnitConvert.Convert(
                doc.DefaultPageSettings.Margins.Right / 10,
                PrinterUnit.TenthsOfAMillimeter,
                PrinterUnit.ThousandthsOfAnInch) * 10;
            // StandardPrintController prints without the framework's own page-progress dialog,
            // leaving PrinterStatusDialog2 as the only progress display.
            doc.PrintController = new StandardPrintController();

            DialogResult dr = DialogResult.OK;
            if (dr == DialogResult.OK)
            {
                // The status maximum estimates the page count as the panel height divided by the
                // printable body height, plus one; heights of 2000 and 1000 give 2 + 1 = 3.
                _statusDialog = new PrinterStatusDialog2(-1, 0);
                _statusDialog.setMax(
                    this.pn_zf.Size.Height / doc.PageSettings.BodyArea.Height + 1,
                    2
                    );
                _statusDialog.updatePrinterSiteStatus(1, 0);
                _statusDialog.Show();
                // DoEvents lets the dialog paint before doc.Print blocks the UI thread.
                Application.DoEvents();
                // _printing stays raised for the duration of Print. The finally block disposes the
                // dialog and clears the flag even if printing throws.
                _printing = true;
                try
                {
                    doc.Print();
                }
                finally
                {
                    _statusDialog.Dispose();
                    _printing = false;
                }
            }
        }

        /// <summary>
        /// The right button opens the context menu for the cursor label; any other button starts
        /// timer_doubleClick.
        /// </summary>
        private void lb_cursor_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu((Label)sender);
            }
            else
            {
                timer_doubleClick.Start();
            }
        }

        /// <summary>
        /// Any mouse press on the message box dismisses it.
        /// </summary>
        private void OnMouseDown_txtBox_Message(object sender, MouseEventArgs e)
        {
            _txtBox_Message.Visible = false;
        }

        /// <summary>
        /// Records annual leave (absence code 1, ValueSet mode) over the cursor range, both on
        /// screen through _archill and in the driver supplements. In the drivers' monthly view the
        /// driver is _cKey and the view is rebuilt afterwards. Otherwise a filter entry past index
        /// 0 must be selected; with index 0 or no selection nothing happens.
        /// </summary>
        private void OnClick_menuSetLeaveAnnual(object sender, EventArgs e)
        {
            Int64 keyVehicle = -1;
            if (_viewModeCurrent == ViewModes.DriversMonthly)
            {
                keyVehicle = _cKey;
                _archill.SetWorkCode(_cursorDateA, _cursorDateE, SupplementsCategory.SupplementAbcence, 1);

                // keyVehicle serves as the driver's primary key. The value stored with the leave
                // is one fifth of the driver's TargetTime, truncated to whole minutes: 40 hours is
                // 2400 minutes and gives 480, and 2401 minutes also gives 480.
                System.TimeSpan twh = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(keyVehicle).TargetTime;
                System.TimeSpan target = new System.TimeSpan(0, (int)((double)twh.TotalMinutes / 5d), 0);

                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.setFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE,
                    SupplementsCategory.SupplementAbcence,
                    1,
                    SupplementModes.ValueSet,
                    TplusConverter.FormatTimeSpan(target),
                    "",
                    MainProperties.UserId);

                this.lb_cursor.Visible = false;

                // Only this branch resets _filterGrp, flags _baseViewModeChanged, rebuilds the
                // filter and redraws; the filter branch below relies on the _archill update alone.
                _filterGrp = null;
                _baseViewModeChanged = true;
                UpdateDriverVehicleFilter();
                Display(true);
            }
            else if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                // Here the key comes from the selected filter entry. The steps match the monthly
                // branch, except that the view is not redrawn.
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
                _archill.SetWorkCode(_cursorDateA, _cursorDateE, SupplementsCategory.SupplementAbcence, 1);

                System.TimeSpan twh = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(keyVehicle).TargetTime;
                System.TimeSpan target = new System.TimeSpan(0, (int)((double)twh.TotalMinutes / 5d), 0);

                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.setFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE,
                    SupplementsCategory.SupplementAbcence,
                    1,
                    SupplementModes.ValueSet,
                    TplusConverter.FormatTimeSpan(target),
                    "",
                    MainProperties.UserId);

                this.lb_cursor.Visible = false;
            }
        }

        /// <summary>
        /// Clears the cursor range: _archill.SetEmptyCode updates the screen and
        /// deleteWorkAbsenceCommentFromTo is called for the same days. Key selection follows the
        /// leave handlers, but neither branch redraws the view.
        /// </summary>
        private void OnClick_menuSetEmpty(object sender, EventArgs e)
        {
            Int64 keyVehicle = -1;
            if (_viewModeCurrent == ViewModes.DriversMonthly)
            {
                keyVehicle = _cKey;
                _archill.SetEmptyCode(_cursorDateA, _cursorDateE);
                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.deleteWorkAbsenceCommentFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE
                    );

                this.lb_cursor.Visible = false;
            }
            else if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                // Reached only for a filter entry past index 0. With index 0 or no selection,
                // neither the display nor the database is touched.
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
                _archill.SetEmptyCode(_cursorDateA, _cursorDateE);
                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.deleteWorkAbsenceCommentFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE
                    );

                this.lb_cursor.Visible = false;
            }
        }

        /// <summary>
        /// Marks the cursor range as non-driving work, category SupplementWork with code 1. The
        /// target value, key selection and monthly-view redraw follow the annual-leave handler.
        /// </summary>
        private void OnClick_menuSetWorkNoDrive(object sender, EventArgs e)
        {
            Int64 keyVehicle = -1;
            if (_viewModeCurrent == ViewModes.DriversMonthly)
            {
                keyVehicle = _cKey;
                // Non-driving work is stored with SupplementModes.notUsed, unlike annual leave, which
                // uses ForAccounting.
                _archill.SetWorkCode(_cursorDateA, _cursorDateE, SupplementsCategory.SupplementWork, 1);
                // The same one-fifth target as the leave handlers; for example, a 45-hour
                // TargetTime gives 2700 / 5 = 540 minutes.
                System.TimeSpan twh = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(keyVehicle).TargetTime;
                System.TimeSpan target = new System.TimeSpan(0, (int)((double)twh.TotalMinutes / 5d), 0);

                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.setFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE,
                    SupplementsCategory.SupplementWork,
                    1,
                    SupplementModes.notUsed,
                    TplusConverter.FormatTimeSpan(target),
                    "",
                    MainProperties.UserId);
                this.lb_cursor.Visible = false;

                _filterGrp = null;
                _baseViewModeChanged = true;
                UpdateDriverVehicleFilter();
                Display(true);
            }
            else if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                // Filter-branch variant: the same work code is written, but the filter is not
                // rebuilt and the view is not redrawn.
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
                _archill.SetWorkCode(_cursorDateA, _cursorDateE, SupplementsCategory.SupplementWork, 1);

                System.TimeSpan twh = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(keyVehicle).TargetTime;
                System.TimeSpan target = new System.TimeSpan(0, (int)((double)twh.TotalMinutes / 5d), 0);

                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.setFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE,
                    SupplementsCategory.SupplementWork,
                    1,
                    SupplementModes.notUsed,
                    TplusConverter.FormatTimeSpan(target),
                    "",
                    MainProperties.UserId);
                this.lb_cursor.Visible = false;
            }
        }

        /// <summary>
        /// The four menu handlers differ only in the AnalyseView they build. The driver and
        /// driver-week views pass false as the constructor's first argument, and the two
        /// vehicle-unit views pass true.
        /// </summary>
        private void OnClick_menuShowDetails(object sender, EventArgs e)
        {
            ShowDetails(new AnalyseView(false, ViewModesG.Driver));
        }

        private void OnClick_menuShowWeekReport(object sender, EventArgs e)
        {
            ShowDetails(new AnalyseView(false, ViewModesG.DriverWeek));
        }

        private void OnClick_menuShowVuCorrectionList(object sender, EventArgs e)
        {
            ShowDetails(new AnalyseView(true, ViewModesG.Vehicle));
        }

        private void OnClick_menuShowVuWeekReport(object sender, EventArgs e)
        {
            ShowDetails(new AnalyseView(true, ViewModesG.VehicleWeek));
        }

        private void menuItem_Attestation_Click(object sender, EventArgs e)
        {
            ShowAvailibleAttestation();
        }

        /// <summary>
        /// Opens the analysis view chosen by the DefaultViewMode_idx setting. Index 0 picks Vehicle
        /// or Driver, 1 picks VehicleWeek or DriverWeek, and 2 picks CorrectionReport, depending on
        /// whether the current view is a vehicle view or a tachograph or monthly drivers view. Any
        /// other view mode returns without opening anything.
        /// </summary>
        private void ShowDetails()
        {
            AnalyseView aForm = null;

            int show_mode = Settings.GetParam("DefaultViewMode_idx", 0);
            if (_viewModeCurrent == ViewModes.VehiclesYearly || _viewModeCurrent == ViewModes.VehiclesMonthly)
            {
                switch (show_mode)
                {
                    case 0: aForm = new AnalyseView(false, ViewModesG.Vehicle); break;
                    case 1: aForm = new AnalyseView(false, ViewModesG.VehicleWeek); break;
                    case 2: aForm = new AnalyseView(false, ViewModesG.CorrectionReport); break;
                    // An index outside 0 to 2 leaves aForm null.
                    default: break;
                }
            }
            else if (_viewModeCurrent == ViewModes.Tachograph || _viewModeCurrent == ViewModes.DriversMonthly)
            {
                switch (show_mode)
                {
                    case 0: aForm = new AnalyseView(false, ViewModesG.Driver); break;
                    case 1: aForm = new AnalyseView(false, ViewModesG.DriverWeek); break;
                    case 2: aForm = new AnalyseView(false, ViewModesG.CorrectionReport); break;
                    default: break;
                }
            }
            else
            {
                return;
            }
            ShowDetails(aForm);
        }

        /// <summary>
        /// Fills an AnalyseView with the key and the date range, loads its data under a status
        /// dialog and shows it.
        /// </summary>
        private void ShowDetails(AnalyseView aForm)
        {
            // Key order: _cKey in the drivers' monthly view, else the selected filter entry past
            // index 0, else _cKey again.
            Int64 keyVehicle = -1;
            if (_viewModeCurrent == ViewModes.DriversMonthly)
            {
                keyVehicle = _cKey;
            }
            else if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
            }
            else  // vehicle (eventsource)
            {
                keyVehicle = _cKey;
            }
            aForm.StartDate = this._cursorDateA;
            aForm.EndDate = this._cursorDateE;
            aForm.ExpandedStartDate = this._cursorDateA;
            aForm.ExpandedEndDate = this._cursorDateE;
            aForm.ixVehicle = keyVehicle;

            // Boundaries
            while (aForm.ExpandedStartDate.DayOfWeek != DayOfWeek.Monday) { aForm.ExpandedStartDate = aForm.ExpandedStartDate.AddDays(-1); }
            // The expanded range starts on the Monday on or before the cursor start. Its end walks
            // from the cursor end day at 23:59 forward to the first Sunday, staying put if that
            // day is already a Sunday, and then adds 21 days. A range ending on a Wednesday
            // therefore ends at 23:59 three weeks after the following Sunday.
            DateTime date;
            for (date = new DateTime(aForm.ExpandedEndDate.Year, aForm.ExpandedEndDate.Month, aForm.ExpandedEndDate.Day, 23, 59, 0); date.DayOfWeek != DayOfWeek.Sunday; date = date.AddDays(1)) ;    // Up to sunday 23:59
            date = date.AddDays(21);
            aForm.ExpandedEndDate = date;
            // StatusDlg is shown while loading and hidden on both outcomes; it is a separate field
            // from the dbStatus that GetDetailsData reports to.
            StatusDlg = new PrinterStatusDialog2(500);
            StatusDlg.Show();

            // Driver loading is requested for the monthly drivers, tachograph and both
            // infringement views, and vehicle loading for the monthly and yearly vehicle views.
            // Other modes pass false for both, so only the date boundaries are computed.
            if (GetDetailsData(aForm, keyVehicle, _viewModeCurrent == ViewModes.DriversMonthly || _viewModeCurrent == ViewModes.Tachograph || _viewModeCurrent == ViewModes.InfringementList || _viewModeCurrent == ViewModes.InfringementDriverList, _viewModeCurrent == ViewModes.VehiclesMonthly || _viewModeCurrent == ViewModes.VehiclesYearly))
            {
                StatusDlg.Hide();
                // Expert and police-control licences open the view modelessly, so several can be
                // open at once; other licences get a modal dialog owned by this form.
                if (LicenceFlags.IsExpert || LicenceFlags.IsPoliceControl)
                {
                    aForm.Show();
                }
                else
                {
                    aForm.ShowDialog(this);
                }
            }
            else
            {
                StatusDlg.Hide();
            }
        }

        /// <summary>
        /// Lists the driver's stored supplements of types 1 and 2 over the cursor range in an
        /// AttestationOfActivities dialog. Unlike the other handlers, it checks the filter first in
        /// every view mode and falls back to _cKey.
        /// </summary>
        private void ShowAvailibleAttestation()
        {
            Int64 keyVehicle = -1;
            if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
            }
            else
            {
                keyVehicle = _cKey;
            }

            AttestationOfActivities aForm = new AttestationOfActivities(keyVehicle);
            aForm.FromDate = this._cursorDateA;
            aForm.ToDate = this._cursorDateE;

            SqlConnection con = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();

            string eol = System.Environment.NewLine;
            // The query joins each supplement to its type row on both type and code, and to its
            // driver row. It keeps one driver, the date range and the type texts in the configured
            // language, sorted by date.
            string qs = "SELECT t_driver_supplement.date_d," + eol + 
                "t_driver_supplement.type," + eol +
                "t_driver_supplement.code," + eol +
                "t_supplement_types.stpExplanation," + eol +
                "t_supplement_types.stpAttest," + eol +
                "t_drivers.fname," + eol +
                "t_drivers.surname," + eol +
                "t_drivers.date_b" + eol +
                "FROM t_driver_supplement" + eol +
                "JOIN t_supplement_types ON (" + eol +
                "t_supplement_types.stpTyp = t_driver_supplement.type" + eol +
                "AND t_supplement_types.stpCode = t_driver_supplement.code)" + eol +
                "JOIN t_drivers ON (t_drivers.ix_driver = t_driver_supplement.ix_driver)" + eol +
                "WHERE t_driver_supplement.ix_driver = @ixDriver" + eol +
                "AND date_d BETWEEN @fromDate AND @toDate" + eol +
                "AND t_supplement_types.stpLangCode = @langCode" + eol + 
                "AND t_supplement_types.stpTyp IN (1,2)" + eol +
				"ORDER BY date_d;";

            SqlCommand cmd = new SqlCommand(qs, con);
            cmd.Parameters.AddWithValue("@ixDriver", keyVehicle);
            // Dates are passed as yyyyMMdd strings, and BETWEEN includes both ends of the range.
            cmd.Parameters.AddWithValue("@fromDate", string.Format("{0:yyyyMMdd}", aForm.FromDate));
            cmd.Parameters.AddWithValue("@toDate", string.Format("{0:yyyyMMdd}", aForm.ToDate));
            // The language setting defaults to DEU and is lower-cased before matching stpLangCode.
            cmd.Parameters.AddWithValue("@langCode", Settings.GetParam("lang", "DEU").ToLower());
            // Each row is handed to addSupplement while the reader is positioned on it, and the
            // reader is closed before the modal dialog opens.
            SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
            while (reader.Read()) 
            {
                aForm.addSupplement(reader);
            }
            reader.Close();

            aForm.ShowDialog(this);
        }


        /// <summary>
        /// fill the supplied data into wrc
        /// </summary>
        /// <param name="wrc">a prepared WRC form</param>
        private bool setWRC(WeeklyRestCompForm wrc)
        {
            // Identification is necessary
            Int64 keyVehicle = -1;
            // Key: the selected filter entry past index 0, otherwise _cKey, whatever the view
            // mode.
            if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
            }
            else
            {
                keyVehicle = _cKey;
            }

            wrc.StartDate = this._cursorDateA;
            wrc.EndDate = this._cursorDateE;
            wrc.StartDataDate = wrc.StartDate;
            wrc.EndDataDate = wrc.EndDate;
            // StartDate and StartDataDate both move back to the Monday on or before the cursor
            // start. EndDate becomes the first Sunday at 23:59 on or after the cursor end, and
            // EndDataDate lies 21 days beyond it. A range ending on a Thursday gets EndDate on the
            // next Sunday and EndDataDate three Sundays later.
            while (wrc.StartDataDate.DayOfWeek != DayOfWeek.Monday) { wrc.StartDataDate = wrc.StartDataDate.AddDays(-1); }
            wrc.StartDate = wrc.StartDataDate;
            DateTime date;
            for (date = new DateTime(wrc.EndDataDate.Year, wrc.EndDataDate.Month, wrc.EndDataDate.Day, 23, 59, 0); date.DayOfWeek != DayOfWeek.Sunday; date = date.AddDays(1)) ;    // Up to sunday 23:59
            wrc.EndDate = date;
            date = date.AddDays(21);
            wrc.EndDataDate = date;

            // The same view-mode flags as ShowDetails decide whether driver or vehicle data is
            // loaded; the return value is GetDetailsWRC's success flag.
            return GetDetailsWRC(wrc, keyVehicle,
                            _viewModeCurrent == ViewModes.DriversMonthly || _viewModeCurrent == ViewModes.Tachograph
                            || _viewModeCurrent == ViewModes.InfringementList || _viewModeCurrent == ViewModes.InfringementDriverList,
                            _viewModeCurrent == ViewModes.VehiclesMonthly || _viewModeCurrent == ViewModes.VehiclesYearly);
        }

        /// <summary>
        /// Loads the entities a WeeklyRestCompForm needs for key, moving StartDataDate earlier in
        /// driver view. Progress goes to dbStatus when it exists, and a true return from
        /// updatePrinterSiteStatus is treated as a user abort. Any exception, the abort included,
        /// is swallowed and reported as false.
        /// </summary>
        public bool GetDetailsWRC(WeeklyRestCompForm wrc, Int64 key, bool driverView, bool vehicleView)
        {
            int step = 1;
            try
            {
                if (this.dbStatus != null &&
                    this.dbStatus.updatePrinterSiteStatus(step, -1))
                {
                    throw new ApplicationException("User Abort");
                }
                // DoEvents lets the status dialog process input before the blocking loads.
                System.Windows.Forms.Application.DoEvents();
                if (driverView)
                {// Get Data for driver view
                    // Two more week Infos needed
                    wrc.StartDataDate = wrc.StartDataDate.AddDays(-14);
                    wrc.EventSource = null;
                    // The actuator is read over its own connection, which the using block
                    // disposes; the driver is then loaded by the same key.
                    using (SqlConnection actuatorConnection = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection())
                        wrc.Actuator = ActuatorsLoader.RetrieveActuatorByPK(key, actuatorConnection);
                    wrc.Driver = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(key);

                    // Start calculation 
                    if (wrc.Driver.StartCalculation > DateTime.Parse("1/1/1900") && wrc.Driver.StartCalculation < wrc.StartDataDate)
                    {
                        // A driver start-of-calculation date after 1900 and earlier than the
                        // current data start moves the data start back to that day, then on back
                        // to the Sunday on or before it. A later start-of-calculation date leaves
                        // the data start unchanged.
                        wrc.StartDataDate = wrc.Driver.StartCalculation;
                        while (wrc.StartDataDate.DayOfWeek != DayOfWeek.Sunday) { wrc.StartDataDate = wrc.StartDataDate.AddDays(-1); }
                    }

                    // the rest is in a miscellaneous step
                    if (this.dbStatus != null &&
                        this.dbStatus.updatePrinterSiteStatus(++step, -1))
                    {
                        throw new ApplicationException("User Abort");
                    }
                }
                if (vehicleView)
                {         // Get Data for vehicle view
                    EventSource es = null;
                    // The async event-source lookup is waited on synchronously through
                    // AsyncHelper, and the callback stores the result in es.
                    using (AsyncHelper.Wait)
                        AsyncHelper.Wait.Run(EventSourceLoader.RetrieveEventSourceByPKAsync(key, CustomConfig.DefaultDbConnectionString), result => es = result);
                    wrc.EventSource = es;
                    // Vehicle view clears Actuator and Driver, so if both flags were true the
                    // vehicle data would replace the driver data.
                    wrc.Actuator = null;
                    wrc.Driver = null;
                    if (this.dbStatus != null &&
                        this.dbStatus.updatePrinterSiteStatus(++step, -1))
                    {
                        throw new ApplicationException("User Abort");
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Computes the data window for an AnalyseView and loads its entities, with the same abort
        /// and exception handling as GetDetailsWRC.
        /// </summary>
        public bool GetDetailsData(AnalyseView analysisForm, Int64 key, bool driverView, bool vehicleView)
        {
            int step = 1;
            try
            {
                if (this.dbStatus != null &&
                    this.dbStatus.updatePrinterSiteStatus(step, -1))
                {
                    throw new ApplicationException("User Abort");
                }
                System.Windows.Forms.Application.DoEvents();
                // The data window starts on the Sunday strictly before StartDate and ends on the
                // Monday strictly after EndDate. A StartDate on a Sunday moves back a full week,
                // one on a Monday moves back a single day, and an EndDate on a Sunday ends on the
                // next day.
                analysisForm.StartDataDate = analysisForm.StartDate.AddDays(-1);
                analysisForm.EndDataDate = analysisForm.EndDate.AddDays(1);

                while (analysisForm.StartDataDate.DayOfWeek != DayOfWeek.Sunday) { analysisForm.StartDataDate = analysisForm.StartDataDate.AddDays(-1); }
                while (analysisForm.EndDataDate.DayOfWeek != DayOfWeek.Monday) { analysisForm.EndDataDate = analysisForm.EndDataDate.AddDays(1); }
                if (driverView)
                {
                    // Get Data for driver view
                    // Two more week Infos needed
                    analysisForm.StartDataDate = analysisForm.StartDataDate.AddDays(-14);
                    analysisForm.EventSource = null;
                    using (SqlConnection actuatorConnection = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection())
                        analysisForm.Actuator = ActuatorsLoader.RetrieveActuatorByPK(key, actuatorConnection);
                    analysisForm.Driver = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(key);

                    while (analysisForm.StartDataDate.DayOfWeek != DayOfWeek.Sunday) { analysisForm.StartDataDate = analysisForm.StartDataDate.AddDays(-1); }

                    // expanded Boundaries
                    if (analysisForm.StartDataDate > analysisForm.ExpandedStartDate && analysisForm.ExpandedStartDate != DateTime.MinValue) analysisForm.StartDataDate = analysisForm.ExpandedStartDate;
                    // The window only ever widens, and only in driver view: the expanded start is
                    // used when it is set and earlier, the expanded end when it is later. With
                    // ShowDetails' expansion, the end becomes three weeks past the Sunday after
                    // the cursor end.
                    if (analysisForm.EndDataDate < analysisForm.ExpandedEndDate) analysisForm.EndDataDate = analysisForm.ExpandedEndDate;

                    // the rest is in a miscellaneous step
                    if (this.dbStatus != null &&
                        this.dbStatus.updatePrinterSiteStatus(++step, -1))
                    {
                        throw new ApplicationException("User Abort");
                    }
                }
                if (vehicleView)
                {
                    // Get Data for vehicle view
                    EventSource es = null;
                    using (AsyncHelper.Wait)
                        AsyncHelper.Wait.Run(EventSourceLoader.RetrieveEventSourceByPKAsync(key, CustomConfig.DefaultDbConnectionString), result => es = result);
                    analysisForm.EventSource = es;
                    analysisForm.Actuator = null;
                    analysisForm.Driver = null;
                    if (this.dbStatus != null &&
                        this.dbStatus.updatePrinterSiteStatus(++step, -1))
                    {
                        throw new ApplicationException("User Abort");
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Sick-leave counterpart of OnClick_menuSetLeaveAnnual, with the same key selection, the
        /// same one-fifth target value and a redraw only in the drivers' monthly view.
        /// </summary>
        private void OnClick_menuSetLeaveSick(object sender, EventArgs e)
        {
            Int64 keyVehicle = -1;
            if (_viewModeCurrent == ViewModes.DriversMonthly)
            {
                keyVehicle = _cKey;
                // Sick leave uses absence code 4, where annual leave uses 1, and is stored with
                // SupplementModes.notUsed.
                _archill.SetWorkCode(_cursorDateA, _cursorDateE, SupplementsCategory.SupplementAbcence, 4);
                System.TimeSpan twh = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(keyVehicle).TargetTime;
                System.TimeSpan target = new System.TimeSpan(0, (int)((double)twh.TotalMinutes / 5d), 0);

                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.setFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE,
                    SupplementsCategory.SupplementAbcence,
                    4,
                    SupplementModes.notUsed,
                    TplusConverter.FormatTimeSpan(target),
                    "",
                    MainProperties.UserId);
                this.lb_cursor.Visible = false;
                _filterGrp = null;
                _baseViewModeChanged = true;
                UpdateDriverVehicleFilter();
                Display(true);
            }
            else if (_comboBox_Filter.SelectedIndex > 0)
            {   // => must be specific driver
                // Outside the monthly view, the sick code is written for the selected filter entry
                // and the view is left as it is.
                keyVehicle = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
                _archill.SetWorkCode(_cursorDateA, _cursorDateE, SupplementsCategory.SupplementAbcence, 4);
                System.TimeSpan twh = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveDriverByPKSync(keyVehicle).TargetTime;
                System.TimeSpan target = new System.TimeSpan(0, (int)((double)twh.TotalMinutes / 5d), 0);

                DriverSupplements Supplements = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                Supplements.setFromTo(
                    keyVehicle,
                    _cursorDateA,
                    _cursorDateE,
                    SupplementsCategory.SupplementAbcence,
                    4,
                    SupplementModes.notUsed,
                    TplusConverter.FormatTimeSpan(target),
                    "",
                    MainProperties.UserId);
                this.lb_cursor.Visible = false;
            }
        }

        private void OnClick_bt_save(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Dispatches on the clicked button's ImageIndex rather than on the button itself, so
        /// reordering the toolbar's images changes which action runs. Indexes not listed do
        /// nothing.
        /// </summary>
        private void OnClickButton_toolBar(object sender, ToolBarButtonClickEventArgs eventArgs)
        {
            switch (eventArgs.Button.ImageIndex)
            {
                // Image 3 rebuilds the filter and fully redraws, the same reset the leave handlers
                // use in the monthly view.
                case 3:
                    _filterGrp = null;
                    _baseViewModeChanged = true;
                    UpdateDriverVehicleFilter();
                    Display(true);
                    break;
                case 10:
                    ScanFile();
                    break;
                case 11:
                    DumpDBox();
                    break;
                case 0:
                    ScanCard();
                    break;
                case 2:
                    StartupForm.StartTachoChart(false);
                    break;
                case 13:
                    HandInput();
                    break;
                case 9:
                    Export();
                    break;
                case 8:
                    CloseView();
                    break;
            }
        }

        /// <summary>
        /// The export dialog is owned by the MDI parent when the form is hosted in one, otherwise
        /// by this form.
        /// </summary>
        private void Export()
        {
            ExportDialog expdlg = new ExportDialog();
            if (this.MdiParent != null)
                expdlg.ShowDialog(this.MdiParent);
            else
                expdlg.ShowDialog(this);
        }
    }
}
