using System;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Forms
{
    partial class DbSaldoFreezeForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox_groups = new DradeVik.Windows.Forms.Controls.ComboBoxToolTip();
            this.label_groups = new System.Windows.Forms.Label();
            this.checkBox_useSnapshotInit = new System.Windows.Forms.CheckBox();
            this.checkBox_saveSnapshotOnly = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_StartCalc = new System.Windows.Forms.DateTimePicker();
            this.groupBox_action = new System.Windows.Forms.GroupBox();
            this.label_comment = new System.Windows.Forms.Label();
            this.textBox_Comment = new System.Windows.Forms.TextBox();
            this.checkBox_updateDriverSaldo = new System.Windows.Forms.CheckBox();
            this.checkBox_skipDriversWithLaterFreeze = new System.Windows.Forms.CheckBox();
            this.groupBox_snapshotSelector = new System.Windows.Forms.GroupBox();
            this.dbActivitySnapshotSelectorControl1 = new TachoPlus.DbConfigLib.Controls.DbActivitySnapshotSelectorControl();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_apply = new System.Windows.Forms.Button();
            this.button_end = new System.Windows.Forms.Button();
            this.groupBox_action.SuspendLayout();
            this.groupBox_snapshotSelector.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox_groups
            // 
            this.comboBox_groups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_groups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_groups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_groups.FormattingEnabled = true;
            this.comboBox_groups.Location = new System.Drawing.Point(12, 28);
            this.comboBox_groups.Name = "comboBox_groups";
            this.comboBox_groups.Size = new System.Drawing.Size(332, 21);
            this.comboBox_groups.TabIndex = 1;
            this.comboBox_groups.ToolTipAlignRight = false;
            this.comboBox_groups.SelectedIndexChanged += new System.EventHandler(this.comboBox_groups_SelectedIndexChanged);
            // 
            // label_groups
            // 
            this.label_groups.AutoSize = true;
            this.label_groups.BackColor = System.Drawing.Color.Transparent;
            this.label_groups.Enabled = false;
            this.label_groups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_groups.Location = new System.Drawing.Point(9, 8);
            this.label_groups.Name = "label_groups";
            this.label_groups.Size = new System.Drawing.Size(99, 13);
            this.label_groups.TabIndex = 40;
            this.label_groups.Text = TextResources.GetText(7350, "Gruppe auswählen:");
            // 
            // checkBox_useSnapshotInit
            // 
            this.checkBox_useSnapshotInit.AutoSize = true;
            this.checkBox_useSnapshotInit.Location = new System.Drawing.Point(18, 231);
            this.checkBox_useSnapshotInit.Name = "checkBox_useSnapshotInit";
            this.checkBox_useSnapshotInit.Size = new System.Drawing.Size(292, 17);
            this.checkBox_useSnapshotInit.TabIndex = 5;
            this.checkBox_useSnapshotInit.Text = TextResources.GetText(7351, "Anfangswerte aus einer früheren Sicherung übernehmen");
            this.checkBox_useSnapshotInit.UseVisualStyleBackColor = true;
            this.checkBox_useSnapshotInit.CheckedChanged += new System.EventHandler(this.checkBox_useSnapshotInit_CheckedChanged);
            // 
            // checkBox_saveSnapshotOnly
            // 
            this.checkBox_saveSnapshotOnly.AutoSize = true;
            this.checkBox_saveSnapshotOnly.Location = new System.Drawing.Point(6, 43);
            this.checkBox_saveSnapshotOnly.Name = "checkBox_saveSnapshotOnly";
            this.checkBox_saveSnapshotOnly.Size = new System.Drawing.Size(241, 17);
            this.checkBox_saveSnapshotOnly.TabIndex = 3;
            this.checkBox_saveSnapshotOnly.Text = TextResources.GetText(7352, "Nicht fixieren, nur aktuelle Saldowerte sichern");
            this.checkBox_saveSnapshotOnly.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 13);
            this.label1.TabIndex = 43;
            this.label1.Text = TextResources.GetText(7353, "Aktuelle Saldowerte übernehmen per:");
            // 
            // dateTimePicker_StartCalc
            // 
            this.dateTimePicker_StartCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePicker_StartCalc.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_StartCalc.Location = new System.Drawing.Point(224, 16);
            this.dateTimePicker_StartCalc.Name = "dateTimePicker_StartCalc";
            this.dateTimePicker_StartCalc.Size = new System.Drawing.Size(102, 20);
            this.dateTimePicker_StartCalc.TabIndex = 2;
            this.dateTimePicker_StartCalc.Tag = "global";
            this.dateTimePicker_StartCalc.Value = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            // 
            // groupBox_action
            // 
            this.groupBox_action.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_action.Controls.Add(this.label_comment);
            this.groupBox_action.Controls.Add(this.textBox_Comment);
            this.groupBox_action.Controls.Add(this.checkBox_saveSnapshotOnly);
            this.groupBox_action.Controls.Add(this.label1);
            this.groupBox_action.Controls.Add(this.dateTimePicker_StartCalc);
            this.groupBox_action.Location = new System.Drawing.Point(12, 101);
            this.groupBox_action.Name = "groupBox_action";
            this.groupBox_action.Size = new System.Drawing.Size(332, 116);
            this.groupBox_action.TabIndex = 45;
            this.groupBox_action.TabStop = false;
            // 
            // label_comment
            // 
            this.label_comment.AutoSize = true;
            this.label_comment.Location = new System.Drawing.Point(6, 72);
            this.label_comment.Name = "label_comment";
            this.label_comment.Size = new System.Drawing.Size(73, 13);
            this.label_comment.TabIndex = 47;
            this.label_comment.Text = TextResources.GetText(355, "Bemerkungen");
            // 
            // textBox_Comment
            // 
            this.textBox_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Comment.Location = new System.Drawing.Point(6, 90);
            this.textBox_Comment.Name = "textBox_Comment";
            this.textBox_Comment.Size = new System.Drawing.Size(320, 20);
            this.textBox_Comment.TabIndex = 4;
            // 
            // checkBox_updateDriverSaldo
            // 
            this.checkBox_updateDriverSaldo.AutoSize = true;
            this.checkBox_updateDriverSaldo.Location = new System.Drawing.Point(18, 55);
            this.checkBox_updateDriverSaldo.Name = "checkBox_updateDriverSaldo";
            this.checkBox_updateDriverSaldo.Size = new System.Drawing.Size(164, 17);
            this.checkBox_updateDriverSaldo.TabIndex = 8;
            this.checkBox_updateDriverSaldo.Text = TextResources.GetText(7320, "Vorgängig Saldo aktualiseren");
            this.checkBox_updateDriverSaldo.UseVisualStyleBackColor = true;
            this.checkBox_updateDriverSaldo.Visible = false;
            // 
            // checkBox_skipDriversWithLaterFreeze
            // 
            this.checkBox_skipDriversWithLaterFreeze.AutoSize = true;
            this.checkBox_skipDriversWithLaterFreeze.Checked = true;
            this.checkBox_skipDriversWithLaterFreeze.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_skipDriversWithLaterFreeze.Location = new System.Drawing.Point(18, 78);
            this.checkBox_skipDriversWithLaterFreeze.Name = "checkBox_skipDriversWithLaterFreeze";
            this.checkBox_skipDriversWithLaterFreeze.Size = new System.Drawing.Size(281, 17);
            this.checkBox_skipDriversWithLaterFreeze.TabIndex = 9;
            this.checkBox_skipDriversWithLaterFreeze.Text = TextResources.GetText(7354, "Fahrer mit bestehnder späteren Fixierung überspringen");
            this.checkBox_skipDriversWithLaterFreeze.UseVisualStyleBackColor = true;
            this.checkBox_skipDriversWithLaterFreeze.CheckedChanged += new System.EventHandler(this.checkBox_skipDriversWithLaterFreeze_CheckedChanged);
            // 
            // groupBox_snapshotSelector
            // 
            this.groupBox_snapshotSelector.Controls.Add(this.dbActivitySnapshotSelectorControl1);
            this.groupBox_snapshotSelector.Location = new System.Drawing.Point(12, 246);
            this.groupBox_snapshotSelector.Name = "groupBox_snapshotSelector";
            this.groupBox_snapshotSelector.Size = new System.Drawing.Size(332, 108);
            this.groupBox_snapshotSelector.TabIndex = 46;
            this.groupBox_snapshotSelector.TabStop = false;
            // 
            // dbActivitySnapshotSelectorControl1
            // 
            this.dbActivitySnapshotSelectorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dbActivitySnapshotSelectorControl1.Location = new System.Drawing.Point(0, 8);
            this.dbActivitySnapshotSelectorControl1.Name = "dbActivitySnapshotSelectorControl1";
            this.dbActivitySnapshotSelectorControl1.Size = new System.Drawing.Size(330, 94);
            this.dbActivitySnapshotSelectorControl1.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 364);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(332, 23);
            this.progressBar1.TabIndex = 33;
            // 
            // button_apply
            // 
            this.button_apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_apply.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_apply.Image = global::DradeVik.Resources.ResourceTPlusV3.ok_20;
            this.button_apply.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_apply.Location = new System.Drawing.Point(134, 398);
            this.button_apply.Name = "button_apply";
            this.button_apply.Size = new System.Drawing.Size(102, 28);
            this.button_apply.TabIndex = 24;
            this.button_apply.Text = TextResources.GetText(1478, "Ausführen");
            this.button_apply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_apply.UseVisualStyleBackColor = true;
            this.button_apply.Click += new System.EventHandler(this.button_apply_Click);
            // 
            // button_end
            // 
            this.button_end.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_end.AutoEllipsis = true;
            this.button_end.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_end.Image = global::DradeVik.Resources.ResourceTPlusV3.abbrechen_20;
            this.button_end.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_end.Location = new System.Drawing.Point(242, 398);
            this.button_end.Name = "button_end";
            this.button_end.Size = new System.Drawing.Size(102, 28);
            this.button_end.TabIndex = 25;
            this.button_end.Text = TextResources.GetText(525, "Schließen");
            this.button_end.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_end.UseVisualStyleBackColor = true;
            this.button_end.Click += new System.EventHandler(this.button_end_Click);
            // 
            // DbSaldoFreezeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 438);
            this.Controls.Add(this.groupBox_snapshotSelector);
            this.Controls.Add(this.checkBox_useSnapshotInit);
            this.Controls.Add(this.groupBox_action);
            this.Controls.Add(this.checkBox_skipDriversWithLaterFreeze);
            this.Controls.Add(this.comboBox_groups);
            this.Controls.Add(this.checkBox_updateDriverSaldo);
            this.Controls.Add(this.label_groups);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button_apply);
            this.Controls.Add(this.button_end);
            this.MinimumSize = new System.Drawing.Size(372, 477);
            this.Name = "DbSaldoFreezeForm";
            this.Text = TextResources.GetText(7348, "Vorberechnete Saldowerte Fixieren");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DbSaldoFreezeForm_FormClosing);
            this.Load += new System.EventHandler(this.DbSaldoFreezeForm_Load);
            this.groupBox_action.ResumeLayout(false);
            this.groupBox_action.PerformLayout();
            this.groupBox_snapshotSelector.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DradeVik.Windows.Forms.Controls.ComboBoxToolTip comboBox_groups;
        private System.Windows.Forms.Label label_groups;
        private System.Windows.Forms.CheckBox checkBox_useSnapshotInit;
        private System.Windows.Forms.CheckBox checkBox_saveSnapshotOnly;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_StartCalc;
        private System.Windows.Forms.GroupBox groupBox_action;
        private System.Windows.Forms.Label label_comment;
        private System.Windows.Forms.TextBox textBox_Comment;
        private System.Windows.Forms.CheckBox checkBox_updateDriverSaldo;
        private System.Windows.Forms.CheckBox checkBox_skipDriversWithLaterFreeze;
        private System.Windows.Forms.GroupBox groupBox_snapshotSelector;
        private Controls.DbActivitySnapshotSelectorControl dbActivitySnapshotSelectorControl1;
        private ProgressBar progressBar1;
        private Button button_apply;
        private Button button_end;
    }
}
