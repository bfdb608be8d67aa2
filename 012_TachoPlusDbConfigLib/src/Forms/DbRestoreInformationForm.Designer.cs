using System;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Forms
{
    partial class DbRestoreInformationForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox_DbFiles;
        private System.Windows.Forms.Label label_MDF;
        private System.Windows.Forms.TextBox textBox_DestinationPathLDF;
        private System.Windows.Forms.Label label_LDF;
        private System.Windows.Forms.TextBox textBox_DestinationPathMDF;
        private System.Windows.Forms.GroupBox groupBox_Database;
        private System.Windows.Forms.Label label_Database;
        private System.Windows.Forms.TextBox textBox_Database;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_StartRestore;
        private System.Windows.Forms.Button button_BrowseLDF;
        private System.Windows.Forms.Button button_browseMDF;
        private System.Windows.Forms.ImageList imageList_DBRestoreForm;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label label_SizeTitleMDF;
        private System.Windows.Forms.Label label_SizeTitleLDF;
        private System.Windows.Forms.Label label_backupStartEndeTitle;
        private System.Windows.Forms.Label labelbackupStartTitle;
        private System.Windows.Forms.Label label_BackupEnde;
        private System.Windows.Forms.Label label_BackupStart;
        private System.Windows.Forms.Label label_SizeLDF;
        private System.Windows.Forms.Label label_SizeMDF;
        private System.Windows.Forms.Label label_machineName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label_backupUserName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label_backupDatabaseName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_backupName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label_OriginalPathLDF;
        private System.Windows.Forms.Label label_OriginalPathMDF;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Verfügbare Ressourcen bereinigen.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbRestoreInformationForm));
            this.groupBox_DbFiles = new System.Windows.Forms.GroupBox();
            this.button_BrowseLDF = new System.Windows.Forms.Button();
            this.button_browseMDF = new System.Windows.Forms.Button();
            this.textBox_DestinationPathLDF = new System.Windows.Forms.TextBox();
            this.label_LDF = new System.Windows.Forms.Label();
            this.textBox_DestinationPathMDF = new System.Windows.Forms.TextBox();
            this.label_MDF = new System.Windows.Forms.Label();
            this.label_Database = new System.Windows.Forms.Label();
            this.textBox_Database = new System.Windows.Forms.TextBox();
            this.groupBox_Database = new System.Windows.Forms.GroupBox();
            this.label_OriginalPathLDF = new System.Windows.Forms.Label();
            this.label_OriginalPathMDF = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label_machineName = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label_backupUserName = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label_backupDatabaseName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label_backupName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label_BackupEnde = new System.Windows.Forms.Label();
            this.label_BackupStart = new System.Windows.Forms.Label();
            this.label_SizeLDF = new System.Windows.Forms.Label();
            this.label_SizeMDF = new System.Windows.Forms.Label();
            this.label_backupStartEndeTitle = new System.Windows.Forms.Label();
            this.labelbackupStartTitle = new System.Windows.Forms.Label();
            this.label_SizeTitleLDF = new System.Windows.Forms.Label();
            this.label_SizeTitleMDF = new System.Windows.Forms.Label();
            this.imageList_DBRestoreForm = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.button_StartRestore = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_DbFiles.SuspendLayout();
            this.groupBox_Database.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_DbFiles
            // 
            this.groupBox_DbFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_DbFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox_DbFiles.Controls.Add(this.button_BrowseLDF);
            this.groupBox_DbFiles.Controls.Add(this.button_browseMDF);
            this.groupBox_DbFiles.Controls.Add(this.textBox_DestinationPathLDF);
            this.groupBox_DbFiles.Controls.Add(this.label_LDF);
            this.groupBox_DbFiles.Controls.Add(this.textBox_DestinationPathMDF);
            this.groupBox_DbFiles.Controls.Add(this.label_MDF);
            this.groupBox_DbFiles.Controls.Add(this.label_Database);
            this.groupBox_DbFiles.Controls.Add(this.textBox_Database);
            this.groupBox_DbFiles.Location = new System.Drawing.Point(12, 132);
            this.groupBox_DbFiles.Name = "groupBox_DbFiles";
            this.groupBox_DbFiles.Size = new System.Drawing.Size(773, 107);
            this.groupBox_DbFiles.TabIndex = 2;
            this.groupBox_DbFiles.TabStop = false;
            this.groupBox_DbFiles.Text = TextResources.GetText(4464, "Backup wiederherstellen");
            // 
            // button_BrowseLDF
            // 
            this.button_BrowseLDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_BrowseLDF.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_BrowseLDF.Location = new System.Drawing.Point(745, 69);
            this.button_BrowseLDF.Name = "button_BrowseLDF";
            this.button_BrowseLDF.Size = new System.Drawing.Size(23, 22);
            this.button_BrowseLDF.TabIndex = 11;
            this.button_BrowseLDF.Text = "...";
            this.button_BrowseLDF.UseVisualStyleBackColor = true;
            this.button_BrowseLDF.Click += new System.EventHandler(this.button_BrowseLDF_Click);
            // 
            // button_browseMDF
            // 
            this.button_browseMDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_browseMDF.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_browseMDF.Location = new System.Drawing.Point(745, 43);
            this.button_browseMDF.Name = "button_browseMDF";
            this.button_browseMDF.Size = new System.Drawing.Size(23, 22);
            this.button_browseMDF.TabIndex = 10;
            this.button_browseMDF.Text = "...";
            this.button_browseMDF.UseVisualStyleBackColor = true;
            this.button_browseMDF.Click += new System.EventHandler(this.button_browseMDF_Click);
            // 
            // textBox_DestinationPathLDF
            // 
            this.textBox_DestinationPathLDF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_DestinationPathLDF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider.SetIconAlignment(this.textBox_DestinationPathLDF, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBox_DestinationPathLDF.Location = new System.Drawing.Point(144, 71);
            this.textBox_DestinationPathLDF.Name = "textBox_DestinationPathLDF";
            this.textBox_DestinationPathLDF.Size = new System.Drawing.Size(594, 20);
            this.textBox_DestinationPathLDF.TabIndex = 8;
            this.textBox_DestinationPathLDF.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_DestinationPathLDF_Validating);
            // 
            // label_LDF
            // 
            this.label_LDF.AutoSize = true;
            this.label_LDF.Location = new System.Drawing.Point(6, 74);
            this.label_LDF.Name = "label_LDF";
            this.label_LDF.Size = new System.Drawing.Size(102, 13);
            this.label_LDF.TabIndex = 7;
            this.label_LDF.Text = TextResources.GetText(4034, "LDF Protokoll-Datei:");
            // 
            // textBox_DestinationPathMDF
            // 
            this.textBox_DestinationPathMDF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_DestinationPathMDF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider.SetIconAlignment(this.textBox_DestinationPathMDF, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBox_DestinationPathMDF.Location = new System.Drawing.Point(144, 45);
            this.textBox_DestinationPathMDF.Name = "textBox_DestinationPathMDF";
            this.textBox_DestinationPathMDF.Size = new System.Drawing.Size(594, 20);
            this.textBox_DestinationPathMDF.TabIndex = 3;
            this.textBox_DestinationPathMDF.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_DestinationPathMDF_Validating);
            // 
            // label_MDF
            // 
            this.label_MDF.AutoSize = true;
            this.label_MDF.Location = new System.Drawing.Point(6, 48);
            this.label_MDF.Name = "label_MDF";
            this.label_MDF.Size = new System.Drawing.Size(93, 13);
            this.label_MDF.TabIndex = 2;
            this.label_MDF.Text = TextResources.GetText(4035, "MDF Daten-Datei:");
            // 
            // label_Database
            // 
            this.label_Database.AutoSize = true;
            this.label_Database.Location = new System.Drawing.Point(6, 22);
            this.label_Database.Name = "label_Database";
            this.label_Database.Size = new System.Drawing.Size(75, 13);
            this.label_Database.TabIndex = 1;
            this.label_Database.Text = TextResources.GetText(4037, "In Datenbank:");
            // 
            // textBox_Database
            // 
            this.textBox_Database.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Database.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Database.Location = new System.Drawing.Point(144, 19);
            this.textBox_Database.Name = "textBox_Database";
            this.textBox_Database.Size = new System.Drawing.Size(594, 20);
            this.textBox_Database.TabIndex = 0;
            this.textBox_Database.Validated += new System.EventHandler(this.textBox_Database_Validated);
            // 
            // groupBox_Database
            // 
            this.groupBox_Database.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_Database.Controls.Add(this.label_OriginalPathLDF);
            this.groupBox_Database.Controls.Add(this.label_OriginalPathMDF);
            this.groupBox_Database.Controls.Add(this.label1);
            this.groupBox_Database.Controls.Add(this.label3);
            this.groupBox_Database.Controls.Add(this.label_machineName);
            this.groupBox_Database.Controls.Add(this.label6);
            this.groupBox_Database.Controls.Add(this.label_backupUserName);
            this.groupBox_Database.Controls.Add(this.label8);
            this.groupBox_Database.Controls.Add(this.label_backupDatabaseName);
            this.groupBox_Database.Controls.Add(this.label4);
            this.groupBox_Database.Controls.Add(this.label_backupName);
            this.groupBox_Database.Controls.Add(this.label2);
            this.groupBox_Database.Controls.Add(this.label_BackupEnde);
            this.groupBox_Database.Controls.Add(this.label_BackupStart);
            this.groupBox_Database.Controls.Add(this.label_SizeLDF);
            this.groupBox_Database.Controls.Add(this.label_SizeMDF);
            this.groupBox_Database.Controls.Add(this.label_backupStartEndeTitle);
            this.groupBox_Database.Controls.Add(this.labelbackupStartTitle);
            this.groupBox_Database.Controls.Add(this.label_SizeTitleLDF);
            this.groupBox_Database.Controls.Add(this.label_SizeTitleMDF);
            this.groupBox_Database.Location = new System.Drawing.Point(12, 12);
            this.groupBox_Database.Name = "groupBox_Database";
            this.groupBox_Database.Size = new System.Drawing.Size(773, 114);
            this.groupBox_Database.TabIndex = 3;
            this.groupBox_Database.TabStop = false;
            this.groupBox_Database.Text = TextResources.GetText(4465, "Backup Informationen");
            // 
            // label_OriginalPathLDF
            // 
            this.label_OriginalPathLDF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_OriginalPathLDF.AutoEllipsis = true;
            this.label_OriginalPathLDF.Location = new System.Drawing.Point(141, 95);
            this.label_OriginalPathLDF.Name = "label_OriginalPathLDF";
            this.label_OriginalPathLDF.Size = new System.Drawing.Size(374, 13);
            this.label_OriginalPathLDF.TabIndex = 23;
            this.label_OriginalPathLDF.Text = TextResources.GetText(4466, ".ldf");
            // 
            // label_OriginalPathMDF
            // 
            this.label_OriginalPathMDF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_OriginalPathMDF.AutoEllipsis = true;
            this.label_OriginalPathMDF.Location = new System.Drawing.Point(141, 79);
            this.label_OriginalPathMDF.Name = "label_OriginalPathMDF";
            this.label_OriginalPathMDF.Size = new System.Drawing.Size(374, 13);
            this.label_OriginalPathMDF.TabIndex = 22;
            this.label_OriginalPathMDF.Text = TextResources.GetText(4467, ".mdf");
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = TextResources.GetText(4034, "LDF Protokoll-Datei:");
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = TextResources.GetText(4035, "MDF Daten-Datei:");
            // 
            // label_machineName
            // 
            this.label_machineName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_machineName.Location = new System.Drawing.Point(642, 41);
            this.label_machineName.Name = "label_machineName";
            this.label_machineName.Size = new System.Drawing.Size(125, 13);
            this.label_machineName.TabIndex = 19;
            this.label_machineName.Text = TextResources.GetText(4044, "PC XY");
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(520, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = TextResources.GetText(4468, "Rechnername:");
            // 
            // label_backupUserName
            // 
            this.label_backupUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_backupUserName.Location = new System.Drawing.Point(642, 25);
            this.label_backupUserName.Name = "label_backupUserName";
            this.label_backupUserName.Size = new System.Drawing.Size(125, 13);
            this.label_backupUserName.TabIndex = 17;
            this.label_backupUserName.Text = TextResources.GetText(4044, "PC XY");
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(520, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = TextResources.GetText(767, "Benutzername:");
            // 
            // label_backupDatabaseName
            // 
            this.label_backupDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_backupDatabaseName.AutoEllipsis = true;
            this.label_backupDatabaseName.Location = new System.Drawing.Point(141, 41);
            this.label_backupDatabaseName.Name = "label_backupDatabaseName";
            this.label_backupDatabaseName.Size = new System.Drawing.Size(374, 13);
            this.label_backupDatabaseName.TabIndex = 15;
            this.label_backupDatabaseName.Text = TextResources.GetText(4044, "PC XY");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = TextResources.GetText(4469, "Datenbank:");
            // 
            // label_backupName
            // 
            this.label_backupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_backupName.AutoEllipsis = true;
            this.label_backupName.Location = new System.Drawing.Point(141, 25);
            this.label_backupName.Name = "label_backupName";
            this.label_backupName.Size = new System.Drawing.Size(374, 13);
            this.label_backupName.TabIndex = 13;
            this.label_backupName.Text = TextResources.GetText(4044, "PC XY");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = TextResources.GetText(4470, "Bezeichnung:");
            // 
            // label_BackupEnde
            // 
            this.label_BackupEnde.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_BackupEnde.Location = new System.Drawing.Point(642, 57);
            this.label_BackupEnde.Name = "label_BackupEnde";
            this.label_BackupEnde.Size = new System.Drawing.Size(124, 13);
            this.label_BackupEnde.TabIndex = 11;
            this.label_BackupEnde.Text = "22222";
            // 
            // label_BackupStart
            // 
            this.label_BackupStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_BackupStart.AutoEllipsis = true;
            this.label_BackupStart.Location = new System.Drawing.Point(141, 57);
            this.label_BackupStart.Name = "label_BackupStart";
            this.label_BackupStart.Size = new System.Drawing.Size(374, 13);
            this.label_BackupStart.TabIndex = 10;
            this.label_BackupStart.Text = "22222";
            // 
            // label_SizeLDF
            // 
            this.label_SizeLDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_SizeLDF.Location = new System.Drawing.Point(642, 95);
            this.label_SizeLDF.Name = "label_SizeLDF";
            this.label_SizeLDF.Size = new System.Drawing.Size(124, 13);
            this.label_SizeLDF.TabIndex = 9;
            this.label_SizeLDF.Text = "22222";
            // 
            // label_SizeMDF
            // 
            this.label_SizeMDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_SizeMDF.Location = new System.Drawing.Point(642, 79);
            this.label_SizeMDF.Name = "label_SizeMDF";
            this.label_SizeMDF.Size = new System.Drawing.Size(124, 13);
            this.label_SizeMDF.TabIndex = 8;
            this.label_SizeMDF.Text = "22222";
            // 
            // label_backupStartEndeTitle
            // 
            this.label_backupStartEndeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_backupStartEndeTitle.AutoSize = true;
            this.label_backupStartEndeTitle.Location = new System.Drawing.Point(520, 57);
            this.label_backupStartEndeTitle.Name = "label_backupStartEndeTitle";
            this.label_backupStartEndeTitle.Size = new System.Drawing.Size(75, 13);
            this.label_backupStartEndeTitle.TabIndex = 6;
            this.label_backupStartEndeTitle.Text = TextResources.GetText(4043, "Backup Ende:");
            // 
            // labelbackupStartTitle
            // 
            this.labelbackupStartTitle.AutoSize = true;
            this.labelbackupStartTitle.Location = new System.Drawing.Point(6, 57);
            this.labelbackupStartTitle.Name = "labelbackupStartTitle";
            this.labelbackupStartTitle.Size = new System.Drawing.Size(72, 13);
            this.labelbackupStartTitle.TabIndex = 5;
            this.labelbackupStartTitle.Text = TextResources.GetText(4042, "Backup Start:");
            // 
            // label_SizeTitleLDF
            // 
            this.label_SizeTitleLDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_SizeTitleLDF.AutoSize = true;
            this.label_SizeTitleLDF.Location = new System.Drawing.Point(520, 95);
            this.label_SizeTitleLDF.Name = "label_SizeTitleLDF";
            this.label_SizeTitleLDF.Size = new System.Drawing.Size(66, 13);
            this.label_SizeTitleLDF.TabIndex = 4;
            this.label_SizeTitleLDF.Text = TextResources.GetText(4041, "Grösse LDF:");
            // 
            // label_SizeTitleMDF
            // 
            this.label_SizeTitleMDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_SizeTitleMDF.AutoSize = true;
            this.label_SizeTitleMDF.Location = new System.Drawing.Point(520, 79);
            this.label_SizeTitleMDF.Name = "label_SizeTitleMDF";
            this.label_SizeTitleMDF.Size = new System.Drawing.Size(69, 13);
            this.label_SizeTitleMDF.TabIndex = 3;
            this.label_SizeTitleMDF.Text = TextResources.GetText(4040, "Grösse MDF:");
            // 
            // imageList_DBRestoreForm
            // 
            this.imageList_DBRestoreForm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_DBRestoreForm.ImageStream")));
            this.imageList_DBRestoreForm.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_DBRestoreForm.Images.SetKeyName(0, "cancel-icon32x32.png");
            this.imageList_DBRestoreForm.Images.SetKeyName(1, "database-process-icon32x32.png");
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // button_StartRestore
            // 
            this.button_StartRestore.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_StartRestore.Image = global::DradeVik.Resources.ResourceTPlusV3.datenbank_wiederherstellen_20;
            this.button_StartRestore.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_StartRestore.Location = new System.Drawing.Point(399, 245);
            this.button_StartRestore.Name = "button_StartRestore";
            this.button_StartRestore.Size = new System.Drawing.Size(190, 28);
            this.button_StartRestore.TabIndex = 5;
            this.button_StartRestore.Text = TextResources.GetText(4038, "&Wiederherstellen");
            this.button_StartRestore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_StartRestore.UseVisualStyleBackColor = true;
            this.button_StartRestore.Click += new System.EventHandler(this.button_StartRestore_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_Cancel.Image = global::DradeVik.Resources.ResourceTPlusV3.abbrechen_20;
            this.button_Cancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_Cancel.Location = new System.Drawing.Point(595, 245);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(190, 28);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = TextResources.GetText(675, "&Abbrechen");
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // DbRestoreInformationForm
            // 
            this.ClientSize = new System.Drawing.Size(797, 283);
            this.Controls.Add(this.button_StartRestore);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.groupBox_Database);
            this.Controls.Add(this.groupBox_DbFiles);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(523, 322);
            this.Name = "DbRestoreInformationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TextResources.GetText(4045, "Datenbank wiederherstellen...");
            this.Load += new System.EventHandler(this.DBRestoreForm_Load);
            this.groupBox_DbFiles.ResumeLayout(false);
            this.groupBox_DbFiles.PerformLayout();
            this.groupBox_Database.ResumeLayout(false);
            this.groupBox_Database.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
