/*
 * Handles a tachograph data form's commands: deleting hand-entered activity events, refreshing on
 * remark edits, switching views, printing, saving and loading files. The handlers share form
 * state: _currentScanData, the _events collection with its filter, date window and cursor, and the
 * selection bounds CAnfang and CEnde. Views and deletions read this state, and loading replaces
 * it. Loading runs ScanFile → LoadFile (parse, warnings, lenient retry) → back to ScanFile, which
 * merges correction events, closes a trailing power-on and rebuilds the view. Saving picks a
 * writer by extension, and registry values under CurrentUser remember the last open folder, save
 * folder and save format.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Deployment;
using System.Drawing;


using DradeVik.Tplus;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;

using TachoPlus.Licensing;

using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Entities.Org;
using System.Windows;
using DradeVik.Resources;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TachoPlus.Parser;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;
using GaltaFen.DataContract.DayGraphics;
using Tplus.Reader;
using DradeVik.Tplus.TachographBaseTypes;
using TachoPlus.ParserTreeView;
using static TachoPlus.Parser.ScanData;
using Dradevik.Tplus.Printing;
using System.Drawing.Printing;
using DradeVik.Tplus.Exceptions;
using System.Collections.Concurrent;

namespace TachoPlus.Personal;

public partial class FormPersonal2 : Form
{

    /// <summary>
    /// Deletes events at the selected point or range. When CAnfang equals CEnde, it removes every
    /// non-power event stamped exactly at that instant. If none is there, it removes the nearest
    /// earlier non-power event instead. For a range, it removes events inside [CAnfang, CEnde]
    /// whose type value is 3 or more. Every successful path ends in ResetDisplay, so the view is
    /// rebuilt from the changed collection.
    /// </summary>
    private void bt_deleteEv_Click(object sender, EventArgs e)
    {
        if (CAnfang == CEnde)
        {
            // Ereignis löschen
            _events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
            // The window covers the day that contains CAnfang: from the start of that day,
            // converted to UTC, to one day later.
            _events._fromDate = CAnfang.Date.ToUtctime(ShowUtc, TimeZoneInfo);
            _events._toDate = _events._fromDate.AddDays(1);
            Event first = Event.CreateDeep(-1L, -1L, -1L);
            // When MoveFirst returns null for the clicked time, the last event becomes the
            // candidate. It is fetched by GetPrevious after MoveLast and kept only if it is not
            // later than the clicked instant. GetNext then steps the cursor forward again.
            if ((first = _events.MoveFirst(CAnfang.ToUtctime(ShowUtc, TimeZoneInfo))) == null)
            {
                _events.MoveLast(null);
                if ((first = _events.GetPrevious()) != null)
                {
                    if (first.DateTime > CAnfang.ToUtctime(ShowUtc, TimeZoneInfo))
                    {
                        first = null;
                    }
                    _events.GetNext();
                }
            }

            if (first != null)
            {
                bool delete = false;
                // Events at exactly the clicked instant are handled in cursor order. Remove is
                // followed by GetActual rather than GetNext, so the loop relies on the cursor
                // landing on the following event. Power events are stepped over with GetNext.
                while (first != null && first.DateTime == CAnfang.ToUtctime(ShowUtc, TimeZoneInfo))
                {
                    if ((first.EventType != EventTypes.PowerOn) &&
                        (first.EventType != EventTypes.PowerOff))
                    {
                        _events.Remove();
                        first = _events.GetActual();
                        delete = true;
                    }
                    else
                    {
                        _events.GetNext();
                        first = _events.GetActual();
                    }
                }

                // If anything was removed at the instant, nothing earlier is touched.
                if (delete)
                {
                    ResetDisplay();
                    return;
                }
                // With nothing removable at the instant, the walk goes back over power events to
                // the closest earlier other event. If only power events precede, a message is
                // shown and nothing changes.
                first = _events.GetPrevious();
                while (first != null && ((first.EventType == EventTypes.PowerOn) || (first.EventType == EventTypes.PowerOff)))
                {
                    first = _events.GetPrevious();
                }
                if (first == null)
                {
                    System.Windows.Forms.MessageBox.Show(TextResources.GetText(1411, "Kann nichts löschen!"));
                    return;
                }

                if ((first.EventType != EventTypes.PowerOn) && (first.EventType != EventTypes.PowerOff))
                {
                    _events.Remove();
                }
                ResetDisplay();
                return;
            }
            // Reached when no starting event was found at all.
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(1412, "Kann nichts löschen (Ereignisse vom digitalen Tachografen können nicht gelöscht werden)"));
            return;
        }
        // Range path. The window runs from CAnfang to CEnde, and the loop tests each event against
        // [CAnfang, CEnde] itself as well, inclusive at both ends. After Sort,
        // MoveFirst(null) leaves the cursor just before the first event from CAnfang on, which
        // GetNext then reads.
        _events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
        _events._fromDate = CAnfang.ToUtctime(ShowUtc, TimeZoneInfo);
        _events._toDate = CEnde.ToUtctime(ShowUtc, TimeZoneInfo);
        _events.Sort();
        _events.MoveFirst(null);
        Event ev = _events.GetNext();
        while (ev != null)
        {
            if ((ev.DateTime >= CAnfang.ToUtctime(ShowUtc, TimeZoneInfo)) && (ev.DateTime <= CEnde.ToUtctime(ShowUtc, TimeZoneInfo)))
            {
                // Only types whose integer value is at least 3 are removed. For example, an event
                // of value 2 at CAnfang stays, while one of value 5 there is removed.
                if ((int)ev.EventType >= 0x03)
                {
                    _events.Remove();
                }
                else
                {
                    _events.GetNext();
                }
            }
            else
            {
                _events.GetNext();
            }
            ev = _events.GetActual();
        }
        ResetDisplay();
    }

    /// <summary>
    /// Looks for a remark event (type Other2) stamped at exactly CAnfang and calls ResetDisplay
    /// only when one exists. The walk stops at the first event with a different time. sender and e
    /// are never read, which lets the timer call this with nulls.
    /// </summary>
    private void comboBox_Remarks_Leave(object sender, EventArgs e)
    {
        _events.SetFilter(EventTypes.Other2, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
        _events._fromDate = DateTime.MinValue;
        _events._toDate = DateTime.MaxValue;
        _events.MoveFirst(CAnfang.ToUtctime(ShowUtc, TimeZoneInfo));
        Event ev = _events.GetActual();
        while (ev != null && (ev.DateTime == CAnfang.ToUtctime(ShowUtc, TimeZoneInfo)))
        {
            if (ev.EventType == EventTypes.Other2)
            {
                ResetDisplay();
                return;
            }
            ev = _events.GetNext();
        }
    }

    /// <summary>
    /// Each text change restarts the timer, so the refresh runs once, after typing pauses for the
    /// timer's interval.
    /// </summary>
    private void comboBox_Remarks_TextChanged(object sender, EventArgs e)
    {
        timer_Anmerkung_changed.Stop();
        timer_Anmerkung_changed.Start();
    }
    /// <summary>
    /// Stopping first makes one tick per pause rather than a repeating refresh.
    /// </summary>
    private void timer_Anmerkung_changed_Tick(object sender, EventArgs e)
    {
        timer_Anmerkung_changed.Stop();
        comboBox_Remarks_Leave(null, null);
    }

    private void bt_view1_Click(object sender, EventArgs e)
    {
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        InitCorrection();
    }

    /// <summary>
    /// Same as bt_view1_Click, with the menu panel pMenu hidden first.
    /// </summary>
    void TagesgrafikEventHandler(object sender,EventArgs e)
    {
        pMenu.Visible = false;
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        InitCorrection();
    }

    /// <summary>
    /// Vehicle data picks WeekOverview; any other data, or none, picks Week. _zoomStufe is assigned
    /// after InitViewMode returns, so this value is the one left in place.
    /// </summary>
    private void bt_view2_Click(object sender, EventArgs e)
    {
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        // for vu-data show weekoverview with times in vu-time
        if (_currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
        {
            InitViewMode(ViewModes.WeekOverview);
        }
        else
        {
            InitViewMode(ViewModes.Week);
        }
        _zoomStufe = 1;
    }

    /// <summary>
    /// Menu counterpart of bt_view2_Click that also hides pMenu.
    /// </summary>
    void WochenlisteEventhandler(object sender,EventArgs e)
    {
        pMenu.Visible = false;
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        // for vu-data show weekoverview with times in vu-time
        if (_currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
        {
            InitViewMode(ViewModes.WeekOverview);
        }
        else
        {
            InitViewMode(ViewModes.Week);
        }
        _zoomStufe = 1;
    }


    private void bt_view3_Click(object sender, EventArgs e)
    {
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        InitViewMode(ViewModes.CorrectionReport);
        _zoomStufe = 1;
    }


    private void infringementOverview_Click(object sender, EventArgs e)
    {
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        InitViewMode(ViewModes.Infringements);
        _zoomStufe = 1;
    }

    /// <summary>
    /// Menu counterpart of bt_view3_Click that also hides pMenu.
    /// </summary>
    void KorrekturprotokollEventhandler(object sender,EventArgs e)
    {
        pMenu.Visible = false;
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        InitViewMode(ViewModes.CorrectionReport);
        _zoomStufe = 1;
    }
    /// <summary>
    /// Marks a button orange and sets _zoomStufe to 0, whereas the view handlers above set 1.
    /// </summary>
    void ButtonViewInit(Button bt)
    {
        bt.BackColor = Color.DarkOrange;
        _zoomStufe = 0;
    }

    /// <summary>
    /// Takes the autolaunch choice from MainApp.AutoLaunchPDF.
    /// </summary>
    void PrintDocument(bool toPdf, string PdfPath)
    {
        PrintDocument(toPdf, PdfPath, MainApp.AutoLaunchPDF);
    }

    void PrintDocument(bool toPdf, string PdfPath, bool? autolaunch)
    {
        // _printing blocks a second print request while one is running.
        if (_printing)
            return;
        _printing = true;
        PrinterAdapter.PageOrientation pageOrientation = PrinterAdapter.PageOrientation.fromSettings;
        // Infringements and Combined views always print landscape; every other view takes its
        // orientation from settings.
        if (ViewModeCurrent == ViewModes.Infringements ||
            ViewModeCurrent == ViewModes.Combined)
        {
            pageOrientation = PrinterAdapter.PageOrientation.landscape;
        }
        // SubTyp is "_view" plus the numeric mode value; for example, a mode with value 4 gives
        // "_view4".
        string SubTyp = "_view" + ((int)ViewModeCurrent).ToString();
        try
        {
            _illustrator.Print_internal_PDF = true;
            // Rendering is delegated through an Illustrator wrapping Illustrate, passing the form's
            // horizontal DPI and pn_zf's height.
            float dpiX;
            using (Graphics g = this.CreateGraphics())
            {
                dpiX = g.DpiX;
            }
            PrinterAdapter.PrintDocument(new Dradevik.Tplus.Printing.Illustrator(Illustrate), pageOrientation, toPdf, SubTyp, PdfPath, dpiX, pn_zf.Size.Height,autolaunch,false,null);
        }
        finally
        {
            _printing = false;
        }
    }

    /// <summary>
    /// Does nothing while webBrowser is visible and warns when no data is loaded. Otherwise it
    /// prints to a printer with autolaunch off.
    /// </summary>
    void DruckenEventhandler(object sender, System.EventArgs e)
    {
        if (webBrowser.Visible)
            return;
        if (_currentScanData == null)
        {
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(4401, "Keine Daten vorhanden!"));
            return;
        }
        PrintDocument(false, null, false);
    }
    /// <summary>
    /// Same checks and call as DruckenEventhandler.
    /// </summary>
    private void bt_print_Click(object sender, EventArgs e)
    {
        if (webBrowser.Visible)
            return;
        if (_currentScanData == null)
        {
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(4401, "Keine Daten vorhanden!"));
            return;
        }
        PrintDocument(false,null,false);
    }

    /// <summary>
    /// Passes _currentScanData both as the data to write and as currentScanData.
    /// </summary>
    public bool SaveToFile(string path)
    {
        return SaveToFile(path, _currentScanData, _events, _currentScanData, _formPersonalien);
    }
    /// <summary>
    /// Writes scanData to path with a writer chosen by extension and returns whether that
    /// succeeded. The target folder is created first. On failure, one message shows the path and
    /// any reason. When scanData is null, no branch runs and true is returned.
    /// </summary>
    public static bool SaveToFile(string path,ScanData scanData, EventsCollection events, ScanData currentScanData, Personalien formPersonalien)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }
        bool saveSuccess = true;
        string err = string.Empty;
        TransFile transFile = new TransFile(scanData, events);
        if (scanData != null)
        {
            // With scanData present, the writer is built from scanData alone.
            transFile = new TransFile(scanData);
        }
        if (scanData != null)
        {
            // These extensions share the Annex 1B writer. The comparison ignores case, so "X.V1B"
            // and "x.v1b" both match.
            if (path.EndsWith(EXT_ANNEX1B, StringComparison.OrdinalIgnoreCase) ||
                path.EndsWith("tgd", StringComparison.OrdinalIgnoreCase) ||
                path.EndsWith("c1b", StringComparison.OrdinalIgnoreCase) ||
                path.EndsWith("v1b", StringComparison.OrdinalIgnoreCase))
            {
                // && binds tighter than ||, so saving is refused when either of the first two
                // licence types has a count above zero and is not registered. With both counts at
                // 0, it proceeds.
                if ((LicenceCollection.CheckCount(FleetProperties.LicenceTypes[0]) > 0) &&
                        (!LicenceUtils.CheckRegistred(FleetProperties.LicenceTypes[0])) ||
                    (LicenceCollection.CheckCount(FleetProperties.LicenceTypes[1]) > 0) &&
                        (!LicenceUtils.CheckRegistred(FleetProperties.LicenceTypes[1])))
                {
                    err = _textNotRegistred;
                    saveSuccess = false;
                }
                else
                {
                    saveSuccess = transFile.SaveFileAnnex1b(path);
                }
            }
            else if (path.EndsWith(EXT_SP, StringComparison.OrdinalIgnoreCase))
            {
                saveSuccess = transFile.SaveFile(path);
            }
            else
            {
                // The last split element is the text after the final dot; for example, "a.b.xyz"
                // gives "xyz" for the message.
                var pfa = path.Split(".".ToCharArray());
                err = TextResources.GetText(1415, "Unzulässige Endung {0}", pfa[pfa.Length - 1]);
                saveSuccess = false;
            }
        }
        // The cursor is restored before any message box opens.
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        if (!saveSuccess)
        {
            // The general cannot-save text with the path comes first. err may still be empty when
            // the writer itself returned false.
            err = TextResources.GetText(1372, "Datei '{0}' kann nicht gespeichert werden!", path) + Environment.NewLine + err;
            System.Windows.Forms.MessageBox.Show(err, TextResources.GetText(419, "Kartenfile speichern"), MessageBoxButtons.OK, MessageBoxIcon.Question);
        }
        return saveSuccess;
    }

    /// <summary>
    /// Returns false without data; otherwise saves into the archive structure.
    /// </summary>
    private bool SaveToDefaultFile()
    {
        if (_currentScanData == null)
        {
            return false;
        }
        return SaveToDefaultFolderStructure(_currentScanData, _events, _currentScanData, _formPersonalien);
    }

    /// <summary>
    /// Writes text once per file into CardArchiveDir\&lt;localized folder name&gt;\&lt;current
    /// year&gt;. Each name is the local time to the minute, an underscore, the file's name and
    /// ".txt"; for example, A.ddd becomes &lt;yyyy_MM_dd_HH-mm&gt;_A.ddd.txt. AppendAllText adds to
    /// an existing file, so a second call in the same minute for the same name puts the text twice
    /// into one file.
    /// </summary>
    public static bool SaveTextFilesToDefaultStructure(List<FileInfo> filesToSend, string text)
    {
        string dirName;
        string backupDir;
        var year = DateTime.Today.Year.ToString();
        dirName = year;
        backupDir = MainApp.CardArchiveDir.FullName + "\\" + TextResources.GetText(6808, "Mitteilungen") + "\\" + dirName;
        try
        {
            if (!Directory.Exists(backupDir))
            {
                Directory.CreateDirectory(backupDir);
            }
        }
        catch
        {
            // Any failure while creating the folder shows the access message and returns false
            // before anything is written.
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(6504, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!{0}Bitte wenden Sie sich an Ihren EDV-Support.", "\n  " + backupDir + "\n"), TextResources.GetText(1203, "Speicherfehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        foreach (var item in filesToSend)
        {
            string txtPath = backupDir + "\\" + DateTime.Now.ToString("yyyy_MM_dd_HH-mm") + "_" + item.Name + ".txt";
            File.AppendAllText(txtPath, text);
        }

        return true;
    }

    /// <summary>
    /// Builds CardArchiveDir\&lt;current year&gt;\vehicles or drivers\&lt;label&gt;\&lt;export
    /// name&gt; and saves there through SaveToFile. Each level is created if missing; a failure
    /// shows the access message and returns false. The year comes from today's date, not from the
    /// data.
    /// </summary>
    public static bool SaveToDefaultFolderStructure(ScanData data,EventsCollection events, ScanData currentScanData, Personalien formPersonalien)
    {
        string dirName;
        string backupDir;
        string labelled;
        var year = DateTime.Today.Year.ToString();
        if (data.ReferenceData.Type == ReferenceTypes.VehicleUnit)
            dirName = "vehicles";
        else
            dirName = "drivers";
        backupDir = MainApp.CardArchiveDir.FullName + "\\" + year + "\\" + dirName;
        try
        {
            if (!Directory.Exists(MainApp.CardArchiveDir.FullName))
            {
                Directory.CreateDirectory(MainApp.CardArchiveDir.FullName);
            }
            if (!Directory.Exists(MainApp.CardArchiveDir.FullName + "\\" + year))
            {
                Directory.CreateDirectory(MainApp.CardArchiveDir.FullName + "\\" + year);
            }
            if (!Directory.Exists(backupDir))
            {
                Directory.CreateDirectory(backupDir);
            }
        }
        catch
        {
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(6504, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!{0}Bitte wenden Sie sich an Ihren EDV-Support.", "\n  " + backupDir + "\n"), TextResources.GetText(1203, "Speicherfehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        try
        {
            if (data.ReferenceData.Type == ReferenceTypes.VehicleUnit)
                labelled = data.CurrentVehicle.Labelling;
            else
            {
                // A driver's label is the first driver's surname, a space, then first name. Any
                // exception while reading the label returns false without a message.
                labelled =data.Drivers[0].SurName;
                labelled=labelled+" "+ data.Drivers[0].FirstName;
            }
        }
        catch
        {
            return false;
        }
        // A leading "? " is dropped, so "? AB 12" becomes the folder "AB 12".
        if (labelled.StartsWith("? "))
        {
            labelled = labelled.Substring(2);
        }

        string sfile = backupDir + "\\" + labelled;
        try
        {
            if (!Directory.Exists(sfile))
            {
                Directory.CreateDirectory(sfile);
            }
        }
        catch
        {
            // The message names backupDir, the parent of the folder being created.
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(6504, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!{0}Bitte wenden Sie sich an Ihren EDV-Support.", "\n  " + backupDir + "\n"), TextResources.GetText(1203, "Speicherfehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        return SaveToFile(Path.Combine(sfile, GetFileName(data)), data, events, currentScanData, formPersonalien);
    }

    /// <summary>
    /// Chooses the export name's country format from the UI language. FRA with CurrentLawV2_idx
    /// below 2 gives French, and SPA gives Spanish. Every other case gives the EU name, including FRA
    /// with an index of 2 or more.
    /// </summary>
    private static string GetFileName(ScanData data)
    {
        if (TextResources.CurrentLangCode == "FRA" && TachoPlus.Properties.MainProperties.GSetting.PaneInfringements.CurrentLawV2_idx < 2)
        {
            return data.GetExportName(ScanData.CountrySpec.FRA);
        }
        if (TextResources.CurrentLangCode == "SPA")
        {
            return data.GetExportName(ScanData.CountrySpec.SPA);
        }
        return data.GetExportName(ScanData.CountrySpec.EU);
    }

    /// <summary>
    /// Saves through a file dialog; company data is refused with a message. The filter lists FTF
    /// first, then either V1B or C1B (by reference type) for French with law index below 2, or TGD
    /// for Spanish, and DDD last. The start folder and filter index are read from, and written back
    /// to, the registry.
    /// </summary>
    private void bt_save_Click(object sender, EventArgs e)
    {
        if (_currentScanData == null)
        {
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(417, "Keine Kartendaten zum Speichern vorhanden!"));
            return;
        }
        if (_currentScanData.ReferenceData.Type  == ReferenceTypes.CompanyCard)
        {
            System.Windows.Forms.MessageBox.Show(TextResources.GetText(1715, "Unternehmenskarten werden automatisch im Ordner Kartenarchiv im Unterverzeichnis Unternehmenskarten abgelegt."));
            return;
        }
        string savePath;
        int fIndex;
        if (_currentScanData != null)
        {
            saveFileDialog.Filter = "TachoPlus Format (*.FTF)|*.FTF";
            if (CurrentScanData.ReferenceData.Type == ReferenceTypes.CompanyCard)
            {
                saveFileDialog.Filter = "Euro Format (*.DDD)|*.DDD";
            }
            else
            {
                if (TextResources.CurrentLangCode == "FRA" && TachoPlus.Properties.MainProperties.GSetting.PaneInfringements.CurrentLawV2_idx < 2)
                {
                    if (CurrentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
                    {
                        saveFileDialog.Filter += "|France Format (*.V1B)|*.V1B";
                    }
                    else
                    {
                        saveFileDialog.Filter += "|France Format (*.C1B)|*.C1B";
                    }
                }
                else if (TextResources.CurrentLangCode == "SPA")
                {
                    saveFileDialog.Filter += "|Spanish Format (*.TGD)|*.TGD";
                }
                saveFileDialog.Filter += "|Euro Format (*.DDD)|*.DDD";
            }
            string fName = GetFileName(_currentScanData);
            // The last four characters of the export name are cut so the dialog shows the stem;
            // for example, a name ending in ".DDD" loses that ending. AddExtension lets the dialog
            // append an extension again.
            saveFileDialog.FileName = fName.Substring(0, fName.Length - 4);
        }
        savePath = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "savePath", MainApp.CardArchiveDir.FullName);
        fIndex = (int)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "fIndex", 0);
        // An empty, null or missing stored folder falls back to the card archive.
        if ("".Equals(savePath) || savePath == null || !Directory.Exists(savePath))
        {
            savePath = MainApp.CardArchiveDir.FullName;
        }

        saveFileDialog.InitialDirectory = savePath;
        saveFileDialog.DefaultExt = EXT_ANNEX1B;
        // The stored index is a position in the filter list, whose entries vary with language and
        // reference type.
        saveFileDialog.FilterIndex = fIndex;
        saveFileDialog.ValidateNames = true;
        saveFileDialog.AddExtension = true;
        // The start folder is created so the dialog can open in it.
        Directory.CreateDirectory(saveFileDialog.InitialDirectory);
        if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string spath = saveFileDialog.FileName;
            _isDataSaved = SaveToFile(spath);
            // The folder keeps no trailing backslash except at a drive root. For example,
            // "D:\arch\x.ddd" gives "D:\arch", while "D:\x.ddd" keeps "D:\".
            spath = spath.Substring(0, spath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            if (!spath.EndsWith(":\\"))
            {
                spath = spath.Substring(0, spath.Length - 1);
            }
            // The folder and filter index are stored even when saving failed.
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "fIndex", saveFileDialog.FilterIndex, true);
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "savePath", spath, true);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Builds three filters from ScanData's extension lists, joined with ";", plus an all-files
    /// entry, and starts in the last opened folder. It then loads the chosen file and shows its
    /// details.
    /// </summary>
    private void ScanFile()
    {
        openFileDialog.Filter = string.Format("Digital Download Data|{0}",
            string.Join(";", ScanData.FileExtensionsDTCO));
        openFileDialog.Filter += "|" + string.Format("Tacho+ Data|{0}",
            string.Join(";", ScanData.FileExtensionsTPlus));
        openFileDialog.Filter += "|" + TextResources.GetText(1790, "Alle Dateien") + "(*.*)|*.*";
        String scanPath;

        scanPath = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "openPath", MainApp.CardArchiveDir.FullName);
        if ("".Equals(scanPath) || scanPath == null || !Directory.Exists(scanPath))
        {
            scanPath = MainApp.CardArchiveDir.FullName;
        }
        openFileDialog.FileName = "";
        openFileDialog.InitialDirectory = scanPath;
        try
        {
            // A failure to create the start folder is ignored and the dialog still opens.
            Directory.CreateDirectory(openFileDialog.InitialDirectory);
        }
        catch { }
        if (openFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            string sfile = openFileDialog.FileName;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            ScanFile(sfile);
            ShowDetails();
        }
    }

    /// <summary>
    /// Loads one file into the form. A .ccf path is only recorded, in fields and under registry
    /// value "lfccn", and the display is refreshed. Other paths go through LoadFile and the licence
    /// check. Then the ScanData's events plus the correction events become _events, a PowerOff is
    /// added when the data ends on PowerOn, and the correction view and bold dates are rebuilt. A
    /// ParseError rethrown by LoadFile leaves this method.
    /// </summary>
    public void ScanFile(string path)
    {
        if (path.EndsWith(".ccf", StringComparison.OrdinalIgnoreCase))
        {
            _ccCardFile = true;
            _ccPath = path;
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lfccn", path, true);
            ResetDisplay();
            return;
        }
        else
        {
            _ccCardFile = false;
        }

        var tf=LoadFile(path);
        if (tf != null && LicenceAllows(tf))
        {
            // ValidationState is compared by enum order: a state below ValidNoSignature, or no
            // ScanData at all, raises a warning. The warning appears only outside webservice mode,
            // and loading continues either way.
            if (tf.ScanData == null || tf.ScanData.ValidationState < ValidationStates.ValidNoSignature)
            {
                var corruptFile = "\n" + TextResources.GetText(8106, "Valdierungsfehler in der Datei") + ":\n" + path;
                if (!MainProperties.IfWebservice)
                    System.Windows.Forms.MessageBox.Show(this, corruptFile, MainProperties.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (tf.ScanData != null)
            {
                _currentScanData = tf.ScanData;
                // This replaces the collection LoadFile assigned; correction events are then added
                // to it.
                _events = tf.ScanData.Events;

                // Add Correctionevents to _events
                foreach (Event ev in tf.CorrectionEvents)
                {
                    _events.Add(ev);
                }
            }
            // add powerOff Events
            if (_events.Count > 0)
            {
                _events.Sort();
                // If the last event after sorting is PowerOn, the walk goes back to the latest
                // activity. GetEvent(idx--) reads before decrementing, so the first pass reads the
                // last event again and each later pass one further back.
                int idx = _events.Count - 1;
                Event ev = _events.GetEvent(idx);
                if (ev.EventType == EventTypes.PowerOn)
                {
                    while ((ev != null) && (!ev.IsActivity))
                    {
                        ev = _events.GetEvent(idx--);
                    }
                    // Unless that activity is a pause, a PowerOff with subtype
                    // AvoClosingPowerSupply is added at its time, carrying its actuator and source
                    // identification.
                    if ((ev != null) && (!ev.IsPause))
                    {
                        Event eventClass = Event.CreateDeep(-1L, -1L, -1L);
                        eventClass.DateTime = ev.DateTime;
                        eventClass.EventType = EventTypes.PowerOff;
                        eventClass.EventSubType = EventSubtypes.AvoClosingPowerSupply;
                        eventClass.ActuatorIdentity = ev.ActuatorIdentity;
                        eventClass.EventsourceIdentity = ev.EventSource.CurrentIdentification;
                        _events.Add(eventClass);
                    }
                }
            }
            _userChanged_anzDatum = false;
            InitCorrection();
            GetBoldDates(_events);
        }
    }

    /// <summary>
    /// Parses path into a new TransFile and points _events at its events. A null or whitespace path
    /// returns the empty, unparsed TransFile. Missing recommended blocks raise a warning, and the
    /// folder is remembered as openPath. An IOException shows its message and returns null. On
    /// ParseError, the user may view the read structure and reparse leniently; otherwise, and
    /// always in webservice mode, the error is rethrown.
    /// </summary>
    private TransFile LoadFile(string path)
    {
        var tf = new TransFile();

        if (!string.IsNullOrWhiteSpace(path))
        {
            ParserSettings settings = GetParserSettings();

            try
            {
                // downloadDate is taken from the file before parsing, so it changes even if
                // parsing then fails.
                downloadDate = DTCOScanner.ParseFileCollectionDate(new FileInfo(path));

                tf.ParseFile(path, settings);
                _events = tf.events;
                if (tf.ScanData.MissNodeState >= DradeVik.Tplus.Entities.MissNodeResult.Warn)
                {
                    string msg = TextResources.GetText(5746, "File {0}:", path);
                    msg += "\n" + TextResources.GetText(5747, "Fehlende empfohlene Datenblöcke:\n{0}", ScanData.TranslateMissedNodes(tf.ScanData.MissNodeList)) + "\n"
                           + TextResources.GetText(5748, "Für eine vollständige und eindeutige Datenhaltung müssen diese Datenblöcke auch heruntergeladen werden.");
                    if (!MainProperties.IfWebservice)
                        System.Windows.Forms.MessageBox.Show(this, msg, MainProperties.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Same trailing-backslash rule as in bt_save_Click.
                string spath = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                if (!spath.EndsWith(":\\"))
                {
                    spath = spath.Substring(0, spath.Length - 1);
                }
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "openPath", spath, true);
            }
            catch (ParseError e)
            {
                // Because of short-circuit &&, webservice mode never shows the dialog and goes
                // straight to the rethrow.
                if (!MainProperties.IfWebservice &&
                    System.Windows.Forms.MessageBox.Show(
                            TextResources.GetText(5752, "Fehler beim Einlesen der Datei:") +
                                    "\n" + path +
                                    "\n" + e.Message +
                                    "\n" + TextResources.GetText(3431, "Datenstruktur der erfolgreich gelesen Daten anzeigen?"),
                            TextResources.GetText(3186, "Fehler beim Einlesen"),
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                {
                    ShowTreeView(e.Buffer);

                    // Second pass: damaged files are allowed, the file is cut at the error, and
                    // missing required nodes no longer throw. Its result is returned without the
                    // missing-block warning or the openPath update, and any exception from it
                    // propagates.
                    settings.AllowSavingDamagedFiles = true;
                    settings.CutFileOnError = true;
                    settings.ThrowExceptionIfRequiredNodesAreMissing = false;
                    tf.ParseFile(path, settings);
                    _events = tf.events;
                    return tf;
                }
                throw;
            }
            catch (IOException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return null;
            }
        }
        return tf;
    }
}
