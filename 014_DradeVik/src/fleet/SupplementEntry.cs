/*
 * Provides a dialog for entering a driver's work, absence and comment supplements over the date
 * range DateFrom to DateTo. The caller sets Driver, DateFrom and DateTo before showing it. Each
 * time the form becomes visible, it loads the stored supplement for DateFrom into the controls. On
 * OK it deletes every supplement in the range and writes new ones from the controls. The "whole
 * day" and "half day" radio buttons fill the hours boxes from a time derived from the driver's
 * target time, and typing hours clears those radio buttons again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Commons;
using DradeVik.Data;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Entities.Org.Extensions;
using DradeVik.Tplus.Roules;
using DradeVik.GUI;
using DradeVik.Resources;

namespace fleet
{
	public class SupplementEntry : Form
	{
		private System.ComponentModel.Container components;
		private Label label_arbart;
		private RadioButton radioB_FilWork;
		private GroupBox	groupBox_Arbeit;
		private Label	label_ArbStd;
		private TextBox	textBox_StdArbeit;
		private ComboBox comboBox_WorkType;
		private Button		button_ok;
		private Button		button_cancel;
		private TextBox	textBox_StdAbW;
		private Label		label_StdAbW;
		private GroupBox	groupBox_Abwesenenheit;
		private RadioButton	radioB_FillHalfAbW;
		private RadioButton	radioB_FillAbW;
		private Label	label_Abwesenheit;
		private TextBox	textBox_Bemerkungen;
		private Label	label_Bemerk;
		private RadioButton	radioB_fillHalfWork;
		private ComboBox comboBox_Absence;
		/// <summary>
		/// Exposes the same ComboBox instances as comboBox_WorkType and comboBox_Absence; they are
		/// assigned in the constructor after InitializeComponent has created the controls.
		/// </summary>
		public readonly ComboBox	WorkTypes;
		public readonly ComboBox	AbsenceTypes;
		private long _driver;
		public long Driver
		{
			get{return _driver;}
			// Setting the driver also looks up its target time and caches the derived fill time,
			// so Driver must be set before any fill radio button is used. Otherwise the boxes show
			// "0:00".
			set
			{
				_driver = value;
				TimeSpan targetTime = DataStoreService.GetInstance().RetrieveDriverByPK(Driver).TargetTime;
				// The cast truncates to whole minutes before the TimeSpan is built, so the cached
				// value never carries seconds.
				_targetTimeHalfDay = new TimeSpan(0,(int)(targetTime.TotalMinutes/10.0),0);
			}
		}
		private DriverSupplement.DriverSupplementTyps _sTypes;
		public DateTime DateFrom = DateTime.MinValue;
		public DateTime DateTo = DateTime.MinValue;
		private TimeSpan _targetTimeHalfDay = TimeSpan.Zero;
		/// <summary>
		/// Guard set while a fill handler writes an hours box, so the TextChanged handlers can tell
		/// generated text from typed text.
		/// </summary>
		private bool _fillingHours = false;

		public SupplementEntry()
		{
			InitializeComponent();
			InitializeComboBoxes();
			WorkTypes = comboBox_WorkType;
			AbsenceTypes = comboBox_Absence;
			if (_sTypes == null)
			{
				_sTypes = new DriverSupplement.DriverSupplementTyps();
			}
			comboBox_WorkType.DisplayMember = "Value";
			comboBox_WorkType.DataSource = _sTypes.GetComboList(
				DriverSupplement.SupplementsCategory.SupplementWork);

			comboBox_Absence.DisplayMember = "Value";
			comboBox_Absence.DataSource = _sTypes.GetComboList(
				DriverSupplement.SupplementsCategory.SupplementAbcence);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComboBoxes()
		{
			comboBox_Absence.Items.AddRange(new object []
				{
					TextResources.GetText(1149,"< keine >"), 
					TextResources.GetText(1150,"Urlaub"), 
					TextResources.GetText(1151,"Feiertag"), 
					TextResources.GetText(1152,"Arztbesuch"), 
					TextResources.GetText(1153,"Krank"), 
					TextResources.GetText(1154,"Unfall"), 
					TextResources.GetText(1466,"Militär"), 
					TextResources.GetText(1467,"Behörde"), 
					TextResources.GetText(1157,"Kompensation unbez."), 
					TextResources.GetText(1158,"Garage"), 
					TextResources.GetText(1159,"Schule"), 
					TextResources.GetText(1160,"Lager"), 
					TextResources.GetText(1161,"Lieferwagen"), 
					TextResources.GetText(1162,"Mitfahren"), 
					TextResources.GetText(1163,"Kontrolle") 
				});

			comboBox_WorkType.Items.AddRange(new object []
				{
					TextResources.GetText(1164,"< keine>"), 
					TextResources.GetText(1165,"Werkstatt"), 
					TextResources.GetText(1166,"Fahrzeugpflege"), 
					TextResources.GetText(1160,"Lager"), 
					TextResources.GetText(1468,"Büro"),
					TextResources.GetText(1168,"Auf- / Ablad"), 
					TextResources.GetText(1169,"Kundendienst")
				});
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (SupplementEntry));
			this.comboBox_WorkType = new System.Windows.Forms.ComboBox();
			this.label_arbart = new System.Windows.Forms.Label();
			this.radioB_FilWork = new System.Windows.Forms.RadioButton();
			this.groupBox_Arbeit = new System.Windows.Forms.GroupBox();
			this.radioB_fillHalfWork = new System.Windows.Forms.RadioButton();
			this.label_ArbStd = new System.Windows.Forms.Label();
			this.textBox_StdArbeit = new System.Windows.Forms.TextBox();
			this.button_ok = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.textBox_StdAbW = new System.Windows.Forms.TextBox();
			this.label_StdAbW = new System.Windows.Forms.Label();
			this.groupBox_Abwesenenheit = new System.Windows.Forms.GroupBox();
			this.radioB_FillHalfAbW = new System.Windows.Forms.RadioButton();
			this.radioB_FillAbW = new System.Windows.Forms.RadioButton();
			this.label_Abwesenheit = new System.Windows.Forms.Label();
			this.comboBox_Absence = new System.Windows.Forms.ComboBox();
			this.textBox_Bemerkungen = new System.Windows.Forms.TextBox();
			this.label_Bemerk = new System.Windows.Forms.Label();
			this.groupBox_Arbeit.SuspendLayout();
			this.groupBox_Abwesenenheit.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBox_WorkType
			// 
			this.comboBox_WorkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_WorkType.Location = new System.Drawing.Point(8, 40);
			this.comboBox_WorkType.Name = "comboBox_WorkType";
			this.comboBox_WorkType.Size = new System.Drawing.Size(128, 21);
			this.comboBox_WorkType.TabIndex = 0;
			// 
			// label_arbart
			// 
			this.label_arbart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_arbart.Location = new System.Drawing.Point(8, 16);
			this.label_arbart.Name = "label_arbart";
			this.label_arbart.Size = new System.Drawing.Size(128, 16);
			this.label_arbart.TabIndex = 1;
			this.label_arbart.Text = DradeVik.Resources.TextResources.GetText(843, "Arbeitsart:");
			// 
			// radioB_FilWork
			// 
			this.radioB_FilWork.Location = new System.Drawing.Point(8, 16);
			this.radioB_FilWork.Name = "radioB_FilWork";
			this.radioB_FilWork.Size = new System.Drawing.Size(104, 16);
			this.radioB_FilWork.TabIndex = 2;
			this.radioB_FilWork.Text = DradeVik.Resources.TextResources.GetText(844, "ganzen Tag");
			this.radioB_FilWork.CheckedChanged += new System.EventHandler(this.radioB_FilWork_CheckedChanged);
			// 
			// groupBox_Arbeit
			// 
			this.groupBox_Arbeit.Controls.Add(this.radioB_fillHalfWork);
			this.groupBox_Arbeit.Controls.Add(this.radioB_FilWork);
			this.groupBox_Arbeit.Location = new System.Drawing.Point(144, 8);
			this.groupBox_Arbeit.Name = "groupBox_Arbeit";
			this.groupBox_Arbeit.Size = new System.Drawing.Size(120, 56);
			this.groupBox_Arbeit.TabIndex = 3;
			this.groupBox_Arbeit.TabStop = false;
			this.groupBox_Arbeit.Text = DradeVik.Resources.TextResources.GetText(1469, "Fülle");
			// 
			// radioB_fillHalfWork
			// 
			this.radioB_fillHalfWork.Location = new System.Drawing.Point(8, 32);
			this.radioB_fillHalfWork.Name = "radioB_fillHalfWork";
			this.radioB_fillHalfWork.Size = new System.Drawing.Size(104, 16);
			this.radioB_fillHalfWork.TabIndex = 3;
			this.radioB_fillHalfWork.Text = DradeVik.Resources.TextResources.GetText(846, "halben Tag");
			this.radioB_fillHalfWork.CheckedChanged += new System.EventHandler(this.radioB_fillHalf_CheckedChanged);
			// 
			// label_ArbStd
			// 
			this.label_ArbStd.Location = new System.Drawing.Point(280, 16);
			this.label_ArbStd.Name = "label_ArbStd";
			this.label_ArbStd.Size = new System.Drawing.Size(72, 16);
			this.label_ArbStd.TabIndex = 4;
			this.label_ArbStd.Text = DradeVik.Resources.TextResources.GetText(847, "Stunden");
			// 
			// textBox_StdArbeit
			// 
			this.textBox_StdArbeit.Location = new System.Drawing.Point(280, 40);
			this.textBox_StdArbeit.Name = "textBox_StdArbeit";
			this.textBox_StdArbeit.Size = new System.Drawing.Size(64, 20);
			this.textBox_StdArbeit.TabIndex = 5;
			this.textBox_StdArbeit.Text = "";
			this.textBox_StdArbeit.TextChanged += new System.EventHandler(this.textBox_StdArbeit_TextChanged);
			// 
			// button_ok
			// 
			this.button_ok.Location = new System.Drawing.Point(248, 184);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(96, 24);
			this.button_ok.TabIndex = 6;
			this.button_ok.Text = DradeVik.Resources.TextResources.GetText(1354, "Übernehmen");
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.Location = new System.Drawing.Point(144, 184);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(96, 24);
			this.button_cancel.TabIndex = 7;
			this.button_cancel.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// textBox_StdAbW
			// 
			this.textBox_StdAbW.Location = new System.Drawing.Point(280, 104);
			this.textBox_StdAbW.Name = "textBox_StdAbW";
			this.textBox_StdAbW.Size = new System.Drawing.Size(64, 20);
			this.textBox_StdAbW.TabIndex = 12;
			this.textBox_StdAbW.Text = "";
			this.textBox_StdAbW.TextChanged += new System.EventHandler(this.textBox_StdAbW_TextChanged);
			// 
			// label_StdAbW
			// 
			this.label_StdAbW.Location = new System.Drawing.Point(280, 80);
			this.label_StdAbW.Name = "label_StdAbW";
			this.label_StdAbW.Size = new System.Drawing.Size(72, 16);
			this.label_StdAbW.TabIndex = 11;
			this.label_StdAbW.Text = DradeVik.Resources.TextResources.GetText(847, "Stunden");
			// 
			// groupBox_Abwesenenheit
			// 
			this.groupBox_Abwesenenheit.Controls.Add(this.radioB_FillHalfAbW);
			this.groupBox_Abwesenenheit.Controls.Add(this.radioB_FillAbW);
			this.groupBox_Abwesenenheit.Location = new System.Drawing.Point(144, 72);
			this.groupBox_Abwesenenheit.Name = "groupBox_Abwesenenheit";
			this.groupBox_Abwesenenheit.Size = new System.Drawing.Size(120, 56);
			this.groupBox_Abwesenenheit.TabIndex = 10;
			this.groupBox_Abwesenenheit.TabStop = false;
			this.groupBox_Abwesenenheit.Text = DradeVik.Resources.TextResources.GetText(1469, "Fülle");
			// 
			// radioB_FillHalfAbW
			// 
			this.radioB_FillHalfAbW.Location = new System.Drawing.Point(8, 32);
			this.radioB_FillHalfAbW.Name = "radioB_FillHalfAbW";
			this.radioB_FillHalfAbW.Size = new System.Drawing.Size(104, 16);
			this.radioB_FillHalfAbW.TabIndex = 3;
			this.radioB_FillHalfAbW.Text = DradeVik.Resources.TextResources.GetText(846, "halben Tag");
			this.radioB_FillHalfAbW.CheckedChanged += new System.EventHandler(this.radioB_FillHalfAbW_CheckedChanged);
			// 
			// radioB_FillAbW
			// 
			this.radioB_FillAbW.Location = new System.Drawing.Point(8, 16);
			this.radioB_FillAbW.Name = "radioB_FillAbW";
			this.radioB_FillAbW.Size = new System.Drawing.Size(104, 16);
			this.radioB_FillAbW.TabIndex = 2;
			this.radioB_FillAbW.Text = DradeVik.Resources.TextResources.GetText(844, "ganzen Tag");
			this.radioB_FillAbW.CheckedChanged += new System.EventHandler(this.radioB_FillAbW_CheckedChanged);
			// 
			// label_Abwesenheit
			// 
			this.label_Abwesenheit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Abwesenheit.Location = new System.Drawing.Point(8, 80);
			this.label_Abwesenheit.Name = "label_Abwesenheit";
			this.label_Abwesenheit.Size = new System.Drawing.Size(128, 16);
			this.label_Abwesenheit.TabIndex = 9;
			this.label_Abwesenheit.Text = DradeVik.Resources.TextResources.GetText(848, "Abwesenheit:");
			this.label_Abwesenheit.Click += new System.EventHandler(this.label2_Click);
			// 
			// comboBox_Absence
			// 
			this.comboBox_Absence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Absence.Location = new System.Drawing.Point(8, 104);
			this.comboBox_Absence.Name = "comboBox_Absence";
			this.comboBox_Absence.Size = new System.Drawing.Size(128, 21);
			this.comboBox_Absence.TabIndex = 8;
			// 
			// textBox_Bemerkungen
			// 
			this.textBox_Bemerkungen.Location = new System.Drawing.Point(8, 152);
			this.textBox_Bemerkungen.MaxLength = 50;
			this.textBox_Bemerkungen.Name = "textBox_Bemerkungen";
			this.textBox_Bemerkungen.Size = new System.Drawing.Size(336, 20);
			this.textBox_Bemerkungen.TabIndex = 14;
			this.textBox_Bemerkungen.Text = "";
			// 
			// label_Bemerk
			// 
			this.label_Bemerk.Location = new System.Drawing.Point(8, 136);
			this.label_Bemerk.Name = "label_Bemerk";
			this.label_Bemerk.Size = new System.Drawing.Size(344, 16);
			this.label_Bemerk.TabIndex = 13;
			this.label_Bemerk.Text = DradeVik.Resources.TextResources.GetText(355, "Bemerkungen");
			// 
			// SupplementEntry
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 214);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.textBox_Bemerkungen,
					this.textBox_StdAbW,
					this.textBox_StdArbeit,
					this.label_Bemerk,
					this.label_StdAbW,
					this.groupBox_Abwesenenheit,
					this.label_Abwesenheit,
					this.comboBox_Absence,
					this.button_cancel,
					this.button_ok,
					this.label_ArbStd,
					this.groupBox_Arbeit,
					this.label_arbart,
					this.comboBox_WorkType});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SupplementEntry";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zusatzeingabe";
			this.Activated += new System.EventHandler(this.SupplementEntry_Activated);
			this.Load += new System.EventHandler(this.SupplementEntry_Load);
			this.VisibleChanged += new System.EventHandler(this.SupplementEntry_VisibleChanged);
			this.groupBox_Arbeit.ResumeLayout(false);
			this.groupBox_Abwesenenheit.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the title on every activation, so changes to DateFrom or DateTo between
		/// showings appear in the caption.
		/// </summary>
		private void SupplementEntry_Activated(object sender, EventArgs e)
		{
			Text = DradeVik.Resources.TextResources.GetText(850, 
				"Zusatz-Eingabe vom {0:dd.MM.yyyy} bis {1:dd.MM.yyyy}", DateFrom, DateTo);
		
		}

		/// <summary>
		/// Typing any hours overrides a fill choice by unchecking both work radio buttons. An empty
		/// box leaves them as they are.
		/// </summary>
		private void textBox_StdArbeit_TextChanged(object sender, EventArgs e)
		{
			if (!_fillingHours && textBox_StdArbeit.Text.Length > 0)
			{
				radioB_FilWork.Checked = false;
				radioB_fillHalfWork.Checked = false;
			}
		}

		private void radioB_FilWork_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioB_FilWork.Checked) return;
			// Full day is twice the cached fill time; for example, 255 cached minutes give 510,
			// which is 8.5 hours.
			TimeSpan fullDayTargetTime = (_targetTimeHalfDay + _targetTimeHalfDay);
			_fillingHours = true;
			// Hours come from the truncated TotalHours, so spans of 24 hours or more are not
			// wrapped. 510 minutes give 8 hours and 30 minutes, shown as "8:30".
			textBox_StdArbeit.Text = String.Format("{0:0}:{1:00}",(int)fullDayTargetTime.TotalHours,fullDayTargetTime.Minutes);
			// Without the flag around this assignment, textBox_StdArbeit_TextChanged would uncheck
			// the very button that triggered the fill.
			_fillingHours = false;
		}

		private void radioB_fillHalf_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioB_fillHalfWork.Checked) return;
			_fillingHours = true;
			textBox_StdArbeit.Text = String.Format("{0:0}:{1:00}",(int)_targetTimeHalfDay.TotalHours,_targetTimeHalfDay.Minutes);
			_fillingHours = false;
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			DriverSupplement.DriverSupplements sups = new DriverSupplement.DriverSupplements();
			// All supplements in the range are removed first. The blocks below therefore write a
			// fresh set, and choosing "none" everywhere with no comment leaves the range empty.
			sups.deleteFromTo(_driver,DateFrom,DateTo);

			// Index 0 is treated as "none", so no work supplement is written.
			if (comboBox_WorkType.SelectedIndex == 0)
			{
				textBox_StdArbeit.Text = "";
				
			}else
			{
				SupplementModes smTime = SupplementModes.Time; 

				if (radioB_fillHalfWork.Checked)
				{
					smTime = SupplementModes.HalfDay;
				}
				// The default mode is Time, for typed hours. This later check wins over the
				// half-day one.
				if (radioB_FilWork.Checked)
				{
					smTime = SupplementModes.FullDay;
				}
		
				long code = -1;
				// A SelectedIndex of -1 (nothing selected) also reaches this branch, and then code
				// stays -1.
				if (comboBox_WorkType.SelectedIndex > 0)
				{
					EntityFilter entity = ((EntityFilter)comboBox_WorkType.SelectedItem);
					code = entity.Key;
				}
				sups.setFromTo(_driver,DateFrom,DateTo,DriverSupplement.SupplementsCategory.SupplementWork,(int)code,smTime,
					textBox_StdArbeit.Text,textBox_Bemerkungen.Text);
			}
			if (comboBox_Absence.SelectedIndex == 0)
			{
				textBox_StdAbW.Text = "";
				
			}else
			{
				SupplementModes smTime = SupplementModes.Time; 
				if (radioB_FillHalfAbW.Checked)
				{
					smTime = SupplementModes.HalfDay;
				}
				if (radioB_FillAbW.Checked)
				{
					smTime = SupplementModes.FullDay;
				}
				EntityFilter entity = ((EntityFilter)comboBox_Absence.SelectedItem);
				sups.setFromTo(_driver,DateFrom,DateTo,DriverSupplement.SupplementsCategory.SupplementAbcence,
					(int)entity.Key,smTime,textBox_StdAbW.Text, textBox_Bemerkungen.Text);
			}

			// Only when both lists are on "none" does a non-empty comment get stored on its own,
			// as an expense supplement with mode Invalid and no time.
			if ( (comboBox_WorkType.SelectedIndex == 0) && (comboBox_Absence.SelectedIndex == 0)) 
			{
				// only comment make supplement with category expence
				
				if (textBox_Bemerkungen.Text.Length > 0)
				{
					sups.setFromTo(_driver,DateFrom,DateTo,DriverSupplement.SupplementsCategory.SupplementExpence,0,SupplementModes.Invalid,
						"",textBox_Bemerkungen.Text);
				}
			}
			// The form is hidden rather than closed, so the caller can show it again.
			// VisibleChanged then reloads the stored data.
			Hide(); 
		}

		private void button_cancel_Click(object sender, EventArgs e)
		{
			Hide();
		}

		private void label2_Click(object sender, EventArgs e)
		{
		
		}

		private void radioB_FillAbW_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioB_FillAbW.Checked) return;
			TimeSpan fullDayTargetTime = (_targetTimeHalfDay + _targetTimeHalfDay);
			_fillingHours = true;
			// Same fill as the work side, written to the absence hours box and guarded by the same
			// flag.
			textBox_StdAbW.Text = String.Format("{0:0}:{1:00}",(int)fullDayTargetTime.TotalHours,fullDayTargetTime.Minutes);
			_fillingHours = false;
		}

		private void radioB_FillHalfAbW_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioB_FillHalfAbW.Checked) return;
			_fillingHours = true;
			textBox_StdAbW.Text = String.Format("{0:0}:{1:00}",(int)_targetTimeHalfDay.TotalHours,_targetTimeHalfDay.Minutes);
			_fillingHours = false;
		}

		private void textBox_StdAbW_TextChanged(object sender, EventArgs e)
		{
			// Mirrors textBox_StdArbeit_TextChanged for the absence radio buttons.
			if (!_fillingHours && textBox_StdAbW.Text.Length > 0)
			{
				radioB_FillAbW.Checked = false;
				radioB_FillHalfAbW.Checked = false;
			}
		}

		private void SupplementEntry_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				DriverSupplement.DriverSupplements sups = new DriverSupplement.DriverSupplements();
				// Only the entry for DateFrom is shown, even when the range covers several days.
				sups.DaysSuppl.Load(_driver,DateFrom,DateTo,null);
				DriverSupplement.DaySupplement ds = sups.DaysSuppl[DateFrom];
				textBox_Bemerkungen.Text = ds.Comment;

				// Each item is cast to EntityFilter, so the lists must hold only EntityFilter
				// items. If no key matches, the current selection stays.
				foreach (EntityFilter ef in comboBox_WorkType.Items)
				{
					if (ef.Key == ds.WorkCode) comboBox_WorkType.SelectedItem = ef;
				}

				foreach (EntityFilter ef in comboBox_Absence.Items)
				{
					if (ef.Key == ds.AbsenceCode) comboBox_Absence.SelectedItem = ef;
				}

				textBox_StdArbeit.Text = (DriverRoules.FormatTimeSpan(ds.WorkTime));
				// Both buttons are cleared first so that no stale check survives. Checking one
				// below fires its CheckedChanged handler, which replaces the stored hours just
				// written with the computed fill time.
				radioB_FilWork.Checked = false;
				radioB_fillHalfWork.Checked = false;
				if (ds.WorkMode == SupplementModes.FullDay)
				{
					radioB_FilWork.Checked = true;
				}else if (ds.WorkMode == SupplementModes.HalfDay)
				{
					radioB_fillHalfWork.Checked = true;
				}

				textBox_StdAbW.Text = (DriverRoules.FormatTimeSpan(ds.AbsenceTime));
				radioB_FillAbW.Checked = false;
				radioB_FillHalfAbW.Checked = false;
				if (ds.AbsenceMode == SupplementModes.FullDay)
				{
					radioB_FillAbW.Checked = true;
				}else if (ds.AbsenceMode == SupplementModes.HalfDay)
				{
					radioB_FillHalfAbW.Checked = true;
				}

			}
		}

		private void SupplementEntry_Load(object sender, EventArgs e)
		{
		
		}
	}
}
