/*
 * A WinForms user control that shows and edits one driver's professional driver qualification
 * record: a header of dates and module settings, plus a grid of the modules the driver has
 * completed. FillForm loads the catalogue of qualification types, the driver's module rows and
 * header (or a default header), pushes the header into the controls with the change handlers
 * detached, and binds the grid. The change handlers write straight into the live header and call
 * FillHeader, which redraws the controls and recomputes the modules done and the registration
 * appointment through DriverProfessionalQualificationsCalculation. Save compares the controls with
 * a snapshot of the loaded header, logs one entry per changed field, saves header and rows in one
 * transaction, then creates, updates or deletes a schedule task for the registration date.
 * SaveMultiDriver instead applies the two numeric settings to a list of drivers, where -1 means
 * keep each driver's value.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using TPlus.Wrapper.Logging;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Logging;
using Driver = DradeVik.Tplus.Entities.Org.Driver;
using DataResources = DradeVik.Resources.ResourceTPlusV3;

namespace TachoPlus.SchedulerLib.DriverControls
{
    public partial class DriverProfessionalDriverQualificationsControl : UserControl
    {
        /// <summary>
        /// Backing field for IsEnterpriseLicence; its setter also decides whether the module editor
        /// button is shown.
        /// </summary>
        private bool _isEnterpriseLicence;
        /// <summary>
        /// When true, the numeric handlers leave the header alone and only flag the edit, because
        /// the values then belong to SaveMultiDriver.
        /// </summary>
        private bool _isMultiSelect;

        /// <summary>
        /// Raised by FormChanged after each user edit, including numeric changes made in
        /// multi-select mode.
        /// </summary>
        public EventHandler Edited { get; set; }

        /// <summary>
        /// Run by the settings button; its bool result is discarded. Whether it is null decides if
        /// that button can appear.
        /// </summary>
        public Func<bool> OpenSettingsFunction;

        /// <summary>
        /// Catalogue of every qualification type. It feeds the grid's name and checkbox columns,
        /// the type combobox and the calculations, and is reloaded after the module editor dialog
        /// closes. The grid getters look rows up here with First, so every row's type id must be in
        /// this list.
        /// </summary>
        private List<ProfessionalDriverQualification> _listQualifications;
        /// <summary>
        /// Set by FillForm; Save throws while it is still null.
        /// </summary>
        private Driver _driver;
        /// <summary>
        /// Created in the constructor, outside designer mode, and used for both loading and saving
        /// the driver's module rows.
        /// </summary>
        private DriverProfessionalDriverQualificationsLoader _loaderDriverXQualifications;
        /// <summary>
        /// Loads and saves headers, both for the current driver and for each driver in
        /// SaveMultiDriver.
        /// </summary>
        private DriverProfessionalDriverQualificationsHeaderLoader _loaderDriverQualificationsHeader;
        /// <summary>
        /// The header as stored in the database, used as the old side of each change log entry.
        /// </summary>
        private DriverProfessionalDriverQualificationsHeader _storedHeader;
        /// <summary>
        /// Live header; the date and numeric handlers write into it directly, and Recalculate reads
        /// from it.
        /// </summary>
        private DriverProfessionalDriverQualificationsHeader _header;
        /// <summary>
        /// Read once from the global settings in the constructor. It is added to the last
        /// qualification date to derive the next one, so with 5 a date on the 10th of a month
        /// becomes the 10th of the same month five years later.
        /// </summary>
        private short _numberOfYearsUntilNextQualification;

        /// <summary>
        /// Kept so GetEditControlString can tell the type column apart from the comment column,
        /// which has the same string DataType.
        /// </summary>
        private OLVColumn _professionalDriverQualificationNameColumn;
        /// <summary>
        /// Kept so SetObjects can sort the grid by completion date.
        /// </summary>
        private OLVColumn _issueDateColumn;

        /// <summary>
        /// Set by FormChanged and cleared by FillForm. SaveMultiDriver does nothing while it is
        /// false; Save does not check it.
        /// </summary>
        public bool IsEdited { get; private set; }

        /// <summary>
        /// Setting this also updates the visibility of the module editor button.
        /// </summary>
        public bool IsEnterpriseLicence
        {
            get
            {
                return _isEnterpriseLicence;
            }
            set
            {
                _isEnterpriseLicence = value;
                // The button is hidden only for an enterprise licence whose user lacks the
                // settings role; without an enterprise licence it is always shown.
                buttonEditQualifications.Visible = !value || MainProperties.CurrentUser.CheckRole(Role.EditDriverProfessionalQualificationsSettings);
            }
        }

        /// <summary>
        /// Switches the control between single-driver editing and bulk editing of the two numeric
        /// settings.
        /// </summary>
        public bool IsMultiSelect
        {
            get
            {
                return _isMultiSelect;
            }
            set
            {
                // Only a real change reconfigures the controls. The handlers are detached around
                // it so that resetting the numeric values neither writes the header nor marks the
                // form edited.
                if (_isMultiSelect != value)
                {
                    UnsetChangeEvents();
                    ChangeMultiSelectDriver(value);
                    SetChangeEvents();
                }
                // Assigned after ChangeMultiSelectDriver, so during that call the field still
                // holds the old mode.
                _isMultiSelect = value;
            }
        }

        /// <summary>
        /// The driver's module rows. Add and delete change this list in place, and Save writes the
        /// whole list for the driver.
        /// </summary>
        public List<DriverProfessionalDriverQualifications> DriverProfessionalQualifications { get; private set; }

        public DriverProfessionalDriverQualificationsHeader DriverProfessionalQualificationsHeader
        {
            get
            {
                return _header;
            }
            private set
            {
                // The change handlers write into the header, so the loaded values are kept apart
                // for the change log.
                _header = value;
                // FormToObject compares the controls with this copy. The copy also carries
                // NextQualificationRegistrationDate, although FormToObject compares that field
                // against the live header.
                _storedHeader = value == null ? null : new DriverProfessionalDriverQualificationsHeader
                {
                    DriverId = value.DriverId,
                    BaseQualificationDate = value.BaseQualificationDate,
                    LastQualificationDate = value.LastQualificationDate,
                    NextQualificationDate = value.NextQualificationDate,
                    RequiredModulesNumber = value.RequiredModulesNumber,
                    WarningMonthsUntilNextRegistration = value.WarningMonthsUntilNextRegistration,
                    NextQualificationRegistrationDate = value.NextQualificationRegistrationDate,
                    BKFQCardExpirationDate = value.BKFQCardExpirationDate
                };
            }
        }

        /// <summary>
        /// Builds the grid and the localized texts, then, outside designer mode, applies roles,
        /// reads the global settings and creates the loaders. The change handlers are not attached
        /// here; FillForm attaches them through FillHeader.
        /// </summary>
        public DriverProfessionalDriverQualificationsControl()
        {
            InitializeComponent();

            // A single click on a cell opens its editor, which HandleCellEditStarting supplies.
            olvDriverQualificationsList.CellEditActivation = ObjectListView.CellEditActivateMode.SingleClick;

            // The card expiry label text depends on the build flag; the Obrebex build combines two
            // resource texts.
            if (!CompilationFlags.IsObrebex)
            {
                lblCardExpiration.Text = TextResources.GetText(8498, "Ablauf Fahrerqualifizierungsnachweis", Array.Empty<object>());
            }
            else
            {
                lblCardExpiration.Text = TextResources.GetText(8499, "Ablauf Fähigkeitsausweis", Array.Empty<object>()) + " (" + TextResources.GetText(8500, "Fahrerqualifizierungsnachweis", Array.Empty<object>()) + ")";
            }

            btnDelete.Image = DataResources.loeschen_20;
            btnAdd.Image = DataResources.hinzufuegen_20;
            buttonEditQualifications.Image = DataResources.aendern_20;

            // Columns are built before any data exists; FillForm binds the rows later.
            SetupGrid(olvDriverQualificationsList);

            lblBkrfq.Text = GetProfessionalQualificationTitle();

            // In the designer the rest would touch MainProperties and the database, so it stops
            // here and the loaders stay null.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            buttonEditQualifications.Visible = MainProperties.CurrentUser.CheckRole(Role.EditDriverProfessionalQualificationsSettings);
            // A caller cannot have assigned OpenSettingsFunction before the constructor body runs,
            // so this makes the button hidden; OnVisibleChanged reconsiders it later.
            buttonEditSettings.Visible = buttonEditQualifications.Visible && OpenSettingsFunction != null;
            buttonEditSettings.Image = DataResources.einstellungen_48;

            // Later changes to the global setting are not picked up by an existing instance.
            _numberOfYearsUntilNextQualification = MainProperties.GSetting.BkrFQ.NumberOfYearsUntilNextQualification;

            // Both loaders share the connection string from MainProperties.
            _loaderDriverXQualifications = new DriverProfessionalDriverQualificationsLoader(MainProperties.ConnectionString);
            _loaderDriverQualificationsHeader = new DriverProfessionalDriverQualificationsHeaderLoader(MainProperties.ConnectionString);

            // Without the Obrebex build flag and an expert licence, the section is read-only and
            // its labels are greyed.
            if (!CompilationFlags.IsObrebex && !LicenceFlags.IsExpert)
            {
                // The card expiry picker is not in this chain, so it stays editable.
                buttonEditQualifications.Enabled = olvDriverQualificationsList.Enabled = btnAdd.Enabled = btnDelete.Enabled = dateTimePickerNextQualification.Enabled = dateTimePickerLastQualification.Enabled = dateTimePickerBaseQualification.Enabled = textBoxModulesDoneSinceLastQualification.Enabled = dateTimePickerRegistrationAppointment.Enabled = buttonEditSettings.Enabled = numericUpDownRequiredModulesNumberForQualification.Enabled = numericUpDownHowManyMonthsBeforeRegistration.Enabled = false;

                label5.ForeColor = label6.ForeColor = label3.ForeColor = label2.ForeColor = label1.ForeColor = label4.ForeColor = lblModuleList.ForeColor = SystemColors.GrayText;
            }
        }

        /// <summary>
        /// Public; callers other than the IsMultiSelect setter must detach the change handlers
        /// themselves. In multi-select mode only the two numeric settings stay editable, and they
        /// start at -1, meaning keep each driver's value. With required modules left at -1 and
        /// months set to 3, every selected driver gets 3 months and keeps its module count.
        /// </summary>
        public void ChangeMultiSelectDriver(bool isMultiSelect)
        {
            buttonEditQualifications.Enabled = dateTimePickerCardExpiration.Enabled = !isMultiSelect;
            btnDelete.Enabled = btnAdd.Enabled = olvDriverQualificationsList.Enabled = dateTimePickerRegistrationAppointment.Enabled = dateTimePickerNextQualification.Enabled = dateTimePickerLastQualification.Enabled = dateTimePickerBaseQualification.Enabled = !isMultiSelect;

            if (isMultiSelect)
            {
                // Minimum is lowered before Value is set, because NumericUpDown rejects a Value
                // below its Minimum with an ArgumentOutOfRangeException.
                numericUpDownRequiredModulesNumberForQualification.Minimum = -1;
                numericUpDownRequiredModulesNumberForQualification.Value = -1;
                numericUpDownHowManyMonthsBeforeRegistration.Minimum = -1;
                numericUpDownHowManyMonthsBeforeRegistration.Value = -1;
            }
            else
            {
                // Raising Minimum lifts a -1 value up to the new minimum. The IsMultiSelect setter
                // detaches the value-changed handlers around this call, so they do not write the
                // header.
                numericUpDownHowManyMonthsBeforeRegistration.Minimum = 0;
                // Required modules returns to the designer's minimum of 1; the months field allows
                // 0.
                numericUpDownRequiredModulesNumberForQualification.Minimum = 1;
            }
        }

        /// <summary>
        /// Order matters: catalogue first (the grid getters need it), then rows and header on one
        /// connection, then a default header if none exists, then FillHeader, which attaches the
        /// change handlers, then the grid.
        /// </summary>
        public void FillForm(Driver driver, long parentid)
        {
            _driver = driver;

            // The catalogue is read fresh on each call, so types added since the last call show
            // up.
            _listQualifications = new ProfessionalDriverQualificationLoader(MainProperties.ConnectionString).GetAll();

            // The connection is disposed when the block ends; the loaders get a null transaction
            // here.
            using (System.Data.SqlClient.SqlConnection connection = new DradeVik.Tplus.SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
            {
                DriverProfessionalQualifications = _loaderDriverXQualifications.GetByDriverId(_driver.IxDriver, connection, null);
                // Assigning through the property also takes the snapshot that Save later compares
                // against.
                DriverProfessionalQualificationsHeader = _loaderDriverQualificationsHeader.GetByDriverId(_driver.IxDriver, connection, null);
            }

            // With no stored header, the defaults from the global settings are used and become the
            // snapshot, so a first Save logs changes against those defaults.
            if (DriverProfessionalQualificationsHeader == null)
            {
                DriverProfessionalQualificationsHeader = GetNewHeader(_driver.IxDriver);
            }

            // Besides filling the controls, this is where the change handlers are first attached.
            FillHeader();

            SetObjects();

            // Clears any edit flag left from a previously shown driver; FillHeader and SetObjects
            // do not raise FormChanged.
            IsEdited = false;
        }

        /// <summary>
        /// Static, so other code can reuse it. The build flag picks the title, which is used as the
        /// checkbox column header, as the prefix of each log entry and in the schedule task title.
        /// </summary>
        public static string GetProfessionalQualificationTitle()
        {
            if (!CompilationFlags.IsObrebex)
            {
                return TextResources.GetText(7522, "BKrFQ", Array.Empty<object>());
            }

            return TextResources.GetText(7793, "CZV", Array.Empty<object>());
        }

        /// <summary>
        /// Pairs with SetChangeEvents. Each SetChangeEvents call in this class follows an
        /// UnsetChangeEvents, so no handler is subscribed twice; calling SetChangeEvents twice in a
        /// row would make each handler run twice.
        /// </summary>
        private void UnsetChangeEvents()
        {
            dateTimePickerLastQualification.LostFocus -= DateTimePickerLastQualification_LostFocus;
            dateTimePickerNextQualification.ValueChanged -= dateTimePickerNextQualification_ValueChanged;
            dateTimePickerBaseQualification.ValueChanged -= dateTimePickerBaseQualification_ValueChanged;
            dateTimePickerCardExpiration.ValueChanged -= dateTimePickerCardExpiration_ValueChanged;

            numericUpDownRequiredModulesNumberForQualification.ValueChanged -= numericUpDownRequiredModulesNumberForQualification_ValueChanged;
            numericUpDownHowManyMonthsBeforeRegistration.ValueChanged -= numericUpDownHowManyMonthsBeforeRegistration_ValueChanged;
        }

        private void SetChangeEvents()
        {
            // The last qualification picker reacts on LostFocus rather than ValueChanged, so its
            // derived next date is applied when focus leaves the picker.
            dateTimePickerLastQualification.LostFocus += DateTimePickerLastQualification_LostFocus;
            dateTimePickerNextQualification.ValueChanged += dateTimePickerNextQualification_ValueChanged;
            dateTimePickerBaseQualification.ValueChanged += dateTimePickerBaseQualification_ValueChanged;
            dateTimePickerCardExpiration.ValueChanged += dateTimePickerCardExpiration_ValueChanged;

            numericUpDownRequiredModulesNumberForQualification.ValueChanged += numericUpDownRequiredModulesNumberForQualification_ValueChanged;
            numericUpDownHowManyMonthsBeforeRegistration.ValueChanged += numericUpDownHowManyMonthsBeforeRegistration_ValueChanged;
        }

        /// <summary>
        /// Handlers are detached first because every date handler ends by calling FillHeader; with
        /// them attached, setting the picker values here would re-enter the handlers without end. A
        /// header value outside a NumericUpDown's range, such as 0 required modules against a
        /// minimum of 1, makes the Value assignment throw.
        /// </summary>
        private void FillHeader()
        {
            UnsetChangeEvents();

            SetDateTimePickerValue(dateTimePickerBaseQualification, DriverProfessionalQualificationsHeader.BaseQualificationDate);
            SetDateTimePickerValue(dateTimePickerLastQualification, DriverProfessionalQualificationsHeader.LastQualificationDate);
            SetDateTimePickerValue(dateTimePickerNextQualification, DriverProfessionalQualificationsHeader.NextQualificationDate);

            numericUpDownRequiredModulesNumberForQualification.Value = DriverProfessionalQualificationsHeader.RequiredModulesNumber;
            numericUpDownHowManyMonthsBeforeRegistration.Value = DriverProfessionalQualificationsHeader.WarningMonthsUntilNextRegistration;

            SetDateTimePickerValue(dateTimePickerCardExpiration, DriverProfessionalQualificationsHeader.BKFQCardExpirationDate);

            // Recalculate reads the header, not the controls, so it sees the values just assigned
            // above.
            Recalculate();

            SetChangeEvents();
        }

        /// <summary>
        /// Brings the controls into the header before saving and logs each field whose new value
        /// differs from the snapshot. Unchanged fields produce no log entry.
        /// </summary>
        private void FormToObject(Logger _logger)
        {
            // Commits a cell edit still open in the grid, so its value is in the rows that Save
            // writes.
            olvDriverQualificationsList.PossibleFinishCellEditing();

            // An unchecked picker means no date. A stored null against an unchecked picker counts
            // as equal, while a checked picker against a stored null is logged with null as the
            // old value.
            DateTime? newBaseQualificationDate = dateTimePickerBaseQualification.Checked ? new DateTime?(dateTimePickerBaseQualification.Value) : null;
            DateTime? oldBaseQualificationDate = _storedHeader.BaseQualificationDate;

            if (oldBaseQualificationDate != newBaseQualificationDate)
            {
                string valueName = GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(7668, "Grund Qualifikation", Array.Empty<object>());
                LogChange change = new LogChange(valueName, oldBaseQualificationDate, newBaseQualificationDate);

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.BaseQualificationDate = newBaseQualificationDate;
            }

            DateTime? newLastQualificationDate = dateTimePickerLastQualification.Checked ? new DateTime?(dateTimePickerLastQualification.Value) : null;
            DateTime? oldLastQualificationDate = _storedHeader.LastQualificationDate;

            if (oldLastQualificationDate != newLastQualificationDate)
            {
                string valueName = GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(7671, "Letzte Qualifikation", Array.Empty<object>());
                LogChange change = new LogChange(valueName, oldLastQualificationDate, newLastQualificationDate);

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.LastQualificationDate = newLastQualificationDate;
            }

            DateTime? newNextQualificationDate = dateTimePickerNextQualification.Checked ? new DateTime?(dateTimePickerNextQualification.Value) : null;
            DateTime? oldNextQualificationDate = _storedHeader.NextQualificationDate;

            if (oldNextQualificationDate != newNextQualificationDate)
            {
                string valueName = GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(7672, "Nächste Qualifikation", Array.Empty<object>());
                LogChange change = new LogChange(valueName, oldNextQualificationDate, newNextQualificationDate);

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.NextQualificationDate = newNextQualificationDate;
            }

            DateTime? newCardExpirationDate = dateTimePickerCardExpiration.Checked ? new DateTime?(dateTimePickerCardExpiration.Value) : null;
            DateTime? oldCardExpirationDate = _storedHeader.BKFQCardExpirationDate;

            if (oldCardExpirationDate != newCardExpirationDate)
            {
                string valueName = GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(8498, "Ablauf Fahrerqualifizierungsnachweis", Array.Empty<object>());
                LogChange change = new LogChange(valueName, oldCardExpirationDate, newCardExpirationDate);

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.BKFQCardExpirationDate = newCardExpirationDate;
            }

            // The numeric fields allow at most 500 in the designer, which fits in a short.
            short newRequiredModulesNumber = Convert.ToInt16(numericUpDownRequiredModulesNumberForQualification.Value);

            if (_storedHeader.RequiredModulesNumber != newRequiredModulesNumber)
            {
                // Numbers are logged as strings, unlike the dates, which go to LogChange as
                // nullable values.
                LogChange change = new LogChange(GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(7673, "Ausbildungsmodule Anzahl", Array.Empty<object>()), string.Format("{0}", _storedHeader.RequiredModulesNumber), string.Format("{0}", newRequiredModulesNumber));

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.RequiredModulesNumber = newRequiredModulesNumber;
            }

            short newWarningMonthsUntilNextRegistration = Convert.ToInt16(numericUpDownHowManyMonthsBeforeRegistration.Value);

            if (_storedHeader.WarningMonthsUntilNextRegistration != newWarningMonthsUntilNextRegistration)
            {
                // Both the old and new month counts are logged with the unit text appended.
                LogChange change = new LogChange(GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(8742, "Vorlaufzeit pro Modul", Array.Empty<object>()), string.Format("{0} {1}", _storedHeader.WarningMonthsUntilNextRegistration, DradeVik.Resources.TextResources.GetText(8743, "Monate", Array.Empty<object>())), string.Format("{0} {1}", newWarningMonthsUntilNextRegistration, DradeVik.Resources.TextResources.GetText(8743, "Monate", Array.Empty<object>())));

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.WarningMonthsUntilNextRegistration = newWarningMonthsUntilNextRegistration;
            }

            // Recalculate only fills this picker and never the header, so the computed appointment
            // reaches the header here. It is compared with the live header, not the snapshot.
            DateTime? newNextQualificationRegistrationDate = dateTimePickerRegistrationAppointment.Checked ? new DateTime?(dateTimePickerRegistrationAppointment.Value) : null;
            DateTime? oldNextQualificationRegistrationDate = DriverProfessionalQualificationsHeader.NextQualificationRegistrationDate;

            if (oldNextQualificationRegistrationDate != newNextQualificationRegistrationDate)
            {
                string valueName = GetProfessionalQualificationTitle() + ", " + DradeVik.Resources.TextResources.GetText(7516, "Anmeldetermin", Array.Empty<object>());
                LogChange change = new LogChange(valueName, oldNextQualificationRegistrationDate, newNextQualificationRegistrationDate);

                _logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driver.IxDriver, _driver.SurName + " " + _driver.FirstName, LogTypes.MasterData, LogLevel.Info, LogAction.Update, change);

                DriverProfessionalQualificationsHeader.NextQualificationRegistrationDate = newNextQualificationRegistrationDate;
            }
        }

        /// <summary>
        /// Derives the read-only fields from the live header and the module rows; the registration
        /// picker has no change handler, so updating it raises nothing.
        /// </summary>
        private void Recalculate()
        {
            int nrModulesDone;
            // The remaining module count also feeds the appointment calculation on the next line.
            int nrModulesToBeCompleted = GetNrModulesToBeCompleted(DriverProfessionalQualificationsHeader, DriverProfessionalQualifications, out nrModulesDone);
            DateTime? calculatedRegistrationAppointment = CalculateNextAppointment(DriverProfessionalQualificationsHeader, DriverProfessionalQualifications, nrModulesToBeCompleted);

            textBoxModulesDoneSinceLastQualification.Text = nrModulesDone.ToString();
            SetDateTimePickerValue(dateTimePickerRegistrationAppointment, calculatedRegistrationAppointment);
        }

        /// <summary>
        /// Adds the catalogue to the shared calculation; the done count comes back through the out
        /// parameter.
        /// </summary>
        private int GetNrModulesToBeCompleted(DriverProfessionalDriverQualificationsHeader header, List<DriverProfessionalDriverQualifications> driverProfessionalQualifications, out int nrCompletedModules)
        {
            return DriverProfessionalQualificationsCalculation.GetNumberOfModulesToBeCompleted(_listQualifications, header, driverProfessionalQualifications, out nrCompletedModules);
        }

        /// <summary>
        /// The calculation gets the last and next qualification dates, the date of the last
        /// completed module found through the catalogue, the remaining module count and the warning
        /// months.
        /// </summary>
        private DateTime? CalculateNextAppointment(DriverProfessionalDriverQualificationsHeader header, List<DriverProfessionalDriverQualifications> driverProfessionalQualifications, int nrModulesToBeCompleted)
        {
            return DriverProfessionalQualificationsCalculation.CalculateNextAppointment(header.LastQualificationDate, header.NextQualificationDate, DriverProfessionalQualificationsCalculation.GetLastCompletedModuleDate(_listQualifications, driverProfessionalQualifications), nrModulesToBeCompleted, header.WarningMonthsUntilNextRegistration);
        }

        /// <summary>
        /// Static default for a driver without a stored header: all dates empty, and module count
        /// and warning months from the global settings.
        /// </summary>
        private static DriverProfessionalDriverQualificationsHeader GetNewHeader(long driverId)
        {
            return new DriverProfessionalDriverQualificationsHeader
            {
                DriverId = driverId,
                BaseQualificationDate = null,
                NextQualificationDate = null,
                LastQualificationDate = null,
                RequiredModulesNumber = MainProperties.GSetting.BkrFQ.NumberOfModulesNecessaryPerQualification,
                WarningMonthsUntilNextRegistration = MainProperties.GSetting.BkrFQ.WarningMonthsUntilNextRegistration,
                NextQualificationRegistrationDate = null
            };
        }

        /// <summary>
        /// Called after loading, adding and deleting. It rebinds the whole list, resizes the
        /// columns and sorts by completion date, oldest first.
        /// </summary>
        private void SetObjects()
        {
            olvDriverQualificationsList.SetObjects(DriverProfessionalQualifications);
            ObjectListViewUtils.ResizeColumns(olvDriverQualificationsList);
            olvDriverQualificationsList.Sort(_issueDateColumn, SortOrder.Ascending);
        }

        /// <summary>
        /// Writes no change log entries and does not touch the schedule tasks. Each driver's header
        /// is read, has the non-sentinel settings applied, gets its appointment recomputed from its
        /// own module rows, and is saved; the commit happens only after the last driver.
        /// </summary>
        public void SaveMultiDriver(List<long> driverIdList)
        {
            if (!IsEdited)
            {
                return;
            }

            // Read once before the loop; -1 in either field leaves that setting unchanged for
            // every driver.
            short newRequiredModulesNumber = Convert.ToInt16(numericUpDownRequiredModulesNumberForQualification.Value);
            short newWarningMonthsUntilNextRegistration = Convert.ToInt16(numericUpDownHowManyMonthsBeforeRegistration.Value);

            using (DradeVik.Tplus.SqlConnectionWrapper _wrapper = new DradeVik.Tplus.SqlConnectionWrapper(MainProperties.ConnectionString, System.Data.IsolationLevel.ReadCommitted))
            {
                foreach (long driverId in driverIdList)
                {
                    // Reads within the same transaction as the saves that follow.
                    DriverProfessionalDriverQualificationsHeader updateHeader = _loaderDriverQualificationsHeader.GetByDriverId(driverId, _wrapper.Connection, _wrapper.Transaction);

                    if (updateHeader == null)
                    {
                        // Drivers without a header get the defaults, then the settings below.
                        updateHeader = GetNewHeader(driverId);
                    }

                    if (newRequiredModulesNumber > -1)
                    {
                        updateHeader.RequiredModulesNumber = newRequiredModulesNumber;
                    }

                    if (newWarningMonthsUntilNextRegistration > -1)
                    {
                        updateHeader.WarningMonthsUntilNextRegistration = newWarningMonthsUntilNextRegistration;
                    }

                    List<DriverProfessionalDriverQualifications> driverQualifications = _loaderDriverXQualifications.GetByDriverId(driverId, _wrapper.Connection, _wrapper.Transaction);

                    // Only the remaining count is needed here; the done count is discarded.
                    int nrModulesToBeCompleted = GetNrModulesToBeCompleted(updateHeader, driverQualifications, out _);

                    DateTime? calculatedRegistrationAppointment = CalculateNextAppointment(updateHeader, driverQualifications, nrModulesToBeCompleted);

                    // Stored on the header directly, because there is no picker per driver.
                    updateHeader.NextQualificationRegistrationDate = calculatedRegistrationAppointment;

                    _loaderDriverQualificationsHeader.Save(updateHeader, _wrapper.Connection, _wrapper.Transaction);
                }

                _wrapper.CommitAndClose();
            }
        }

        /// <summary>
        /// Throws if FillForm has not run. Saves even when IsEdited is false, then refreshes the
        /// snapshot so a later Save logs only newer changes. The schedule task is updated after the
        /// commit, outside the transaction.
        /// </summary>
        public void Save(Logger _logger)
        {
            if (_driver == null)
            {
                throw new Exception("FillForm must be called before save");
            }

            // Must run before the saves: it writes the log entries and moves the control values
            // into the header.
            FormToObject(_logger);

            using (DradeVik.Tplus.SqlConnectionWrapper _wrapper = new DradeVik.Tplus.SqlConnectionWrapper(MainProperties.ConnectionString, System.Data.IsolationLevel.ReadCommitted))
            {
                _loaderDriverQualificationsHeader.Save(DriverProfessionalQualificationsHeader, _wrapper.Connection, _wrapper.Transaction);
                _loaderDriverXQualifications.SaveProfessionalQualificationsForDriver(_driver.IxDriver, DriverProfessionalQualifications, _wrapper.Connection, _wrapper.Transaction);
                // Re-reading keeps the snapshot equal to what was stored; if nothing comes back,
                // the previous snapshot is kept.
                _storedHeader = _loaderDriverQualificationsHeader.GetByDriverId(_driver.IxDriver, _wrapper.Connection, _wrapper.Transaction) ?? _storedHeader;
                _wrapper.CommitAndClose();
            }

            ScheduleAppointmentForDriver();
        }

        /// <summary>
        /// Keeps one DriverQualificationWarning task per driver in step with the registration date.
        /// Only the first task found is updated or deleted; any further ones are left alone.
        /// </summary>
        private void ScheduleAppointmentForDriver()
        {
            TasksSync taskSync = new TasksSync();

            var items = taskSync.ScheduleItemLoader.GetTasksItemsDriver(TaskCategoryType.DriverQualificationWarning, _driver.IxDriver);

            ScheduleItem item = items.FirstOrDefault();

            // With a registration date the task is created or refreshed; without one, an existing
            // task is deleted.
            if (DriverProfessionalQualificationsHeader.NextQualificationRegistrationDate != null)
            {
                if (item == null)
                {
                    // A new task is bound to this driver alone, through a filter built without
                    // group information.
                    item = taskSync.GetNewScheduleTaskItem(TaskCategoryType.DriverQualificationWarning);
                    item.IsSystem = false;
                    item.DriverList = new List<EntityFilter> { DriverItemSet.GetDriverEntityFilterNoGroupInfo(_driver) };
                }

                item.Title = GetProfessionalQualificationTitle() + " " + DradeVik.Resources.TextResources.GetText(7516, "Anmeldetermin", Array.Empty<object>());

                int nrCompletedModules;
                int nrModulesToBeCompleted = DriverProfessionalQualificationsCalculation.GetNumberOfModulesToBeCompleted(_listQualifications, DriverProfessionalQualificationsHeader, DriverProfessionalQualifications, out nrCompletedModules);

                // An empty next qualification date yields an empty string in the description
                // instead of a date.
                string nextQualificationDateText = DriverProfessionalQualificationsHeader.NextQualificationDate?.ToShortDateString()?.ToString() ?? "";
                item.Description = TextResources.GetText(7517, "Es fehlen noch {0} Module bis zum Termin {1}, ", new object[] { nrModulesToBeCompleted, nextQualificationDateText });
                item.OccurrenceType = ScheduleItemOccurrenceType.Once;

                // The time of day is dropped, and start and stop fall on the same day, matching
                // the single occurrence set above.
                DateTime registrationDate = ((DateTime)DriverProfessionalQualificationsHeader.NextQualificationRegistrationDate).Date;

                item.StartDateTime = registrationDate;
                item.StopDateTime = registrationDate;
                item.IsComplete = false;
                item.ModifiedUserId = MainProperties.UserId;
                item.ModifiedDate = DateTime.Now;

                taskSync.ScheduleItemLoader.Save(item);
            }
            else
            {
                if (item != null)
                {
                    taskSync.ScheduleItemLoader.Delete(item, false);
                }
            }
        }

        #region Grid Stuff

        /// <summary>
        /// Adds five columns: a hidden id, the type name via a getter, a read-only checkbox for
        /// qualification courses, the completion date and a comment. HandleCellEditStarting picks
        /// the editor from each column's DataType.
        /// </summary>
        private void SetupGrid(ObjectListView olvList)
        {
            OLVColumn columnId = new OLVColumn
            {
                IsVisible = false,
                AspectName = "ProfessionalDriverQualificationId",
                Text = "",
                Width = 0,
                MinimumWidth = 0
            };

            olvList.Columns.Add(columnId);

            // The name is produced by a getter from the catalogue, so a type change goes through
            // the combobox handler in GetEditControlString.
            _professionalDriverQualificationNameColumn = new OLVColumn
            {
                Name = "ProfessionalDriverQualificationName",
                AspectGetter = ProfessionalDriverQualificationNameGetter,
                Text = TextResources.GetText(7518, "Kurstyp", Array.Empty<object>()),
                FillsFreeSpace = true,
                DataType = typeof(string)
            };

            olvList.Columns.Add(_professionalDriverQualificationNameColumn);

            OLVColumn columnIsProfessionalQualification = new OLVColumn
            {
                Text = GetProfessionalQualificationTitle(),
                AspectGetter = ProfessionalDriverQualificationIsQualificationCourseGetter,
                CheckBoxes = true,
                IsEditable = false
            };

            olvList.Columns.Add(columnIsProfessionalQualification);

            _issueDateColumn = new OLVColumn
            {
                Name = "IssueDate",
                AspectName = "IssueDate",
                AspectToStringFormat = "{0: dd-MM-yyyy}",
                Text = TextResources.GetText(7519, "Abgeschlossen", Array.Empty<object>()),
                DataType = typeof(DateTime)
            };

            olvList.Columns.Add(_issueDateColumn);

            OLVColumn columnComment = new OLVColumn
            {
                AspectName = "Comment",
                Text = TextResources.GetText(2449, "Kommentar", Array.Empty<object>()),
                FillsFreeSpace = true,
                DataType = typeof(string)
            };

            olvList.Columns.Add(columnComment);
            // Lets the grid preselect the row's current type when its combobox editor is added to
            // the list.
            olvList.ControlAdded += OlvList_ControlAdded;
        }

        /// <summary>
        /// Uses the grid's selected row, not the row being edited; when nothing is selected, the
        /// combobox keeps its own default.
        /// </summary>
        private void OlvList_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is ComboBox comboBox)
            {
                DriverProfessionalDriverQualifications model = (DriverProfessionalDriverQualifications)(sender as ObjectListView)?.SelectedObject;

                if (model != null)
                {
                    comboBox.SelectedValue = model.ProfessionalDriverQualificationId;
                }
            }
        }

        /// <summary>
        /// Returns false for any object other than a module row; a type id missing from the
        /// catalogue makes First throw.
        /// </summary>
        private object ProfessionalDriverQualificationIsQualificationCourseGetter(object rowObject)
        {
            return (rowObject is DriverProfessionalDriverQualifications dpdq &&
                _listQualifications.First(x => x.Id == dpdq.ProfessionalDriverQualificationId).IsProfessionalQualificationCourse);
        }

        /// <summary>
        /// Returns an empty string for any object other than a module row.
        /// </summary>
        private object ProfessionalDriverQualificationNameGetter(object rowObject)
        {
            string value = "";

            if (rowObject is DriverProfessionalDriverQualifications dpdq)
            {
                value = _listQualifications.First(x => x.Id == dpdq.ProfessionalDriverQualificationId).Name;
            }

            return value;
        }

        /// <summary>
        /// Editing is cancelled when more than one row is selected. String columns get
        /// GetEditControlString and DateTime columns a date picker; then the editor is fitted to
        /// the cell.
        /// </summary>
        private void HandleCellEditStarting(object sender, CellEditEventArgs e)
        {
            if ((sender as ObjectListView)?.SelectedObjects.Count > 1)
            {
                e.Cancel = true;
            }
            else if (e.Column.DataType == typeof(string))
            {
                e.Control = GetEditControlString(e.RowObject, e.Column, e.Value);
            }
            else if (e.Column.DataType == typeof(DateTime))
            {
                e.Control = GetEditControlDateTime(e.RowObject, e.Column, e.Value);
            }

            e.Control.Bounds = e.CellBounds;
        }

        /// <summary>
        /// A changed completion date can move the last completed module date, so the read-only
        /// fields are recomputed after each edit.
        /// </summary>
        private void olvDriverQualificationsList_CellEditFinished(object sender, CellEditEventArgs e)
        {
            FormChanged();
            ObjectListViewUtils.ResizeColumns(olvDriverQualificationsList);
            Recalculate();
        }

        /// <summary>
        /// A row that is not a module row gets a plain TextBox. The type column gets a combobox
        /// over the catalogue that writes the chosen id into the row at once; other string columns
        /// get a TextBox with the current text.
        /// </summary>
        private Control GetEditControlString(object model, OLVColumn column, object value)
        {
            // confirm object is of the correct type
            DriverProfessionalDriverQualifications item = model as DriverProfessionalDriverQualifications;

            if (item == null)
            {
                return new TextBox();
            }

            if (column == _professionalDriverQualificationNameColumn)
            {
                ComboBox cb = new ComboBox
                {
                    DisplayMember = "Name",
                    ValueMember = "Id",
                    DataSource = _listQualifications
                };

                cb.SelectedValueChanged += (object sender, EventArgs args) =>
                {
                    if (sender is ComboBox comboBox)
                    {
                        // SelectedValue comes from the catalogue's Id through ValueMember and is
                        // unboxed as an int.
                        item.ProfessionalDriverQualificationId = (int)comboBox.SelectedValue;
                        FormChanged();
                    }
                };

                return cb;
            }
            else
            {
                var control = new TextBox
                {
                    Text = value == null ? null : value.ToString()
                };

                return control;
            }
        }

        /// <summary>
        /// A null cell leaves the picker at its own default value. Each change flags the form as
        /// edited.
        /// </summary>
        private Control GetEditControlDateTime(object model, OLVColumn column, object value)
        {
            DateTimePicker control = new DateTimePicker();
            control.Format = DateTimePickerFormat.Short;
            if (value != null)
            {
                control.Value = (DateTime)value;
            }

            control.ValueChanged += (object sender, EventArgs args) =>
            {
                FormChanged();
            };

            return control;
        }

        #endregion

        /// <summary>
        /// Every user change passes through here: set the flag, then notify the subscriber, if any.
        /// </summary>
        private void FormChanged()
        {
            IsEdited = true;
            Edited?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Only the driver id is set; the caller chooses the type.
        /// </summary>
        private DriverProfessionalDriverQualifications GetNewItem()
        {
            return new DriverProfessionalDriverQualifications
            {
                DriverId = _driver.IxDriver
            };
        }

        /// <summary>
        /// Rows are compared by reference, so the edited row itself is skipped. It returns true as
        /// soon as another row carries the given type id.
        /// </summary>
        private bool IsQualificationAlreadyUsed(DriverProfessionalDriverQualifications itemEdited, int qualificationId)
        {
            foreach (DriverProfessionalDriverQualifications item in DriverProfessionalQualifications)
            {
                if (item != itemEdited)
                {
                    if (item.ProfessionalDriverQualificationId.Equals(qualificationId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A new row takes the first catalogue type; with an empty catalogue it returns null and
        /// adds nothing.
        /// </summary>
        private DriverProfessionalDriverQualifications AddNewItem()
        {
            DriverProfessionalDriverQualifications item = GetNewItem();

            ProfessionalDriverQualification qualification = _listQualifications.FirstOrDefault();
            if (qualification == null)
            {
                return null;
            }

            item.ProfessionalDriverQualificationId = qualification.Id;
            DriverProfessionalQualifications.Add(item);
            SetObjects();
            return item;
        }

        /// <summary>
        /// Opens the module type editor modally and reloads the catalogue after it closes, whatever
        /// the dialog's result.
        /// </summary>
        private void EditQualifications()
        {
            FormProfessionalDriverQualificationsList form = new FormProfessionalDriverQualificationsList
            {
                StartPosition = FormStartPosition.CenterParent
            };
            form.ShowDialog(this);
            _listQualifications = new ProfessionalDriverQualificationLoader(MainProperties.ConnectionString).GetAll();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // With no types defined, a user who can edit types is told so and taken to the editor,
            // and no row is added on this click; other users get a message that names the missing
            // rights, titled with the same missing-type text.
            if (_listQualifications.Count == 0)
            {
                if (buttonEditQualifications.Visible)
                {
                    MessageBoxEx.Show(this, TextResources.GetText(7520, "Mindestens ein Modul sollte in der Grundkonfiguration definiert sein.", Array.Empty<object>()), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    EditQualifications();
                    return;
                }

                MessageBoxEx.Show(this, TextResources.GetText(7521, "Um die Grundkonfiguration der Module zum konfigurieren, benötigen Sie Administratorenrechte.", Array.Empty<object>()), TextResources.GetText(7520, "Mindestens ein Modul sollte in der Grundkonfiguration definiert sein.", Array.Empty<object>()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            DriverProfessionalDriverQualifications newItem = AddNewItem();

            // The new row is selected and scrolled into view so it can be edited at once.
            if (newItem != null)
            {
                FormChanged();
                olvDriverQualificationsList.EnsureModelVisible(newItem);
                olvDriverQualificationsList.SelectObject(newItem);
                Recalculate();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Removes every selected row, then flags the form as edited even when nothing was
            // selected.
            foreach (DriverProfessionalDriverQualifications item in olvDriverQualificationsList.SelectedObjects)
            {
                if (item != null)
                {
                    DriverProfessionalQualifications.Remove(item);
                }
            }

            FormChanged();
            SetObjects();
            Recalculate();
        }

        private void buttonEditQualifications_Click(object sender, EventArgs e)
        {
            EditQualifications();
        }

        private void buttonEditSettings_Click(object sender, EventArgs e)
        {
            // The bool result is discarded.
            OpenSettingsFunction?.Invoke();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // The settings function is usually assigned after construction, so the button is
            // shown once the function exists.
            if (OpenSettingsFunction != null)
            {
                // Runs on every visibility change. It checks only the role, not the enterprise
                // licence rule that governs the module editor button.
                buttonEditSettings.Visible = MainProperties.CurrentUser.CheckRole(Role.EditDriverProfessionalQualificationsSettings);
            }
        }

        /// <summary>
        /// A future date is pulled back to today, and the next date is always derived from the last
        /// one, overwriting any next date set by hand. With 5 years, a last date on the 10th of a
        /// month gives the 10th of that month five years later. Unchecking clears both dates. Every
        /// focus loss flags the form as edited.
        /// </summary>
        private void DateTimePickerLastQualification_LostFocus(object sender, EventArgs e)
        {
            if (dateTimePickerLastQualification.Checked)
            {
                DateTime date = dateTimePickerLastQualification.Value.Date;

                if (date > DateTime.Now)
                {
                    date = DateTime.Now.Date;
                }

                DriverProfessionalQualificationsHeader.LastQualificationDate = date;
                DriverProfessionalQualificationsHeader.NextQualificationDate = ((DateTime)DriverProfessionalQualificationsHeader.LastQualificationDate).AddYears(_numberOfYearsUntilNextQualification).Date;
            }
            else
            {
                DriverProfessionalQualificationsHeader.LastQualificationDate = null;
                DriverProfessionalQualificationsHeader.NextQualificationDate = null;
            }

            FillHeader();
            FormChanged();
        }

        /// <summary>
        /// In multi-select mode only the edit is flagged; the value stays in the control for
        /// SaveMultiDriver.
        /// </summary>
        private void numericUpDownHowManyMonthsBeforeRegistration_ValueChanged(object sender, EventArgs e)
        {
            if (!_isMultiSelect)
            {
                DriverProfessionalQualificationsHeader.WarningMonthsUntilNextRegistration = (short)numericUpDownHowManyMonthsBeforeRegistration.Value;
                Recalculate();
            }

            FormChanged();
        }

        /// <summary>
        /// Same pattern as the months field: the header and the derived fields change only for a
        /// single driver.
        /// </summary>
        private void numericUpDownRequiredModulesNumberForQualification_ValueChanged(object sender, EventArgs e)
        {
            if (!_isMultiSelect)
            {
                DriverProfessionalQualificationsHeader.RequiredModulesNumber = (short)numericUpDownRequiredModulesNumberForQualification.Value;
                Recalculate();
            }

            FormChanged();
        }

        /// <summary>
        /// A past date is moved to today; a date earlier today compares below DateTime.Now as
        /// midnight and also becomes today, so the stored value is unchanged.
        /// </summary>
        private void dateTimePickerNextQualification_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerNextQualification.Checked)
            {
                DateTime date = dateTimePickerNextQualification.Value.Date;

                if (date < DateTime.Now)
                {
                    date = DateTime.Now.Date;
                }

                DriverProfessionalQualificationsHeader.NextQualificationDate = date;
            }
            else
            {
                DriverProfessionalQualificationsHeader.NextQualificationDate = null;
            }

            FillHeader();
            FormChanged();
        }


        /// <summary>
        /// The base date cannot be later than the last qualification date: a base date after it is
        /// replaced by the last qualification date. Without a last date, any base date is accepted.
        /// </summary>
        private void dateTimePickerBaseQualification_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerBaseQualification.Checked)
            {
                DateTime date = dateTimePickerBaseQualification.Value.Date;

                if (DriverProfessionalQualificationsHeader.LastQualificationDate != null && date > DriverProfessionalQualificationsHeader.LastQualificationDate)
                {
                    date = (DateTime)DriverProfessionalQualificationsHeader.LastQualificationDate;
                }

                DriverProfessionalQualificationsHeader.BaseQualificationDate = date;
            }
            else
            {
                DriverProfessionalQualificationsHeader.BaseQualificationDate = null;
            }

            FillHeader();
            FormChanged();
        }

        /// <summary>
        /// Unlike the other dates, the card expiry keeps the picker's time of day.
        /// </summary>
        private void dateTimePickerCardExpiration_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCardExpiration.Checked)
            {
                DriverProfessionalQualificationsHeader.BKFQCardExpirationDate = dateTimePickerCardExpiration.Value;
            }
            else
            {
                DriverProfessionalQualificationsHeader.BKFQCardExpirationDate = null;
            }

            FillHeader();
            FormChanged();
        }

        /// <summary>
        /// Checked shows whether a date exists. For no date, only the text is cleared and the
        /// previous Value stays in the control, so readers must test Checked, as FormToObject does.
        /// </summary>
        private void SetDateTimePickerValue(DateTimePicker control, DateTime? date)
        {
            control.Checked = date.HasValue;

            if (date.HasValue)
            {
                control.Value = date.Value;

                return;
            }

            control.Text = "";
        }
    }
}
