using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Forms
{
    partial class DbDriverFreezeForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBox_Update;
        private System.Windows.Forms.Label label_comment;
        private System.Windows.Forms.TextBox textBox_Comment;
        private System.Windows.Forms.Button button_apply;
        private System.Windows.Forms.Button button_end;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePickerFreezeUpTo;
        private System.Windows.Forms.Label label_Progress;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbDriverFreezeForm));
            this.checkBox_Update = new System.Windows.Forms.CheckBox();
            this.label_comment = new System.Windows.Forms.Label();
            this.textBox_Comment = new System.Windows.Forms.TextBox();
            this.button_apply = new System.Windows.Forms.Button();
            this.button_end = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerFreezeUpTo = new System.Windows.Forms.DateTimePicker();
            this.label_Progress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBox_Update
            // 
            this.checkBox_Update.AutoSize = true;
            this.checkBox_Update.Checked = true;
            this.checkBox_Update.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Update.Location = new System.Drawing.Point(15, 47);
            this.checkBox_Update.Name = "checkBox_Update";
            this.checkBox_Update.Size = new System.Drawing.Size(149, 11);
            this.checkBox_Update.TabIndex = 3;
            this.checkBox_Update.Text = TextResources.GetText(8598, "Vor dem Fixieren Saldowerte aktualisieren");
            this.checkBox_Update.UseVisualStyleBackColor = true;
            this.checkBox_Update.CheckedChanged += new System.EventHandler(this.checkBox_Update_CheckedChanged);
            // 
            // label_comment
            // 
            this.label_comment.AutoSize = true;
            this.label_comment.Location = new System.Drawing.Point(9, 74);
            this.label_comment.Name = "label_comment";
            this.label_comment.Size = new System.Drawing.Size(73, 13);
            this.label_comment.TabIndex = 47;
            this.label_comment.Text = TextResources.GetText(355, "Bemerkungen");
            // 
            // textBox_Comment
            // 
            this.textBox_Comment.Location = new System.Drawing.Point(12, 90);
            this.textBox_Comment.Name = "textBox_Comment";
            this.textBox_Comment.Size = new System.Drawing.Size(332, 20);
            this.textBox_Comment.TabIndex = 4;
            this.textBox_Comment.TextChanged += new System.EventHandler(this.textBox_Comment_TextChanged);
            // 
            // button_apply
            // 
            this.button_apply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_apply.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_apply.Image = (System.Drawing.Image)resources.GetObject("button_apply.Image");
            this.button_apply.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_apply.Location = new System.Drawing.Point(134, 159);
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
            this.button_end.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_end.AutoEllipsis = true;
            this.button_end.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_end.Image = (System.Drawing.Image)resources.GetObject("button_end.Image");
            this.button_end.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_end.Location = new System.Drawing.Point(242, 159);
            this.button_end.Name = "button_end";
            this.button_end.Size = new System.Drawing.Size(102, 28);
            this.button_end.TabIndex = 25;
            this.button_end.Text = TextResources.GetText(8461, "Schließen");
            this.button_end.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_end.UseVisualStyleBackColor = true;
            this.button_end.Click += new System.EventHandler(this.button_end_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar1.Location = new System.Drawing.Point(12, 125);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(332, 23);
            this.progressBar1.TabIndex = 33;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 20);
            this.label1.TabIndex = 43;
            this.label1.Text = TextResources.GetText(8599, "Fixieren bis und mit dem:");
            // 
            // dateTimePickerFreezeUpTo
            // 
            this.dateTimePickerFreezeUpTo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.dateTimePickerFreezeUpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFreezeUpTo.Location = new System.Drawing.Point(217, 11);
            this.dateTimePickerFreezeUpTo.Name = "dateTimePickerFreezeUpTo";
            this.dateTimePickerFreezeUpTo.ShowCheckBox = true;
            this.dateTimePickerFreezeUpTo.Size = new System.Drawing.Size(127, 20);
            this.dateTimePickerFreezeUpTo.TabIndex = 48;
            this.dateTimePickerFreezeUpTo.Tag = "global";
            this.dateTimePickerFreezeUpTo.Value = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dateTimePickerFreezeUpTo.ValueChanged += new System.EventHandler(this.dateTimePickerFreezeUpTo_ValueChanged);
            // 
            // label_Progress
            // 
            this.label_Progress.BackColor = System.Drawing.SystemColors.Control;
            this.label_Progress.Location = new System.Drawing.Point(9, 167);
            this.label_Progress.Name = "label_Progress";
            this.label_Progress.Size = new System.Drawing.Size(117, 20);
            this.label_Progress.TabIndex = 49;
            // 
            // DbDriverFreezeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 199);
            this.Controls.Add(this.label_Progress);
            this.Controls.Add(this.dateTimePickerFreezeUpTo);
            this.Controls.Add(this.label_comment);
            this.Controls.Add(this.textBox_Comment);
            this.Controls.Add(this.checkBox_Update);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button_apply);
            this.Controls.Add(this.button_end);
            this.MinimumSize = new System.Drawing.Size(372, 238);
            this.Name = "DbDriverFreezeForm";
            this.Text = TextResources.GetText(7443, "Abrechnungsbeginn setzen");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DbSaldoFreezeForm_FormClosing);
            this.Load += new System.EventHandler(this.DbSaldoFreezeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
