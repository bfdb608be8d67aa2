/*
 * Dialog that transfers tachograph files from a download key or a chosen drive into the card
 * archive, sorted into per-driver and per-vehicle folders under the current year. The constructor
 * prepares the archive folders, builds the controls and calls searchDK, which a 3-second timer
 * repeats to switch between automatic and manual drive selection. The archive button gathers all
 * files from the source with getAllFiles and keeps card files by extension in getCardFiles.
 * saveToPersonalFolderStructure then parses each file, copies or moves it into the archive and
 * collects a log for ArchiveDKPersonalReport. The file lists and the _foundDK/_DKDriveLetter pair
 * are shared form state written by these steps in that order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes.Enums;

using Scripting;

	public class ArchiveDKPersonal : System.Windows.Forms.Form
	{
        /// <summary>
        /// Scripting FileSystemObject behind every drive, folder and file operation in this form.
        /// </summary>
        private FileSystemObject fso = new FileSystemObject();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBox_deleteKey;
        private System.Windows.Forms.ComboBox comboBox_driveLetters;
        private System.Windows.Forms.RadioButton radio_manuell;
        private System.Windows.Forms.RadioButton radio_automatic;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.ProgressBar progress_status;
        /// <summary>
        /// Both drive lists are cleared and refilled on every searchDK call.
        /// </summary>
        private System.Collections.ArrayList _removableDrives = new ArrayList();
        private System.Collections.ArrayList _allDrives = new ArrayList();
        /// <summary>
        /// Holds full paths of every file found on the source, then is replaced by the card-file
        /// subset before parsing.
        /// </summary>
        private System.Collections.ArrayList _stickFiles = new ArrayList();
        /// <summary>
        /// Paths that could not be parsed as card or vehicle data; listed as invalid at the end of
        /// the log.
        /// </summary>
        private System.Collections.ArrayList _errorFiles = new ArrayList();
        /// <summary>
        /// Paths whose copy or move threw; listed as already archived in the log.
        /// </summary>
        private System.Collections.ArrayList _existFiles = new ArrayList();
        /// <summary>
        /// True makes the archive button read from the DOWNLOAD folder on _DKDriveLetter, false
        /// from the drive typed or picked in the combo box; set by searchDK and by
        /// radio_manuell_CheckedChanged.
        /// </summary>
        private bool _foundDK = false;
        /// <summary>
        /// Bare drive letter without colon, for example "E", of the first removable drive with a
        /// DOWNLOAD folder.
        /// </summary>
        private string _DKDriveLetter = null;
        private string _driverDir;
        private System.Windows.Forms.Timer timer_checkDK;
        private System.Windows.Forms.Button button_abort;
        private System.Windows.Forms.Button button_archive;
        private string _vehicleDir;
        /// <summary>
        /// getCardFiles keeps a path when its last four characters occur in this string, so "X.DDD"
        /// matches through ".DDD"; the match is case-sensitive.
        /// </summary>
        private static string EXTENSIONS = ".DDD.V1B.C1B.TGD";

		/// <summary>
		/// initPaths must run first so a missing archive aborts construction with an exception, and
		/// searchDK must run after InitializeComponent because it writes to the combo box and radio
		/// buttons.
		/// </summary>
		public ArchiveDKPersonal()
		{
            if (!initPaths())
            {
                throw new Exception("Kein Zugriff auf Kartenarchiv");
            }


            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            InitializeTexts();
            searchDK();
		}

        /// <summary>
        /// Builds the year-based driver and vehicle paths, for example
        /// &lt;archive&gt;\&lt;year&gt;\drivers, creates the archive root if absent and the rest
        /// through createFolderStructure; returns false only when that fails, after showing an
        /// error box.
        /// </summary>
        private bool initPaths()
        {
            string year = System.DateTime.Today.Year.ToString();
            _driverDir = TachoPlus.MainApp.CardArchiveDir.FullName + "\\" + year + "\\drivers"; 
            _vehicleDir = TachoPlus.MainApp.CardArchiveDir.FullName + "\\" + year + "\\vehicles";

            // This creation is outside any try, so a failure here propagates out of the
            // constructor instead of returning false.
            if (!fso.FolderExists(TachoPlus.MainApp.CardArchiveDir.FullName))
            {
                fso.CreateFolder(TachoPlus.MainApp.CardArchiveDir.FullName);
            }
            if ((!fso.FolderExists(_driverDir)) 
                || (!fso.FolderExists(_vehicleDir)))
            {
                if (!createFolderStructure(year))
                {
                    MessageBox.Show(TextResources.GetText(1053, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!\n\nBitte wenden Sie sich an Ihren EDV-Support.")
                        , TextResources.GetText(1203, "Speicherfehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the year folder, then drivers and vehicles, each only if missing; the year
        /// folder must come first because the other two sit inside it. Any exception yields false.
        /// </summary>
        private bool createFolderStructure(string year)
        {
           try
           {
               if (!fso.FolderExists(TachoPlus.MainApp.CardArchiveDir.FullName + "\\" + year))
               {
                   fso.CreateFolder(TachoPlus.MainApp.CardArchiveDir.FullName + "\\" + year);
               }
               if (!fso.FolderExists(_driverDir))
               {
                   fso.CreateFolder(_driverDir);
               }
               if (!fso.FolderExists(_vehicleDir))
               {
                   fso.CreateFolder(_vehicleDir);
               }
           }
           catch 
           {
               return false;
           }
            return true;
        }

        /// <summary>
        /// Returns true and switches to automatic mode when a removable drive has a root DOWNLOAD
        /// folder, otherwise switches to manual mode and returns false. Called from the constructor
        /// and every timer tick, so it overrides the user's radio choice while a key is present.
        /// </summary>
        private bool searchDK()
        {
            _allDrives.Clear();
            _removableDrives.Clear();
            foreach(Drive drive in fso.Drives)
            {
                _allDrives.Add(drive);
            }
            foreach(Drive drive in fso.Drives)
            {
                if (drive.DriveType == DriveTypeConst.Removable)
                {
                    _removableDrives.Add(drive);
                }
            }
            // Refilled only when the drive count changes, so the user's selection survives the
            // repeated timer calls; entries read like "E: (Removable)".
            if (comboBox_driveLetters.Items.Count != _allDrives.Count)
            {
                comboBox_driveLetters.Items.Clear();
                for (int i = 0; i < _allDrives.Count; i++)
                {
                    comboBox_driveLetters.Items.Add(((Drive)(_allDrives[i])).DriveLetter + ": (" + ((Drive)(_allDrives[i])).DriveType.ToString() + ")");

                }
            }
            // The first matching removable drive wins; later ones are ignored.
            for (int i = 0; i < _removableDrives.Count; i++)
            {
                if (fso.FolderExists(((Drive)(_removableDrives[i])).DriveLetter
                    + ":" + "\\" 
                    + "DOWNLOAD"))
                {
                    _DKDriveLetter = ((Drive)(_removableDrives[i])).DriveLetter;
                    radio_automatic.Text = TextResources.GetText(1070, "Automatisch gefundener Downloadkey ") + _DKDriveLetter + ":" + "\\" ;
                    radio_automatic.Enabled = true;
                    radio_manuell.Enabled = false;
                    // Checking this radio unchecks radio_manuell, whose CheckedChanged handler
                    // disables the combo box and sets _foundDK.
                    radio_automatic.Checked = true;
                    _foundDK = true;
                    return true;
                }
            }
            _foundDK = false;
            radio_automatic.Checked = false;
            radio_automatic.Enabled = false;
            radio_manuell.Enabled = true;
            // Fires radio_manuell_CheckedChanged, which enables the combo box and clears _foundDK.
            radio_manuell.Checked = true;
            return false;
        }

        /// <summary>
        /// Flips the visibility of the status label and progress bar rather than hiding them, so
        /// each call toggles; callers check the current state first or rely on both starting
        /// hidden.
        /// </summary>
        private void HideProgress()
        {
            label_status.Visible = !label_status.Visible;
            progress_status.Visible = !progress_status.Visible;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArchiveDKPersonal));
            this.checkBox_deleteKey = new System.Windows.Forms.CheckBox();
            this.comboBox_driveLetters = new System.Windows.Forms.ComboBox();
            this.radio_manuell = new System.Windows.Forms.RadioButton();
            this.radio_automatic = new System.Windows.Forms.RadioButton();
            this.label_status = new System.Windows.Forms.Label();
            this.progress_status = new System.Windows.Forms.ProgressBar();
            this.timer_checkDK = new System.Windows.Forms.Timer(this.components);
            this.button_abort = new System.Windows.Forms.Button();
            this.button_archive = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox_deleteKey
            // 
            this.checkBox_deleteKey.Location = new System.Drawing.Point(8, 76);
            this.checkBox_deleteKey.Name = "checkBox_deleteKey";
            this.checkBox_deleteKey.Size = new System.Drawing.Size(312, 24);
            this.checkBox_deleteKey.TabIndex = 16;
            this.checkBox_deleteKey.Text = TextResources.GetText(1368, "Daten auf dem Downloadkey beim Übertragen löschen");
            // 
            // comboBox_driveLetters
            // 
            this.comboBox_driveLetters.Enabled = false;
            this.comboBox_driveLetters.Location = new System.Drawing.Point(164, 41);
            this.comboBox_driveLetters.Name = "comboBox_driveLetters";
            this.comboBox_driveLetters.Size = new System.Drawing.Size(156, 21);
            this.comboBox_driveLetters.TabIndex = 15;
            this.comboBox_driveLetters.SelectedValueChanged += new System.EventHandler(this.comboBox_driveLetters_SelectedValueChanged);
            // 
            // radio_manuell
            // 
            this.radio_manuell.Location = new System.Drawing.Point(8, 48);
            this.radio_manuell.Name = "radio_manuell";
            this.radio_manuell.Size = new System.Drawing.Size(368, 16);
            this.radio_manuell.TabIndex = 14;
            this.radio_manuell.Text = TextResources.GetText(1369, "Laufwerk selbst auswählen");
            this.radio_manuell.CheckedChanged += new System.EventHandler(this.radio_manuell_CheckedChanged);
            // 
            // radio_automatic
            // 
            this.radio_automatic.Checked = true;
            this.radio_automatic.Location = new System.Drawing.Point(8, 16);
            this.radio_automatic.Name = "radio_automatic";
            this.radio_automatic.Size = new System.Drawing.Size(368, 16);
            this.radio_automatic.TabIndex = 13;
            this.radio_automatic.TabStop = true;
            this.radio_automatic.Text = TextResources.GetText(1302, "Automatisch gefundener Downloadkey, Laufwerk X");
            // 
            // label_status
            // 
            this.label_status.Location = new System.Drawing.Point(9, 104);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(311, 16);
            this.label_status.TabIndex = 19;
            this.label_status.Text = TextResources.GetText(1304, "Status: inaktiv");
            this.label_status.Visible = false;
            // 
            // progress_status
            // 
            this.progress_status.Location = new System.Drawing.Point(10, 120);
            this.progress_status.Name = "progress_status";
            this.progress_status.Size = new System.Drawing.Size(307, 16);
            this.progress_status.Step = 1;
            this.progress_status.TabIndex = 20;
            this.progress_status.Visible = false;
            // 
            // timer_checkDK
            // 
            this.timer_checkDK.Enabled = true;
            this.timer_checkDK.Interval = 3000;
            this.timer_checkDK.Tick += new System.EventHandler(this.timer_checkDK_Tick);
            // 
            // button_abort
            // 
            this.button_abort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.button_abort.Location = new System.Drawing.Point(8, 144);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new System.Drawing.Size(144, 24);
            this.button_abort.TabIndex = 22;
            this.button_abort.Text = TextResources.GetText(176, "Abbrechen");
            // 
            // button_archive
            // 
            this.button_archive.Location = new System.Drawing.Point(176, 144);
            this.button_archive.Name = "button_archive";
            this.button_archive.Size = new System.Drawing.Size(144, 24);
            this.button_archive.TabIndex = 21;
            this.button_archive.Text = TextResources.GetText(1370, "Übertragen...");
            this.button_archive.Click += new System.EventHandler(this.button_archive_Click);
            // 
            // ArchiveDKPersonal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(328, 178);
            this.ControlBox = false;
            this.Controls.Add(this.button_abort);
            this.Controls.Add(this.button_archive);
            this.Controls.Add(this.progress_status);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.checkBox_deleteKey);
            this.Controls.Add(this.comboBox_driveLetters);
            this.Controls.Add(this.radio_manuell);
            this.Controls.Add(this.radio_automatic);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ArchiveDKPersonal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Downloadkey übertragen";
            this.Load += new System.EventHandler(this.ArchiveDKPersonal_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Initialisiert alle sprachabhängigen Texte
        /// </summary>
        private void InitializeTexts()
        {
            this.Text = TextResources.GetText(1924, "Downloadkey in Kartenarchiv übertragen");
            this.radio_automatic.Text = TextResources.GetText(1213, "Automatisch gefundener Downloadkey");
            this.radio_manuell.Text = TextResources.GetText(1473, "Laufwerk selbst auswählen:");
            this.checkBox_deleteKey.Text = TextResources.GetText(1368, "Daten auf dem Downloadkey beim Übertragen löschen");
            this.label_status.Text = TextResources.GetText(1078, "Status: Tachodaten werden gesucht...");

        }

        /// <summary>
        /// Both status controls start hidden from the designer, so the toggle here only runs if
        /// they were made visible earlier.
        /// </summary>
        private void ArchiveDKPersonal_Load(object sender, System.EventArgs e)
        {
            if (this.label_status.Visible == true)
            {
                this.HideProgress();
            }
            this.timer_checkDK.Start();
        }

        /// <summary>
        /// Keeps _foundDK in step with the radio pair: manual mode means the source comes from the
        /// combo box text.
        /// </summary>
        private void radio_manuell_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radio_manuell.Checked == true)
            {
                this.comboBox_driveLetters.Enabled = true;
                _foundDK = false;
            }
            else
            {
                this.comboBox_driveLetters.Enabled = false;
                _foundDK = true;
            }
        }


        /// <summary>
        /// Confirms deletion, reads the source path from the key or the combo box, collects and
        /// filters the files, then hands off to saveToPersonalFolderStructure; controls are
        /// disabled first so the run cannot be restarted while DoEvents pumps messages.
        /// </summary>
        private void button_archive_Click(object sender, System.EventArgs e)
        {
            if (this.checkBox_deleteKey.Checked == true)
            {
                DialogResult ret = MessageBox.Show(TextResources.GetText(1371, "Wollen Sie wirklich alle Dateien auf dem Stick löschen?")
                                                        , TextResources.GetText(1474, "Wirklich löschen?")
                                                        , MessageBoxButtons.YesNo
                                                        , MessageBoxIcon.Question);
                // Declining keeps the run going but unchecks the box, so files are copied instead
                // of moved.
                if (ret == DialogResult.No)
                {
                    checkBox_deleteKey.Checked = false;
                }
            }
            this.label_status.Text = TextResources.GetText(1306, "Dateiliste wird erstellt...");
            if (_foundDK == true)
            {
                this.button_abort.Enabled = false;
                this.button_archive.Enabled = false;
                this.checkBox_deleteKey.Enabled = false;
                this.radio_automatic.Enabled = false;
                this.radio_manuell.Enabled = false;
                this.progress_status.Maximum = 10;
                this.progress_status.Value = 0;
                this._stickFiles.Clear();
                Application.DoEvents();
                // Only the DOWNLOAD folder of the key is scanned, recursively.
                getAllFiles(_DKDriveLetter + ":\\" + "DOWNLOAD" + "\\", _stickFiles);
                this.HideProgress();
                this.progress_status.Increment(1);
            }
            else
            {
                // Cuts a combo entry such as "E: (Removable)" down to "E:" before validation.
                if (this.comboBox_driveLetters.Text.Length > 2)
                {
                    this.comboBox_driveLetters.Text = this.comboBox_driveLetters.Text.Substring(0, 2);
                }
                // Accepts only a two-character value ending in a colon that names an existing
                // drive; anything else shows a message and leaves the form usable.
                if ((this.comboBox_driveLetters.Text == "")
                    || !(this.comboBox_driveLetters.Text.EndsWith(":"))
                    || (this.comboBox_driveLetters.Text.Length != 2)
                    || !(fso.DriveExists(this.comboBox_driveLetters.Text)))
                {
                    MessageBox.Show(TextResources.GetText(1475, "Bitte wählen Sie ein gültiges Laufwerk aus")
                        , TextResources.GetText(1080, "Kein Laufwerk")
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Exclamation);
                    return;
                }
                this.button_abort.Enabled = false;
                this.button_archive.Enabled = false;
                this.checkBox_deleteKey.Enabled = false;
                this.radio_automatic.Enabled = false;
                this.radio_manuell.Enabled = false;
                this.progress_status.Maximum = 10;
                this.progress_status.Value = 0;
                this.HideProgress();
                this._stickFiles.Clear();
                // getAllFiles adds a backslash, so "E:" scans the whole drive from its root.
                getAllFiles(this.comboBox_driveLetters.Text, _stickFiles);
                this.progress_status.Increment(1);
            }
            Application.DoEvents();
            this.label_status.Text = TextResources.GetText(1307, "Annex 1B Files extrahieren...");
            // getCardFiles also advances the progress bar by one.
            this._stickFiles = getCardFiles(_stickFiles);
            Application.DoEvents();
            this.saveToPersonalFolderStructure();

        }

        /// <summary>
        /// Runs in two passes: first parses each file and sorts it into driver or vehicle tables
        /// keyed by source path, then copies or moves each entry into its folder and appends a line
        /// to the log. Finally it adds invalid and failed files and shows the report.
        /// </summary>
        private void saveToPersonalFolderStructure()
        {
            Hashtable vehicleFiles = new Hashtable();
            Hashtable driverFiles = new Hashtable();
            // For 9 files this gives Maximum 6 + 9 = 15 with the bar starting at 3;
            // ProgressBar.Increment stops at Maximum.
            int maxProgressBarValue = _stickFiles.Count / 3 * 2 + _stickFiles.Count;
            this.progress_status.Maximum = maxProgressBarValue;
            this.progress_status.Value = _stickFiles.Count / 3;
            this.label_status.Text = TextResources.GetText(1308, "Auslesen von Fahrern und Fahrzeugen...");
            for (int i = 0; i < _stickFiles.Count; i++)
            {
                TransFile transFile = new TransFile();
                try
                {
                    // Only UnknownDataFormat is caught here; any other exception from parsing
                    // leaves this method.
                    transFile.LoadFile((string)_stickFiles[i]);
                    
                }
                catch (UnknownDataFormat)
                {
                    _errorFiles.Add(this._stickFiles[i]);
                    continue;
                }
                finally
                {
                    // The finally also runs on the continue above, so every parsed or rejected
                    // file advances the bar at least once.
                    this.progress_status.Increment(1);
                    Application.DoEvents();
                }
                // Files whose name starts with "S_" are parsed but then skipped: they go into
                // neither table nor the error list, so they stay on the source and do not appear
                // in the log.
                if (((string)_stickFiles[i]).Substring(((string)_stickFiles[i]).LastIndexOf("\\") + 1).StartsWith("S_"))
                {
                    this.progress_status.Increment(1);
                    continue;
                }
                if (transFile.ScanData == null)
                {
                    this.progress_status.Increment(1);
                    _errorFiles.Add(this._stickFiles[i]);
                    continue;
                }
                if (transFile.ScanData.Events[0] == null)
                {
                    this.progress_status.Increment(1);
                    _errorFiles.Add(this._stickFiles[i]);
                    continue;
                }
                // A first event of CardInserted marks a driver card file; everything else is
                // treated as vehicle data.
                if (transFile.ScanData.Events[0].EventType == EventTypes.CardInserted)
                {
                    string driverString;
                    try
                    {
                        // A missing driver entry throws here and sends the file to the error list.
                        driverString = transFile.ScanData.Drivers[0].SurName;
                    }
                    catch
                    {
                        this.progress_status.Increment(1);
                        _errorFiles.Add(this._stickFiles[i]);
                        continue;
                    }
                    if (driverString.StartsWith("? ")) //indicates illegal ANSII chars, strip "? " in front
                    {
                        driverString = driverString.Substring(2);
                    }
                    // Surname "? Abc" and first name "Def" give "Abc Def".
                    driverString = driverString + " " + transFile.ScanData.Drivers[0].FirstName;
                    // Value format is "<name>;<export name>"; only the part before the semicolon
                    // is used for the folder. Source paths are unique, so Hashtable.Add cannot hit
                    // a duplicate key.
                    driverFiles.Add(this._stickFiles[i], driverString + ";" + transFile.ScanData.GetExportName(TachoPlus.Parser.ScanData.CountrySpec.TachoPlus));
                    this.progress_status.Increment(1);
                    Application.DoEvents();
                }
                else
                {
                    // Vehicle files without a registration string are left out of both tables and
                    // the error list.
                    if (transFile.matricString != null)
                    {
                        vehicleFiles.Add(this._stickFiles[i], transFile.matricString + ";" + transFile.ScanData.GetExportName(TachoPlus.Parser.ScanData.CountrySpec.TachoPlus));
                    }
                    this.progress_status.Increment(1);
                    Application.DoEvents();
                }
            }
            System.Collections.IDictionaryEnumerator driverFilesEnumerator = driverFiles.GetEnumerator();
            System.Collections.IDictionaryEnumerator vehicleFilesEnumerator = vehicleFiles.GetEnumerator();
            // Maximum is five times the file count and the bar starts at four fifths, so the copy
            // pass fills the last fifth.
            int maxValue = _stickFiles.Count;
            this.progress_status.Maximum = maxValue * 5;
            this.progress_status.Value = maxValue * 4;
            this.label_status.Text = TextResources.GetText(1081, "Status: Kopiere Datei 1 von ")
                                  + maxValue;
            string protocol = TextResources.GetText(1877, "Downloadkey Übertragung startet")
                              + "...." + "\n"
                              + "Übertrage Dateien nach: " + TachoPlus.MainApp.CardArchiveDir.FullName + "\n" 
                              + "-------------------------------------------------------------------------------------------------------------" + "\n";
            Application.DoEvents();
            while(driverFilesEnumerator.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)driverFilesEnumerator.Current;
                string target = null;
                try
                {
                    // values[0] is the driver name, made filesystem-safe by getFolderName before
                    // it becomes a subfolder of _driverDir.
                    string[] values = ((string)entry.Value).Split(";".ToCharArray());
                    string driverDir = getFolderName(values[0]);
                    string fileName = System.IO.Path.GetFileName(entry.Key.ToString());
                    if (!fso.FolderExists(_driverDir + "\\" + driverDir))
                    {
                        this.fso.CreateFolder(this._driverDir + "\\" + driverDir);
                    }
                    Application.DoEvents();
                    // With deletion confirmed the file is moved, which removes it from the source;
                    // otherwise it is copied with overwrite disabled, so a file already in the
                    // archive throws and ends up in _existFiles.
                    if (this.checkBox_deleteKey.Checked == true)
                    {
                        label_status.Text = TextResources.GetText(1215, "Status: Kopiere Datei")
                                           + " " + (progress_status.Value / 4)
                                           + " von "
                                           + maxValue;
                        Application.DoEvents();
                        // target is set only on the move path, so the catch below can recognise a
                        // move whose target already exists.
                        target = this._driverDir + "\\" + driverDir + "\\" + fileName;
                        fso.MoveFile((string)entry.Key, target);
                        protocol += (string)entry.Key + " --> " 
                                    + TextResources.GetText(1878, "erfolgreich übertragen und gelöscht")
                                    + "\n";
                        Application.DoEvents();
                    }
                    else
                    {
                        label_status.Text = TextResources.GetText(1215, "Status: Kopiere Datei")
                                           + " " + (progress_status.Value / 4) 
                                           + " von "
                                           + maxValue;
                        Application.DoEvents();
                        this.fso.CopyFile((string)entry.Key, this._driverDir + "\\" + driverDir + "\\" + fileName, false);
                        protocol += (string)entry.Key + " --> " 
                                    + TextResources.GetText(1879, "erfolgreich übertragen")
                                    + "\n";
                        Application.DoEvents();
                    }
                }
                catch
                {
                    // Every exception in this block, including folder creation errors, is logged
                    // as already archived.
                    this._existFiles.Add(entry.Key);
                    // With delete checked a file the archive already holds is removed from the key;
                    // after any other failure it stays there.
                    if (target != null && System.IO.File.Exists(target))
                    {
                        try
                        {
                            this.fso.DeleteFile((string)entry.Key, true);
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    Application.DoEvents();
                    this.progress_status.Increment(1);
                }
            }

            // Same steps as the driver loop, but the folder name comes from the registration
            // string and lands under _vehicleDir.
            while(vehicleFilesEnumerator.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry)vehicleFilesEnumerator.Current;
                string target = null;
                try
                {
                    string[] values = ((string)entry.Value).Split(";".ToCharArray());
                    // Drops the last "(", the character before it and everything after, so "AB 123
                    // (X)" becomes "AB 123"; without a "(" Substring gets a negative length and
                    // the entry goes to _existFiles.
                    string vehicleDir = values[0].Substring(0, values[0].LastIndexOf("(") - 1);
                    // Must run before the single "?" replacement, which would otherwise turn the
                    // seven marks into underscores.
                    vehicleDir = vehicleDir.Replace("???????", "UNKNOWN"); //replaces "???????" with "UNKNOWN"
                    vehicleDir = vehicleDir.Replace("?", "_");
                    vehicleDir = vehicleDir.Replace(":", "");
                    vehicleDir = getFolderName(vehicleDir);
                    string fileName = System.IO.Path.GetFileName(entry.Key.ToString());
                    if (!fso.FolderExists(_vehicleDir + "\\" + vehicleDir))
                    {
                        this.fso.CreateFolder(this._vehicleDir + "\\" + vehicleDir);
                    }
                    Application.DoEvents();
                    if (this.checkBox_deleteKey.Checked == true)
                    {
                        label_status.Text = TextResources.GetText(1215, "Status: Kopiere Datei")
                                           + " " + (progress_status.Value / 4)
                                           + " von "
                                           + maxValue;
                        Application.DoEvents();
                        target = _vehicleDir + "\\" + vehicleDir + "\\" + fileName;
                        fso.MoveFile((string)entry.Key, target);
                        protocol += (string)entry.Key + " --> " 
                                    + TextResources.GetText(1878, "erfolgreich übertragen und gelöscht")
                                    + "\n";
                        Application.DoEvents();
                    }
                    else
                    {
                        label_status.Text = TextResources.GetText(1215, "Status: Kopiere Datei")
                                           + " " + (progress_status.Value / 4)
                                           + " von "
                                           + maxValue;
                        Application.DoEvents();
                        fso.CopyFile((string)entry.Key, this._vehicleDir + "\\" + vehicleDir + "\\" + fileName, false);
                        protocol += (string)entry.Key + " --> " 
                                    + TextResources.GetText(1879, "erfolgreich übertragen")
                                    + "\n";
                        Application.DoEvents();
                    }
                }
                catch
                {
                    this._existFiles.Add(entry.Key);
                    if (target != null && System.IO.File.Exists(target))
                    {
                        try
                        {
                            this.fso.DeleteFile((string)entry.Key, true);
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    Application.DoEvents();
                    this.progress_status.Increment(1);
                }
            }
            // Error lines and failure lines follow the successful transfers in the log.
            for (int i = 0; i < _errorFiles.Count; i++)
            {
                protocol += "\n" + (string)_errorFiles[i] + " --> " 
                            + TextResources.GetText(1880, "Ungültiges Kartenformat");
            }
            for (int i = 0; i < _existFiles.Count; i++)
            {
                protocol += "\n" + (string)_existFiles[i] + " --> " 
                            + TextResources.GetText(1881, "Datei bereits archiviert");
            }

            protocol += "\n\n-------------------------------------------------------------------------------------------------------------";
            protocol += "\n" + TextResources.GetText(1882, "Übertragung beendet!");
            ArchiveDKPersonalReport rep = new ArchiveDKPersonalReport(protocol);
            rep.ShowDialog(this);
            // OK from the report stops polling and sets this form's DialogResult, which closes it
            // when shown modally.
            if (rep.DialogResult == DialogResult.OK)
            {
                this.timer_checkDK.Stop();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars lists with "_", and when the
        /// result is only dots and spaces turns the dots into underscores, so ".." becomes "__" and
        /// cannot refer to the parent folder.
        /// </summary>
        private static string getFolderName(string name)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            if (name.Trim().Trim('.').Length == 0)
            {
                name = name.Replace('.', '_');
            }
            return name;
        }

        /// <summary>
        /// Returns a new list of the paths that pass the EXTENSIONS check, in the same order; the
        /// input list is not changed.
        /// </summary>
        private ArrayList getCardFiles(ArrayList list)
        {
            ArrayList returnList = new ArrayList();
            for (int i = 0; i < list.Count; i++)
            {
                if (EXTENSIONS.IndexOf(((string)list[i]).Substring(((string)list[i]).Length-4), 0) != -1)
                {
                    returnList.Add(list[i]);
                }
                Application.DoEvents();
            }
            this.progress_status.Increment(1);
            return returnList;
        }



        /// <summary>
        /// Appends every file path under sPath to list, depth-first, with a folder's files before
        /// its subfolders; a folder that cannot be opened is skipped silently.
        /// </summary>
        private void getAllFiles(string sPath, System.Collections.ArrayList list) 
        {
            // Without the trailing backslash a bare "E:" would name the current directory on that
            // drive instead of its root, and subfolder paths below would run together.
            if (!sPath.EndsWith("\\"))
            {
                sPath += "\\";
            }
            Folder folder;
            try
            {
                folder = fso.GetFolder(sPath);
            }
            catch
            {
                return;
            }
            foreach (Scripting.File file in folder.Files) 
            {
                try
                {
                    list.Add(file.Path.ToString());
                }
                catch
                {
                }
                finally
                {
                    Application.DoEvents();
                }
            }

            if (folder.SubFolders.Count > 0)
            {
                foreach(Folder subFolder in folder.SubFolders)
                {
                    getAllFiles(sPath + subFolder.Name, list);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Fires every 3000 ms from the designer-enabled timer, so plugging in or removing a key
        /// switches the mode without user action.
        /// </summary>
        private void timer_checkDK_Tick(object sender, System.EventArgs e)
        {
            this.searchDK();
        }

        private void button_abort_Click(object sender, System.EventArgs e)
        {
            this.timer_checkDK.Stop();
        }

        /// <summary>
        /// Keeps only the drive letter and colon of the chosen entry, for example "E:".
        /// </summary>
        private void comboBox_driveLetters_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.comboBox_driveLetters.Text.Length > 2)
            {
                comboBox_driveLetters.Text = comboBox_driveLetters.Text.Substring(0, 2);
            }
        }
	}
