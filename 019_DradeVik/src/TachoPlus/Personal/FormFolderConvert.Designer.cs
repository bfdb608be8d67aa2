namespace TachoPlus.Personal
{
    partial class FormFolderConvert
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {"",
            "name",
            "path"}, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFolderConvert));
            this.listView_files = new System.Windows.Forms.ListView();
            this.columnHeader_icon = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_path = new System.Windows.Forms.ColumnHeader();
            this.imageListConvert = new System.Windows.Forms.ImageList(this.components);
            this.textBox_path = new System.Windows.Forms.TextBox();
            this.button_browse = new System.Windows.Forms.Button();
            this.button_convert = new System.Windows.Forms.Button();
            this.button_abort = new System.Windows.Forms.Button();
            this.checkBox_subfolders = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.radioButton_dse2ddd = new System.Windows.Forms.RadioButton();
            this.radioButton_ddd2dse = new System.Windows.Forms.RadioButton();
            this.groupBox_convType = new System.Windows.Forms.GroupBox();
            this.radioButton_ccf2ddd = new System.Windows.Forms.RadioButton();
            this.groupBox_convType.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_files
            // 
            this.listView_files.CheckBoxes = true;
            this.listView_files.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_icon,
            this.columnHeader_name,
            this.columnHeader_path});
            this.listView_files.FullRowSelect = true;
            this.listView_files.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_files.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            this.listView_files.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listView_files.LargeImageList = this.imageListConvert;
            this.listView_files.Location = new System.Drawing.Point(13, 85);
            this.listView_files.Name = "listView_files";
            this.listView_files.Size = new System.Drawing.Size(500, 223);
            this.listView_files.SmallImageList = this.imageListConvert;
            this.listView_files.TabIndex = 0;
            this.listView_files.UseCompatibleStateImageBehavior = false;
            this.listView_files.View = System.Windows.Forms.View.Details;
            this.listView_files.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            // 
            // columnHeader_icon
            // 
            this.columnHeader_icon.Text = "";
            this.columnHeader_icon.Width = 46;
            // 
            // columnHeader_name
            // 
            this.columnHeader_name.Text = global::DradeVik.Resources.TextResources.GetText(1812, "Name");
            this.columnHeader_name.Width = 150;
            // 
            // columnHeader_path
            // 
            this.columnHeader_path.Text = global::DradeVik.Resources.TextResources.GetText(1579, "Pfad");
            this.columnHeader_path.Width = 322;
            // 
            // imageListConvert
            // 
            this.imageListConvert.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListConvert.ImageStream")));
            this.imageListConvert.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListConvert.Images.SetKeyName(0, "fahrerkarte16px.gif");
            // 
            // textBox_path
            // 
            this.textBox_path.Location = new System.Drawing.Point(12, 59);
            this.textBox_path.Name = "textBox_path";
            this.textBox_path.Size = new System.Drawing.Size(388, 20);
            this.textBox_path.TabIndex = 1;
            this.textBox_path.TextChanged += new System.EventHandler(this.textBox_path_TextChanged);
            this.textBox_path.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            // 
            // button_browse
            // 
            this.button_browse.Location = new System.Drawing.Point(406, 56);
            this.button_browse.Name = "button_browse";
            this.button_browse.Size = new System.Drawing.Size(106, 23);
            this.button_browse.TabIndex = 2;
            this.button_browse.Text = global::DradeVik.Resources.TextResources.GetText(1578, "Durchsuchen...");
            this.button_browse.UseVisualStyleBackColor = true;
            this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
            this.button_browse.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            // 
            // button_convert
            // 
            this.button_convert.Location = new System.Drawing.Point(406, 333);
            this.button_convert.Name = "button_convert";
            this.button_convert.Size = new System.Drawing.Size(106, 23);
            this.button_convert.TabIndex = 3;
            this.button_convert.Text = global::DradeVik.Resources.TextResources.GetText(2920, "konvertieren");
            this.button_convert.UseVisualStyleBackColor = true;
            this.button_convert.Click += new System.EventHandler(this.button_convert_Click);
            this.button_convert.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            // 
            // button_abort
            // 
            this.button_abort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_abort.Location = new System.Drawing.Point(311, 333);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new System.Drawing.Size(89, 23);
            this.button_abort.TabIndex = 4;
            this.button_abort.Text = global::DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
            this.button_abort.UseVisualStyleBackColor = true;
            this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
            this.button_abort.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            // 
            // checkBox_subfolders
            // 
            this.checkBox_subfolders.AutoSize = true;
            this.checkBox_subfolders.Checked = true;
            this.checkBox_subfolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_subfolders.Location = new System.Drawing.Point(13, 333);
            this.checkBox_subfolders.Name = "checkBox_subfolders";
            this.checkBox_subfolders.Size = new System.Drawing.Size(104, 17);
            this.checkBox_subfolders.TabIndex = 5;
            this.checkBox_subfolders.Text = global::DradeVik.Resources.TextResources.GetText(2921, "inkl. Unterordner");
            this.checkBox_subfolders.UseVisualStyleBackColor = true;
            this.checkBox_subfolders.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            this.checkBox_subfolders.CheckedChanged += new System.EventHandler(this.checkBox_subfolders_CheckedChanged);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 314);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(499, 13);
            this.progressBar.TabIndex = 6;
            // 
            // radioButton_dse2ddd
            // 
            this.radioButton_dse2ddd.AutoSize = true;
            this.radioButton_dse2ddd.Checked = true;
            this.radioButton_dse2ddd.Location = new System.Drawing.Point(15, 19);
            this.radioButton_dse2ddd.Name = "radioButton_dse2ddd";
            this.radioButton_dse2ddd.Size = new System.Drawing.Size(86, 17);
            this.radioButton_dse2ddd.TabIndex = 7;
            this.radioButton_dse2ddd.TabStop = true;
            this.radioButton_dse2ddd.Text = global::DradeVik.Resources.TextResources.GetText(3861, "DSE -> DDD");
            this.radioButton_dse2ddd.UseVisualStyleBackColor = true;
            this.radioButton_dse2ddd.CheckedChanged += new System.EventHandler(this.radioButton_dse2ddd_CheckedChanged);
            // 
            // radioButton_ddd2dse
            // 
            this.radioButton_ddd2dse.AutoSize = true;
            this.radioButton_ddd2dse.Location = new System.Drawing.Point(150, 19);
            this.radioButton_ddd2dse.Name = "radioButton_ddd2dse";
            this.radioButton_ddd2dse.Size = new System.Drawing.Size(86, 17);
            this.radioButton_ddd2dse.TabIndex = 8;
            this.radioButton_ddd2dse.Text = global::DradeVik.Resources.TextResources.GetText(3862, "DDD -> DSE");
            this.radioButton_ddd2dse.UseVisualStyleBackColor = true;
            this.radioButton_ddd2dse.CheckedChanged += new System.EventHandler(this.radioButton_ddd2dse_CheckedChanged);
            // 
            // groupBox_convType
            // 
            this.groupBox_convType.Controls.Add(this.radioButton_ccf2ddd);
            this.groupBox_convType.Controls.Add(this.radioButton_dse2ddd);
            this.groupBox_convType.Controls.Add(this.radioButton_ddd2dse);
            this.groupBox_convType.Location = new System.Drawing.Point(13, 9);
            this.groupBox_convType.Name = "groupBox_convType";
            this.groupBox_convType.Size = new System.Drawing.Size(500, 44);
            this.groupBox_convType.TabIndex = 9;
            this.groupBox_convType.TabStop = false;
            this.groupBox_convType.Text = global::DradeVik.Resources.TextResources.GetText(2783, "Format");
            // 
            // radioButton_ccf2ddd
            // 
            this.radioButton_ccf2ddd.AutoSize = true;
            this.radioButton_ccf2ddd.Location = new System.Drawing.Point(284, 19);
            this.radioButton_ccf2ddd.Name = "radioButton_ccf2ddd";
            this.radioButton_ccf2ddd.Size = new System.Drawing.Size(84, 17);
            this.radioButton_ccf2ddd.TabIndex = 9;
            this.radioButton_ccf2ddd.Text = global::DradeVik.Resources.TextResources.GetText(4619, "CCF -> DDD");
            this.radioButton_ccf2ddd.UseVisualStyleBackColor = true;
            this.radioButton_ccf2ddd.CheckedChanged += new System.EventHandler(this.radioButton_ccf2ddd_CheckedChanged);
            // 
            // FormFolderConvert
            // 
            this.AcceptButton = this.button_convert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_abort;
            this.ClientSize = new System.Drawing.Size(525, 368);
            this.Controls.Add(this.groupBox_convType);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.checkBox_subfolders);
            this.Controls.Add(this.button_abort);
            this.Controls.Add(this.button_convert);
            this.Controls.Add(this.button_browse);
            this.Controls.Add(this.textBox_path);
            this.Controls.Add(this.listView_files);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFolderConvert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::DradeVik.Resources.TextResources.GetText(3257, "Ordner konvertieren (DSE -> DDD)");
            this.Load += new System.EventHandler(this.FormFolderConvert_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormFolderConvert_KeyUp);
            this.groupBox_convType.ResumeLayout(false);
            this.groupBox_convType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listView_files;
        private System.Windows.Forms.ColumnHeader columnHeader_icon;
        private System.Windows.Forms.ColumnHeader columnHeader_path;
        private System.Windows.Forms.TextBox textBox_path;
        private System.Windows.Forms.Button button_browse;
        private System.Windows.Forms.Button button_convert;
        private System.Windows.Forms.Button button_abort;
        private System.Windows.Forms.CheckBox checkBox_subfolders;
        private System.Windows.Forms.ImageList imageListConvert;
        private System.Windows.Forms.ColumnHeader columnHeader_name;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.RadioButton radioButton_dse2ddd;
        private System.Windows.Forms.RadioButton radioButton_ddd2dse;
        private System.Windows.Forms.GroupBox groupBox_convType;
        private System.Windows.Forms.RadioButton radioButton_ccf2ddd;
    }
}
