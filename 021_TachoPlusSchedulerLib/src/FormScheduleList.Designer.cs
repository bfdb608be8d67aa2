using DradeVik.Resources;

namespace TachoPlus.SchedulerLib {
	partial class FormScheduleList {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.buttonAddSchedule = new System.Windows.Forms.Button();
			this.btnDeleteSchedule = new System.Windows.Forms.Button();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.linkLabelManageCategories = new System.Windows.Forms.LinkLabel();
			this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerStop = new System.Windows.Forms.DateTimePicker();
			this.labelTo = new System.Windows.Forms.Label();
			this.labelFrom = new System.Windows.Forms.Label();
			this.radioButtonTask = new System.Windows.Forms.RadioButton();
			this.radioButtonAppointment = new System.Windows.Forms.RadioButton();
			this.groupBoxFilter = new System.Windows.Forms.GroupBox();
			this.checkBoxShowAllBKFQ = new System.Windows.Forms.CheckBox();
			this.label_specialSearchDescription = new System.Windows.Forms.Label();
			this.checkBoxShowInactive = new System.Windows.Forms.CheckBox();
			this.flowLayoutPanelTaskStatus = new System.Windows.Forms.FlowLayoutPanel();
			this.radioButtonAllStatuses = new System.Windows.Forms.RadioButton();
			this.radioButtonUndone = new System.Windows.Forms.RadioButton();
			this.radioButtonDone = new System.Windows.Forms.RadioButton();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.radioButtonAllTypes = new System.Windows.Forms.RadioButton();
			this.buttonApplyFilter = new System.Windows.Forms.Button();
			this.flowLayoutPanelEntities = new System.Windows.Forms.FlowLayoutPanel();
			this.linkLabelUser = new System.Windows.Forms.LinkLabel();
			this.comboBoxCategories = new DradeVik.Windows.Forms.Controls.ImageComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.olvScheduleList = new DradeVik.Windows.Forms.Controls.ObjectListView();
			this.buttonReportPrint = new System.Windows.Forms.Button();
			this.buttonPdfPerEmail = new System.Windows.Forms.Button();
			this.groupBoxFilter.SuspendLayout();
			this.flowLayoutPanelTaskStatus.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanelEntities.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvScheduleList)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonAddSchedule
			// 
			this.buttonAddSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAddSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAddSchedule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonAddSchedule.Location = new System.Drawing.Point(12, 598);
			this.buttonAddSchedule.Name = "buttonAddSchedule";
			this.buttonAddSchedule.Size = new System.Drawing.Size(110, 28);
			this.buttonAddSchedule.TabIndex = 1;
			this.buttonAddSchedule.Text = TextResources.GetText(1535, "Hinzufügen");
			this.buttonAddSchedule.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonAddSchedule.UseVisualStyleBackColor = true;
			this.buttonAddSchedule.Click += new System.EventHandler(this.buttonAddSchedule_Click);
			// 
			// btnDeleteSchedule
			// 
			this.btnDeleteSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDeleteSchedule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDeleteSchedule.Location = new System.Drawing.Point(128, 598);
			this.btnDeleteSchedule.Name = "btnDeleteSchedule";
			this.btnDeleteSchedule.Size = new System.Drawing.Size(110, 28);
			this.btnDeleteSchedule.TabIndex = 2;
			this.btnDeleteSchedule.Text = TextResources.GetText(2066, "Entfernen");
			this.btnDeleteSchedule.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnDeleteSchedule.UseVisualStyleBackColor = true;
			this.btnDeleteSchedule.Click += new System.EventHandler(this.btnDeleteSchedule_Click);
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Location = new System.Drawing.Point(120, 187);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(289, 20);
			this.textBoxSearch.TabIndex = 7;
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
			// 
			// btnSearch
			// 
			this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSearch.Location = new System.Drawing.Point(806, 187);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(48, 29);
			this.btnSearch.TabIndex = 8;
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Visible = false;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.btnOk.Location = new System.Drawing.Point(749, 599);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(105, 28);
			this.btnOk.TabIndex = 43;
			this.btnOk.Text = TextResources.GetText(175, "OK");
			this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// linkLabelManageCategories
			// 
			this.linkLabelManageCategories.AutoSize = true;
			this.linkLabelManageCategories.Location = new System.Drawing.Point(14, 95);
			this.linkLabelManageCategories.Name = "linkLabelManageCategories";
			this.linkLabelManageCategories.Size = new System.Drawing.Size(52, 13);
			this.linkLabelManageCategories.TabIndex = 46;
			this.linkLabelManageCategories.TabStop = true;
			this.linkLabelManageCategories.Text = TextResources.GetText(4929, "Kategorie");
			this.linkLabelManageCategories.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelManageCategories_LinkClicked);
			// 
			// dateTimePickerStart
			// 
			this.dateTimePickerStart.CustomFormat = "dddd d. MMM yyyy ";
			this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerStart.Location = new System.Drawing.Point(108, 13);
			this.dateTimePickerStart.Name = "dateTimePickerStart";
			this.dateTimePickerStart.Size = new System.Drawing.Size(219, 20);
			this.dateTimePickerStart.TabIndex = 49;
			// 
			// dateTimePickerStop
			// 
			this.dateTimePickerStop.CustomFormat = "dddd d. MMM yyyy ";
			this.dateTimePickerStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerStop.Location = new System.Drawing.Point(402, 13);
			this.dateTimePickerStop.Name = "dateTimePickerStop";
			this.dateTimePickerStop.Size = new System.Drawing.Size(216, 20);
			this.dateTimePickerStop.TabIndex = 51;
			// 
			// labelTo
			// 
			this.labelTo.AutoSize = true;
			this.labelTo.Location = new System.Drawing.Point(349, 15);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(21, 13);
			this.labelTo.TabIndex = 50;
			this.labelTo.Text = TextResources.GetText(2434, "Bis");
			// 
			// labelFrom
			// 
			this.labelFrom.AutoSize = true;
			this.labelFrom.Location = new System.Drawing.Point(11, 15);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(26, 13);
			this.labelFrom.TabIndex = 48;
			this.labelFrom.Text = TextResources.GetText(2433, "Von");
			// 
			// radioButtonTask
			// 
			this.radioButtonTask.AutoSize = true;
			this.radioButtonTask.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonTask.Location = new System.Drawing.Point(114, 3);
			this.radioButtonTask.Name = "radioButtonTask";
			this.radioButtonTask.Size = new System.Drawing.Size(65, 17);
			this.radioButtonTask.TabIndex = 56;
			this.radioButtonTask.Text = TextResources.GetText(7363, "Aufgabe");
			this.radioButtonTask.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.radioButtonTask.UseVisualStyleBackColor = true;
			// 
			// radioButtonAppointment
			// 
			this.radioButtonAppointment.AutoSize = true;
			this.radioButtonAppointment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonAppointment.Location = new System.Drawing.Point(51, 3);
			this.radioButtonAppointment.Name = "radioButtonAppointment";
			this.radioButtonAppointment.Size = new System.Drawing.Size(57, 17);
			this.radioButtonAppointment.TabIndex = 55;
			this.radioButtonAppointment.Text = TextResources.GetText(7364, "Termin");
			this.radioButtonAppointment.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.radioButtonAppointment.UseVisualStyleBackColor = true;
			// 
			// groupBoxFilter
			// 
			this.groupBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxFilter.Controls.Add(this.checkBoxShowAllBKFQ);
			this.groupBoxFilter.Controls.Add(this.label_specialSearchDescription);
			this.groupBoxFilter.Controls.Add(this.checkBoxShowInactive);
			this.groupBoxFilter.Controls.Add(this.flowLayoutPanelTaskStatus);
			this.groupBoxFilter.Controls.Add(this.flowLayoutPanel2);
			this.groupBoxFilter.Controls.Add(this.buttonApplyFilter);
			this.groupBoxFilter.Controls.Add(this.flowLayoutPanelEntities);
			this.groupBoxFilter.Controls.Add(this.linkLabelManageCategories);
			this.groupBoxFilter.Controls.Add(this.comboBoxCategories);
			this.groupBoxFilter.Controls.Add(this.labelFrom);
			this.groupBoxFilter.Controls.Add(this.labelTo);
			this.groupBoxFilter.Controls.Add(this.dateTimePickerStop);
			this.groupBoxFilter.Controls.Add(this.dateTimePickerStart);
			this.groupBoxFilter.Location = new System.Drawing.Point(12, 3);
			this.groupBoxFilter.Name = "groupBoxFilter";
			this.groupBoxFilter.Size = new System.Drawing.Size(842, 178);
			this.groupBoxFilter.TabIndex = 57;
			this.groupBoxFilter.TabStop = false;
			this.groupBoxFilter.Text = TextResources.GetText(5812, "Filter");
			// 
			// checkBoxShowAllBKFQ
			// 
			this.checkBoxShowAllBKFQ.AutoSize = true;
			this.checkBoxShowAllBKFQ.Location = new System.Drawing.Point(145, 72);
			this.checkBoxShowAllBKFQ.Name = "checkBoxShowAllBKFQ";
			this.checkBoxShowAllBKFQ.Size = new System.Drawing.Size(400, 17);
			this.checkBoxShowAllBKFQ.TabIndex = 67;
			this.checkBoxShowAllBKFQ.Text = TextResources.GetText(8131, "Alle BKFQ Termine anzeigen (auch wenn das Datum in der Vergangenheit liegt)");
			this.checkBoxShowAllBKFQ.UseVisualStyleBackColor = true;
			// 
			// label_specialSearchDescription
			// 
			this.label_specialSearchDescription.AutoSize = true;
			this.label_specialSearchDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_specialSearchDescription.Location = new System.Drawing.Point(65, 153);
			this.label_specialSearchDescription.Name = "label_specialSearchDescription";
			this.label_specialSearchDescription.Size = new System.Drawing.Size(0, 13);
			this.label_specialSearchDescription.TabIndex = 66;
			// 
			// checkBoxShowInactive
			// 
			this.checkBoxShowInactive.AutoSize = true;
			this.checkBoxShowInactive.Location = new System.Drawing.Point(17, 72);
			this.checkBoxShowInactive.Name = "checkBoxShowInactive";
			this.checkBoxShowInactive.Size = new System.Drawing.Size(104, 17);
			this.checkBoxShowInactive.TabIndex = 65;
			this.checkBoxShowInactive.Text = TextResources.GetText(7569, "Inaktiv anzeigen");
			this.checkBoxShowInactive.UseVisualStyleBackColor = true;
			this.checkBoxShowInactive.CheckedChanged += new System.EventHandler(this.radioButtonStatuses_TextChanged);
			this.checkBoxShowInactive.TextChanged += new System.EventHandler(this.buttonAddSchedule_Click);
			// 
			// flowLayoutPanelTaskStatus
			// 
			this.flowLayoutPanelTaskStatus.Controls.Add(this.radioButtonAllStatuses);
			this.flowLayoutPanelTaskStatus.Controls.Add(this.radioButtonUndone);
			this.flowLayoutPanelTaskStatus.Controls.Add(this.radioButtonDone);
			this.flowLayoutPanelTaskStatus.Location = new System.Drawing.Point(402, 42);
			this.flowLayoutPanelTaskStatus.Name = "flowLayoutPanelTaskStatus";
			this.flowLayoutPanelTaskStatus.Size = new System.Drawing.Size(221, 23);
			this.flowLayoutPanelTaskStatus.TabIndex = 63;
			this.flowLayoutPanelTaskStatus.Visible = false;
			// 
			// radioButtonAllStatuses
			// 
			this.radioButtonAllStatuses.AutoSize = true;
			this.radioButtonAllStatuses.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonAllStatuses.Checked = true;
			this.radioButtonAllStatuses.Location = new System.Drawing.Point(3, 3);
			this.radioButtonAllStatuses.Name = "radioButtonAllStatuses";
			this.radioButtonAllStatuses.Size = new System.Drawing.Size(42, 17);
			this.radioButtonAllStatuses.TabIndex = 55;
			this.radioButtonAllStatuses.TabStop = true;
			this.radioButtonAllStatuses.Text = TextResources.GetText(1817, "Alle");
			this.radioButtonAllStatuses.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.radioButtonAllStatuses.UseVisualStyleBackColor = true;
			this.radioButtonAllStatuses.CheckedChanged += new System.EventHandler(this.radioButtonStatuses_TextChanged);
			this.radioButtonAllStatuses.TextChanged += new System.EventHandler(this.radioButtonTask_CheckedChanged);
			// 
			// radioButtonUndone
			// 
			this.radioButtonUndone.AutoSize = true;
			this.radioButtonUndone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonUndone.Location = new System.Drawing.Point(51, 3);
			this.radioButtonUndone.Name = "radioButtonUndone";
			this.radioButtonUndone.Size = new System.Drawing.Size(73, 17);
			this.radioButtonUndone.TabIndex = 57;
			this.radioButtonUndone.Text = TextResources.GetText(7570, "Unerledigt");
			this.radioButtonUndone.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.radioButtonUndone.UseVisualStyleBackColor = true;
			this.radioButtonUndone.CheckedChanged += new System.EventHandler(this.radioButtonStatuses_TextChanged);
			// 
			// radioButtonDone
			// 
			this.radioButtonDone.AutoSize = true;
			this.radioButtonDone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonDone.Location = new System.Drawing.Point(130, 3);
			this.radioButtonDone.Name = "radioButtonDone";
			this.radioButtonDone.Size = new System.Drawing.Size(60, 17);
			this.radioButtonDone.TabIndex = 56;
			this.radioButtonDone.Text = TextResources.GetText(6807, "Erledigt");
			this.radioButtonDone.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.radioButtonDone.UseVisualStyleBackColor = true;
			this.radioButtonDone.CheckedChanged += new System.EventHandler(this.radioButtonStatuses_TextChanged);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.radioButtonAllTypes);
			this.flowLayoutPanel2.Controls.Add(this.radioButtonAppointment);
			this.flowLayoutPanel2.Controls.Add(this.radioButtonTask);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(14, 42);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(382, 23);
			this.flowLayoutPanel2.TabIndex = 62;
			// 
			// radioButtonAllTypes
			// 
			this.radioButtonAllTypes.AutoSize = true;
			this.radioButtonAllTypes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.radioButtonAllTypes.Checked = true;
			this.radioButtonAllTypes.Location = new System.Drawing.Point(3, 3);
			this.radioButtonAllTypes.Name = "radioButtonAllTypes";
			this.radioButtonAllTypes.Size = new System.Drawing.Size(42, 17);
			this.radioButtonAllTypes.TabIndex = 57;
			this.radioButtonAllTypes.TabStop = true;
			this.radioButtonAllTypes.Text = TextResources.GetText(1817, "Alle");
			this.radioButtonAllTypes.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.radioButtonAllTypes.UseVisualStyleBackColor = true;
			this.radioButtonAllTypes.CheckedChanged += new System.EventHandler(this.radioButtonTask_CheckedChanged);
			// 
			// buttonApplyFilter
			// 
			this.buttonApplyFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonApplyFilter.Location = new System.Drawing.Point(635, 13);
			this.buttonApplyFilter.Name = "buttonApplyFilter";
			this.buttonApplyFilter.Size = new System.Drawing.Size(48, 23);
			this.buttonApplyFilter.TabIndex = 60;
			this.buttonApplyFilter.UseVisualStyleBackColor = true;
			this.buttonApplyFilter.Visible = false;
			this.buttonApplyFilter.Click += new System.EventHandler(this.buttonApplyFilter_Click);
			// 
			// flowLayoutPanelEntities
			// 
			this.flowLayoutPanelEntities.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutPanelEntities.Controls.Add(this.linkLabelUser);
			this.flowLayoutPanelEntities.Location = new System.Drawing.Point(11, 123);
			this.flowLayoutPanelEntities.Name = "flowLayoutPanelEntities";
			this.flowLayoutPanelEntities.Size = new System.Drawing.Size(822, 48);
			this.flowLayoutPanelEntities.TabIndex = 59;
			this.flowLayoutPanelEntities.WrapContents = false;
			// 
			// linkLabelUser
			// 
			this.linkLabelUser.AutoSize = true;
			this.linkLabelUser.Location = new System.Drawing.Point(3, 0);
			this.linkLabelUser.Name = "linkLabelUser";
			this.linkLabelUser.Size = new System.Drawing.Size(142, 13);
			this.linkLabelUser.TabIndex = 57;
			this.linkLabelUser.TabStop = true;
			this.linkLabelUser.Text = TextResources.GetText(7571, "Fahrer / Fahrzeug /Benutzer");
			this.linkLabelUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUser_LinkClicked);
			// 
			// comboBoxCategories
			// 
			this.comboBoxCategories.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxCategories.ImageList = null;
			this.comboBoxCategories.Indent = 0;
			this.comboBoxCategories.ItemHeight = 15;
			this.comboBoxCategories.Location = new System.Drawing.Point(108, 95);
			this.comboBoxCategories.Name = "comboBoxCategories";
			this.comboBoxCategories.Size = new System.Drawing.Size(289, 21);
			this.comboBoxCategories.TabIndex = 47;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 187);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(95, 20);
			this.label1.TabIndex = 64;
			this.label1.Text = TextResources.GetText(6127, "Suchen");
			// 
			// olvScheduleList
			// 
			this.olvScheduleList.AllowColumnReorder = true;
			this.olvScheduleList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.olvScheduleList.CellEditUseWholeCell = false;
			this.olvScheduleList.Cursor = System.Windows.Forms.Cursors.Default;
			this.olvScheduleList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.olvScheduleList.FullRowSelect = true;
			this.olvScheduleList.HeaderWordWrap = true;
			this.olvScheduleList.HideSelection = false;
			this.olvScheduleList.Location = new System.Drawing.Point(12, 221);
			this.olvScheduleList.Name = "olvScheduleList";
			this.olvScheduleList.OpenFilterOnFilterImageClick = false;
			this.olvScheduleList.ShowGroups = false;
			this.olvScheduleList.Size = new System.Drawing.Size(842, 372);
			this.olvScheduleList.TabIndex = 0;
			this.olvScheduleList.UseCompatibleStateImageBehavior = false;
			this.olvScheduleList.UseFiltering = true;
			this.olvScheduleList.View = System.Windows.Forms.View.Details;
			this.olvScheduleList.ItemActivate += new System.EventHandler(this.olvScheduleList_ItemActivate);
			// 
			// buttonReportPrint
			// 
			this.buttonReportPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonReportPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonReportPrint.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.buttonReportPrint.Location = new System.Drawing.Point(619, 599);
			this.buttonReportPrint.Name = "buttonReportPrint";
			this.buttonReportPrint.Size = new System.Drawing.Size(124, 28);
			this.buttonReportPrint.TabIndex = 65;
			this.buttonReportPrint.Text = TextResources.GetText(7811, "&Bericht anzeigen");
			this.buttonReportPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonReportPrint.Click += new System.EventHandler(this.buttonReportPrint_Click);
			// 
			// buttonPdfPerEmail
			// 
			this.buttonPdfPerEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPdfPerEmail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPdfPerEmail.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.buttonPdfPerEmail.Location = new System.Drawing.Point(503, 599);
			this.buttonPdfPerEmail.Name = "buttonPdfPerEmail";
			this.buttonPdfPerEmail.Size = new System.Drawing.Size(110, 28);
			this.buttonPdfPerEmail.TabIndex = 67;
			this.buttonPdfPerEmail.Text = TextResources.GetText(7499, "PDF per &Email");
			this.buttonPdfPerEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonPdfPerEmail.Click += new System.EventHandler(this.buttonPdfPerEmail_Click);
			// 
			// FormScheduleList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(866, 637);
			this.Controls.Add(this.buttonReportPrint);
			this.Controls.Add(this.buttonPdfPerEmail);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.groupBoxFilter);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDeleteSchedule);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonAddSchedule);
			this.Controls.Add(this.olvScheduleList);
			this.Controls.Add(this.textBoxSearch);
			this.MinimumSize = new System.Drawing.Size(800, 400);
			this.Name = "FormScheduleList";
			this.Text = TextResources.GetText(7572, "Termine und Aufgaben");
			this.Load += new System.EventHandler(this.FormScheduleList_Load);
			this.groupBoxFilter.ResumeLayout(false);
			this.groupBoxFilter.PerformLayout();
			this.flowLayoutPanelTaskStatus.ResumeLayout(false);
			this.flowLayoutPanelTaskStatus.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.flowLayoutPanelEntities.ResumeLayout(false);
			this.flowLayoutPanelEntities.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvScheduleList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DradeVik.Windows.Forms.Controls.ObjectListView olvScheduleList;
		private System.Windows.Forms.Button buttonAddSchedule;
		private System.Windows.Forms.Button btnDeleteSchedule;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnOk;
		private DradeVik.Windows.Forms.Controls.ImageComboBox comboBoxCategories;
		private System.Windows.Forms.LinkLabel linkLabelManageCategories;
		private System.Windows.Forms.DateTimePicker dateTimePickerStart;
		private System.Windows.Forms.DateTimePicker dateTimePickerStop;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.Label labelFrom;
		private System.Windows.Forms.RadioButton radioButtonTask;
		private System.Windows.Forms.RadioButton radioButtonAppointment;
		private System.Windows.Forms.GroupBox groupBoxFilter;
		private System.Windows.Forms.LinkLabel linkLabelUser;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelEntities;
		private System.Windows.Forms.Button buttonApplyFilter;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTaskStatus;
		private System.Windows.Forms.RadioButton radioButtonAllStatuses;
		private System.Windows.Forms.RadioButton radioButtonDone;
		private System.Windows.Forms.RadioButton radioButtonUndone;
		private System.Windows.Forms.RadioButton radioButtonAllTypes;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxShowInactive;
		private System.Windows.Forms.Label label_specialSearchDescription;
		private System.Windows.Forms.Button buttonReportPrint;
		private System.Windows.Forms.Button buttonPdfPerEmail;
		private System.Windows.Forms.CheckBox checkBoxShowAllBKFQ;
	}
}
