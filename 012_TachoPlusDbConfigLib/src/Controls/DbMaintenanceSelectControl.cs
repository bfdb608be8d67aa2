/*
 * A WinForms user control with buttons that open database maintenance tools, the saldo-freeze
 * form, the database creator, the addon installer and supporter-only repairs. The maintenance
 * buttons follow one path: Lock disables them, CheckedStartDbMaintenance gets an admin login
 * through Login, checks that the database version is compatible and opens a modeless form, and
 * then UnLock enables them again. The only login state is _adminConnection, and every caller
 * decides from that field, not from Login's return value. The addon install and the Tmaps user fix
 * skip the login and ask GetSaConnectionString for a system-administrator connection instead. The
 * database creator gets its administrator connection from DbRepair.
 */
using DradeVik.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using TachoPlus.DbConfigLib.Forms;
using TachoPlus.DbConfigLib.Maintenance;
using DradeVik.Tplus;
using DradeVik.Resources;
using TachoPlus.DbConfigLib.DbCreator;
using System.Data.SqlClient;
using System.Threading.Tasks;
using TachoPlus.DbConfigLib.DbTmaps;
using System.IO;

namespace TachoPlus.DbConfigLib.Controls
{
    public class DbMaintenanceSelectControl : UserControl
    {
        /// <summary>
        /// Holds either null (no valid login) or the value of
        /// CustomConfig.DefaultDbConnectionString at the time of login. It serves as the login
        /// flag: Login clears it when the configured string no longer matches, so changing the
        /// configuration forces a new login.
        /// </summary>
        private string _adminConnection = null;

        /// <summary>
        /// Reads true only while the stored string still equals the current configured one. Setting
        /// it to true marks the control as logged in without showing any dialog.
        /// </summary>
        public bool IsAdminConnection
        {
            get { return _adminConnection == CustomConfig.DefaultDbConnectionString; }
            set { _adminConnection = value ? CustomConfig.DefaultDbConnectionString : null; }
        }

        /// <summary>
        /// The getter reflects only the visibility of the duplicated-events button, while the
        /// setter switches all supporter buttons, including the create-database button.
        /// </summary>
        public bool EnableSupporterMode
        {
            get { return buttonFixDuplicatedEventsBt5534.Visible; }
            set { EnableSupporterModeFunctions(value); }
        }

        public bool SaldoFreezeButtonVisibility
        {
            get { return button_saldoFreeze.Visible; }
            set { button_saldoFreeze.Visible = value; }
        }

        /// <summary>
        /// Lets the host supply the login result, so the login button is hidden for good. A
        /// non-admin caller leaves the admin buttons disabled through Lock, and that also sets the
        /// wait cursor.
        /// </summary>
        public void RemoteCredential(bool isAdmin)
        {
            button_Login.Hide();

            if (isAdmin)
            {
                _adminConnection = CustomConfig.DefaultDbConnectionString;
                UnLock();
            }
            else
            {
                _adminConnection = null;
                Lock();
            }
        }

        public DbMaintenanceSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer creates button_createDb both hidden and disabled, so it needs Enabled as
        /// well as Visible set here to become usable.
        /// </summary>
        private void EnableSupporterModeFunctions(bool enable)
        {
            buttonFixDuplicatedEventsBt5534.Visible = enable;
            buttonFixGnssEvents.Visible = enable;
            button_createDb.Visible = enable;
            button_createDb.Enabled = enable;
        }

        /// <summary>
        /// Returns true only when the dialog ends with OK. DialogResult.No clears the stored login.
        /// Any other result, such as Cancel, returns false but leaves _adminConnection as it was,
        /// so a login that was already valid stays valid. Example: with skipIfLoginAlreadyValid
        /// true and a stored string equal to the config, it returns true without opening a dialog.
        /// </summary>
        private bool Login(bool skipIfLoginAlreadyValid = false)
        {
            string ConnectionStr = CustomConfig.DefaultDbConnectionString;

            // Drops a login that was made against a different configured connection string.
            if (_adminConnection != ConnectionStr)
                _adminConnection = null;

            if(skipIfLoginAlreadyValid && (_adminConnection!=null))
                return true;

            // The using block disposes the login form after the switch has read its result,
            // including on the return path.
            using (var loginForm = new FormLoginSimple(ConnectionStr))
            switch (loginForm.ShowDialog())
            {
                case DialogResult.OK:
                    _adminConnection = ConnectionStr;
                    return true;

                case DialogResult.No:
                    _adminConnection = null;
                    break;
            }

            return false;
        }

        /// <summary>
        /// Ignores Login's return value and checks _adminConnection directly, so a cancelled dialog
        /// still continues when an earlier login is valid. Any exception ends in an error box and a
        /// false result. The opened forms are modeless, so this method returns as soon as one is
        /// shown.
        /// </summary>
        private bool CheckedStartDbMaintenance(DbMaintenanceForm.InitMode initMode)
        {
            try
            {
                Login(skipIfLoginAlreadyValid: true);
                if (_adminConnection == null)
                    return false;

                // Pumps pending window messages so the closed login dialog repaints before the
                // synchronous compatibility check runs.
                Application.DoEvents();

                if (!CreateMaintenanceProcedures.IsDbVersionMaintenanceCompatible(_adminConnection))
                {
                    MessageBox.Show(TextResources.GetText(6939, "Datenbankversion nicht kompatibel."), TextResources.GetText(6940, "Aktualisieren sie die Datenbank zuerst auf Version 2.10.0.0 oder höher"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.DoEvents();
                    return false;
                }

                // Saldo freeze has its own form. Every other mode is handed to DbMaintenanceForm,
                // which chooses its behaviour from the mode.
                if (initMode == DbMaintenanceForm.InitMode.SaldoFreeze)
                {
                    new DbSaldoFreezeForm(_adminConnection).Show();
                }
                else
                {
                    new DbMaintenanceForm(_adminConnection, initMode).Show();
                }

                Application.DoEvents();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, TextResources.GetText(6941, "Fehler beim Datenbankzugriff."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.DoEvents();
                return false;
            }
        }

        /// <summary>
        /// Doesn't use the login state. It asks DbRepair for an administrator connection string
        /// against the master catalog. A null or empty result returns false without any message.
        /// targetBuilder keeps the configured catalog as the database to create, while the creator
        /// connects through the administrator string.
        /// </summary>
        private bool CheckedStartDbCreator()
        {
            try
            {
                SqlConnectionStringBuilder targetBuilder = new SqlConnectionStringBuilder(CustomConfig.DefaultDbConnectionString);

                // Connection mit SA Benutzer erstellen
                string saConnectionStr = DbRepair.GetSaConnectionString(new SqlConnectionStringBuilder(CustomConfig.DefaultDbConnectionString) { InitialCatalog = "master" }, "master");
                if (!string.IsNullOrEmpty(saConnectionStr))
                {
                    // Db mit Builder erstellen
                    DbCreateForm cf = new DbCreateForm(new DatabaseCreator(new SqlConnectionWrapper(saConnectionStr, System.Data.IsolationLevel.Unspecified).Connection, targetBuilder, saConnectionStr));
                    cf.Show();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, TextResources.GetText(6941, "Fehler beim Datenbankzugriff."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.DoEvents();
                return false;
            }
        }

        /// <summary>
        /// Disables only the buttons that depend on the admin login. The login, create-database,
        /// addon repair and fix buttons keep their state.
        /// </summary>
        private void Lock()
        {
            button_Maintenance.Enabled = false;
            button_DeleteDdd.Enabled = false;
            button_StartCalculation.Enabled = false;
            button_DeleteOrphanDriverVehicle.Enabled = false;
            button_DefragIndizes.Enabled = false;
            button_saldoFreeze.Enabled = false;
            buttonInstallAddon.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
        }

        /// <summary>
        /// Also forces button_saldoFreeze visible, so a false value set through
        /// SaldoFreezeButtonVisibility lasts only until the next UnLock.
        /// </summary>
        private void UnLock()
        {
            button_Maintenance.Enabled = true;
            button_DeleteDdd.Enabled = true;
            button_StartCalculation.Enabled = true;
            button_DeleteOrphanDriverVehicle.Enabled = true;
            button_DefragIndizes.Enabled = true;
            button_saldoFreeze.Enabled = true;
            button_saldoFreeze.Visible = true;
            buttonInstallAddon.Enabled = true;
            Cursor.Current = Cursors.Default;
            Application.DoEvents();
        }

        /// <summary>
        /// Each maintenance button uses the same Lock, start, UnLock sequence. Because the forms
        /// are modeless, the buttons become enabled again as soon as a form is shown or the check
        /// fails.
        /// </summary>
        private void button_Maintenance_Click(object sender, System.EventArgs e)
        {
            Lock();
            CheckedStartDbMaintenance(DbMaintenanceForm.InitMode.Default);
            UnLock();
        }

        private void button_DeleteDdd_Click(object sender, System.EventArgs e)
        {
            Lock();
            CheckedStartDbMaintenance(DbMaintenanceForm.InitMode.DddDelete);
            UnLock();
        }

        private void button_StartCalculation_Click(object sender, System.EventArgs e)
        {
            Lock();
            CheckedStartDbMaintenance(DbMaintenanceForm.InitMode.SetStartCalculation);
            UnLock();
        }

        private void button_DeleteOrphanDriverVehicle_Click(object sender, System.EventArgs e)
        {
            Lock();
            CheckedStartDbMaintenance(DbMaintenanceForm.InitMode.OrphanDelete);
            UnLock();
        }

        private void button_DefragIndizes_Click(object sender, System.EventArgs e)
        {
            Lock();
            CheckedStartDbMaintenance(DbMaintenanceForm.InitMode.Performance);
            UnLock();
        }

        /// <summary>
        /// Calls Login without the skip flag, so the dialog always appears, which lets the user
        /// switch to another account.
        /// </summary>
        private void button_Login_Click(object sender, System.EventArgs e)
        {
            Lock();
            Login();
            UnLock();
        }

        #region inserted Code
        /// <summary>
        /// Adds no drawing of its own and only forwards to the base painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        #endregion

        private void button_saldoFreeze_Click(object sender, EventArgs e)
        {
            Lock();
            CheckedStartDbMaintenance(DbMaintenanceForm.InitMode.SaldoFreeze);
            UnLock();
        }

        private void button_createDb_Click(object sender, EventArgs e)
        {
            Lock();
            CheckedStartDbCreator();
            UnLock();
        }

        /// <summary>
        /// Async void: Parent stays disabled and the status dialog stays open until the background
        /// task returns. An exception thrown inside it restores the UI and shows its message.
        /// </summary>
        private async void buttonInstallAddon_Click(object sender, EventArgs e)
        {
            bool success = false;
            var fileCtrl = new OpenFileDialog();
            fileCtrl.Title = Environment.NewLine + TextResources.GetText(7724, "Datei der Tachoplus Addon wählen...");
            fileCtrl.Filter = "Tplus Addon (*.tplusAddon, *.7z)| *.tplusAddon; *.7z";
            fileCtrl.CheckFileExists = true;

            if (fileCtrl.ShowDialog(this) == DialogResult.OK)
            {
                string selectedFilePath = fileCtrl.FileName;
                // Converts a mapped-drive path to UNC form before the installer receives it.
                selectedFilePath = MappedDriveResolver.ResolveToUNC(selectedFilePath, out success);

                // The parent stays disabled and a marquee dialog with abort turned off is shown,
                // because the install reports no progress back to this control.
                Parent.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                PrinterStatusDialog2 printStatusDlg = new PrinterStatusDialog2(100);
                printStatusDlg.AllowAbort = false;
                printStatusDlg.CustomMessage = TextResources.GetText(7853, "Addon wird installiert");
                printStatusDlg.LabelStatus = TextResources.GetText(7854, "Bitte warten");
                printStatusDlg.ProgressStyle = ProgressBarStyle.Marquee;
                printStatusDlg.Show(this);

                // create addon installation arguments
                InstallAddon installer = null;
                DbStatus saConnectionStatus;
                try
                {
                // The administrator lookup and the install both run on a thread-pool thread.
                // installer is assigned inside the lambda and read after the await. An exception
                // thrown there is rethrown at the await and handled by the catch below.
                saConnectionStatus = await Task.Run<DbStatus>(() =>
                {
                    SqlConnectionStringBuilder sqlstringBuilder, saConnectionStringBuilder;
                    DbStatus status = GetSaConnectionString(out sqlstringBuilder, out saConnectionStringBuilder);

                    // DbStatus values at or above OK count as success. Below OK, the install is
                    // skipped and only the status is returned.
                    if (status >= DbStatus.OK)
                    {
                        InstallAddonArguments arguments = new InstallAddonArguments
                        {
                            DoInstall = true,
                            PathToAddonFileOrDirectory = selectedFilePath,
                            ConnectionString = saConnectionStringBuilder.ConnectionString,
                        };

                        // start install
                        installer = new InstallAddon(arguments, sqlstringBuilder, saConnectionStringBuilder);
                        installer.Install();
                    }

                    return status;
                });
                }
                catch (Exception ex)
                {
                    printStatusDlg.Close();
                    Cursor.Current = Cursors.Default;
                    Parent.Enabled = true;
                    MessageBoxEx.Show(this, ex.Message, TextResources.GetText(7727, "nicht erfolgreich"));
                    return;
                }

                // A failed administrator lookup restores the UI in the same order as the exception
                // path before it reports the failure.
                if (saConnectionStatus < DbStatus.OK)
                {
                    printStatusDlg.Close();
                    Cursor.Current = Cursors.Default;
                    Parent.Enabled = true;
                    MessageBoxEx.Show(this, TextResources.GetText(7726, "Admin Verbindung mit datenbank nicht möglich" + Environment.NewLine), TextResources.GetText(7727, "nicht erfolgreich"));
                    return;
                }

                // close status dialog
                printStatusDlg.Close();

                // restore UI
                Cursor.Current = Cursors.Default;
                Parent.Enabled = true;

                // install finished
                if (installer?.LogFilePath != null)
                {
                    // Shows the installer's log text only when it produced a log path. Without one
                    // the method ends silently.
                    string text = File.ReadAllText(installer.LogFilePath);
                    MessageBoxEx.Show(this, text, TextResources.GetText(7725, "Installation abgeschlossen"));
                }
            }
        }

        /// <summary>
        /// Builds sqlstringBuilder from the configured connection string and returns the status
        /// from DbAccessHelper together with the administrator builder it produced. Callers must
        /// check that the status is at least OK before using that builder.
        /// </summary>
        private DbStatus GetSaConnectionString(out SqlConnectionStringBuilder sqlstringBuilder, out SqlConnectionStringBuilder saConnectionStringBuilder)
        {
            sqlstringBuilder = new SqlConnectionStringBuilder(CustomConfig.DefaultDbConnectionString);
            return DbAccessHelper.GetSaConnectionStringBuilder(sqlstringBuilder, true, null, null, null, out saConnectionStringBuilder);
        }

        /// <summary>
        /// Runs synchronously on the UI thread. A failed administrator status and an exception both
        /// lead to the same failure box. errMsg is joined into the default text passed to GetText,
        /// and it is empty when the status check failed.
        /// </summary>
        private void buttonFixTmapsUser_Click(object sender, EventArgs e)
        {
            SqlConnectionStringBuilder builder, addonBuilder;
            DbStatus status = GetSaConnectionString(out builder, out addonBuilder);

            string errMsg = "";
            bool eStatus = false;
            if (status >= DbStatus.OK)
            {
                try
                {
                    using (var addonConnection = new SqlConnection(addonBuilder.ConnectionString))
                    {
                        addonConnection.Open();
                        DbRepair.FixUserDbTmaps(addonConnection, "tplus");
                    }

                    MessageBoxEx.Show(this, TextResources.GetText(7728, "db_tplus_maps Benutzer fix erfolgreich"), TextResources.GetText(6814, "Erfolgreich"));
                }
                catch (Exception ex)
                {
                    errMsg = ex.Message;
                    eStatus = true;
                }
            }
            else
            {
                eStatus = true;
            }

            if (eStatus)
            {
                MessageBoxEx.Show(this, TextResources.GetText(7726, "Admin Verbindung mit datenbank nicht möglich" + Environment.NewLine + errMsg), TextResources.GetText(7727, "nicht erfolgreich"));
            }
        }

        /// <summary>
        /// Opens the duplicate-events repair form without blocking, owned by this control.
        /// </summary>
        private void buttonFixDuplicatedEventsBt5534_Click(object sender, EventArgs e)
        {
            DuplicateEventsFixForm duplicateForm = new DuplicateEventsFixForm();
            duplicateForm.Show(this);
        }

        /// <summary>
        /// Uses the control's own Cursor property rather than Cursor.Current, and the finally block
        /// resets it. The success box appears only when the awaited fix completed without an
        /// exception.
        /// </summary>
        private async void buttonFixGnssEvents_Click(object sender, EventArgs e)
        {
            string gnssDatabase = CustomConfig.DefaultDbConfig.GeoSupportDatabaseName;

            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(CustomConfig.DefaultDbConfig.CurrentConnection.ConnectionString);
            string initCatalog = connBuilder.InitialCatalog;
            // The existence check for the geo database runs against master. The original catalog
            // is then restored, because the fix is given the connection to the configured
            // database.
            connBuilder.InitialCatalog = "master";
            if (!DbAccessHelper.IsDatabaseAlreadyPresent(connBuilder.ConnectionString, gnssDatabase))
            {
                MessageBox.Show("Db " + gnssDatabase + " not present", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            connBuilder.InitialCatalog = initCatalog;
            Cursor = Cursors.WaitCursor;

            bool success = false;
            try
            {
                await DbTmaps.FixGnssEvents.FixEmptyEventGnssPlaces(connBuilder.ConnectionString, gnssDatabase);
                success = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ", " + ex.StackTrace, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (success)
            {
                MessageBox.Show("Erfolgreich", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base class release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Maintenance = new System.Windows.Forms.Button();
            this.button_DeleteDdd = new System.Windows.Forms.Button();
            this.button_StartCalculation = new System.Windows.Forms.Button();
            this.button_DeleteOrphanDriverVehicle = new System.Windows.Forms.Button();
            this.button_DefragIndizes = new System.Windows.Forms.Button();
            this.button_Login = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button_saldoFreeze = new System.Windows.Forms.Button();
            this.button_createDb = new System.Windows.Forms.Button();
            this.buttonInstallAddon = new System.Windows.Forms.Button();
            this.buttonFixTmapsUser = new System.Windows.Forms.Button();
            this.buttonFixDuplicatedEventsBt5534 = new System.Windows.Forms.Button();
            this.buttonFixGnssEvents = new System.Windows.Forms.Button();
            this.tableLayoutPanel_DBMaintenance = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_DBMaintenance.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Maintenance
            // 
            this.button_Maintenance.BackColor = System.Drawing.Color.Transparent;
            this.button_Maintenance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_Maintenance.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_Maintenance.Location = new System.Drawing.Point(3, 3);
            this.button_Maintenance.Name = "button_Maintenance";
            this.button_Maintenance.Size = new System.Drawing.Size(184, 26);
            this.button_Maintenance.TabIndex = 0;
            this.button_Maintenance.Text = global::DradeVik.Resources.TextResources.GetText(6907, "Datenbankbereinigung");
            this.button_Maintenance.UseVisualStyleBackColor = false;
            this.button_Maintenance.Click += new System.EventHandler(this.button_Maintenance_Click);
            // 
            // button_DeleteDdd
            // 
            this.button_DeleteDdd.BackColor = System.Drawing.Color.Transparent;
            this.button_DeleteDdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_DeleteDdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_DeleteDdd.Location = new System.Drawing.Point(3, 48);
            this.button_DeleteDdd.Name = "button_DeleteDdd";
            this.button_DeleteDdd.Size = new System.Drawing.Size(184, 25);
            this.button_DeleteDdd.TabIndex = 1;
            this.button_DeleteDdd.Text = global::DradeVik.Resources.TextResources.GetText(6951, "Importierte Tachodaten löschen");
            this.button_DeleteDdd.UseVisualStyleBackColor = false;
            this.button_DeleteDdd.Click += new System.EventHandler(this.button_DeleteDdd_Click);
            // 
            // button_StartCalculation
            // 
            this.button_StartCalculation.BackColor = System.Drawing.Color.Transparent;
            this.button_StartCalculation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_StartCalculation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_StartCalculation.Location = new System.Drawing.Point(3, 79);
            this.button_StartCalculation.Name = "button_StartCalculation";
            this.button_StartCalculation.Size = new System.Drawing.Size(184, 25);
            this.button_StartCalculation.TabIndex = 2;
            this.button_StartCalculation.Text = global::DradeVik.Resources.TextResources.GetText(6903, "Abrechnungsbeginn aktualisieren");
            this.button_StartCalculation.UseVisualStyleBackColor = false;
            this.button_StartCalculation.Click += new System.EventHandler(this.button_StartCalculation_Click);
            // 
            // button_DeleteOrphanDriverVehicle
            // 
            this.button_DeleteOrphanDriverVehicle.BackColor = System.Drawing.Color.Transparent;
            this.button_DeleteOrphanDriverVehicle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_DeleteOrphanDriverVehicle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_DeleteOrphanDriverVehicle.Location = new System.Drawing.Point(3, 110);
            this.button_DeleteOrphanDriverVehicle.Name = "button_DeleteOrphanDriverVehicle";
            this.button_DeleteOrphanDriverVehicle.Size = new System.Drawing.Size(184, 25);
            this.button_DeleteOrphanDriverVehicle.TabIndex = 3;
            this.button_DeleteOrphanDriverVehicle.Text = global::DradeVik.Resources.TextResources.GetText(6965, "Fahrer / Fahrzeuge ohne Daten löschen");
            this.button_DeleteOrphanDriverVehicle.UseVisualStyleBackColor = false;
            this.button_DeleteOrphanDriverVehicle.Click += new System.EventHandler(this.button_DeleteOrphanDriverVehicle_Click);
            // 
            // button_DefragIndizes
            // 
            this.button_DefragIndizes.BackColor = System.Drawing.Color.Transparent;
            this.button_DefragIndizes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_DefragIndizes.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_DefragIndizes.Location = new System.Drawing.Point(3, 141);
            this.button_DefragIndizes.Name = "button_DefragIndizes";
            this.button_DefragIndizes.Size = new System.Drawing.Size(184, 25);
            this.button_DefragIndizes.TabIndex = 4;
            this.button_DefragIndizes.Text = global::DradeVik.Resources.TextResources.GetText(6952, "Datenbankzugriffe beschleunigen");
            this.button_DefragIndizes.UseVisualStyleBackColor = false;
            this.button_DefragIndizes.Click += new System.EventHandler(this.button_DefragIndizes_Click);
            // 
            // button_Login
            // 
            this.button_Login.BackColor = System.Drawing.Color.Transparent;
            this.button_Login.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_Login.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_Login.Location = new System.Drawing.Point(3, 319);
            this.button_Login.Name = "button_Login";
            this.button_Login.Size = new System.Drawing.Size(184, 26);
            this.button_Login.TabIndex = 5;
            this.button_Login.Text = global::DradeVik.Resources.TextResources.GetText(6937, "Benutzer wechseln");
            this.button_Login.UseVisualStyleBackColor = false;
            this.button_Login.Click += new System.EventHandler(this.button_Login_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = global::DradeVik.Resources.TextResources.GetText(6966, "Teilbereinigung:");
            // 
            // button_saldoFreeze
            // 
            this.button_saldoFreeze.BackColor = System.Drawing.Color.Transparent;
            this.button_saldoFreeze.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_saldoFreeze.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_saldoFreeze.Location = new System.Drawing.Point(3, 172);
            this.button_saldoFreeze.Name = "button_saldoFreeze";
            this.button_saldoFreeze.Size = new System.Drawing.Size(184, 25);
            this.button_saldoFreeze.TabIndex = 7;
            this.button_saldoFreeze.Text = global::DradeVik.Resources.TextResources.GetText(7348, "Vorberechnete Saldowerte Fixieren");
            this.button_saldoFreeze.UseVisualStyleBackColor = false;
            this.button_saldoFreeze.Click += new System.EventHandler(this.button_saldoFreeze_Click);
            // 
            // button_createDb
            // 
            this.button_createDb.BackColor = System.Drawing.Color.Transparent;
            this.button_createDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_createDb.Enabled = false;
            this.button_createDb.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_createDb.Location = new System.Drawing.Point(3, 351);
            this.button_createDb.Name = "button_createDb";
            this.button_createDb.Size = new System.Drawing.Size(184, 26);
            this.button_createDb.TabIndex = 8;
            this.button_createDb.Text = global::DradeVik.Resources.TextResources.GetText(7408, "Datenbank erstellen ..");
            this.button_createDb.UseVisualStyleBackColor = false;
            this.button_createDb.Visible = false;
            this.button_createDb.Click += new System.EventHandler(this.button_createDb_Click);
            // 
            // buttonInstallAddon
            // 
            this.buttonInstallAddon.BackColor = System.Drawing.Color.Transparent;
            this.buttonInstallAddon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonInstallAddon.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonInstallAddon.Location = new System.Drawing.Point(3, 287);
            this.buttonInstallAddon.Name = "buttonInstallAddon";
            this.buttonInstallAddon.Size = new System.Drawing.Size(184, 26);
            this.buttonInstallAddon.TabIndex = 9;
            this.buttonInstallAddon.Text = global::DradeVik.Resources.TextResources.GetText(7729, "Addon installieren ..");
            this.buttonInstallAddon.UseVisualStyleBackColor = false;
            this.buttonInstallAddon.Click += new System.EventHandler(this.buttonInstallAddon_Click);
            // 
            // buttonFixTmapsUser
            // 
            this.buttonFixTmapsUser.BackColor = System.Drawing.Color.Transparent;
            this.buttonFixTmapsUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFixTmapsUser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFixTmapsUser.Location = new System.Drawing.Point(3, 255);
            this.buttonFixTmapsUser.Name = "buttonFixTmapsUser";
            this.buttonFixTmapsUser.Size = new System.Drawing.Size(184, 26);
            this.buttonFixTmapsUser.TabIndex = 10;
            this.buttonFixTmapsUser.Text = global::DradeVik.Resources.TextResources.GetText(7730, "Db Tmaps Benutzer Fix");
            this.buttonFixTmapsUser.UseVisualStyleBackColor = false;
            this.buttonFixTmapsUser.Click += new System.EventHandler(this.buttonFixTmapsUser_Click);
            // 
            // buttonFixDuplicatedEventsBt5534
            // 
            this.buttonFixDuplicatedEventsBt5534.BackColor = System.Drawing.Color.Transparent;
            this.buttonFixDuplicatedEventsBt5534.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFixDuplicatedEventsBt5534.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFixDuplicatedEventsBt5534.Location = new System.Drawing.Point(3, 203);
            this.buttonFixDuplicatedEventsBt5534.Name = "buttonFixDuplicatedEventsBt5534";
            this.buttonFixDuplicatedEventsBt5534.Size = new System.Drawing.Size(184, 20);
            this.buttonFixDuplicatedEventsBt5534.TabIndex = 11;
            this.buttonFixDuplicatedEventsBt5534.Text = global::DradeVik.Resources.TextResources.GetText(8560, "Doppelte Events Reparieren (BT5534)");
            this.buttonFixDuplicatedEventsBt5534.UseVisualStyleBackColor = false;
            this.buttonFixDuplicatedEventsBt5534.Visible = false;
            this.buttonFixDuplicatedEventsBt5534.Click += new System.EventHandler(this.buttonFixDuplicatedEventsBt5534_Click);
            // 
            // buttonFixGnssEvents
            // 
            this.buttonFixGnssEvents.BackColor = System.Drawing.Color.Transparent;
            this.buttonFixGnssEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFixGnssEvents.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFixGnssEvents.Location = new System.Drawing.Point(3, 229);
            this.buttonFixGnssEvents.Name = "buttonFixGnssEvents";
            this.buttonFixGnssEvents.Size = new System.Drawing.Size(184, 20);
            this.buttonFixGnssEvents.TabIndex = 12;
            this.buttonFixGnssEvents.Text = global::DradeVik.Resources.TextResources.GetText(8561, "GNSS Events Reparieren");
            this.buttonFixGnssEvents.UseVisualStyleBackColor = false;
            this.buttonFixGnssEvents.Visible = false;
            this.buttonFixGnssEvents.Click += new System.EventHandler(this.buttonFixGnssEvents_Click);
            // 
            // tableLayoutPanel_DBMaintenance
            // 
            this.tableLayoutPanel_DBMaintenance.AutoSize = true;
            this.tableLayoutPanel_DBMaintenance.ColumnCount = 1;
            this.tableLayoutPanel_DBMaintenance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_Maintenance, 0, 0);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_createDb, 0, 12);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.buttonInstallAddon, 0, 10);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_Login, 0, 11);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.buttonFixTmapsUser, 0, 9);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.buttonFixGnssEvents, 0, 8);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.buttonFixDuplicatedEventsBt5534, 0, 7);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_DeleteDdd, 0, 2);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_StartCalculation, 0, 3);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_DeleteOrphanDriverVehicle, 0, 4);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_DefragIndizes, 0, 5);
            this.tableLayoutPanel_DBMaintenance.Controls.Add(this.button_saldoFreeze, 0, 6);
            this.tableLayoutPanel_DBMaintenance.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_DBMaintenance.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_DBMaintenance.Name = "tableLayoutPanel_DBMaintenance";
            this.tableLayoutPanel_DBMaintenance.RowCount = 13;
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DBMaintenance.Size = new System.Drawing.Size(190, 380);
            this.tableLayoutPanel_DBMaintenance.TabIndex = 13;
            // 
            // DbMaintenanceSelectControl
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel_DBMaintenance);
            this.MinimumSize = new System.Drawing.Size(190, 266);
            this.Name = "DbMaintenanceSelectControl";
            this.Size = new System.Drawing.Size(190, 380);
            this.tableLayoutPanel_DBMaintenance.ResumeLayout(false);
            this.tableLayoutPanel_DBMaintenance.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_Maintenance;
        private System.Windows.Forms.Button button_DeleteDdd;
        private System.Windows.Forms.Button button_StartCalculation;
        private System.Windows.Forms.Button button_DeleteOrphanDriverVehicle;
        private System.Windows.Forms.Button button_DefragIndizes;
        private System.Windows.Forms.Button button_Login;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_saldoFreeze;
        private System.Windows.Forms.Button button_createDb;
        private System.Windows.Forms.Button buttonInstallAddon;
        private System.Windows.Forms.Button buttonFixTmapsUser;
        private System.Windows.Forms.Button buttonFixDuplicatedEventsBt5534;
        private System.Windows.Forms.Button buttonFixGnssEvents;
        /// <summary>
        /// The table has one column and thirteen auto-sized rows. The row index given in
        /// Controls.Add, not Location, decides where each button appears, so Login sits in row 11
        /// and create database in row 12.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_DBMaintenance;
        #endregion
    }
}
