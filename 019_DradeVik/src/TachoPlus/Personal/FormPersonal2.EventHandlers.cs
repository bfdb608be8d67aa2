/*
 * Event handlers and helpers of the driver's main form: menu layout, the daily duration summary,
 * the quick guide with its sample card file, the web start page check, PDF export, a timer-driven
 * file batch with licence checks, chart disc import through the external TachoChart process, drag
 * and drop, and a small time calculator. Most handlers change shared form state such as _events,
 * _currentScanData, _teamEvent or the view mode, then redraw through ResetDisplay, InitViewMode or
 * pn_zf.Invalidate. Data enters through ScanFile, which has to run before a view mode is set or a
 * PDF is printed. The TachoChart process handle is static, so all forms share one instance.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DradeVik.Resources;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using DradeVik.Windows.Forms;
using TachoPlus.Parser;
using TPlus.Wrapper.Driver;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Migration;
using DradeVik.Tplus.Scans;
using TachoPlus.Properties;
using TachoPlus.Licensing;
using TachoPlus.Infringements.DriverRules;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.SharedControls;
using Tplus.ChartHelper;
using TachoPlus.Infringements;
using System.Globalization;
using shared_dialogs;
using DradeVik.Tplus.controls.Settings;

namespace TachoPlus.Personal;

public partial class FormPersonal2 : Form
{
    ////////////////////////////////////////////////////
    // BAuhhelferlein
    /////

    private void sortButtons(Control container)
    {
        // Only menu panels are rearranged; any other container is left unchanged.
        if (container.Name.Contains("panel_menu"))
        {
            // Alle Buttons durchlaufen
            ArrayList AllTops = new ArrayList();

            // The first pass collects the Top of every visible button; the loop casts each child
            // to Button, so a menu panel holds only buttons.
            foreach (System.Windows.Forms.Button a in container.Controls)
            {
                if (a.Visible)
                {
                    AllTops.Add(a.Top);
                }
            }

            // After sorting, each button's position in the list is its rank in the packed column.
            AllTops.Sort();
            int step = 32;

            System.Collections.Hashtable Locations2Buttons = new System.Collections.Hashtable(AllTops.Count);

            // The topmost button keeps its position, and every other rank i maps to the first Top
            // plus i * 32; for example, tops 10, 50 and 200 become 10, 42 and 74.
            Locations2Buttons.Add(AllTops[0], AllTops[0]);
            for (int i = 1; i < AllTops.Count; i++)
            {
                if (!Locations2Buttons.ContainsKey(AllTops[i]))
                    Locations2Buttons.Add(AllTops[i], (int)AllTops[0] + (i * step));
            }

            System.Windows.Forms.Button buttonLast = null;

            // The second pass moves each visible button to the slot its old Top was mapped to and
            // aligns it to the left edge; a further button with the same old Top takes the next slot.
            foreach (System.Windows.Forms.Button a in container.Controls)
            {
                if (a.Visible)
                {
                    int oldTop = a.Top;
                    a.Top = (int)Locations2Buttons[oldTop];
                    Locations2Buttons[oldTop] = a.Top + step;
                    a.Left = 0;
                    buttonLast = a;
                }
            }

            // Und schnell die Containergrösse anpassen
            if (buttonLast != null)
            {
                // The height follows the last visible button in Controls order, plus a 3 pixel
                // margin.
                container.Height = buttonLast.Bottom + 3;
            }
        }
    }


    private void button_DK_Click(object sender, EventArgs e)
    {
        try
        {
            // Opens the archive dialog modally; an exception from creating or showing it is
            // reported in a box titled "Fehler" and does not reach the caller.
            ArchiveDKPersonal navigationForm = new ArchiveDKPersonal();
            navigationForm.ShowDialog(this);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }


    // Ausgangspunkt, ausgehend von einem Event, wird nach links zu einer Normalfarht gewechselt.
    private void folgetagNormal_Click (object sender, EventArgs e)
    {
        // Wird in spezial::disabled gestellt...
    }


    // Ausgangspunkt, ausgehend von einem Event, wird nach rechts zu einer Normalfarht gewechselt.
    private void folgetagMitternacht_Click (object sender, EventArgs e)
    {
        // Wird in spezial::disabled gestellt...
    }


    /// <summary> Fuegt zwei Events ein, die das erzwingen sollen, dass Datensaetze zusammenlaufen. </summary>
    /// <param name="eve1">Das erste relevante Event.</param>
    /// <param name="eve2">Das zweite relevante Event.</param>
    private void RegisterFollowFlag(DradeVik.Tplus.Entities.Event eve1, DradeVik.Tplus.Entities.Event eve2)
    {
        // Wenn so eine Regelung der Menge durch einen User kommt, wird diese hier
        // erzwungen...
        _events.Add(eve1);
        _events.Add(eve2);
        // Sorting after both events are added places them by the event ordering, not by insertion
        // order; ResetDisplay then redraws the day with them.
        _events.Sort();
        ResetDisplay();
    }


    private void button_exit_Click(object sender, System.EventArgs e)
    {
        // Delegates to exit_Click, which closes the form through the normal Close path, so the
        // closing events still run.
        exit_Click();
    }


    private void exit_Click()
    {
        Close();
    }


    private void button_explore_Click(object sender, System.EventArgs e)
    {
        ShowTreeView();
    }

    // TIP: Das wird gerufen, wenn ein Scan beendet wurde.
    private void CardReaderForm_VisibleChanged(object sender, System.EventArgs e)
    {
        // Because the type is compared exactly, only a ScanForm itself triggers the refresh, not a
        // subclass, and only when it becomes hidden, which happens when a scan has ended.
        if (sender.GetType() == typeof(ScanForm) && !((ScanForm)sender).Visible)
        {
            ResetDisplay();
        }
    }


    private void bt_standby_Click(object sender, System.EventArgs e)
    {
        // _teamEvent, flipped by button_toggleTeam_Click, picks the UC subtype instead of the SC
        // one for the new standby activity.
        if (_teamEvent)
        {
            setActivity(EventSubtypes.TeamStandby);
        }
        else
        {
            setActivity(EventSubtypes.DriverStandby);
        }
    }


    private void bt_drive_Click(object sender, System.EventArgs e)
    {
        // The same choice for driving: DAUC when _teamEvent is set, DASC otherwise.
        if (_teamEvent)
        {
            setActivity(EventSubtypes.TeamDrive);
        }
        else
        {
            setActivity(EventSubtypes.DriverDrive);
        }
    }


    private void FormPersonal_Validated(object sender, System.EventArgs e)
    {
        // Resets the wait cursor once validation of the form has finished.
        Cursor.Current = Cursors.Default;
    }


    private void pn_zf_Validated(object sender, System.EventArgs e)
    {
        Cursor.Current = Cursors.Default;
    }



    private void anzDatum_TextChanged(object sender, System.EventArgs e)
    {
    }


    private void Instant_display()
    {
        TimeSpan d1, d23, ds;

        // Without driver rules there is nothing to measure, so the text boxes keep their previous
        // values.
        if (_dRoules == null)
        {
            //we do not have a card inserted
            return;
        }

        // The driver rules sum each duration over the window from CAnfang to CEnde.
        d1 = _dRoules.Duration(DradeVik.Tplus.Entities.TraficActivity.enumActivity.Drive_Disabled, CAnfang, CEnde); // disabled
        d23 = _dRoules.Duration(DradeVik.Tplus.Entities.TraficActivity.enumActivity.Work_Avaliable, CAnfang, CEnde); // AV
        ds = _dRoules.Duration(DradeVik.Tplus.Entities.TraficActivity.enumActivity.Standby, CAnfang, CEnde); // standby

        textBox_dDrive.Text = TplusConverter.FormatTimeSpan(d1);
        textBox_dWork.Text = TplusConverter.FormatTimeSpan(d23);
        textBox_dStandby.Text = TplusConverter.FormatTimeSpan(ds);
        textBox_dPause.Text = TplusConverter.FormatTimeSpan(_dRoules.Duration(DradeVik.Tplus.Entities.TraficActivity.enumActivity.Paus, CAnfang, CEnde)); // breaks
        // Total work is driving plus work/available plus standby; breaks are shown but left out of
        // the total, so 4:30 driving, 1:15 work and 0:45 standby give 6:30.
        textBox_TotalWork.Text = TplusConverter.FormatTimeSpan(d1 + d23 + ds);
    }


    private void button_toggleTeam_Click(object sender, System.EventArgs e)
    {
        // The drive and standby buttons read this toggle to choose between team and single
        // subtypes.
        if (_teamEvent)
        {
            _teamEvent = false;
        }
        else
        {
            _teamEvent = true;
        }
    }



    private void bt_replace_Click(object sender, System.EventArgs e)
    {
    }


    private void _txtBoxInfo_TextChanged(object sender, System.EventArgs e)
    {
        // Resizes the info box to the measured pixel width of its text in its own font, so the box
        // grows and shrinks with each change.
        _txtBoxInfo.Width = TextRenderer.MeasureText(_txtBoxInfo.Text, _txtBoxInfo.Font).Width;
    }


    private void FormPersonal_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
        // Background painting is handed to the shared Colors helper together with this paint
        // call's Graphics.
        DradeVik.Windows.Forms.Colors.GetBackgroundColors(sender, e.Graphics);
    }


    private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
    }

    // iM Handbuch anzeigen.
    private void toolStripButton_manual_Click(object sender, EventArgs e)
    {
        ProcessStartInfo psi;
        System.Globalization.CultureInfo culInfo;
        string docFilename;

        culInfo = MainApp.GetSystemCultureInfo();
        // The manual is expected in the application folder; with UseShellExecute, the shell opens
        // it in whatever viewer is registered for PDF files.
        docFilename = Path.Combine(Application.StartupPath, "TachoPlus_Driver_V3.pdf");
        psi = new ProcessStartInfo(docFilename);
        psi.WorkingDirectory = Application.StartupPath;
        psi.UseShellExecute = true;
        try
        {
            Process.Start(psi);
        }
        catch (Exception ex)
        {
            // A missing file or a missing viewer ends up here; the message shows the attempted
            // file name and the exception text.
            MessageBoxEx.Show(TextResources.GetText(2994, "Fehler beim Starten der Anwendung {0}: {1}", psi.FileName, ex.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    //iM Diese Events kommen von der Seite quickguide.cs.
    //iM Idee: In Folge auf eine Mustermann.ddd umschalten und die Erklärungen abarbeiten...
    private void toolStripButton_Info_Click(object sender, EventArgs e)
    {
        System.Collections.Generic.List<Quickguide.Descriptions> dialog1 = new System.Collections.Generic.List<Quickguide.Descriptions>();

        // The guide is a control laid over the whole form; adding it to Controls and bringing it
        // to the front keeps it above everything else until it finishes.
        qg1 = new Quickguide.QuickGuide(this, dialog1);
        qg1.SetBounds(0, 0, this.Width, this.Height);
        this.Controls.Add(qg1);
        qg1.Show();
        qg1.BringToFront();
        qg1.Focus();

        // When the first guide finishes, how_GuideFinished loads the sample data and starts the
        // second guide.
        qg1.GuideFinished += new EventHandler(how_GuideFinished);
    }

    private void how_GuideFinished(object sender, EventArgs e)
    {
        // The relative path is resolved against the process's current directory, not the
        // application folder.
        FileInfo dataFile = new FileInfo("images\\Mustermann.DDD");

        if (dataFile.Exists)
        {
            // The sample file is loaded like any card file and shown in the Details30 view, with
            // the start page hidden.
            ScanFile(dataFile.FullName);
            webBrowser.Visible = false;
            InitViewMode(ViewModes.Details30);
            this._loadMustermann = true;
        }

        //iM HIER Zweite Gruppe

        if (this._loadMustermann == true)
        {
            // _loadMustermann is a field, so the second guide also runs when an earlier guide set
            // the flag, even if the file is now missing.
            System.Collections.Generic.List<Quickguide.Descriptions> dialog2 = new System.Collections.Generic.List<Quickguide.Descriptions>();

            qg2 = new Quickguide.QuickGuide(this, dialog2);
            this.Controls.Add(qg2);
            qg2.SetBounds(0, 0, this.Width, this.Height);
            qg2.Show();
            qg2.BringToFront();
            qg2.Focus();
            // The return to the start page in qg2_Disposed is triggered when the second guide is
            // disposed, not by a finish event.
            qg2.Disposed += new EventHandler(qg2_Disposed);
        }
    }

    // iM FolgeEVent für qg2
    void qg2_Disposed(object sender, EventArgs e)
    {
        webBrowser.Visible = true;
        // Returns to the start page filenames[0] under the startup directory; button_English_Click
        // switches this entry between the German and the English page.
        webBrowser.Navigate(Path.Combine(FleetProperties.StartupDir.ToString(), filenames[0]));
        // After the guide, pn_zf gets a fixed height of 1400 pixels.
        pn_zf.Height = 1400;
    }

    // TIP: iM Kartenleser bestellen aus Handlinks.
    private void toolStripButton_cardReader_Click(object sender, EventArgs e)
    {
        ProcessStartInfo psi;
        // Builds a mailto link to vp_email with a localized subject and body; %0A is the
        // URL-encoded line break, so each text block starts on its own line, and vp_sigature
        // closes the body.
        psi = new ProcessStartInfo("mailto:" + vp_email + "?subject=" + TextResources.GetText(2995, "Bestellung Kartenleser", new object[] { }) +
        "&body=" + TextResources.GetText(2996, "Hiermit bestelle ich 1 Stueck Kartenleser fuer TachoPlus FreeDriver%0Azum Preis von Euro 49,00 zuzueglich Versandkosten." +
        "%0A%0ADer angegebene Preis enthaelt die gesetzliche Mehrwertsteuer." +
        "%0A%0A", new object[] { }) +
        TextResources.GetText(2997, "Im Anschluss an Ihre Bestellung erhalten Sie von uns eine Vorabrechnung mit Angabe der" +
        "%0ABankverbindung. Nach erfolgreichem Zahlungseingang erfolgt umgehend der Versand des" +
        "%0Abestellten Artikels." +
        "%0A%0A", new object[] { }) +
        TextResources.GetText(3035, "Fuer eine reibungslose Abwicklung benoetigen wir zwingend nachstehende Angaben:" +
        "%0AName, Vorname: " +
        "%0AAdresse: " +
        "%0APLZ, Ort: " +
        "%0ATelefon: " +
        "%0AE-Mail: " +
        "%0A%0AVielen Dank." +
        "%0A%0A", new object[] { }) + vp_sigature);

        psi.WorkingDirectory = Application.StartupPath;
        psi.UseShellExecute = true;
        try
        {
            // The shell passes the mailto link to the registered mail handler; if none can be
            // started, the error is reported below.
            Process.Start(psi); // Mail senden
        }
        catch (Exception ex3)
        {
            MessageBoxEx.Show(TextResources.GetText(2994, "Fehler beim Starten der Anwendung {0}: {1}", psi.FileName, ex3.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    // iM Im Browser navigieren
    private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
    {
    }


    private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        // Only pages with a host are checked; a local file page, such as the start page, has an
        // empty host and passes untouched.
        if (e.Url.Host != "")
        {
            // verification_count grows with every completed page that has a host, and is reset
            // when a page passes or in button_English_Click.
            if (verification_count < 3)   // Counter are here to prevent infinity loops.
            {
                verification_count++;

                string allInnerText = (sender as WebBrowser).Document.Body.InnerHtml.ToString();

                string newInnerText = "";
                foreach (HtmlElement he in ((sender as WebBrowser).Document.Body.All))
                {
                    if (he.All.Count == 0)
                    {
                        newInnerText += he.InnerHtml;
                    }
                }

                newInnerText = newInnerText.Replace(" ", "");

                // A page counts as genuine only if it carries an element with the id dradevik.
                HtmlElement e1 = webBrowser.Document.GetElementById("dradevik");
                long crc_check = (e1 != null) ? Convert.ToInt64(e1.GetAttribute("value")) : 0;

                if (e1 == null)
                {
                    MessageBox.Show("Web navigation not authentic!");
                    // The failure path blocks the UI thread for three seconds and reloads, which
                    // raises this handler again and uses up another of the three tries.
                    System.Threading.Thread.Sleep(3000);
                    webBrowser.Refresh();
                }
                else
                {
                    verification_count = 0;
                }
            }
            else
            {
                // Once the three tries are used up, navigation is switched off and the application
                // exits.
                webBrowser.AllowNavigation = false;
                MainApp.Exit(MainApp.ExitCode.Ok, false);
            }
        }
    }
    private void timer_datechange_refresh_Tick(object sender, EventArgs e)
    {
        // Stopping first makes the timer one-shot: each start gives exactly one delayed
        // ResetDisplay.
        timer_datechange_refresh.Stop();
        ResetDisplay();
    }

    // TIP: iM Diese Zeilen initieren die Position in Kartendaten (card, datafile) als auch in Tachoscheiben.
    private void checkBox_Detail_CheckedChanged(object sender, EventArgs e)
    {
        // Detail mode changes what ResetDisplay draws; the extra Invalidate forces pn_zf to
        // repaint with it.
        ResetDisplay();
        pn_zf.Invalidate(); // TIP fdchg Muss im Moment mit nochmal invalidiert werden fuer die richtige Darstellung.
    }


    // iM Mit Klick auf PDF wird die PDF erstellt und gespeichert im Anwendungspfad.
    private void PDFEventhandler(object sender, EventArgs e)
    {
        // While the start page is visible, no day view is on screen, so nothing is printed.
        if (webBrowser.Visible)
            return;

        if (_currentScanData == null)
        {
            MessageBoxEx.Show(TextResources.GetText(4402, "Keine Daten zum Speichern vorhanden!", new object[] { }));
            return;
        }

        // The name string is built from title, name and first name; Trim removes the leading blank
        // that an empty title would leave.
        PrintDocument(true, this.ReplacePlaceholders("[title] [name] [firstname]").Trim(), false);
    }

    // iM Mit Klick auf PDF wird die PDF erstellt und gespeichert im Anwendungspfad.
    private void bt_pdf_Click(object sender, EventArgs e)
    {
        if (webBrowser.Visible)
            return;

        if (_currentScanData == null)
        {
            MessageBoxEx.Show(TextResources.GetText(4402, "Keine Daten zum Speichern vorhanden!", new object[] { }));
            return;
        }

        // Same checks and output as PDFEventhandler, reached from the button.
        PrintDocument(true, this.ReplacePlaceholders("[title] [name] [firstname]").Trim(), false);
    }

    private void timer_checkforFile_Tick(object sender, EventArgs e)
    {
        // _BatchInWork is a reentry guard: a tick that arrives while a batch is still running is
        // skipped.
        if (_BatchInWork)
            return;
        _BatchInWork = true;

        // The licence state is checked before every batch and can end the application.
        checkLicenceValidation();

        // The tray icon shows the checking text only while StartScanFileBatch runs, then switches
        // back to ready.
        this.notifyIcon.Text = DradeVik.Resources.TextResources.GetText(4436, "Prüfen...", new object[] { });
        this.notifyIcon.Visible = true;
        StartScanFileBatch();
        this.notifyIcon.Text = TextResources.GetText(3267, "Bereit", new object[] { });

        _BatchInWork = false;
    }

    //TIP: Beendet die Anwendung.
    private void toolStripMenuItem_Close_Click(object sender, EventArgs e)
    {
        // Environment.Exit ends the whole process with code 0 at once, instead of closing the form
        // as exit_Click does.
        Environment.Exit(0);
    }

    //Ändert die Ansicht der Tachoseite zur eingestellten comboBoxDebugViewModes.
    private void comboBoxDebugViewModes_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // The selected item is turned into its enum name and parsed back; a null or undefined
            // selection makes the parse throw, and the empty catch leaves the current view
            // unchanged.
            var input = System.Enum.GetName(typeof(ViewModes), this.comboBoxDebugViewModes.SelectedItem);
            this.InitViewMode((ViewModes)Enum.Parse(typeof(ViewModes), input));
        }
        catch { }
    }

    private void checkLicenceValidation()
    {
        if (MainApp.LastCheckValidLicence.Subtract(DateTime.Now).TotalHours > 24)
        {
            //Trying to update licence.
            if (!MainApp.CheckForValidLicence(MainApp.InstConfs))
            {
                MainApp.Exit(MainApp.ExitCode.Ok, false);
            }
        }
        if (DateTime.Now.Subtract(MainApp.LastValidation).TotalHours > 36)
        {
            // When more than 36 hours have passed since the last validation, the licences are
            // validated again.
            MainApp.ValidateLicenses();
        }
    }

    #region Automatic Services
    //iM FreeDriver auto create PDF Ausgabefunktion.
    internal bool CreatePdf(FileInfo savePathPdf, FileInfo filePathTachoFile, ViewModes viewmode, string pdfFileName, bool showDetails = false, bool showInfringements = false, bool ignoreVehicleFiles = false, string timeZoneInfoId = "")
    {
        // The time zone is written to the user settings before ScanFile runs, so any use of it
        // during the scan already sees the new value; an empty id is stored as is.
        TachoPlus.Properties.MainProperties.GSetting.PaneUser.TimeZone = timeZoneInfoId;
        this.ScanFile(filePathTachoFile.FullName);
        if (this.pMenu != null)
            this.pMenu.Visible = false;
        // Both bounds are cleared to MinValue before the view is set up.
        CEnde = System.DateTime.MinValue;
        CAnfang = System.DateTime.MinValue;
        HideInfringements = !showInfringements;
        // Setting Checked raises CheckedChanged only when the value actually changes, and that
        // handler then calls ResetDisplay.
        checkBox_Detail.Checked = showDetails;
        InitViewMode(viewmode);
        this._zoomStufe = 1;
        // The infringement graphs follow showInfringements, while HideInfringements above holds
        // its inverse.
        this._illustrator.ShowInfringementGraphs = (showInfringements ? Illustrator.TreeState.True : Illustrator.TreeState.False);
        // When ignoreVehicleFiles is set and the loaded data's reference type is not
        // VehicleChangeInformant, the method returns without printing; both exits return true.
        if (ignoreVehicleFiles && _currentScanData != null && _currentScanData.ReferenceData.Type != ReferenceTypes.VehicleChangeInformant)
            return true;
        // savePathPdf is used as a folder: the file name is appended after a backslash.
        this.PrintDocument(true, savePathPdf.FullName + @"\" + pdfFileName, false);
        return true;
    }
    #endregion Automatic Services


    private void bt_chartDiscs_Click(object sender, System.EventArgs e)
    {
        DirectoryInfo dirChart = new DirectoryInfo(new FileInfo(MainApp.Path2TachoChartExe).DirectoryName);
        // The import job is created once per form and then reused; it watches the directory of the
        // TachoChart executable, and each imported disc comes back through OnScannedChartDisc.
        if (this._chartDiscImportJob == null)
        {
            this._chartDiscImportJob = new TachoDiscImportJob(dirChart, null);
            this._chartDiscImportJob.ChartDiscImported += OnScannedChartDisc;
        }

        // The start is skipped when the job is already running, so repeated clicks do not start it
        // twice.
        if (!this._chartDiscImportJob.Started)
        {
            this._chartDiscImportJob.Start();
        }

        // The .exp file hands TachoChart its start date, written as yyyy-MM-dd: _cEnde when it is
        // not MinValue, otherwise the current UTC date. Case, driver and vehicle are always 0.
        StreamWriter f = new StreamWriter(Path.Combine(new FileInfo(MainApp.Path2TachoChartExe).DirectoryName, "TachoPlusChart.exp"));
        f.WriteLine("CaseNumber: {0}", 0);
        f.WriteLine("StartDate:  {0:yyyy-MM-dd}", (this._cEnde != DateTime.MinValue) ? this._cEnde : DateTime.UtcNow);
        f.WriteLine("Driver:     {0}", 0);
        f.WriteLine("Vehicle:    {0}", 0);
        f.WriteLine("");
        f.Close();

        // TachoChart starts without waiting, so the form stays responsive while discs are scanned.
        StartTachoChart(false);

        this.pMenu.Visible = false;
    }

    /// <summary> Hilfsplugin zur Tachoscheibendarstellung.   </summary>
    internal static void StartTachoChart(bool waitForExit)
    {
        // The static handle keeps one TachoChart per process; a new one starts only if none was
        // started or the last one has exited.
        if (FormPersonal2._processTachoChart == null || FormPersonal2._processTachoChart.HasExited)
        {
            string path = Path.Combine(MainApp.ModulesDir.FullName, "TachoChart.exe");
            if (!File.Exists(path))
            {
                MessageBox.Show(TextResources.GetText(698, "Die Datei {0} konnte nicht gefunden werden!", new object[] { path }), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            ProcessStartInfo psi = new ProcessStartInfo(path);

            psi.Arguments = "TachoPlusSlave Archiv"; // Eigentlich nicht mehr notwendig. Wurde in der Strukturanalyse gebraucht.
            // The language argument is the first three characters of the current language code,
            // for example DEU.
            psi.Arguments = psi.Arguments + " Language=" + TextResources.CurrentLangCode.Substring(0, 3);

            // The connection string is wrapped in quotes so that its semicolons and spaces reach
            // TachoChart as a single argument.
            psi.Arguments = psi.Arguments + " connection=\"Provider=SQLOLEDB.1;Persist Security Info=False;" + MainApp.DBConnection + "\"";
            if (TachoPlus.Licensing.LicenceFlags.IsPoliceControl)
                psi.Arguments += " Police";
            psi.WindowStyle = ProcessWindowStyle.Maximized;
            // The handle is cleared before the start, so a failed Process.Start leaves no stale
            // handle and the method returns below.
            _processTachoChart = null;
            try
            {
                _processTachoChart = Process.Start(psi);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TextResources.GetText(1356, "Fehler beim Starten der Anwendung {0}", new object[] { psi.FileName }) + Environment.NewLine + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // DoEvents lets pending window messages run while the new process starts.
            Application.DoEvents();
            if (_processTachoChart == null)
                return;
            // OnExited_processTachoChart clears the static handle so that the next call starts a
            // fresh process.
            _processTachoChart.Exited += new EventHandler(OnExited_processTachoChart);
            if (waitForExit)
            {
                // With waitForExit set, the calling thread blocks until TachoChart is closed.
                _processTachoChart.WaitForExit();
            }
        }
        else
        {
            try
            {
                // A running instance is brought to the front instead of starting a second one.
                SetForegroundWindow(_processTachoChart.MainWindowHandle);
                SetFocus(_processTachoChart.MainWindowHandle);
            }
            catch (Exception)
            {
                //Mostly process was killed by external process, or by users, so this workaround should work for now
                try
                {
                    // If the window cannot be reached, the old process is killed and disposed; if
                    // that fails too, the handle is cleared.
                    _processTachoChart.Kill();
                    _processTachoChart.Dispose();
                }
                catch { _processTachoChart = null; }
            }
        }
    }

    /// <summary> Beim Verlassen der TachoChart - Oberflaeche, wird die Instanz zur TachoChart freigegeben.  </summary>
    public void KillTachoChart()
    {
        // Only a started and still running TachoChart is killed; clearing the handle is left to
        // the Exited handler.
        if (FormPersonal2._processTachoChart != null && !FormPersonal2._processTachoChart.HasExited)
            FormPersonal2._processTachoChart.Kill();
    }

    private static void OnExited_processTachoChart(object sender, EventArgs e)
    {
        FormPersonal2._processTachoChart = null;
    }


    private void OnScannedChartDisc(ChartDiscData discData)
    {
        // The import job may raise the event on another thread, so the call is replayed on the UI
        // thread, since it touches _events and controls.
        if (this.InvokeRequired)
        {
            Invoke(new EventHandler((object sender, EventArgs e) => { OnScannedChartDisc(discData); }));
            return;
        }
        DradeVik.Tplus.Entities.Org.Driver driver;
        // The disc data gets a driver created with id -1 and, when that driver has no actuator, a
        // new actuator with a fixed identification built from UTF-8 bytes.
        driver = DradeVik.Tplus.Entities.Org.Driver.CreateDeep(-1);

        if (driver.Actuator == null)
        {
            driver.Actuator = Actuator.CreateDeep(-1);
            driver.Actuator.CurrentIdentification = ActuatorsIdentifications.CreateDeep(Encoding.UTF8.GetBytes("TACHOxxx"));
        }

        discData.Drivers.Add(driver);
        foreach (Event eve in discData.Events)
        {
            // Every disc event is stamped with that identification before it joins the shared
            // event list.
            eve.ActuatorIdentity = driver.Actuator.CurrentIdentification;
            this._events.Add(eve);
        }
        this._events.Sort();

        // ForceDisplayData sorts again with EventComparer, so that order replaces the default sort
        // just done; Activate brings the form back in front of TachoChart.
        ForceDisplayData();
        this.Activate();
    }


    /// <summary>
    /// Diese Methode erzwingt das erneute neu setzen der Darstellung auf der Map, bzw. der Kartendarstellung... 
    /// </summary>
    private void ForceDisplayData()
    {
        // InitViewMode without arguments rebuilds the current view; the EventComparer sort and the
        // invalidation of pn_zf then repaint the chart panel.
        InitViewMode();

        this._events.Sort(new EventComparer());
        this.pn_zf.Invalidate();
    }

    private System.Windows.Forms.DialogResult ShowErrorMessage(string msg, System.Windows.Forms.IWin32Window ownerWindow, string caption)
    {
        // A blank caption becomes the localized "Fehler !", and every caption is prefixed with the
        // application name, so an empty caption turns into the name followed by "Fehler !".
        if (caption.Trim().Length < 1)
            caption = TextResources.GetText(205, "Fehler", new object[] { }) + " !";
        caption = String.Format("{0} {1}", TachoPlus.Properties.MainProperties.ApplicationName, caption);
        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(ownerWindow, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return result;
    }

    private System.Windows.Forms.DialogResult ShowErrorMessage(string msg, string caption)
    {
        // The shorter overloads use FleetProperties.MainForm as the owner; the last one also uses
        // the default caption.
        return this.ShowErrorMessage(msg, FleetProperties.MainForm, caption);
    }

    private System.Windows.Forms.DialogResult ShowErrorMessage(string msg)
    {
        return this.ShowErrorMessage(msg, FleetProperties.MainForm, string.Empty);
    }


    private void button_Settings_Click(object sender, EventArgs e)
    {
        // The language is saved before the settings dialog so that a change can be detected
        // afterwards.
        var userlang = TachoPlus.Properties.MainProperties.GSetting.PaneView.UserLang;
        SettingsForm2.Instance.ShowDialog(this);
        if (TachoPlus.Properties.MainProperties.GSetting.PaneView.UserLang != userlang)
        {
            // A language change needs a restart: the message loop is ended and the application
            // exits.
            MessageBox.Show(TextResources.GetText(2166, "Sprachwechsel! Bitte TachoPlus neu starten!"));
            System.Windows.Forms.Application.ExitThread();
            MainApp.Exit(MainApp.ExitCode.Ok, false);
        }
        // Other setting changes are applied by rebuilding the view.
        InitViewMode();
    }

    private void button_English_Click(object sender, EventArgs e)
    {
        // Switches DEU to ENG; any other language, ENG included, becomes DEU, and the matching
        // start page goes into filenames[0].
        if (TachoPlus.Properties.MainProperties.GSetting.PaneView.UserLang != "DEU")
        {
            TachoPlus.Properties.MainProperties.GSetting.PaneView.UserLang = "DEU";
            filenames[0] = "FreeDriverTPFS.html";
        }
        else
        {
            TachoPlus.Properties.MainProperties.GSetting.PaneView.UserLang = "ENG";
            filenames[0] = "FreeDriverENG.html";
        }
        // The resource texts switch language before the view and the menu are rebuilt, so both
        // pick up the new texts.
        TextResources.CurrentLangCode = TachoPlus.Properties.MainProperties.GSetting.PaneView.UserLang;
        InitViewMode();
        menuSet1();
        // Resetting the counter gives the newly loaded page three fresh checks in
        // webBrowser_DocumentCompleted.
        verification_count = 0;
        string[] storagePaths = new string[] { Path.Combine(Application.StartupPath, filenames[0]) };
        // Combine with a single path returns that path unchanged, so this navigates to the page in
        // the application folder.
        webBrowser.Navigate(Path.Combine(storagePaths));
    }

    private void button_Forms_Click(object sender, EventArgs e)
    {
        // The personal data form is created once and reused; a modal form is hidden, not disposed,
        // when it closes, so ShowDialog can run on it again.
        if (_formPersonalien == null)
        {
            _formPersonalien = new Personalien();
        }
        // The cursor line is hidden before the dialog, and pn_zf is repainted afterwards to show
        // any changed data.
        this.pn_cursorLine.Visible = false;
        _formPersonalien.ShowDialog();
        this.pn_zf.Invalidate();
    }

    private void button_Infraction_Click(object sender, EventArgs e)
    {
        // Switches to the observations view with the zoom reset to 1.
        InitViewMode(ViewModes.Obeservations31);
        this._zoomStufe = 1;
        InstantCheckManipulation();
    }

    private void button_Maninpualtion_Click(object sender, EventArgs e)
    {
    }


    private void InstantCheckManipulation()
    {
    }

    private void FormPersonal_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
    }

    private void BackupFiles()
    {
    }

    private void button_speedCheck_Click(object sender, EventArgs e)
    {
    }

    private void bt_Sum1_Click(object sender, EventArgs e)
    {
        int summe;
        int zeit;
        summe = 0;
        zeit = 0;

        if (tx_Sum1.Text.Length == 0)
        {
            tx_Sum1.Text = "0:00";
        }
        try
        {
            // Durations are read as h:mm: the last two characters are the minutes and everything
            // before the colon is the hours; text shorter than four characters counts as zero.
            if (tx_Duration.Text.Length >= 4)
            {
                zeit = Convert.ToInt32(tx_Duration.Text.Substring(tx_Duration.Text.Length - 2, 2));
                zeit = zeit + Convert.ToInt32(tx_Duration.Text.Substring(0, tx_Duration.Text.Length - 3)) * 60;
            }

            if (tx_Sum1.Text.Length >= 4)
            {
                summe = Convert.ToInt32(tx_Sum1.Text.Substring(tx_Sum1.Text.Length - 2, 2));
                // The running sum is parsed the same way and starts at 0:00 when it is empty.
                summe = summe + Convert.ToInt32(tx_Sum1.Text.Substring(0, tx_Sum1.Text.Length - 3)) * 60;
            }
            summe = summe + zeit;
            // The total in minutes is written back as h:mm; for example, 2:30 added to a sum of
            // 1:45 gives 150 + 105 = 255 minutes, shown as 4:15. A parse error is swallowed and
            // the sum stays unchanged.
            tx_Sum1.Text = String.Format("{0:0}:{1:00}", summe / 60, summe % 60);
        }
        catch { }
    }

    private void bt_Reset1_Click(object sender, EventArgs e)
    {
        tx_Sum1.Text = "0:00";
    }

    private void FormPersonal2_KeyDown(object sender, KeyEventArgs e)
    {
        // Ctrl+Shift+T opens the translation window; both modifiers are required.
        if (e.KeyCode == Keys.T && (ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control))
        {
            if (translationForm == null)
                translationForm = new Form_OTranslation();
            // A closed modeless form is disposed, so a new one is created instead of showing the
            // old one.
            if (translationForm.IsDisposed)
                translationForm = new Form_OTranslation();
            translationForm.WindowState = FormWindowState.Normal;
            translationForm.Show();
            translationForm.BringToFront();
        }
    }

    private void toolStripButton_menu5_Click(object sender, EventArgs e)
    {
        // Rebuilds the menu, shows the start page and hides the menu panel.
        menuSet1();
        webBrowser.Visible = true;
        pMenu.Visible = false;
    }

    private void FormPersonal2_DragEnter(object sender, DragEventArgs e)
    {
        DragDropEffects effects = DragDropEffects.None;

        // A drop is offered as a copy as soon as one dropped path is a valid tachograph file;
        // otherwise the cursor shows that no drop is possible.
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop, false))
            {
                if (ScanData.IsValidTachographDataFile(path))
                {
                    effects = DragDropEffects.Copy;
                    break;
                }
            }
        }
        e.Effect = effects;
    }

    private void FormPersonal2_DragDrop(object sender, DragEventArgs e)
    {
        string fileToAnalyze = null;
        // Only the first valid file among the dropped paths is scanned and shown in detail; the
        // rest are ignored.
        foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop, false))
        {
            if (ScanData.IsValidTachographDataFile(path))
            {
                fileToAnalyze = path;
                break;
            }
        }
        if (fileToAnalyze != null)
        {
            ScanFile(fileToAnalyze);
            ShowDetails();
        }
    }

    //TIP: Form am Anfang nach vorne holen
    private void FormPersonal2_Shown(object sender, EventArgs e)
    {
        // Brings the form in front of other windows once it is first shown.
        this.BringToFront();
    }

}
