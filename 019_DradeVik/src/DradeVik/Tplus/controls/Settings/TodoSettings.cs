/*
 * Lets the user edit the to-do list's numeric warning and overdue thresholds and one
 * close-confirmation flag, all stored in the shared MainProperties.GSetting.PaneTodo object. The
 * pane keeps no copy of its own. The settings host calls LoadSettings to fill the boxes from
 * PaneTodo and SaveSettings to parse them back. Every field that parses overwrites PaneTodo,
 * including changes made elsewhere between the two calls.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using DradeVik.Resources;

using TpWindows=DradeVik.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings
{
	public class TodoSettings:TpWindows.PropertyPane,ISettings			
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_TodoSettings;
		private System.Windows.Forms.Label label_downloads;
		private System.Windows.Forms.Label label_warning;
		private System.Windows.Forms.Label label_error;
		private System.Windows.Forms.Label label_todoCards;
		private System.Windows.Forms.Label label_todoVehicles;
		private System.Windows.Forms.Label label_TodoDriverLicence;
		/// <summary>
		/// Download thresholds come in pairs on one table row. The warn box sits under the Warnung
		/// heading and the missed box under Fehler, for driver cards, vehicles, licence checks and
		/// company cards.
		/// </summary>
		private System.Windows.Forms.TextBox textBox_todo_driver_warn_days;
		private System.Windows.Forms.TextBox textBox_todo_driver_missed_days;
		private System.Windows.Forms.TextBox textBox_todo_vehicle_warn_days;
		private System.Windows.Forms.TextBox textBox_todo_vehicle_missed_days;
		private System.Windows.Forms.TextBox textBox_todo_license_warn_days;
		private System.Windows.Forms.TextBox textBox_todo_license_missed_days;
		/// <summary>
		/// Single-value expiry thresholds, in days except the after-leave field, which is in
		/// months. Each box sits in column 2 with its unit label in column 3.
		/// </summary>
		private System.Windows.Forms.TextBox textBox_todo_driver_warn_valid_days;
		private System.Windows.Forms.TextBox textBox_todo_drivlicexpiry_warn_days;
		private System.Windows.Forms.TextBox textBox_todo_vehicle_warn_valid_days;
		private System.Windows.Forms.TextBox textBox_todo_warnUpToAfterLeave_months;
		private System.Windows.Forms.Label label_days1;
		private System.Windows.Forms.Label label_days2;
		private System.Windows.Forms.Label label_days3;
		private System.Windows.Forms.Label label_days5;
		private System.Windows.Forms.Label label_days6;
		private System.Windows.Forms.Label label_days7;
		private System.Windows.Forms.Label label_months1;
		private System.Windows.Forms.Label label_warmExpiry;
		private System.Windows.Forms.Label label_driverCard;
		private System.Windows.Forms.Label label_DriverLicence;
		private System.Windows.Forms.Label label_warnDueDate;
		private System.Windows.Forms.Label label_vehicleCalibration;
		private System.Windows.Forms.Label label_afterLeave;
		private System.Windows.Forms.Label label_warnUpToAfterLeave;
		private System.Windows.Forms.CheckBox checkBox_closeApplicationConfirmation;
		private System.Windows.Forms.Label label_CompanyCardArchiveLimits;
		private System.Windows.Forms.Label label_days4;
		private System.Windows.Forms.TextBox textBox_todo_company_warn_days;
		private System.Windows.Forms.TextBox textBox_todo_company_missed_days;
		private System.Windows.Forms.Label label_BKFQCardExpirationDateDays;
		private System.Windows.Forms.TextBox textBox_BKFQCardExpirationDate;
		private System.Windows.Forms.Label label_BKFQCardExpirationDate;
		private System.Windows.Forms.Label label_DocumentsExpiration;
		private System.Windows.Forms.TextBox textBox_DocumentExpirationDays;
		private System.Windows.Forms.Label label_DocumentExpirationDays;

		public TodoSettings()
		{
			// This must run first, because the visibility assignments below use controls it
			// creates.
			this.InitializeComponent();

		System.Windows.Forms.TextBox TextBox_LWarn	    = this.textBox_todo_license_warn_days;
		System.Windows.Forms.TextBox TextBox_LMissed    = this.textBox_todo_license_missed_days;
		// The chained assignment reads IsDriverLicenseCheck once and gives all four controls the
		// same value, so they are shown or hidden together.
		this.label_DriverLicence.Visible = this.label_days3.Visible = TextBox_LMissed.Visible = TextBox_LWarn.Visible = LicenceFlags.IsDriverLicenseCheck;
		
		System.Windows.Forms.TextBox TextBox_CArc_Missed 			= this.textBox_todo_company_missed_days;
		System.Windows.Forms.TextBox TextBox_CArc_Warn   			= this.textBox_todo_company_warn_days;
		// Company card thresholds are visible only when CompilationFlags.IsObrebex is true.
		// Hidden boxes are still filled by LoadSettings and parsed by SaveSettings.
		this.label_CompanyCardArchiveLimits.Visible = this.label_days4.Visible = TextBox_CArc_Warn.Visible = TextBox_CArc_Missed.Visible = CompilationFlags.IsObrebex;
		}

		#region ISettings Member

		public void HidePaneNodes()
		{

		}

		/// <summary>
		/// Each stored integer is written with ToString, so 28 appears as "28".
		/// </summary>
		public void LoadSettings()
		{	

			this.textBox_todo_driver_missed_days.Text					= MainProperties.GSetting.PaneTodo.DriverMissedDays.ToString();
			this.textBox_todo_driver_warn_days.Text						= MainProperties.GSetting.PaneTodo.DriverWarnDays.ToString();
			this.textBox_todo_vehicle_missed_days.Text					= MainProperties.GSetting.PaneTodo.VehicleMissedDays.ToString();
			this.textBox_todo_vehicle_warn_days.Text					= MainProperties.GSetting.PaneTodo.VehicleWarnDays.ToString();
			this.textBox_todo_license_warn_days.Text					= MainProperties.GSetting.PaneTodo.LicenseWarnDays.ToString();
			this.textBox_todo_license_missed_days.Text					= MainProperties.GSetting.PaneTodo.LicenseMissedDays.ToString();
			this.textBox_todo_driver_warn_valid_days.Text				= MainProperties.GSetting.PaneTodo.DriverWarnValidDays.ToString();
			this.textBox_todo_drivlicexpiry_warn_days.Text			    = MainProperties.GSetting.PaneTodo.DriverLicenseExpiryWarnDays.ToString();
			this.textBox_todo_vehicle_warn_valid_days.Text				= MainProperties.GSetting.PaneTodo.VehicleWarnValidDays.ToString();
			this.textBox_BKFQCardExpirationDate.Text				    = MainProperties.GSetting.PaneTodo.BKFQCardExpirationDateWarnDays.ToString();
			this.textBox_DocumentExpirationDays.Text			        = MainProperties.GSetting.PaneTodo.DocumentExpirationWarnDays.ToString();
			this.textBox_todo_company_missed_days.Text					= MainProperties.GSetting.PaneTodo.CompanyMissedDays.ToString();
			this.textBox_todo_company_warn_days.Text					= MainProperties.GSetting.PaneTodo.CompanyWarnDays.ToString();
			this.textBox_todo_warnUpToAfterLeave_months.Text			= MainProperties.GSetting.PaneTodo.WarnUpToAfterLeaveMonths.ToString();
			this.checkBox_closeApplicationConfirmation.Checked			= MainProperties.GSetting.PaneTodo.CloseApplicationConfirmation;
		}

		public void PaneActivated()
		{
		}

		/// <summary>
		/// Each box is parsed on its own, so one bad entry does not block the others. Untrimmed "
		/// 14 " stores 14 and "-3" stores -3. An empty box, "abc", "1.5" or a number outside Int32
		/// makes TryParse return false, and that setting keeps its previous value.
		/// </summary>
		public void SaveSettings()
		{	
			int i = 0;

			if(int.TryParse(this.textBox_todo_driver_missed_days.Text,out i))
				MainProperties.GSetting.PaneTodo.DriverMissedDays = i;

			if(int.TryParse(this.textBox_todo_driver_warn_days.Text,out i))
				MainProperties.GSetting.PaneTodo.DriverWarnDays = i;

			if(int.TryParse(this.textBox_todo_vehicle_missed_days.Text,out i))
				MainProperties.GSetting.PaneTodo.VehicleMissedDays = i;

			if(int.TryParse(this.textBox_todo_vehicle_warn_days.Text,out i))
				MainProperties.GSetting.PaneTodo.VehicleWarnDays = i;

			if(int.TryParse(this.textBox_todo_license_warn_days.Text,out i))
				MainProperties.GSetting.PaneTodo.LicenseWarnDays = i;

			if(int.TryParse(this.textBox_todo_license_missed_days.Text,out i))
				MainProperties.GSetting.PaneTodo.LicenseMissedDays = i;

			if(int.TryParse(this.textBox_todo_driver_warn_valid_days.Text,out i))
				MainProperties.GSetting.PaneTodo.DriverWarnValidDays = i;

			if(int.TryParse(this.textBox_todo_drivlicexpiry_warn_days.Text,out i))
				MainProperties.GSetting.PaneTodo.DriverLicenseExpiryWarnDays = i;

			if(int.TryParse(this.textBox_todo_vehicle_warn_valid_days.Text,out i))
				MainProperties.GSetting.PaneTodo.VehicleWarnValidDays = i;

			if (int.TryParse(this.textBox_BKFQCardExpirationDate.Text, out i))
				MainProperties.GSetting.PaneTodo.BKFQCardExpirationDateWarnDays = i;

            if (int.TryParse(this.textBox_DocumentExpirationDays.Text, out i))
                MainProperties.GSetting.PaneTodo.DocumentExpirationWarnDays = i;

            if (int.TryParse(this.textBox_todo_company_missed_days.Text, out i))
				MainProperties.GSetting.PaneTodo.CompanyMissedDays = i;

			if(int.TryParse(this.textBox_todo_company_warn_days.Text,out i))
				MainProperties.GSetting.PaneTodo.CompanyWarnDays = i;

			if(int.TryParse(this.textBox_todo_warnUpToAfterLeave_months.Text,out i))
				MainProperties.GSetting.PaneTodo.WarnUpToAfterLeaveMonths = i;

			// The checkbox needs no parsing, so its state is written on every save.
			MainProperties.GSetting.PaneTodo.CloseApplicationConfirmation = this.checkBox_closeApplicationConfirmation.Checked;
		}

		/// <summary>
		/// This always returns true, so the host never gets a rejection from this pane. Unparsable
		/// text is handled in SaveSettings by keeping the old value.
		/// </summary>
		public bool ValidateEntries()
		{
			return true;
		}

		#endregion
		#region Component Designer generated code
		/// <summary>
		/// The components container is disposed only when disposing is true. The base class then
		/// releases the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a four-column table: a 150-wide caption column, two 60-wide box columns and an
		/// auto-sized unit column. Rows 6 and 16 are empty 20-high spacers between sections.
		/// Section headings span all four columns, and expiry captions span two, which puts their
		/// single box in column 2. Layout is suspended while controls are added, so the table is
		/// arranged once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel_TodoSettings = new System.Windows.Forms.TableLayoutPanel();
			this.label_BKFQCardExpirationDateDays = new System.Windows.Forms.Label();
			this.textBox_BKFQCardExpirationDate = new System.Windows.Forms.TextBox();
			this.label_BKFQCardExpirationDate = new System.Windows.Forms.Label();
			this.label_downloads = new System.Windows.Forms.Label();
			this.label_warning = new System.Windows.Forms.Label();
			this.label_error = new System.Windows.Forms.Label();
			this.label_todoCards = new System.Windows.Forms.Label();
			this.label_todoVehicles = new System.Windows.Forms.Label();
			this.label_TodoDriverLicence = new System.Windows.Forms.Label();
			this.textBox_todo_driver_warn_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_driver_missed_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_vehicle_warn_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_vehicle_missed_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_license_warn_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_license_missed_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_driver_warn_valid_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_drivlicexpiry_warn_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_vehicle_warn_valid_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_warnUpToAfterLeave_months = new System.Windows.Forms.TextBox();
			this.label_days1 = new System.Windows.Forms.Label();
			this.label_days2 = new System.Windows.Forms.Label();
			this.label_days3 = new System.Windows.Forms.Label();
			this.label_days5 = new System.Windows.Forms.Label();
			this.label_days6 = new System.Windows.Forms.Label();
			this.label_days7 = new System.Windows.Forms.Label();
			this.label_months1 = new System.Windows.Forms.Label();
			this.label_warmExpiry = new System.Windows.Forms.Label();
			this.label_driverCard = new System.Windows.Forms.Label();
			this.label_DriverLicence = new System.Windows.Forms.Label();
			this.label_warnDueDate = new System.Windows.Forms.Label();
			this.label_vehicleCalibration = new System.Windows.Forms.Label();
			this.label_afterLeave = new System.Windows.Forms.Label();
			this.label_warnUpToAfterLeave = new System.Windows.Forms.Label();
			this.checkBox_closeApplicationConfirmation = new System.Windows.Forms.CheckBox();
			this.label_CompanyCardArchiveLimits = new System.Windows.Forms.Label();
			this.label_days4 = new System.Windows.Forms.Label();
			this.textBox_todo_company_warn_days = new System.Windows.Forms.TextBox();
			this.textBox_todo_company_missed_days = new System.Windows.Forms.TextBox();
			this.label_DocumentsExpiration = new System.Windows.Forms.Label();
			this.textBox_DocumentExpirationDays = new System.Windows.Forms.TextBox();
			this.label_DocumentExpirationDays = new System.Windows.Forms.Label();
			this.tableLayoutPanel_TodoSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel_TodoSettings
			// 
			this.tableLayoutPanel_TodoSettings.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.ColumnCount = 4;
			this.tableLayoutPanel_TodoSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			this.tableLayoutPanel_TodoSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel_TodoSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel_TodoSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_DocumentExpirationDays, 2, 11);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_DocumentExpirationDays, 1, 11);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_DocumentsExpiration, 0, 11);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_BKFQCardExpirationDateDays, 2, 10);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_BKFQCardExpirationDate, 1, 10);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_BKFQCardExpirationDate, 0, 10);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_downloads, 0, 0);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_warning, 1, 1);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_error, 2, 1);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_todoCards, 0, 2);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_todoVehicles, 0, 3);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_TodoDriverLicence, 0, 4);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_driver_warn_days, 1, 2);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_driver_missed_days, 2, 2);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_vehicle_warn_days, 1, 3);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_vehicle_missed_days, 2, 3);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_license_warn_days, 1, 4);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_license_missed_days, 2, 4);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_driver_warn_valid_days, 2, 8);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_drivlicexpiry_warn_days, 2, 9);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_vehicle_warn_valid_days, 2, 13);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_warnUpToAfterLeave_months, 2, 15);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days1, 3, 2);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days2, 3, 3);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days3, 3, 4);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days5, 3, 8);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days6, 3, 9);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days7, 3, 13);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_months1, 3, 15);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_warmExpiry, 0, 7);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_driverCard, 0, 8);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_DriverLicence, 0, 9);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_warnDueDate, 0, 12);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_vehicleCalibration, 0, 13);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_afterLeave, 0, 14);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_warnUpToAfterLeave, 0, 15);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.checkBox_closeApplicationConfirmation, 0, 17);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_CompanyCardArchiveLimits, 0, 5);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.label_days4, 3, 5);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_company_warn_days, 1, 5);
			this.tableLayoutPanel_TodoSettings.Controls.Add(this.textBox_todo_company_missed_days, 2, 5);
			this.tableLayoutPanel_TodoSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel_TodoSettings.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel_TodoSettings.Name = "tableLayoutPanel_TodoSettings";
			this.tableLayoutPanel_TodoSettings.RowCount = 18;
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel_TodoSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_TodoSettings.Size = new System.Drawing.Size(352, 418);
			this.tableLayoutPanel_TodoSettings.TabIndex = 0;
			// 
			// label_BKFQCardExpirationDateDays
			// 
			this.label_BKFQCardExpirationDateDays.AutoSize = true;
			this.label_BKFQCardExpirationDateDays.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_BKFQCardExpirationDateDays.Location = new System.Drawing.Point(273, 236);
			this.label_BKFQCardExpirationDateDays.Margin = new System.Windows.Forms.Padding(3);
			this.label_BKFQCardExpirationDateDays.Name = "label_BKFQCardExpirationDateDays";
			this.label_BKFQCardExpirationDateDays.Size = new System.Drawing.Size(76, 20);
			this.label_BKFQCardExpirationDateDays.TabIndex = 37;
			this.label_BKFQCardExpirationDateDays.Text = TextResources.GetText(757, "Tage");
			this.label_BKFQCardExpirationDateDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox_BKFQCardExpirationDate
			// 
			this.textBox_BKFQCardExpirationDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_BKFQCardExpirationDate.Location = new System.Drawing.Point(213, 236);
			this.textBox_BKFQCardExpirationDate.Name = "textBox_BKFQCardExpirationDate";
			this.textBox_BKFQCardExpirationDate.Size = new System.Drawing.Size(54, 20);
			this.textBox_BKFQCardExpirationDate.TabIndex = 36;
			// 
			// label_BKFQCardExpirationDate
			// 
			this.label_BKFQCardExpirationDate.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_BKFQCardExpirationDate, 2);
			this.label_BKFQCardExpirationDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_BKFQCardExpirationDate.Location = new System.Drawing.Point(3, 236);
			this.label_BKFQCardExpirationDate.Margin = new System.Windows.Forms.Padding(3);
			this.label_BKFQCardExpirationDate.Name = "label_BKFQCardExpirationDate";
			this.label_BKFQCardExpirationDate.Size = new System.Drawing.Size(204, 20);
			this.label_BKFQCardExpirationDate.TabIndex = 35;
			this.label_BKFQCardExpirationDate.Text = TextResources.GetText(8500, "Fahrerqualifizierungsnachweis");
			this.label_BKFQCardExpirationDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_downloads
			// 
			this.label_downloads.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_downloads, 4);
			this.label_downloads.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_downloads.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label_downloads.Location = new System.Drawing.Point(3, 3);
			this.label_downloads.Margin = new System.Windows.Forms.Padding(3);
			this.label_downloads.Name = "label_downloads";
			this.label_downloads.Size = new System.Drawing.Size(346, 13);
			this.label_downloads.TabIndex = 0;
			this.label_downloads.Text = TextResources.GetText(760, "Archivierung-Fristen:");
			// 
			// label_warning
			// 
			this.label_warning.AutoSize = true;
			this.label_warning.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_warning.Location = new System.Drawing.Point(153, 22);
			this.label_warning.Margin = new System.Windows.Forms.Padding(3);
			this.label_warning.Name = "label_warning";
			this.label_warning.Size = new System.Drawing.Size(54, 13);
			this.label_warning.TabIndex = 1;
			this.label_warning.Text = TextResources.GetText(222, "Warnung");
			// 
			// label_error
			// 
			this.label_error.AutoSize = true;
			this.label_error.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_error.Location = new System.Drawing.Point(213, 22);
			this.label_error.Margin = new System.Windows.Forms.Padding(3);
			this.label_error.Name = "label_error";
			this.label_error.Size = new System.Drawing.Size(54, 13);
			this.label_error.TabIndex = 2;
			this.label_error.Text = TextResources.GetText(3665, "Fehler");
			// 
			// label_todoCards
			// 
			this.label_todoCards.AutoSize = true;
			this.label_todoCards.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_todoCards.Location = new System.Drawing.Point(3, 41);
			this.label_todoCards.Margin = new System.Windows.Forms.Padding(3);
			this.label_todoCards.Name = "label_todoCards";
			this.label_todoCards.Size = new System.Drawing.Size(144, 20);
			this.label_todoCards.TabIndex = 3;
			this.label_todoCards.Text = TextResources.GetText(759, "Fahrerkarten");
			this.label_todoCards.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_todoVehicles
			// 
			this.label_todoVehicles.AutoSize = true;
			this.label_todoVehicles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_todoVehicles.Location = new System.Drawing.Point(3, 67);
			this.label_todoVehicles.Margin = new System.Windows.Forms.Padding(3);
			this.label_todoVehicles.Name = "label_todoVehicles";
			this.label_todoVehicles.Size = new System.Drawing.Size(144, 20);
			this.label_todoVehicles.TabIndex = 4;
			this.label_todoVehicles.Text = TextResources.GetText(758, "Fahrzeuge");
			this.label_todoVehicles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_TodoDriverLicence
			// 
			this.label_TodoDriverLicence.AutoSize = true;
			this.label_TodoDriverLicence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_TodoDriverLicence.Location = new System.Drawing.Point(3, 93);
			this.label_TodoDriverLicence.Margin = new System.Windows.Forms.Padding(3);
			this.label_TodoDriverLicence.Name = "label_TodoDriverLicence";
			this.label_TodoDriverLicence.Size = new System.Drawing.Size(144, 20);
			this.label_TodoDriverLicence.TabIndex = 5;
			this.label_TodoDriverLicence.Text = TextResources.GetText(5942, "Führerschein überprüfen");
			this.label_TodoDriverLicence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox_todo_driver_warn_days
			// 
			this.textBox_todo_driver_warn_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_driver_warn_days.Location = new System.Drawing.Point(153, 41);
			this.textBox_todo_driver_warn_days.Name = "textBox_todo_driver_warn_days";
			this.textBox_todo_driver_warn_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_driver_warn_days.TabIndex = 6;
			// 
			// textBox_todo_driver_missed_days
			// 
			this.textBox_todo_driver_missed_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_driver_missed_days.Location = new System.Drawing.Point(213, 41);
			this.textBox_todo_driver_missed_days.Name = "textBox_todo_driver_missed_days";
			this.textBox_todo_driver_missed_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_driver_missed_days.TabIndex = 7;
			// 
			// textBox_todo_vehicle_warn_days
			// 
			this.textBox_todo_vehicle_warn_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_vehicle_warn_days.Location = new System.Drawing.Point(153, 67);
			this.textBox_todo_vehicle_warn_days.Name = "textBox_todo_vehicle_warn_days";
			this.textBox_todo_vehicle_warn_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_vehicle_warn_days.TabIndex = 8;
			// 
			// textBox_todo_vehicle_missed_days
			// 
			this.textBox_todo_vehicle_missed_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_vehicle_missed_days.Location = new System.Drawing.Point(213, 67);
			this.textBox_todo_vehicle_missed_days.Name = "textBox_todo_vehicle_missed_days";
			this.textBox_todo_vehicle_missed_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_vehicle_missed_days.TabIndex = 9;
			// 
			// textBox_todo_license_warn_days
			// 
			this.textBox_todo_license_warn_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_license_warn_days.Location = new System.Drawing.Point(153, 93);
			this.textBox_todo_license_warn_days.Name = "textBox_todo_license_warn_days";
			this.textBox_todo_license_warn_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_license_warn_days.TabIndex = 10;
			// 
			// textBox_todo_license_missed_days
			// 
			this.textBox_todo_license_missed_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_license_missed_days.Location = new System.Drawing.Point(213, 93);
			this.textBox_todo_license_missed_days.Name = "textBox_todo_license_missed_days";
			this.textBox_todo_license_missed_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_license_missed_days.TabIndex = 11;
			// 
			// textBox_todo_driver_warn_valid_days
			// 
			this.textBox_todo_driver_warn_valid_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_driver_warn_valid_days.Location = new System.Drawing.Point(213, 184);
			this.textBox_todo_driver_warn_valid_days.Name = "textBox_todo_driver_warn_valid_days";
			this.textBox_todo_driver_warn_valid_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_driver_warn_valid_days.TabIndex = 12;
			// 
			// textBox_todo_drivlicexpiry_warn_days
			// 
			this.textBox_todo_drivlicexpiry_warn_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_drivlicexpiry_warn_days.Location = new System.Drawing.Point(213, 210);
			this.textBox_todo_drivlicexpiry_warn_days.Name = "textBox_todo_drivlicexpiry_warn_days";
			this.textBox_todo_drivlicexpiry_warn_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_drivlicexpiry_warn_days.TabIndex = 13;
			// 
			// textBox_todo_vehicle_warn_valid_days
			// 
			this.textBox_todo_vehicle_warn_valid_days.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_vehicle_warn_valid_days.Location = new System.Drawing.Point(213, 307);
			this.textBox_todo_vehicle_warn_valid_days.Name = "textBox_todo_vehicle_warn_valid_days";
			this.textBox_todo_vehicle_warn_valid_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_vehicle_warn_valid_days.TabIndex = 14;
			// 
			// textBox_todo_warnUpToAfterLeave_months
			// 
			this.textBox_todo_warnUpToAfterLeave_months.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_todo_warnUpToAfterLeave_months.Location = new System.Drawing.Point(213, 352);
			this.textBox_todo_warnUpToAfterLeave_months.Name = "textBox_todo_warnUpToAfterLeave_months";
			this.textBox_todo_warnUpToAfterLeave_months.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_warnUpToAfterLeave_months.TabIndex = 15;
			// 
			// label_days1
			// 
			this.label_days1.AutoSize = true;
			this.label_days1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days1.Location = new System.Drawing.Point(273, 41);
			this.label_days1.Margin = new System.Windows.Forms.Padding(3);
			this.label_days1.Name = "label_days1";
			this.label_days1.Size = new System.Drawing.Size(76, 20);
			this.label_days1.TabIndex = 16;
			this.label_days1.Text = TextResources.GetText(757, "Tage");
			this.label_days1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_days2
			// 
			this.label_days2.AutoSize = true;
			this.label_days2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days2.Location = new System.Drawing.Point(273, 67);
			this.label_days2.Margin = new System.Windows.Forms.Padding(3);
			this.label_days2.Name = "label_days2";
			this.label_days2.Size = new System.Drawing.Size(76, 20);
			this.label_days2.TabIndex = 17;
			this.label_days2.Text = TextResources.GetText(757, "Tage");
			this.label_days2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_days3
			// 
			this.label_days3.AutoSize = true;
			this.label_days3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days3.Location = new System.Drawing.Point(273, 93);
			this.label_days3.Margin = new System.Windows.Forms.Padding(3);
			this.label_days3.Name = "label_days3";
			this.label_days3.Size = new System.Drawing.Size(76, 20);
			this.label_days3.TabIndex = 18;
			this.label_days3.Text = TextResources.GetText(757, "Tage");
			this.label_days3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_days5
			// 
			this.label_days5.AutoSize = true;
			this.label_days5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days5.Location = new System.Drawing.Point(273, 184);
			this.label_days5.Margin = new System.Windows.Forms.Padding(3);
			this.label_days5.Name = "label_days5";
			this.label_days5.Size = new System.Drawing.Size(76, 20);
			this.label_days5.TabIndex = 19;
			this.label_days5.Text = TextResources.GetText(757, "Tage");
			this.label_days5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_days6
			// 
			this.label_days6.AutoSize = true;
			this.label_days6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days6.Location = new System.Drawing.Point(273, 210);
			this.label_days6.Margin = new System.Windows.Forms.Padding(3);
			this.label_days6.Name = "label_days6";
			this.label_days6.Size = new System.Drawing.Size(76, 20);
			this.label_days6.TabIndex = 20;
			this.label_days6.Text = TextResources.GetText(757, "Tage");
			this.label_days6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_days7
			// 
			this.label_days7.AutoSize = true;
			this.label_days7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days7.Location = new System.Drawing.Point(273, 307);
			this.label_days7.Margin = new System.Windows.Forms.Padding(3);
			this.label_days7.Name = "label_days7";
			this.label_days7.Size = new System.Drawing.Size(76, 20);
			this.label_days7.TabIndex = 21;
			this.label_days7.Text = TextResources.GetText(757, "Tage");
			this.label_days7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_months1
			// 
			this.label_months1.AutoSize = true;
			this.label_months1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_months1.Location = new System.Drawing.Point(273, 352);
			this.label_months1.Margin = new System.Windows.Forms.Padding(3);
			this.label_months1.Name = "label_months1";
			this.label_months1.Size = new System.Drawing.Size(76, 20);
			this.label_months1.TabIndex = 22;
			this.label_months1.Text = TextResources.GetText(5871, "Monaten");
			this.label_months1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_warmExpiry
			// 
			this.label_warmExpiry.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_warmExpiry, 4);
			this.label_warmExpiry.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_warmExpiry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label_warmExpiry.Location = new System.Drawing.Point(3, 165);
			this.label_warmExpiry.Margin = new System.Windows.Forms.Padding(3);
			this.label_warmExpiry.Name = "label_warmExpiry";
			this.label_warmExpiry.Size = new System.Drawing.Size(346, 13);
			this.label_warmExpiry.TabIndex = 23;
			this.label_warmExpiry.Text = TextResources.GetText(5945, "Warnen vor Ablauf:");
			// 
			// label_driverCard
			// 
			this.label_driverCard.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_driverCard, 2);
			this.label_driverCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_driverCard.Location = new System.Drawing.Point(3, 184);
			this.label_driverCard.Margin = new System.Windows.Forms.Padding(3);
			this.label_driverCard.Name = "label_driverCard";
			this.label_driverCard.Size = new System.Drawing.Size(204, 20);
			this.label_driverCard.TabIndex = 24;
			this.label_driverCard.Text = TextResources.GetText(3643, "Fahrerkarte");
			this.label_driverCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_DriverLicence
			// 
			this.label_DriverLicence.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_DriverLicence, 2);
			this.label_DriverLicence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_DriverLicence.Location = new System.Drawing.Point(3, 210);
			this.label_DriverLicence.Margin = new System.Windows.Forms.Padding(3);
			this.label_DriverLicence.Name = "label_DriverLicence";
			this.label_DriverLicence.Size = new System.Drawing.Size(204, 20);
			this.label_DriverLicence.TabIndex = 25;
			this.label_DriverLicence.Text = TextResources.GetText(3779, "Führerschein");
			this.label_DriverLicence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_warnDueDate
			// 
			this.label_warnDueDate.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_warnDueDate, 4);
			this.label_warnDueDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_warnDueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label_warnDueDate.Location = new System.Drawing.Point(3, 288);
			this.label_warnDueDate.Margin = new System.Windows.Forms.Padding(3);
			this.label_warnDueDate.Name = "label_warnDueDate";
			this.label_warnDueDate.Size = new System.Drawing.Size(346, 13);
			this.label_warnDueDate.TabIndex = 26;
			this.label_warnDueDate.Text = TextResources.GetText(5944, "Warnen vor Fälligkeit:");
			// 
			// label_vehicleCalibration
			// 
			this.label_vehicleCalibration.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_vehicleCalibration, 2);
			this.label_vehicleCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_vehicleCalibration.Location = new System.Drawing.Point(3, 307);
			this.label_vehicleCalibration.Margin = new System.Windows.Forms.Padding(3);
			this.label_vehicleCalibration.Name = "label_vehicleCalibration";
			this.label_vehicleCalibration.Size = new System.Drawing.Size(204, 20);
			this.label_vehicleCalibration.TabIndex = 27;
			this.label_vehicleCalibration.Text = TextResources.GetText(5943, "Fahrzeugkalibrierung");
			this.label_vehicleCalibration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_afterLeave
			// 
			this.label_afterLeave.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_afterLeave, 4);
			this.label_afterLeave.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_afterLeave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label_afterLeave.Location = new System.Drawing.Point(3, 333);
			this.label_afterLeave.Margin = new System.Windows.Forms.Padding(3);
			this.label_afterLeave.Name = "label_afterLeave";
			this.label_afterLeave.Size = new System.Drawing.Size(346, 13);
			this.label_afterLeave.TabIndex = 28;
			this.label_afterLeave.Text = TextResources.GetText(5872, "Nach Austritt / Außerbetriebnahme:");
			// 
			// label_warnUpToAfterLeave
			// 
			this.label_warnUpToAfterLeave.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_warnUpToAfterLeave, 2);
			this.label_warnUpToAfterLeave.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_warnUpToAfterLeave.Location = new System.Drawing.Point(3, 352);
			this.label_warnUpToAfterLeave.Margin = new System.Windows.Forms.Padding(3);
			this.label_warnUpToAfterLeave.Name = "label_warnUpToAfterLeave";
			this.label_warnUpToAfterLeave.Size = new System.Drawing.Size(204, 20);
			this.label_warnUpToAfterLeave.TabIndex = 29;
			this.label_warnUpToAfterLeave.Text = TextResources.GetText(8707, "Aufgaben weiter anzeigen während");
			this.label_warnUpToAfterLeave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBox_closeApplicationConfirmation
			// 
			this.checkBox_closeApplicationConfirmation.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.checkBox_closeApplicationConfirmation, 4);
			this.checkBox_closeApplicationConfirmation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBox_closeApplicationConfirmation.Location = new System.Drawing.Point(3, 398);
			this.checkBox_closeApplicationConfirmation.Name = "checkBox_closeApplicationConfirmation";
			this.checkBox_closeApplicationConfirmation.Size = new System.Drawing.Size(346, 17);
			this.checkBox_closeApplicationConfirmation.TabIndex = 30;
			this.checkBox_closeApplicationConfirmation.Text = TextResources.GetText(8708, "Tachoplus schließen bestätigen");
			this.checkBox_closeApplicationConfirmation.UseVisualStyleBackColor = true;
			// 
			// label_CompanyCardArchiveLimits
			// 
			this.label_CompanyCardArchiveLimits.AutoSize = true;
			this.label_CompanyCardArchiveLimits.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_CompanyCardArchiveLimits.Location = new System.Drawing.Point(3, 119);
			this.label_CompanyCardArchiveLimits.Margin = new System.Windows.Forms.Padding(3);
			this.label_CompanyCardArchiveLimits.Name = "label_CompanyCardArchiveLimits";
			this.label_CompanyCardArchiveLimits.Size = new System.Drawing.Size(144, 20);
			this.label_CompanyCardArchiveLimits.TabIndex = 31;
			this.label_CompanyCardArchiveLimits.Text = TextResources.GetText(1789, "Unternehmenskarte");
			this.label_CompanyCardArchiveLimits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_days4
			// 
			this.label_days4.AutoSize = true;
			this.label_days4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_days4.Location = new System.Drawing.Point(273, 119);
			this.label_days4.Margin = new System.Windows.Forms.Padding(3);
			this.label_days4.Name = "label_days4";
			this.label_days4.Size = new System.Drawing.Size(76, 20);
			this.label_days4.TabIndex = 32;
			this.label_days4.Text = TextResources.GetText(757, "Tage");
			this.label_days4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox_todo_company_warn_days
			// 
			this.textBox_todo_company_warn_days.Location = new System.Drawing.Point(153, 119);
			this.textBox_todo_company_warn_days.Name = "textBox_todo_company_warn_days";
			this.textBox_todo_company_warn_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_company_warn_days.TabIndex = 33;
			// 
			// textBox_todo_company_missed_days
			// 
			this.textBox_todo_company_missed_days.Location = new System.Drawing.Point(213, 119);
			this.textBox_todo_company_missed_days.Name = "textBox_todo_company_missed_days";
			this.textBox_todo_company_missed_days.Size = new System.Drawing.Size(54, 20);
			this.textBox_todo_company_missed_days.TabIndex = 34;
			// 
			// label_DocumentsExpiration
			// 
			this.label_DocumentsExpiration.AutoSize = true;
			this.tableLayoutPanel_TodoSettings.SetColumnSpan(this.label_DocumentsExpiration, 2);
			this.label_DocumentsExpiration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_DocumentsExpiration.Location = new System.Drawing.Point(3, 262);
			this.label_DocumentsExpiration.Margin = new System.Windows.Forms.Padding(3);
			this.label_DocumentsExpiration.Name = "label_DocumentsExpiration";
			this.label_DocumentsExpiration.Size = new System.Drawing.Size(204, 20);
			this.label_DocumentsExpiration.TabIndex = 38;
			this.label_DocumentsExpiration.Text = TextResources.GetText(8652, "Dokumente");
			this.label_DocumentsExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox_DocumentExpirationDays
			// 
			this.textBox_DocumentExpirationDays.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_DocumentExpirationDays.Location = new System.Drawing.Point(213, 262);
			this.textBox_DocumentExpirationDays.Name = "textBox_DocumentExpirationDays";
			this.textBox_DocumentExpirationDays.Size = new System.Drawing.Size(54, 20);
			this.textBox_DocumentExpirationDays.TabIndex = 39;
			// 
			// label_DocumentExpirationDays
			// 
			this.label_DocumentExpirationDays.AutoSize = true;
			this.label_DocumentExpirationDays.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_DocumentExpirationDays.Location = new System.Drawing.Point(273, 262);
			this.label_DocumentExpirationDays.Margin = new System.Windows.Forms.Padding(3);
			this.label_DocumentExpirationDays.Name = "label_DocumentExpirationDays";
			this.label_DocumentExpirationDays.Size = new System.Drawing.Size(76, 20);
			this.label_DocumentExpirationDays.TabIndex = 40;
			this.label_DocumentExpirationDays.Text = TextResources.GetText(757, "Tage");
			this.label_DocumentExpirationDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TodoSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tableLayoutPanel_TodoSettings);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "TodoSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 424);
			this.tableLayoutPanel_TodoSettings.ResumeLayout(false);
			this.tableLayoutPanel_TodoSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


	}
}
