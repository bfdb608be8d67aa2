/*
 * Evaluates tachograph scan data in the main window: a licence gate decides whether loaded card or
 * vehicle data may be shown, and a batch path parses download files, moves them, prints or exports
 * PDF reports and writes remaining driving times to XML. Parsed data lands in the shared fields
 * _currentScanData and _events, which later steps such as report output, mailing, manual entry and
 * closing all read. In batch mode, scanning must run before SaveToFileBatch, because saving relies
 * on the data and downloadDate that the scan set. The remaining handlers drive opening files,
 * serial downloads, e-mail, manual input and the date box.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.personal;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Parser;
using TachoPlus.Properties;
using TachoPlus.SmartCardApi;
using Tplus.Entities;
using Tplus.Reader;
using Tplus.Server;
using Tplus.VUSerial;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.Settings;
using GaltaFen.DataContract.TachoGroups;
using static TachoPlus.Properties.MainProperties;

// Analysis disable once CheckNamespace
namespace TachoPlus.Personal;

public partial class FormPersonal2 : Form
{
    /// <summary>
    /// Returns false when the current build's licence rules forbid showing this file. Data-standard
    /// builds always pass. Only the personal and driver builds apply checks, and only the driver
    /// build may change the view before it rejects.
    /// </summary>
    private bool LicenceAllows(TransFile tf)
    {
        if (!CompilationFlags.IsDataStandard)
        {
            // The registration check covers only driver cards, and only in a personal build that
            // is neither the driver nor the inspection variant.
            if (CompilationFlags.IsPersonal && !CompilationFlags.IsFreeDriver && !CompilationFlags.IsInspectionKey && tf.ScanData != null &&
                tf.ScanData.ReferenceData.Type == ReferenceTypes.DriverCard)
            {

                // A card with no events only gets a notice. It is not rejected, and the method
                // goes on to return true.
                if (tf.ScanData.Events.Count == 0)
                {
                    MessageBox.Show(TextResources.GetText(1942, "Diese Karte hat keine auswertbaren Daten, es könnte eine noch nie benutzte Karte sein."));
                }
                else
                {
                    // The holder name of the first event is the key used for the per-card licence
                    // check.
                    var name = tf.ScanData.Events[0].Actuator.Name;

                    // A positive count for the lookup licence skips the per-card registration
                    // check completely.
                    if (LicenceCollection.CheckCount((int)LicenceCollection.LICENCES.FAHRERKARTE_LOOKUP) <= 0)
                    {
                        // A name is rejected only when it lacks the fixed ten-character prefix and
                        // CheckUser does not accept it. Names shorter than ten characters never
                        // match the prefix.
                        if ((name.Length < 10 || name.Substring(0, 10) != "Mustermann")
                            && !Licenceing.CheckUser((int)LicenceCollection.LICENCES.FAHRERKARTE, name))
                        {
                            // The rejection text depends on whether unused card licences remain:
                            // with a free slot the user is told to register the card by reading
                            // it, and otherwise to install more licences.
                            if (LicenceCollection.AllLicences.GetFreeUsers((int)LicenceCollection.LICENCES.FAHRERKARTE) > 0)
                            {
                                MessageBox.Show(TextResources.GetText(1876, "Kartendaten '{0}' können nicht gelesen werden, da sie NICHT von einer registrierten Fahrerkarte stammen!", name)
                                     + Environment.NewLine + TextResources.GetText(1364, "Zur Registrierung der Fahrerkarte lesen sie die Karte mit dem Kartenleser ein!"));
                            }
                            else
                            {
                                MessageBox.Show(TextResources.GetText(1876, "Kartendaten '{0}' können nicht gelesen werden, da sie NICHT von einer registrierten Fahrerkarte stammen!", name)
                                     + Environment.NewLine + TextResources.GetText(1365, "Installieren sie weitere Kartenlizenzen oder eine Vollizenz !"));
                            }
                            return false;
                        }
                    }
                }
            }

            // The driver build shows only driver cards and only a limited set of distinct card
            // numbers. On either rejection it switches to file-information view before the
            // message.
            if (CompilationFlags.IsFreeDriver)
            {
                if (tf.ScanData.ReferenceData.Type != ReferenceTypes.DriverCard)
                {
                    InitViewMode(ViewModes.FileInformation);
                    menuSet1();
                    MessageBox.Show(TextResources.GetText(2984, "Fahrzeugdaten können in TachoPlus Driver nicht angezeigt werden.") + " " + TextResources.GetText(7933, "Erwerben Sie bitte eine lizenzierte Version von TachoPlus."), TextResources.GetText(7934, "TachoPlus Driver am Limit"));
                    return false;
                }
                // PersonalLimiter decides by the current holder's card number. The message lists
                // the card IDs already in use, and its text states a limit of 2.
                if (!PersonalLimiter.Check(tf.ScanData.CurrentActuator.IdentityNumberStr, this))
                {
                    InitViewMode(ViewModes.FileInformation);
                    menuSet1();
                    string lmMsg = TextResources.GetText(7935, "\nBenutze Fahrerkarten:\n") + PersonalLimiter.GetCardIDs();
                    MessageBox.Show(TextResources.GetText(7936, "TachoPlus Driver kann maximal {0} verschiedene Fahrerkarten anzeigen.", 2) + " " + TextResources.GetText(7933, "Erwerben Sie bitte eine lizenzierte Version von TachoPlus.") + lmMsg, TextResources.GetText(7934, "TachoPlus Driver am Limit"));
                    return false;
                }
                webBrowser.Visible = false;
            }
        }
        return true;
    }

    public void ScanFileShowTree(string path)
    {
        ScanFile(path);
        ShowTreeView();
    }

    private void ShowTreeView()
    {
        ShowTreeView(_currentScanData?.ReferenceData.Data);
    }

    private void ShowTreeView(byte[] refData)
    {
        TachoPlus.ParserTreeView.TreeViewForm.GetTreeViewForm(refData, "").Show(this);
    }

    /// <summary>
    /// Opens the file read-write with no sharing. Any IOException counts as locked, and a missing
    /// file throws FileNotFoundException, which is an IOException, so it counts too. Other
    /// exceptions, such as access denied, are not caught here.
    /// </summary>
    protected bool IsFileLocked(FileInfo file)
    {
        FileStream stream = null;

        try
        {
            stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }
        catch (IOException)
        {
            //the file is unavailable because it is:
            //still being written to
            //or being processed by another thread
            //or does not exist (has already been processed)
            return true;
        }
        finally
        {
            if (stream != null)
                stream.Close();
        }

        //file is not locked
        return false;
    }

    /// <summary>
    /// Batch entry point. A file input is processed once through ScanFileBatch with a null path, so
    /// InputPath is used. For a directory, each matching file is processed, and a run without an
    /// interval ends after the last one. If the input is neither
    /// a file nor a directory, the process exits with code -4.
    /// </summary>
    private void StartScanFileBatch()
    {
        if (File.Exists(MainApp.InputPath))
        {
            ScanFileBatch(MainApp.OutputType == MainApp.enumOutputTyp.PDFFile, null, ".pdf");
            return;
        }

        if (Directory.Exists(MainApp.InputPath))
        {
            DirectoryInfo dir = new DirectoryInfo(MainApp.InputPath);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo f in files)
            {
                // With the extension filter off, every file in the directory is processed,
                // whatever its type.
                if (MainApp.NoExtensionFilter)
                {
                    ScanFileBatch(MainApp.OutputType == MainApp.enumOutputTyp.PDFFile, f.FullName, ".pdf", true);
                    continue;
                }

                // The first two characters of each known pattern are dropped, and the rest is
                // searched in the upper-cased extension. The match is case-sensitive, so only
                // upper-case pattern remainders can match. The break stops a file from being
                // processed twice when several patterns match it.
                foreach (string ext in ScanData.FileExtensionsDTCO)
                {
                    if (f.Extension.ToUpper().Contains(ext.Remove(0, 2)))
                    {
                        // Lets the window handle pending messages between files during a long run.
                        Application.DoEvents();
                        ScanFileBatch(MainApp.OutputType == MainApp.enumOutputTyp.PDFFile, f.FullName, ".pdf", true);
                        break;
                    }
                }
            }
            // Each file's output keeps the run going; a run without -intervall ends once the
            // folder is done.
            if (MainApp.Intervall == 0)
            {
                MainApp.Exit(MainApp.ExitCode.Ok, true);
            }
        }
        else
        {
            Environment.Exit(-4);
        }
    }

    /// <summary>
    /// Parses one download file into the shared scan data, then moves it to MoveToPath if one is
    /// set, and hands the output path to SaveToFileBatch. The pdf flag chooses how errors are handled: outside PDF mode, a format or I/O error
    /// shows a message and ends the process, while in PDF mode the error is only noted and the file
    /// is still moved.
    /// </summary>
    private void ScanFileBatch(bool pdf = false, string strpath = null, string outputFileType = ".pdf", bool noShutdown = false)
    {
        string path = MainApp.InputPath;
        bool log_Exception = false;

        if (strpath != null)
        {
            path = strpath;
        }

        // A locked or missing file is skipped with no message, so the next batch pass can retry
        // it.
        if (IsFileLocked(new FileInfo(path)))
        {
            return;
        }

        // The collection date is read before parsing and kept in downloadDate for later
        // remaining-time calculations.
        downloadDate = Tplus.Reader.DTCOScanner.ParseFileCollectionDate(new FileInfo(path));
        TransFile tf = new TransFile();
        try
        {
            FileInfo f = new FileInfo(path);
            notifyIcon.Text = TextResources.GetText(4432, "Parse...");
            ParserSettings parseSettings = GetParserSettings();
            tf.ParseFile(path, parseSettings);
        }
        catch (UnknownDataFormat ex)
        {
            if (!pdf)
            {
                MessageBox.Show(TextResources.GetText(3184, "Fehler beim Einlesen der Datei: \n{0}", ex.Message));
                Environment.Exit(0);
                return;
            }
            log_Exception = true;
            tf = null;
        }
        catch (IOException ex2)
        {
            if (!pdf)
            {
                MessageBox.Show(ex2.Message);
                Environment.Exit(0);
                return;
            }
            log_Exception = true;
            tf = null;
        }
        catch (ParseError)
        {
            log_Exception = true;
            tf = null;
        }
        if (!log_Exception)
        {
            _currentScanData = tf.ScanData;

            if (_currentScanData != null)
            {
                _events = _currentScanData.Events;

                // Correction events from the file are merged into the event list before sorting,
                // so they are ordered along with the recorded events.
                foreach (Event e2 in tf.CorrectionEvents)
                {
                    _events.Add(e2);
                }

                _events.Sort();
                int idx = _events.Count - 1;
                if (_events.Count > 0)
                {
                    Event e = _events.GetEvent(idx);
                    // When the data ends with a card withdrawal, the code walks backward to the
                    // latest activity. If that activity is not a pause, a CardInsertion marked
                    // TACHOPLUS_BREAK is added at its time. This marker is added after the sort,
                    // at the end of the list.
                    if (e.EventType == EventTypes.CardWithdrawal)
                    {
                        while (e != null && !e.IsActivity)
                        {
                            e = _events.GetEvent(idx--);
                        }

                        if (e != null && !e.IsPause)
                        {
                            DradeVik.Tplus.Entities.Event evt = DradeVik.Tplus.Entities.Event.CreateDeep(-1L, -1L, -1L);
                            evt.DateTime = e.DateTime;
                            evt.EventType = EventTypes.CardInsertion;
                            evt.EventSubType = EventSubtypes.TACHOPLUS_BREAK;
                            evt.ActuatorIdentity = (e.ActuatorIdentity);
                            evt.EventsourceIdentity = (e.EventsourceIdentity);
                            _events.Add(evt);
                        }
                    }
                }

                // Clears the flag for a user-chosen display date, so the next display uses the
                // date derived from the new data.
                _userChanged_anzDatum = false;
                InitCorrection();
            }
        }

        // MoveToPath is joined directly to the file name, so it must end with a path separator.
        if (MainApp.MoveToPath != "" && MainApp.MoveToPath != null)
        {
            FileInfo f = new FileInfo(path);
            notifyIcon.Text = TextResources.GetText(4433, "File verschieben...");
            int whileCounter = 1;
            string newFile = MainApp.MoveToPath + f.Name;
            if (File.Exists(newFile))
            {
                if (MainApp.Overwrite)
                {
                    File.Delete(newFile);
                }
                else
                {
                    // Without Overwrite, a counter is appended before the extension until the name
                    // is free. For example, if a.ddd and a(1).ddd exist, the file is moved as
                    // a(2).ddd.
                    while (File.Exists(MainApp.MoveToPath + f.Name.Replace(f.Extension, "") + "(" + whileCounter + ")" + f.Extension))
                    {
                        whileCounter++;
                    }
                    newFile = MainApp.MoveToPath + f.Name.Replace(f.Extension, "") + "(" + whileCounter + ")" + f.Extension;
                }
            }
            File.Move(path, newFile);
            // With KeepFileName, later naming is based on the moved file's location.
            if (MainApp.KeepFileName)
            {
                path = newFile;
            }
        }

        if (!MainApp.KeepFileName)
        {
            // -print sets no OutputPath; its XML then goes beside the input file.
            path = MainApp.OutputPath ?? path;
        }
        else
        {
            FileInfo f = new FileInfo(path);
            if (Directory.Exists(MainApp.OutputPath))
            {
                // The output name takes the input's base name plus outputFileType, but only when
                // OutputPath is an existing directory.
                path = MainApp.OutputPath + f.Name.Replace(f.Extension, "") + outputFileType;
            }
        }

        // A file that could not be read gives no output.
        if (!log_Exception)
        {
            SaveToFileBatch(path, MainApp.OutputType, FleetProperties.ReportType, noShutdown);
        }
    }

    private void SaveToFileBatch(string path, bool noShutdown = false)
    {
        SaveToFileBatch(path, MainApp.enumOutputTyp.DTCOFile, ViewModes.DayCompact, noShutdown);
    }

    /// <summary>
    /// Produces the batch output and then updates the usage counters and the optional XML. PDF and
    /// printer output render the given view first. Any other type only builds a TransFile from the
    /// current data. If Intervall is 0 and noShutdown is false, the run ends at the end (MainApp.Exit,
    /// which saves the use counter).
    /// </summary>
    private void SaveToFileBatch(string path, MainApp.enumOutputTyp outtyp, ViewModes viewmode, bool noShutdown = false)
    {
        if (outtyp == MainApp.enumOutputTyp.PDFFile || outtyp == MainApp.enumOutputTyp.Printer)
        {
            InitViewMode(viewmode);
            if (outtyp == MainApp.enumOutputTyp.PDFFile)
            {
                notifyIcon.Text = TextResources.GetText(4434, "PDF erstellen...");
                string title = ReplacePlaceholders("[title]");
                // A path not ending in .pdf is treated as a folder, and the file is named
                // title_exportname.pdf inside it.
                if (!path.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        path += Path.DirectorySeparatorChar;
                    }
                    path = path + title + "_" + _currentScanData.GetExportName(ScanData.CountrySpec.NEW) + ".pdf";
                }
                // With this option on, a PDF is written only if at least one infringement
                // qualifies. Because && binds before ||, a recent infringement of any type except
                // manual entries counts, and so do the two out-of-calendar-days manual-entry
                // numbers at any date.
                if (MainApp.CreatePDFIfExistsInfringements)
                {
                    int i = 0;
                    // For example, with ReportNumberofDays = 7, only infringements that start
                    // within the last seven days, counted from now, pass the date test.
                    DateTime dt = DateTime.Now.AddDays(-MainApp.ReportNumberofDays);
                    foreach (var infringement in _dRoules.Infringements)
                    {
                        if (infringement.Start >= dt && infringement.Type != GaltaFen.DataContract.Infringements.InfringementType.Is193ManualEntries ||
                            infringement.Number == InfringementNumber.Is193SupportManualEntryButActuatorOutOfCalendarDays ||
                            infringement.Number == InfringementNumber.Is193SupportManualEntryButVehicleOutOfCalendarDays)
                        {
                            i++;
                        }
                    }
                    if (i > 0)
                    {
                        PrintDocument(true, path);
                    }
                }
                else
                {
                    PrintDocument(true, path);
                }
            }
            else
            {
                notifyIcon.Text = TextResources.GetText(4435, "Drucken...");

                PrintDocument(false, null, true);
            }
        }
        else
        {
            Cursor.Current = Cursors.WaitCursor;
            TransFile tf = new TransFile(_currentScanData);
            Cursor.Current = Cursors.Default;
            Cursor.Current = Cursors.Default;
        }

        string savedCard = "";
        if (_currentScanData != null && _currentScanData.Actuators.Count > 0 && _currentScanData.Actuators[0] != null)
        {
            savedCard = _currentScanData.Actuators[0].IdentityNumberStr;
        }

        // Picks the vehicle with the latest FirstUse. The strict comparison keeps the earlier
        // index on a tie, and a vehicle whose FirstUse is DateTime.MinValue is never chosen, which
        // leaves "---".
        int iVehicle = -1;
        DateTime dtVehicle = DateTime.MinValue;
        for (int i = 0; i < _currentScanData.Vehicles.Count; i++)
        {
            if (_currentScanData.Vehicles[i].FirstUse > dtVehicle)
            {
                iVehicle = i;
                dtVehicle = _currentScanData.Vehicles[i].FirstUse;
            }
        }

        string savedVehicle = "---";
        if (iVehicle >= 0 && iVehicle < _currentScanData.Vehicles.Count)
        {
            savedVehicle = _currentScanData.Vehicles[iVehicle].Labelling;
        }

        // The first actuator's card number and the chosen vehicle's label are counted once per
        // output. An empty card string is counted when there is no actuator.
        MainApp.UsingCounter.CountDriver(savedCard);
        MainApp.UsingCounter.CountVehicle(savedVehicle);

        if (MainApp.OutputXML == MainApp.enumOutputXml.RemaindingTimes)
        {
            FileInfo f = new FileInfo(path);
            string xmlFile = "";
            // The XML file sits beside the output path with its extension replaced. For example,
            // out\r.pdf becomes out\r.xml, and a path with no extension just gets .xml appended.
            if (f.Extension == "")
            {
                xmlFile = f.FullName + ".xml";
            }
            else
            {
                xmlFile = f.FullName.Replace(f.Extension, ".xml");
            }

            // The remaining times come from the rule results in _dRoules, measured from the
            // download date read during the scan.
            RemainingDriveTimesHelpers rdth = new RemainingDriveTimesHelpers(_dRoules, downloadDate);
            rdth.DriverName = "";
            if (_currentScanData.Actuators.Count > 0 && _currentScanData.Actuators[0] != null)
            {
                rdth.DriverName = _currentScanData.Actuators[0].Name;
            }

            rdth.DriverCardNumber = savedCard;
            rdth.LastUsedVehicle = savedVehicle;
            rdth.ToXml(xmlFile);
        }

        if (MainApp.Intervall == 0 && !noShutdown)
        {
            MainApp.Exit(MainApp.ExitCode.Ok, true);
        }
    }

    /// <summary>
    /// Builds the same remaining-time values as the batch XML, for in-app use. With no scan data it
    /// returns the values with empty name, card and vehicle.
    /// </summary>
    private RemainingDriveTimesValues GetRemainingTimes()
    {
        RemainingDriveTimesHelpers rdth = new RemainingDriveTimesHelpers(_dRoules, downloadDate);
        rdth.DriverName = "";
        rdth.DriverCardNumber = "";
        rdth.LastUsedVehicle = "";
        if (_currentScanData == null)
        {
            return rdth.RemainingValues;
        }

        rdth.DriverCardNumber = (_currentScanData.Actuators?.Count > 0 ? _currentScanData.Actuators[0].IdentityNumberStr : "");

        rdth.LastUsedVehicle = "---";
        if (_currentScanData.Vehicles?.Count > 0)
        {
            // Unlike the batch loop, the ordering can pick a vehicle whose FirstUse is MinValue. A
            // leading "? " on the label is removed, so "? AB 12" becomes "AB 12".
            var veh = _currentScanData.Vehicles.OrderByDescending(x => x.FirstUse).FirstOrDefault();
            if (veh != null)
            {
                rdth.LastUsedVehicle = veh.Labelling.StartsWith("? ") ? veh.Labelling.Substring(2) : veh.Labelling;
            }
        }

        if (_currentScanData.Actuators?.Count > 0)
        {
            rdth.DriverName = _currentScanData.Actuators[0].Name;
        }

        return rdth.RemainingValues;
    }

    /// <summary>
    /// Fills plate and chassis from the current vehicle, or else the first listed one. Without
    /// either, an empty contract is returned.
    /// </summary>
    private GaltaFen.DataContract.Vehicle GetVehicleInfo()
    {
        GaltaFen.DataContract.Vehicle veh = new GaltaFen.DataContract.Vehicle();
        var vh = _currentScanData?.CurrentVehicle ?? _currentScanData?.Vehicles?.FirstOrDefault();
        if (vh != null)
        {
            veh.PlateId = vh.Labelling;
            veh.ChassisId = vh.IdentificationNumber;
        }
        return veh;
    }

    private void ShowDetails()
    {
        menuSet1();
        InstantCheckManipulation();
        pMenu.Visible = false;
        Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Clears the cursor range, with both ends set to MinValue, and hides the cursor line before
    /// loading, so no old selection is carried over to the new data.
    /// </summary>
    private void bt_open_Click(object sender, EventArgs e)
    {
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        pn_cursorLine.Visible = false;
        ScanFile();
        ShowDetails();
        menuSet2();
    }

    private void bt_vudownload_Click(object sender, EventArgs e)
    {
        CEnde = DateTime.MinValue;
        CAnfang = DateTime.MinValue;
        pn_cursorLine.Visible = false;

        FormVuSerial fVuSerial = new FormVuSerial();
        fVuSerial.OnCompleted += vuSerial_OnCompleted;
        fVuSerial.ShowDialog(this);
        fVuSerial.Dispose();
        ShowDetails();
        menuSet2();
    }

    /// <summary>
    /// Handles a finished serial download. Vehicle-unit data is parsed only when a command was sent
    /// and data came back. If a driver card was downloaded as well, the vehicle data is saved to
    /// the folder structure, not displayed, and the card data is displayed through the scan
    /// callback.
    /// </summary>
    private void vuSerial_OnCompleted(object sender, Tplus.Reader.SerialAdapter.CompletedEventArgs e)
    {
        Tplus.Reader.StreamScanner scanner = new Tplus.Reader.StreamScanner();
        ParserSettings parseSettings = GetCurrentParserSettings(false);

        if (e.Result == Tplus.Reader.SerialAdapter.CompletedResult.Success)
        {
            if (e.MainBuffer.Length > 0)
            {
                ScanData scanData = scanner.ParseStream(e.MainBuffer, parseSettings);
                if (!e.DriverCardSuccessfullyDownloaded)
                {
                    _callBackDataScanned(scanData);
                }
                else
                {
                    SaveToDefaultFolderStructure(scanData, null, _currentScanData, _formPersonalien);
                }
            }
        }

        // Card data is checked whatever the command result was.
        if (e.DriverCardSuccessfullyDownloaded)
        {
            if (e.CardBuffer.Length > 0)
            {
                _callBackDataScanned(scanner.ParseStream(e.CardBuffer, parseSettings));
            }
        }
    }

    public ScanData CurrentScanData
    {
        get { return _currentScanData; }
    }

    /// <summary>
    /// Mails a company card file. The file is taken from the archive folder under the start-up
    /// directory, and the company name is added to the subject.
    /// </summary>
    private void sendCompanyCardEMail(string file)
    {
        string tempPath = Path.Combine(Path.Combine(Application.StartupPath, TextResources.GetText(144, "KartenArchiv")), file);
        string subject = TextResources.GetText(1773, "Tplus Unternehmenskartendatei");
        subject = subject + ":  " + MainProperties.GSetting.PaneUser.GetCompany("");
        FormMail fm = new FormMail(tempPath, subject, _currentScanData);
        Cursor.Current = Cursors.WaitCursor;
        fm.ShowDialog();
        Cursor.Current = Cursors.Default;
    }

    private void sendEMail()
    {
        // When the current-user registry value is set, it names a company card file, and that file
        // is mailed in place of the current data.
        if ("" != (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lfccn", ""))
        {
            sendCompanyCardEMail((string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lfccn", ""));
            return;
        }

        if (_currentScanData == null)
        {
            MessageBox.Show(TextResources.GetText(420, "Keine Kartendaten zum Versenden vorhanden!"));
            return;
        }

        // The file name from the data is trimmed and spaces, slashes, backslashes and colons
        // become underscores, so it is a valid single file name. For example, "A B/C:D" becomes
        // "A_B_C_D".
        string archiveFile = "";
        archiveFile = GetFileName(_currentScanData);
        archiveFile = archiveFile.Trim();
        archiveFile = archiveFile.Replace(" ", "_");
        archiveFile = archiveFile.Replace(@"\", "_");
        archiveFile = archiveFile.Replace("/", "_");
        archiveFile = archiveFile.Replace(":", "_");

        string tempPath = MainApp.CardArchiveDir.FullName;
        tempPath = Path.Combine(tempPath, archiveFile);

        this.SaveToFile(tempPath);

        string subject = TextResources.GetText(421, "Tplus Fahrerkartendatei");
        if (_currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
        {
            subject = TextResources.GetText(1123, "Tplus Fahrzeugdatei");
        }
        subject = subject + ":  " + MainProperties.GSetting.PaneUser.GetCompany("");

        FormMail fm = new FormMail(tempPath, subject, _currentScanData);
        Cursor.Current = Cursors.WaitCursor;
        fm.ShowDialog();

        // After the dialog closes, every archive file starting with the base name is deleted.
        // Delete errors are ignored, and they stop the remaining deletions.
        FileInfo f = new FileInfo(archiveFile);
        string[] fielDel = Directory.GetFiles(MainApp.CardArchiveDir.FullName, f.Name.Replace(f.Extension, "") + "*");
        try
        {
            foreach (string fiel in fielDel)
            {
                File.Delete(fiel);
            }
        }
        catch
        { }

        Cursor.Current = Cursors.Default;
    }

    private void bt_email_Click(object sender, EventArgs e)
    {
        sendEMail();
    }

    private void bt_end_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Asks for confirmation only when events are loaded and not saved. The window placement is
    /// saved even when closing is cancelled.
    /// </summary>
    private void FormPersonal_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (_events != null && _events.Count > 0)
        {
            if (!_isDataSaved)
            {
                if (DialogResult.OK != MessageBox.Show(TextResources.GetText(1198, "{0} beenden ohne Daten zu speichern ?", MainProperties.ApplicationName), TextResources.GetText(312, "Achtung !"), MessageBoxButtons.OKCancel))
                {
                    e.Cancel = true;
                }
            }
        }
        WindowPlacementHelper.SaveWindowPlacement(this);
    }

    private void bt_Handeingabe_Click(object sender, EventArgs e)
    {
        FormHandinput fh = new FormHandinput();

        if (_currentScanData != null)
        {
            fh.FillLists(_currentScanData);
        }

        fh.ShowDialog(this);

        // Only confirmed input is used. The entry list's filter is cleared and its range is
        // widened to the full DateTime span before its entries are copied into _events and the
        // display is rebuilt.
        if (fh.DialogResult == DialogResult.OK)
        {
            fh.NewEvents.Filter.Clear();
            fh.NewEvents._fromDate = DateTime.MinValue;
            fh.NewEvents._toDate = DateTime.MaxValue;

            foreach (var e2 in fh.NewEvents)
            {
                _events.Add(e2);
            }

            ResetDisplay();
        }

        fh.Dispose();
        pMenu.Visible = false;
    }

    /// <summary>
    /// In silent mode, neither the splash timer nor the detail checkbox is touched. Otherwise the
    /// checkbox follows the stored setting for the current view mode.
    /// </summary>
    private void FormPersonal_VisibleChanged(object sender, System.EventArgs e)
    {
        if (!FleetProperties.SilentMode)
        {
            if (this.Visible)
            {
                timer_splash.Start();
            }
            checkBox_Detail.Checked = MainProperties.GSetting.PaneLayoutView.GetShowAllDetailedEvents((int)ViewModeCurrent, false);
        }
    }

    private void OnMouseLeave_txtBoxInfo(object sender, System.EventArgs e)
    {
        _txtBoxInfo.Hide();
    }

    /// <summary>
    /// On Enter (character 13), the dd.mm.yyyy input is normalised by padding a one-digit day or
    /// month, so 5.3 becomes 05.03. A year that is not four digits or lies below the fixed minimum
    /// is rejected.
    /// </summary>
    private void anzDatum_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar == 13)
        {
            string[] s = anzDatum.Text.Split('.');
            string fixedDatum = null;
            try
            {
                string tag = s[0];
                string monat = s[1];
                string jahr = s[2];
                if (tag.Length == 1)
                {
                    tag = "0" + tag;
                }
                if (monat.Length == 1)
                {
                    monat = "0" + monat;
                }
                if (jahr.Length != 4 || Int32.Parse(jahr) < 2005)
                {
                    throw new Exception("Ungültiges Format Jahr");
                }
                fixedDatum = tag + "." + monat + "." + jahr;
            }
            catch(Exception)
            {
                // After this warning, fixedDatum stays null, so the parse below throws and the
                // empty catch leaves the text and display unchanged.
                MessageBox.Show("Bitte geben Sie ein gültiges Datum im Format dd.mm.yyyy ein", "Datumsformat", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            try
            {
                // A parsed date is shown in the short date format, marked as user-chosen, and the
                // display is rebuilt for it.
                anzDatum.Text = string.Format("{0:d}", DateTime.Parse(fixedDatum));
                _userChanged_anzDatum = true;
                ResetDisplay();
            }
            catch
            { }
        }
    }

    /// <summary>
    /// A click toggles the selection: if nothing is selected, all text is selected, and otherwise
    /// the selection is cleared.
    /// </summary>
    private void anzDatum_MouseDown(object sender, MouseEventArgs e)
    {
        // handle text clicked - select all or none ...
        if (anzDatum.SelectedText == "")
        {
            anzDatum.SelectionStart = 0;
            anzDatum.SelectionLength = anzDatum.TextLength;
            anzDatum.Select();
        }
        else
        {
            anzDatum.SelectionLength = 0;
        }
    }

    private void anzBis_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter moves focus away to pn_Rahmen.
        if (e.KeyChar == 13)
        {
            pn_Rahmen.Focus();
        }
    }

    private void FormPersonal_Load(object sender, EventArgs e)
    {
        WindowPlacementHelper.LoadLastWindowPlacement(this);

        // The restored width is held between 1024 and 1100 pixels.
        if (Width > 1100)
        {
            Width = 1100;
        }
        if (Width < 1024)
        {
            Width = 1024;
        }
        webBrowser.Visible = true;
        // The debug view-mode list gets every mode with a value above zero. It is kept hidden.
        foreach (ViewModes val in Enum.GetValues(typeof(ViewModes)))
        {
            if ((int)val > 0)
            {
                comboBoxDebugViewModes.Items.Add(val);
            }
        }
        comboBoxDebugViewModes.Visible = false;
        // Reads a card at start-up only when not in silent mode.
        if (!FleetProperties.SilentMode)
        {
            ScanCard();
        }
    }
}
