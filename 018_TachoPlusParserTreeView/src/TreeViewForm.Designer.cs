namespace TachoPlus.ParserTreeView
{
    partial class TreeViewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.htmlEditor = new DradeVik.Windows.Forms.HtmlEditor.HtmlEditor();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.buttonOpenFile = new System.Windows.Forms.Button();
            this.buttonExportToFile = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(427, 360);
            this.treeView1.TabIndex = 0;
            this.treeView1.Tag = "";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(13, 14);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 20);
            this.button1.TabIndex = 2;
            this.button1.Text = "Expand All";
            this.button1.Click += new System.EventHandler(this.buttonExpandAll_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(120, 14);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(73, 20);
            this.button2.TabIndex = 3;
            this.button2.Text = "Collapse All";
            this.button2.Click += new System.EventHandler(this.buttonCollapseAll_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.htmlEditor);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Location = new System.Drawing.Point(7, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(813, 360);
            this.panel1.TabIndex = 4;
            // 
            // htmlEditor
            // 
            this.htmlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlEditor.Html = "";
            this.htmlEditor.Location = new System.Drawing.Point(429, 0);
            this.htmlEditor.Name = "htmlEditor";
            this.htmlEditor.ReadOnly = true;
            this.htmlEditor.ShowToolbar = true;
            this.htmlEditor.Size = new System.Drawing.Size(384, 360);
            this.htmlEditor.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(427, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(2, 360);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // buttonOpenFile
            // 
            this.buttonOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenFile.Location = new System.Drawing.Point(708, 12);
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.Size = new System.Drawing.Size(106, 20);
            this.buttonOpenFile.TabIndex = 5;
            this.buttonOpenFile.Text = "Open File";
            this.buttonOpenFile.Visible = false;
            this.buttonOpenFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // buttonExportToFile
            // 
            this.buttonExportToFile.Location = new System.Drawing.Point(587, 12);
            this.buttonExportToFile.Name = "buttonExportToFile";
            this.buttonExportToFile.Size = new System.Drawing.Size(115, 20);
            this.buttonExportToFile.TabIndex = 6;
            this.buttonExportToFile.Text = "Export To File";
            this.buttonExportToFile.Click += new System.EventHandler(this.buttonExportToFile_Click);
            // 
            // TreeViewForm
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(826, 407);
            this.Controls.Add(this.buttonExportToFile);
            this.Controls.Add(this.buttonOpenFile);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "TreeViewForm";
            this.Text = "TreeViewForm";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeViewForm_DragEnter);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Button buttonOpenFile;
        private System.Windows.Forms.Button buttonExportToFile;
        private DradeVik.Windows.Forms.HtmlEditor.HtmlEditor htmlEditor;
    }
}
