namespace TachoPlus.SharedControls.EmailControls
{
    partial class SendEmailControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelContents = new System.Windows.Forms.Panel();
            this.comboBoxLanguages = new System.Windows.Forms.ComboBox();
            this.groupBoxAttachments = new System.Windows.Forms.GroupBox();
            this.objectListViewAttachmentList = new DradeVik.Windows.Forms.Controls.ObjectListView();
            this.groupBoxSummaryEmail = new System.Windows.Forms.GroupBox();
            this.buttonSummaryEmail = new System.Windows.Forms.Button();
            this.textBoxSummaryEmailTo = new System.Windows.Forms.TextBox();
            this.objectListViewEntities = new DradeVik.Windows.Forms.Controls.ObjectListView();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonCc = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxZipFiles = new System.Windows.Forms.CheckBox();
            this.textBoxBody = new System.Windows.Forms.TextBox();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.textBoxCC = new System.Windows.Forms.TextBox();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.buttonTo = new System.Windows.Forms.Button();
            this.buttonFrom = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.linkLabelKeywords = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelContents.SuspendLayout();
            this.groupBoxAttachments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewAttachmentList)).BeginInit();
            this.groupBoxSummaryEmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewEntities)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.linkLabelKeywords);
            this.panelContents.Controls.Add(this.comboBoxLanguages);
            this.panelContents.Controls.Add(this.groupBoxAttachments);
            this.panelContents.Controls.Add(this.groupBoxSummaryEmail);
            this.panelContents.Controls.Add(this.objectListViewEntities);
            this.panelContents.Controls.Add(this.label2);
            this.panelContents.Controls.Add(this.buttonCc);
            this.panelContents.Controls.Add(this.label1);
            this.panelContents.Controls.Add(this.checkBoxZipFiles);
            this.panelContents.Controls.Add(this.textBoxBody);
            this.panelContents.Controls.Add(this.textBoxSubject);
            this.panelContents.Controls.Add(this.textBoxCC);
            this.panelContents.Controls.Add(this.textBoxFrom);
            this.panelContents.Controls.Add(this.buttonTo);
            this.panelContents.Controls.Add(this.buttonFrom);
            this.panelContents.Controls.Add(this.buttonSend);
            this.panelContents.Controls.Add(this.labelTitle);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(0, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new System.Drawing.Size(642, 514);
            this.panelContents.TabIndex = 0;
            // 
            // comboBoxLanguages
            // 
            this.comboBoxLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLanguages.FormattingEnabled = true;
            this.comboBoxLanguages.Location = new System.Drawing.Point(554, 271);
            this.comboBoxLanguages.Name = "comboBoxLanguages";
            this.comboBoxLanguages.Size = new System.Drawing.Size(76, 21);
            this.comboBoxLanguages.TabIndex = 21;
            // 
            // groupBoxAttachments
            // 
            this.groupBoxAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAttachments.Controls.Add(this.objectListViewAttachmentList);
            this.groupBoxAttachments.Location = new System.Drawing.Point(6, 424);
            this.groupBoxAttachments.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxAttachments.Name = "groupBoxAttachments";
            this.groupBoxAttachments.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxAttachments.Size = new System.Drawing.Size(630, 64);
            this.groupBoxAttachments.TabIndex = 20;
            this.groupBoxAttachments.TabStop = false;
            this.groupBoxAttachments.Text = DradeVik.Resources.TextResources.GetText(7682, "Anhängen");
            // 
            // objectListViewAttachmentList
            // 
            this.objectListViewAttachmentList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.objectListViewAttachmentList.BackColor = System.Drawing.SystemColors.Control;
            this.objectListViewAttachmentList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.objectListViewAttachmentList.CellEditUseWholeCell = false;
            this.objectListViewAttachmentList.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListViewAttachmentList.Location = new System.Drawing.Point(94, 13);
            this.objectListViewAttachmentList.Name = "objectListViewAttachmentList";
            this.objectListViewAttachmentList.Size = new System.Drawing.Size(530, 45);
            this.objectListViewAttachmentList.TabIndex = 19;
            this.objectListViewAttachmentList.UseCompatibleStateImageBehavior = false;
            this.objectListViewAttachmentList.View = System.Windows.Forms.View.Details;
            // 
            // groupBoxSummaryEmail
            // 
            this.groupBoxSummaryEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSummaryEmail.Controls.Add(this.buttonSummaryEmail);
            this.groupBoxSummaryEmail.Controls.Add(this.textBoxSummaryEmailTo);
            this.groupBoxSummaryEmail.Location = new System.Drawing.Point(6, 366);
            this.groupBoxSummaryEmail.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxSummaryEmail.Name = "groupBoxSummaryEmail";
            this.groupBoxSummaryEmail.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxSummaryEmail.Size = new System.Drawing.Size(630, 53);
            this.groupBoxSummaryEmail.TabIndex = 19;
            this.groupBoxSummaryEmail.TabStop = false;
            this.groupBoxSummaryEmail.Text = DradeVik.Resources.TextResources.GetText(7683, "Email mit allen Anhängen");
            // 
            // buttonSummaryEmail
            // 
            this.buttonSummaryEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSummaryEmail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSummaryEmail.Location = new System.Drawing.Point(8, 19);
            this.buttonSummaryEmail.Name = "buttonSummaryEmail";
            this.buttonSummaryEmail.Size = new System.Drawing.Size(70, 22);
            this.buttonSummaryEmail.TabIndex = 16;
            this.buttonSummaryEmail.Text = DradeVik.Resources.TextResources.GetText(7684, "An");
            this.buttonSummaryEmail.UseVisualStyleBackColor = true;
            this.buttonSummaryEmail.Click += new System.EventHandler(this.buttonSummaryEmail_Click);
            // 
            // textBoxSummaryEmailTo
            // 
            this.textBoxSummaryEmailTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSummaryEmailTo.Location = new System.Drawing.Point(94, 21);
            this.textBoxSummaryEmailTo.Name = "textBoxSummaryEmailTo";
            this.textBoxSummaryEmailTo.Size = new System.Drawing.Size(530, 20);
            this.textBoxSummaryEmailTo.TabIndex = 15;
            // 
            // objectListViewEntities
            // 
            this.objectListViewEntities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.objectListViewEntities.CellEditUseWholeCell = false;
            this.objectListViewEntities.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListViewEntities.FullRowSelect = true;
            this.objectListViewEntities.Location = new System.Drawing.Point(100, 77);
            this.objectListViewEntities.Name = "objectListViewEntities";
            this.objectListViewEntities.Size = new System.Drawing.Size(530, 161);
            this.objectListViewEntities.TabIndex = 18;
            this.objectListViewEntities.UseCompatibleStateImageBehavior = false;
            this.objectListViewEntities.View = System.Windows.Forms.View.Details;
            this.objectListViewEntities.ItemActivate += new System.EventHandler(this.objectListViewEntities_ItemActivate);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 300);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = DradeVik.Resources.TextResources.GetText(7685, "Nachricht");
            // 
            // buttonCc
            // 
            this.buttonCc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCc.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCc.Location = new System.Drawing.Point(17, 242);
            this.buttonCc.Name = "buttonCc";
            this.buttonCc.Size = new System.Drawing.Size(70, 23);
            this.buttonCc.TabIndex = 14;
            this.buttonCc.Text = DradeVik.Resources.TextResources.GetText(7686, "CC");
            this.buttonCc.UseVisualStyleBackColor = true;
            this.buttonCc.Click += new System.EventHandler(this.buttonCc_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 274);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = DradeVik.Resources.TextResources.GetText(7687, "Betreff");
            // 
            // checkBoxZipFiles
            // 
            this.checkBoxZipFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxZipFiles.AutoSize = true;
            this.checkBoxZipFiles.Location = new System.Drawing.Point(17, 494);
            this.checkBoxZipFiles.Name = "checkBoxZipFiles";
            this.checkBoxZipFiles.Size = new System.Drawing.Size(134, 17);
            this.checkBoxZipFiles.TabIndex = 10;
            this.checkBoxZipFiles.Text = DradeVik.Resources.TextResources.GetText(7688, "Anhänge komprimieren");
            this.checkBoxZipFiles.UseVisualStyleBackColor = true;
            // 
            // textBoxBody
            // 
            this.textBoxBody.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBody.Location = new System.Drawing.Point(100, 297);
            this.textBoxBody.Multiline = true;
            this.textBoxBody.Name = "textBoxBody";
            this.textBoxBody.Size = new System.Drawing.Size(530, 63);
            this.textBoxBody.TabIndex = 8;
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSubject.Location = new System.Drawing.Point(100, 271);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(448, 20);
            this.textBoxSubject.TabIndex = 7;
            // 
            // textBoxCC
            // 
            this.textBoxCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCC.Location = new System.Drawing.Point(100, 245);
            this.textBoxCC.Name = "textBoxCC";
            this.textBoxCC.Size = new System.Drawing.Size(530, 20);
            this.textBoxCC.TabIndex = 5;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFrom.Location = new System.Drawing.Point(177, 50);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.ReadOnly = true;
            this.textBoxFrom.Size = new System.Drawing.Size(453, 20);
            this.textBoxFrom.TabIndex = 4;
            // 
            // buttonTo
            // 
            this.buttonTo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonTo.Location = new System.Drawing.Point(17, 139);
            this.buttonTo.Name = "buttonTo";
            this.buttonTo.Size = new System.Drawing.Size(70, 23);
            this.buttonTo.TabIndex = 3;
            this.buttonTo.Text = DradeVik.Resources.TextResources.GetText(7684, "An");
            this.buttonTo.UseVisualStyleBackColor = true;
            this.buttonTo.Click += new System.EventHandler(this.buttonTo_Click);
            // 
            // buttonFrom
            // 
            this.buttonFrom.Enabled = false;
            this.buttonFrom.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFrom.Location = new System.Drawing.Point(100, 47);
            this.buttonFrom.Name = "buttonFrom";
            this.buttonFrom.Size = new System.Drawing.Size(70, 23);
            this.buttonFrom.TabIndex = 2;
            this.buttonFrom.Text = DradeVik.Resources.TextResources.GetText(2433, "Von");
            this.buttonFrom.UseVisualStyleBackColor = true;
            this.buttonFrom.Click += new System.EventHandler(this.buttonFrom_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSend.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonSend.Location = new System.Drawing.Point(17, 47);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(70, 75);
            this.buttonSend.TabIndex = 1;
            this.buttonSend.Text = DradeVik.Resources.TextResources.GetText(396, "Senden");
            this.buttonSend.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonSend.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(3, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(636, 23);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = DradeVik.Resources.TextResources.GetText(7689, "Bericht Nachricht");
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabelKeywords
            // 
            this.linkLabelKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelKeywords.AutoSize = true;
            this.linkLabelKeywords.Location = new System.Drawing.Point(84, 274);
            this.linkLabelKeywords.Name = "linkLabelKeywords";
            this.linkLabelKeywords.Size = new System.Drawing.Size(13, 13);
            this.linkLabelKeywords.TabIndex = 22;
            this.linkLabelKeywords.TabStop = true;
            this.linkLabelKeywords.Text = "?";
            this.linkLabelKeywords.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelKeywords_LinkClicked);
            // 
            // SendEmailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContents);
            this.MinimumSize = new System.Drawing.Size(0, 350);
            this.Name = "SendEmailControl";
            this.Size = new System.Drawing.Size(642, 514);
            this.panelContents.ResumeLayout(false);
            this.panelContents.PerformLayout();
            this.groupBoxAttachments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewAttachmentList)).EndInit();
            this.groupBoxSummaryEmail.ResumeLayout(false);
            this.groupBoxSummaryEmail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewEntities)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelContents;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button buttonTo;
        private System.Windows.Forms.Button buttonFrom;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.TextBox textBoxBody;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.TextBox textBoxCC;
        private System.Windows.Forms.TextBox textBoxFrom;
        private System.Windows.Forms.CheckBox checkBoxZipFiles;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonSummaryEmail;
        private System.Windows.Forms.TextBox textBoxSummaryEmailTo;
        private System.Windows.Forms.Button buttonCc;
        private System.Windows.Forms.Label label1;
        private DradeVik.Windows.Forms.Controls.ObjectListView objectListViewEntities;
        private System.Windows.Forms.GroupBox groupBoxSummaryEmail;
        private System.Windows.Forms.GroupBox groupBoxAttachments;
        private DradeVik.Windows.Forms.Controls.ObjectListView objectListViewAttachmentList;
        private System.Windows.Forms.ComboBox comboBoxLanguages;
        private System.Windows.Forms.LinkLabel linkLabelKeywords;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
