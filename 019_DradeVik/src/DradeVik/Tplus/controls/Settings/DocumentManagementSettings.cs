/*
 * Edits the document storage settings held in MainProperties.GSetting.PaneDocumentManagement.
 * LoadSettings copies the stored values into the controls, and the CheckedChanged handlers keep
 * the dependent controls enabled to match. SaveSettings writes the controls back, but keeps the
 * stored size when the text is not a number and keeps the stored unit when no unit is selected.
 * PaneActivated decides whether the two database buttons can be used, and their handlers ask for a
 * Yes before calling DocumentLoader.
 */
using DradeVik.Tplus.Factories;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using TachoPlus.Properties;

namespace DradeVik.Tplus.controls.Settings
{
	public class DocumentManagementSettings : PropertyPane, ISettings
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox_General;
		private CheckBox checkBox_documentsSupportEnabled;
		private GroupBox groupBox_fileOptions;
		private FlowLayoutPanel flowLayoutPanel2;
		private Label label_maxFileSize;
		private TextBox textBox_documentsMaxFileSize;
		private ComboBox comboBox_documentsMaxFileSizeType;
		private FlowLayoutPanel flowLayoutPanel1;
		private RadioButton radioButton_documentsUseFileTypeBlacklist;
		private TextBox textBox_documentsFileTypesBlacklist;
		private RadioButton radioButton_documentsUseFileTypeWhitelist;
		private TextBox textBox_documentsFileTypesWhitelist;
		private TableLayoutPanel tableLayoutPanel1;
		private Button button_deleteAllDocuments;
		private Button button_restoreDefaultGroups;

		public DocumentManagementSettings()
		{
			InitializeComponent();
		}

		public void LoadSettings()
		{
			this.checkBox_documentsSupportEnabled.Checked = MainProperties.GSetting.PaneDocumentManagement.IsEnabled;
			// The group is enabled here directly because setting Checked raises CheckedChanged
			// only when the value changes, so the handler would not run if the stored value
			// matched the checkbox.
			this.groupBox_fileOptions.Enabled = MainProperties.GSetting.PaneDocumentManagement.IsEnabled;
			this.textBox_documentsMaxFileSize.Text = MainProperties.GSetting.PaneDocumentManagement.MaxFileSize.ToString();
			// Only "KB", "MB" or "GB" can be matched against the items added in
			// InitializeComponent. Any other stored string leaves no item selected, so
			// SaveSettings then keeps the stored unit.
			this.comboBox_documentsMaxFileSizeType.SelectedItem = MainProperties.GSetting.PaneDocumentManagement.MaxFileSizeType;
			this.radioButton_documentsUseFileTypeBlacklist.Checked = MainProperties.GSetting.PaneDocumentManagement.UseFileTypeBlacklist;
			this.radioButton_documentsUseFileTypeWhitelist.Checked = MainProperties.GSetting.PaneDocumentManagement.UseFileTypeWhitelist;
			this.textBox_documentsFileTypesBlacklist.Text = MainProperties.GSetting.PaneDocumentManagement.FileTypeBlacklist;
			this.textBox_documentsFileTypesWhitelist.Text = MainProperties.GSetting.PaneDocumentManagement.FileTypeWhitelist;
		}

		public void HidePaneNodes()
		{
		}

		public void PaneActivated()
		{
			// The chained assignment works out the condition once and gives it to all four
			// properties. It is true when the licence is not enterprise, or when it is enterprise
			// and the user has the DocumentsDelete role. Both buttons start disabled in
			// InitializeComponent until this runs.
			this.button_deleteAllDocuments.Visible = this.button_deleteAllDocuments.Enabled = this.button_restoreDefaultGroups.Enabled = this.button_restoreDefaultGroups.Visible = (TachoPlus.Licensing.LicenceFlags.IsEnterprise && TachoPlus.SharedControls.Credential.Check(Tplus.Credentials.Role.DocumentsDelete)) || !TachoPlus.Licensing.LicenceFlags.IsEnterprise;
		}

		public bool ValidateEntries()
		{
			// Every entry is accepted here. SaveSettings skips a size it cannot parse instead of
			// rejecting it.
			return true;
		}

		public void SaveSettings()
		{
			MainProperties.GSetting.PaneDocumentManagement.IsEnabled = this.checkBox_documentsSupportEnabled.Checked;
			int maxFileSize;
			// For example, "250" stores 250, while "12.5" or an empty box fails to parse and
			// leaves the previous MaxFileSize in place.
			if (int.TryParse(this.textBox_documentsMaxFileSize.Text, out maxFileSize))
			{
				MainProperties.GSetting.PaneDocumentManagement.MaxFileSize = maxFileSize;
			}
			if (this.comboBox_documentsMaxFileSizeType.SelectedItem != null)
			{
				MainProperties.GSetting.PaneDocumentManagement.MaxFileSizeType = this.comboBox_documentsMaxFileSizeType.SelectedItem.ToString();
			}
			MainProperties.GSetting.PaneDocumentManagement.UseFileTypeBlacklist = this.radioButton_documentsUseFileTypeBlacklist.Checked;
			MainProperties.GSetting.PaneDocumentManagement.UseFileTypeWhitelist = this.radioButton_documentsUseFileTypeWhitelist.Checked;
			MainProperties.GSetting.PaneDocumentManagement.FileTypeBlacklist = this.textBox_documentsFileTypesBlacklist.Text;
			MainProperties.GSetting.PaneDocumentManagement.FileTypeWhitelist = this.textBox_documentsFileTypesWhitelist.Text;
		}

		private void checkBox_documentsSupportEnabled_CheckedChanged(object sender, EventArgs e)
		{
			this.groupBox_fileOptions.Enabled = this.checkBox_documentsSupportEnabled.Checked;
		}

		/// <summary>
		/// Both radio buttons share this handler, and it fires for the one being cleared as well as
		/// the one being checked. It sets both text boxes each time so that only the chosen list
		/// can be edited.
		/// </summary>
		private void radioButton_documentsUseBlackOrWhitelist_CheckedChanged(object sender, EventArgs e)
		{
			this.textBox_documentsFileTypesBlacklist.Enabled = this.radioButton_documentsUseFileTypeBlacklist.Checked;
			this.textBox_documentsFileTypesWhitelist.Enabled = this.radioButton_documentsUseFileTypeWhitelist.Checked;
		}

		private async void button_deleteAllDocuments_Click(object sender, EventArgs e)
		{
			// Any answer other than Yes stops the deletion.
			if (System.Windows.Forms.MessageBox.Show(base.ParentForm, TextResources.GetText(8693, "Wollen Sie wirklich alle Dokument löschen?") + "\n" + TextResources.GetText(8694, "Dieser Vorgang kann nicht rückkgängig gemacht werden"), TextResources.GetText(8695, "Alle Dokumente löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				return;
			}
			// The await resumes on the UI thread, so the message that follows shows only after the
			// deletion task has finished.
			await new DocumentLoader(MainProperties.ConnectionString, null, null).DeleteAllDocuments();
			System.Windows.Forms.MessageBox.Show(TextResources.GetText(8985, "Dokumente wurden gelöscht"));
		}

		private async void button_restoreDefaultGroups_Click(object sender, EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(base.ParentForm, TextResources.GetText(8986, "Wollen Sie die Standardgruppen wiederherstellen?") + "\n" + TextResources.GetText(8987, "Bisherige Gruppen bleiben bestehen."), TextResources.GetText(8988, "Standardgruppen wiederherstellen"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			{
				return;
			}
			// The button stays disabled while the restore runs, so it cannot be clicked again
			// until the awaited call returns.
			button_restoreDefaultGroups.Enabled = false;
			await new DocumentLoader(MainProperties.ConnectionString, null, null).RestoreDefaults(null);
			button_restoreDefaultGroups.Enabled = true;
			System.Windows.Forms.MessageBox.Show(TextResources.GetText(8989, "Standardgruppen wurden wiederhergestellt"));
		}

		protected override void Dispose(bool disposing)
		{
			// Child components are disposed only on an explicit Dispose, not on the finaliser
			// path.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a one-column table with the general group in row 0, the file options and the
		/// restore button, and the delete button in row 3. It also wires up the change and click
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox_fileOptions = new GroupBox();
			flowLayoutPanel2 = new FlowLayoutPanel();
			label_maxFileSize = new Label();
			textBox_documentsMaxFileSize = new TextBox();
			comboBox_documentsMaxFileSizeType = new ComboBox();
			radioButton_documentsUseFileTypeBlacklist = new RadioButton();
			textBox_documentsFileTypesBlacklist = new TextBox();
			radioButton_documentsUseFileTypeWhitelist = new RadioButton();
			textBox_documentsFileTypesWhitelist = new TextBox();
			groupBox_General = new GroupBox();
			flowLayoutPanel1 = new FlowLayoutPanel();
			checkBox_documentsSupportEnabled = new CheckBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			button_restoreDefaultGroups = new Button();
			button_deleteAllDocuments = new Button();
			groupBox_fileOptions.SuspendLayout();
			flowLayoutPanel2.SuspendLayout();
			groupBox_General.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			base.SuspendLayout();
			groupBox_fileOptions.Controls.Add(flowLayoutPanel2);
			groupBox_fileOptions.Dock = DockStyle.Top;
			groupBox_fileOptions.Location = new System.Drawing.Point(3, 51);
			groupBox_fileOptions.Name = "groupBox_fileOptions";
			groupBox_fileOptions.Size = new System.Drawing.Size(346, 100);
			groupBox_fileOptions.TabIndex = 1;
			groupBox_fileOptions.TabStop = false;
			groupBox_fileOptions.Text = TextResources.GetText(8697, "Dateioptionen");
			flowLayoutPanel2.Controls.Add(label_maxFileSize);
			flowLayoutPanel2.Controls.Add(textBox_documentsMaxFileSize);
			flowLayoutPanel2.Controls.Add(comboBox_documentsMaxFileSizeType);
			flowLayoutPanel2.Controls.Add(radioButton_documentsUseFileTypeBlacklist);
			flowLayoutPanel2.Controls.Add(textBox_documentsFileTypesBlacklist);
			flowLayoutPanel2.Controls.Add(radioButton_documentsUseFileTypeWhitelist);
			flowLayoutPanel2.Controls.Add(textBox_documentsFileTypesWhitelist);
			flowLayoutPanel2.Dock = DockStyle.Fill;
			flowLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			flowLayoutPanel2.Name = "flowLayoutPanel2";
			flowLayoutPanel2.Size = new System.Drawing.Size(340, 81);
			flowLayoutPanel2.TabIndex = 0;
			label_maxFileSize.AutoSize = true;
			label_maxFileSize.Location = new System.Drawing.Point(3, 6);
			label_maxFileSize.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			label_maxFileSize.Name = "label_maxFileSize";
			label_maxFileSize.Size = new System.Drawing.Size(113, 13);
			label_maxFileSize.TabIndex = 0;
			label_maxFileSize.Text = TextResources.GetText(8698, "Maximale Dateigrösse:");
			textBox_documentsMaxFileSize.Location = new System.Drawing.Point(122, 3);
			textBox_documentsMaxFileSize.Name = "textBox_documentsMaxFileSize";
			textBox_documentsMaxFileSize.Size = new System.Drawing.Size(60, 20);
			textBox_documentsMaxFileSize.TabIndex = 1;
			flowLayoutPanel2.SetFlowBreak(comboBox_documentsMaxFileSizeType, true);
			comboBox_documentsMaxFileSizeType.FormattingEnabled = true;
			comboBox_documentsMaxFileSizeType.Items.AddRange(new object[3]
			{
				"KB",
				"MB",
				"GB"
			});
			comboBox_documentsMaxFileSizeType.Location = new System.Drawing.Point(188, 3);
			comboBox_documentsMaxFileSizeType.Name = "comboBox_documentsMaxFileSizeType";
			comboBox_documentsMaxFileSizeType.Size = new System.Drawing.Size(57, 21);
			comboBox_documentsMaxFileSizeType.TabIndex = 2;
			radioButton_documentsUseFileTypeBlacklist.AutoSize = true;
			radioButton_documentsUseFileTypeBlacklist.Location = new System.Drawing.Point(3, 30);
			radioButton_documentsUseFileTypeBlacklist.Name = "radioButton_documentsUseFileTypeBlacklist";
			radioButton_documentsUseFileTypeBlacklist.Size = new System.Drawing.Size(131, 17);
			radioButton_documentsUseFileTypeBlacklist.TabIndex = 3;
			radioButton_documentsUseFileTypeBlacklist.TabStop = true;
			radioButton_documentsUseFileTypeBlacklist.Text = TextResources.GetText(8699, "Verbotene Dateitypen:");
			radioButton_documentsUseFileTypeBlacklist.UseVisualStyleBackColor = true;
			radioButton_documentsUseFileTypeBlacklist.CheckedChanged += radioButton_documentsUseBlackOrWhitelist_CheckedChanged;
			flowLayoutPanel2.SetFlowBreak(textBox_documentsFileTypesBlacklist, true);
			textBox_documentsFileTypesBlacklist.Location = new System.Drawing.Point(140, 30);
			textBox_documentsFileTypesBlacklist.Name = "textBox_documentsFileTypesBlacklist";
			textBox_documentsFileTypesBlacklist.Size = new System.Drawing.Size(177, 20);
			textBox_documentsFileTypesBlacklist.TabIndex = 4;
			radioButton_documentsUseFileTypeWhitelist.AutoSize = true;
			radioButton_documentsUseFileTypeWhitelist.Location = new System.Drawing.Point(3, 56);
			radioButton_documentsUseFileTypeWhitelist.Margin = new System.Windows.Forms.Padding(3, 3, 13, 3);
			radioButton_documentsUseFileTypeWhitelist.Name = "radioButton_documentsUseFileTypeWhitelist";
			radioButton_documentsUseFileTypeWhitelist.Size = new System.Drawing.Size(121, 17);
			radioButton_documentsUseFileTypeWhitelist.TabIndex = 5;
			radioButton_documentsUseFileTypeWhitelist.TabStop = true;
			radioButton_documentsUseFileTypeWhitelist.Text = TextResources.GetText(8700, "Erlaubte Dateitypen:");
			radioButton_documentsUseFileTypeWhitelist.UseVisualStyleBackColor = true;
			radioButton_documentsUseFileTypeWhitelist.CheckedChanged += radioButton_documentsUseBlackOrWhitelist_CheckedChanged;
			textBox_documentsFileTypesWhitelist.Dock = DockStyle.Top;
			flowLayoutPanel2.SetFlowBreak(textBox_documentsFileTypesWhitelist, true);
			textBox_documentsFileTypesWhitelist.Location = new System.Drawing.Point(140, 56);
			textBox_documentsFileTypesWhitelist.Name = "textBox_documentsFileTypesWhitelist";
			textBox_documentsFileTypesWhitelist.Size = new System.Drawing.Size(177, 20);
			textBox_documentsFileTypesWhitelist.TabIndex = 6;
			groupBox_General.AutoSize = true;
			groupBox_General.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			groupBox_General.Controls.Add(flowLayoutPanel1);
			groupBox_General.Dock = DockStyle.Top;
			groupBox_General.Location = new System.Drawing.Point(3, 3);
			groupBox_General.Name = "groupBox_General";
			groupBox_General.Size = new System.Drawing.Size(346, 42);
			groupBox_General.TabIndex = 0;
			groupBox_General.TabStop = false;
			groupBox_General.Text = TextResources.GetText(8701, "Allgemeine Optionen");
			flowLayoutPanel1.AutoSize = true;
			flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			flowLayoutPanel1.Controls.Add(checkBox_documentsSupportEnabled);
			flowLayoutPanel1.Dock = DockStyle.Top;
			flowLayoutPanel1.Location = new System.Drawing.Point(3, 16);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new System.Drawing.Size(340, 23);
			flowLayoutPanel1.TabIndex = 0;
			checkBox_documentsSupportEnabled.AutoSize = true;
			checkBox_documentsSupportEnabled.Location = new System.Drawing.Point(3, 3);
			checkBox_documentsSupportEnabled.Name = "checkBox_documentsSupportEnabled";
			checkBox_documentsSupportEnabled.Size = new System.Drawing.Size(179, 17);
			checkBox_documentsSupportEnabled.TabIndex = 0;
			checkBox_documentsSupportEnabled.Text = TextResources.GetText(8702, "Dokumentenverwaltung aktiviert");
			checkBox_documentsSupportEnabled.UseVisualStyleBackColor = true;
			checkBox_documentsSupportEnabled.CheckedChanged += checkBox_documentsSupportEnabled_CheckedChanged;
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.Controls.Add(button_restoreDefaultGroups, 0, 1);
			tableLayoutPanel1.Controls.Add(groupBox_General, 0, 0);
			tableLayoutPanel1.Controls.Add(groupBox_fileOptions, 0, 1);
			tableLayoutPanel1.Controls.Add(button_deleteAllDocuments, 0, 3);
			tableLayoutPanel1.Dock = DockStyle.Top;
			tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 4;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(352, 212);
			tableLayoutPanel1.TabIndex = 2;
			button_restoreDefaultGroups.Dock = DockStyle.Fill;
			button_restoreDefaultGroups.Enabled = false;
			button_restoreDefaultGroups.ForeColor = Color.Black;
			button_restoreDefaultGroups.Location = new System.Drawing.Point(3, 157);
			button_restoreDefaultGroups.Name = "button_restoreDefaultGroups";
			button_restoreDefaultGroups.Size = new System.Drawing.Size(346, 23);
			button_restoreDefaultGroups.TabIndex = 3;
			button_restoreDefaultGroups.Text = TextResources.GetText(8963, "Standard-Gruppen und Typen wiederherstellen");
			button_restoreDefaultGroups.UseVisualStyleBackColor = true;
			button_restoreDefaultGroups.Click += button_restoreDefaultGroups_Click;
			button_deleteAllDocuments.Dock = DockStyle.Fill;
			button_deleteAllDocuments.Enabled = false;
			button_deleteAllDocuments.ForeColor = Color.Red;
			button_deleteAllDocuments.Location = new System.Drawing.Point(3, 186);
			button_deleteAllDocuments.Name = "button_deleteAllDocuments";
			button_deleteAllDocuments.Size = new System.Drawing.Size(346, 23);
			button_deleteAllDocuments.TabIndex = 2;
			button_deleteAllDocuments.Text = TextResources.GetText(8695, "Alle Dokumente löschen");
			button_deleteAllDocuments.UseVisualStyleBackColor = true;
			button_deleteAllDocuments.Click += button_deleteAllDocuments_Click;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = true;
			AutoSize = true;
			base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			base.Controls.Add(tableLayoutPanel1);
			MinimumSize = new System.Drawing.Size(365, 0);
			base.Name = "DocumentManagementSettings";
			base.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			base.Size = new System.Drawing.Size(365, 218);
			groupBox_fileOptions.ResumeLayout(false);
			flowLayoutPanel2.ResumeLayout(false);
			flowLayoutPanel2.PerformLayout();
			groupBox_General.ResumeLayout(false);
			groupBox_General.PerformLayout();
			flowLayoutPanel1.ResumeLayout(false);
			flowLayoutPanel1.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
