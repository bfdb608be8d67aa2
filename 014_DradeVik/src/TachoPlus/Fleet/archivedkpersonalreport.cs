/*
 * Shows the transfer log built by ArchiveDKPersonal in a scrolling multiline text box and reports
 * DialogResult OK back to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DradeVik.Resources;

	public class ArchiveDKPersonalReport : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.TextBox textBox1;
		private System.ComponentModel.Container components;

        public ArchiveDKPersonalReport(string protocol)
        {
            InitializeComponent();

            // The log uses "\n" breaks; a Windows multiline TextBox needs Environment.NewLine to
            // start new lines.
            this.textBox1.Text = protocol.Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
	
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArchiveDKPersonalReport));
            this.button_ok = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(394, 424);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(110, 30);
            this.button_ok.TabIndex = 0;
            this.button_ok.Text = TextResources.GetText(175, "OK");
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(4, 6);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(928, 408);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "";
            // 
            // ArchiveDKPersonalReport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(934, 459);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button_ok);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ArchiveDKPersonalReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Übertragunsprotokoll";
            this.Closed += new System.EventHandler(this.ArchiveDKPersonalReport_Closed);
            this.ResumeLayout(false);

        }
		#endregion
        private void button_ok_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sets OK again once the window has closed, including a close without the OK button.
        /// </summary>
        private void ArchiveDKPersonalReport_Closed(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
