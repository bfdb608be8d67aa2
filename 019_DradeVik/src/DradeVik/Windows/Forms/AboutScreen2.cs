/*
 * Shows a fixed-size About dialog listing the product name, release and build date, runtime and OS
 * versions, the licensed user and licence numbers, vendor lines and optional reseller details. The
 * constructor fills the static texts. Load reads the reseller file beside the executable and
 * checks it with compareCheckSum, then sizes and centres the window and decides whether to show
 * the newest official version. Paint refreshes the runtime, user and licence lines. The link
 * labels open web pages through the shell, and the OK button closes and disposes the form.
 */
using System;
using TachoPlus;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
	public class AboutScreen2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_product;
		private System.Windows.Forms.Label label_copyRight;
		private System.Windows.Forms.Label label_moreInfos;
		private System.Windows.Forms.LinkLabel link_tachoPlus;
		private System.Windows.Forms.PictureBox logo_left;
		private System.Windows.Forms.LinkLabel link_dradevik;
		private System.Windows.Forms.Label label_licInfos;
		private System.Windows.Forms.Label label_licNr;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Label label_dotnetv;
		private System.Windows.Forms.Label label_os;
		private System.Windows.Forms.Label label_container;
		private System.Windows.Forms.Label label_name;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label_release;
		private System.Windows.Forms.Label label_build;
		private System.Windows.Forms.PictureBox logo_reseller;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label_resellerAddress;
		private System.Windows.Forms.Label label_resellerPhone;
		private System.Windows.Forms.Label label_resellerCopyright;
		/// <summary>
		/// label_sp, label1 and label2 show the three vendor lines set in the constructor, placed
		/// to the right of the product name.
		/// </summary>
		private System.Windows.Forms.Label label_sp;
		private System.Windows.Forms.LinkLabel labelcurrentVersion;
		private System.Windows.Forms.Panel panelBase;
		private string[] _ida = new string[5];
		public AboutScreen2()
		{
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            link_tachoPlus.Text = "www.tachoplus.example";
            link_dradevik.Text = "www.dradevik.example";
            label_product.Text = TachoPlus.Properties.MainProperties.ApplicationName;
            // The year range always ends at the current clock year, not the build year.
            label_copyRight.Text = string.Format("{0} DradeVik 2005-{1}", DradeVik.Resources.TextResources.GetText(1596, "Copyright © by"),DateTime.Now.Year);
            label_sp.Text = "DradeVik AG";
            label1.Text = "Examplestrasse 1";
            label2.Text = "CH-0000 Exampletown";

			// The build date comes from the file system, not from the assembly, so it reflects
			// when the executable file was last written.
			DateTime dt = System.IO.File.GetLastWriteTime(System.Windows.Forms.Application.ExecutablePath);
            label_release.Text = string.Format("{0} {1} : {2}", TachoPlus.Properties.MainProperties.ApplicationName, DradeVik.Resources.TextResources.GetText(440, "Release"), System.Windows.Forms.Application.ProductVersion);
            label_build.Text = string.Format("{0} {1} : {2}", TachoPlus.Properties.MainProperties.ApplicationName, DradeVik.Resources.TextResources.GetText(441, "Build"), dt.ToString(MainApp.DateTimeFormatInfo.ShortDatePattern));

		} //end ctor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on the disposing path; the base call always runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(logo_reseller != null && logo_reseller.Image != null)
				{
					System.Drawing.Image img = logo_reseller.Image;
					logo_reseller.Image = null;
					img.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutScreen2));
            this.logo_left = new System.Windows.Forms.PictureBox();
            this.label_product = new System.Windows.Forms.Label();
            this.label_copyRight = new System.Windows.Forms.Label();
            this.label_moreInfos = new System.Windows.Forms.Label();
            this.link_tachoPlus = new System.Windows.Forms.LinkLabel();
            this.link_dradevik = new System.Windows.Forms.LinkLabel();
            this.label_licInfos = new System.Windows.Forms.Label();
            this.label_container = new System.Windows.Forms.Label();
            this.label_licNr = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.label_dotnetv = new System.Windows.Forms.Label();
            this.label_os = new System.Windows.Forms.Label();
            this.label_name = new System.Windows.Forms.Label();
            this.label_release = new System.Windows.Forms.Label();
            this.label_build = new System.Windows.Forms.Label();
            this.logo_reseller = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label_resellerAddress = new System.Windows.Forms.Label();
            this.label_resellerPhone = new System.Windows.Forms.Label();
            this.label_resellerCopyright = new System.Windows.Forms.Label();
            this.label_sp = new System.Windows.Forms.Label();
            this.labelcurrentVersion = new System.Windows.Forms.LinkLabel();
            this.panelBase = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.logo_left)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logo_reseller)).BeginInit();
            this.panelBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // logo_left
            // 
            this.logo_left.BackColor = System.Drawing.Color.Transparent;
            this.logo_left.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.logo_left.Image = ((System.Drawing.Image)(resources.GetObject("logo_left.Image")));
            this.logo_left.Location = new System.Drawing.Point(12, 3);
            this.logo_left.Name = "logo_left";
            this.logo_left.Size = new System.Drawing.Size(90, 91);
            this.logo_left.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.logo_left.TabIndex = 0;
            this.logo_left.TabStop = false;
            // 
            // label_product
            // 
            this.label_product.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.label_product.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_product.Location = new System.Drawing.Point(118, 35);
            this.label_product.Name = "label_product";
            this.label_product.Size = new System.Drawing.Size(206, 59);
            this.label_product.TabIndex = 1;
            this.label_product.Text = "_";
            // 
            // label_copyRight
            // 
            this.label_copyRight.BackColor = System.Drawing.Color.Transparent;
            this.label_copyRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_copyRight.Location = new System.Drawing.Point(176, 9);
            this.label_copyRight.Name = "label_copyRight";
            this.label_copyRight.Size = new System.Drawing.Size(320, 13);
            this.label_copyRight.TabIndex = 2;
            this.label_copyRight.Text = "_";
            this.label_copyRight.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_moreInfos
            // 
            this.label_moreInfos.Location = new System.Drawing.Point(8, 268);
            this.label_moreInfos.Name = "label_moreInfos";
            this.label_moreInfos.Size = new System.Drawing.Size(128, 24);
            this.label_moreInfos.TabIndex = 3;
            this.label_moreInfos.Text = DradeVik.Resources.TextResources.GetText(432, "Mehr Informationen auf: ");
            // 
            // link_tachoPlus
            // 
            this.link_tachoPlus.Location = new System.Drawing.Point(155, 268);
            this.link_tachoPlus.Name = "link_tachoPlus";
            this.link_tachoPlus.Size = new System.Drawing.Size(120, 14);
            this.link_tachoPlus.TabIndex = 4;
            this.link_tachoPlus.TabStop = true;
            this.link_tachoPlus.Text = "_";
            this.link_tachoPlus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_tachoPlus_LinkClicked);
            // 
            // link_dradevik
            // 
            this.link_dradevik.Location = new System.Drawing.Point(275, 268);
            this.link_dradevik.Name = "link_dradevik";
            this.link_dradevik.Size = new System.Drawing.Size(160, 14);
            this.link_dradevik.TabIndex = 6;
            this.link_dradevik.TabStop = true;
            this.link_dradevik.Text = "_";
            this.link_dradevik.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_dradevik_LinkClicked);
            // 
            // label_licInfos
            // 
            this.label_licInfos.Location = new System.Drawing.Point(8, 188);
            this.label_licInfos.Name = "label_licInfos";
            this.label_licInfos.Size = new System.Drawing.Size(248, 16);
            this.label_licInfos.TabIndex = 8;
            this.label_licInfos.Text = DradeVik.Resources.TextResources.GetText(1471, "Dieses Produkt ist lizenziert für:");
            // 
            // label_container
            // 
            this.label_container.BackColor = System.Drawing.SystemColors.Control;
            this.label_container.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_container.Location = new System.Drawing.Point(8, 218);
            this.label_container.Name = "label_container";
            this.label_container.Size = new System.Drawing.Size(488, 48);
            this.label_container.TabIndex = 9;
            // 
            // label_licNr
            // 
            this.label_licNr.BackColor = System.Drawing.SystemColors.Control;
            this.label_licNr.Location = new System.Drawing.Point(16, 224);
            this.label_licNr.Name = "label_licNr";
            this.label_licNr.Size = new System.Drawing.Size(408, 16);
            this.label_licNr.TabIndex = 10;
            this.label_licNr.Text = DradeVik.Resources.TextResources.GetText(436, "Lizenznummer");
            // 
            // button_ok
            // 
            this.button_ok.Anchor = (System.Windows.Forms.AnchorStyles.Bottom);
            this.button_ok.BackColor = System.Drawing.SystemColors.Control;
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_ok.Image = ((System.Drawing.Image)(resources.GetObject("button_ok.Image")));
            this.button_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_ok.Location = new System.Drawing.Point(387, 471);
            this.button_ok.Name = "button_ok";
            this.button_ok.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.button_ok.Size = new System.Drawing.Size(110, 26);
            this.button_ok.TabIndex = 11;
            this.button_ok.Text = DradeVik.Resources.TextResources.GetText(731, "S&chließen");
            this.button_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ok.UseVisualStyleBackColor = false;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // label_dotnetv
            // 
            this.label_dotnetv.BackColor = System.Drawing.Color.Transparent;
            this.label_dotnetv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_dotnetv.Location = new System.Drawing.Point(8, 156);
            this.label_dotnetv.Name = "label_dotnetv";
            this.label_dotnetv.Size = new System.Drawing.Size(424, 17);
            this.label_dotnetv.TabIndex = 12;
            this.label_dotnetv.Text = DradeVik.Resources.TextResources.GetText(437, ".net Framework");
            // 
            // label_os
            // 
            this.label_os.BackColor = System.Drawing.Color.Transparent;
            this.label_os.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_os.Location = new System.Drawing.Point(8, 173);
            this.label_os.Name = "label_os";
            this.label_os.Size = new System.Drawing.Size(408, 17);
            this.label_os.TabIndex = 13;
            this.label_os.Text = DradeVik.Resources.TextResources.GetText(438, "BS Ver.f");
            // 
            // label_name
            // 
            this.label_name.BackColor = System.Drawing.SystemColors.Control;
            this.label_name.Location = new System.Drawing.Point(16, 203);
            this.label_name.Name = "label_name";
            this.label_name.Size = new System.Drawing.Size(400, 16);
            this.label_name.TabIndex = 14;
            this.label_name.Text = DradeVik.Resources.TextResources.GetText(439, "Name Vorname");
            // 
            // label_release
            // 
            this.label_release.BackColor = System.Drawing.Color.Transparent;
            this.label_release.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_release.Location = new System.Drawing.Point(8, 127);
            this.label_release.Name = "label_release";
            this.label_release.Size = new System.Drawing.Size(416, 17);
            this.label_release.TabIndex = 15;
            this.label_release.Text = DradeVik.Resources.TextResources.GetText(440, "Release");
            // 
            // label_build
            // 
            this.label_build.BackColor = System.Drawing.Color.Transparent;
            this.label_build.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_build.Location = new System.Drawing.Point(8, 143);
            this.label_build.Name = "label_build";
            this.label_build.Size = new System.Drawing.Size(424, 17);
            this.label_build.TabIndex = 16;
            this.label_build.Text = DradeVik.Resources.TextResources.GetText(441, "Build");
            // 
            // logo_reseller
            // 
            this.logo_reseller.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.logo_reseller.BackColor = System.Drawing.Color.Transparent;
            this.logo_reseller.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.logo_reseller.Location = new System.Drawing.Point(158, 302);
            this.logo_reseller.Name = "logo_reseller";
            this.logo_reseller.Size = new System.Drawing.Size(200, 50);
            this.logo_reseller.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logo_reseller.TabIndex = 17;
            this.logo_reseller.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(330, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 13);
            this.label1.TabIndex = 18;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(330, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "_";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_resellerAddress
            // 
            this.label_resellerAddress.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.label_resellerAddress.BackColor = System.Drawing.Color.Transparent;
            this.label_resellerAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_resellerAddress.Location = new System.Drawing.Point(38, 368);
            this.label_resellerAddress.Name = "label_resellerAddress";
            this.label_resellerAddress.Size = new System.Drawing.Size(442, 14);
            this.label_resellerAddress.TabIndex = 21;
            this.label_resellerAddress.Text = DradeVik.Resources.TextResources.GetText(444, ".ida Zeile #2");
            this.label_resellerAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_resellerPhone
            // 
            this.label_resellerPhone.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.label_resellerPhone.BackColor = System.Drawing.Color.Transparent;
            this.label_resellerPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_resellerPhone.Location = new System.Drawing.Point(38, 384);
            this.label_resellerPhone.Name = "label_resellerPhone";
            this.label_resellerPhone.Size = new System.Drawing.Size(442, 14);
            this.label_resellerPhone.TabIndex = 22;
            this.label_resellerPhone.Text = DradeVik.Resources.TextResources.GetText(445, ".ida Zeile #3");
            this.label_resellerPhone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_resellerCopyright
            // 
            this.label_resellerCopyright.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.label_resellerCopyright.BackColor = System.Drawing.Color.Transparent;
            this.label_resellerCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_resellerCopyright.Location = new System.Drawing.Point(38, 400);
            this.label_resellerCopyright.Name = "label_resellerCopyright";
            this.label_resellerCopyright.Size = new System.Drawing.Size(442, 14);
            this.label_resellerCopyright.TabIndex = 23;
            this.label_resellerCopyright.Text = DradeVik.Resources.TextResources.GetText(446, ".ida Zeile #4");
            this.label_resellerCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_sp
            // 
            this.label_sp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_sp.Location = new System.Drawing.Point(330, 35);
            this.label_sp.Name = "label_sp";
            this.label_sp.Size = new System.Drawing.Size(136, 13);
            this.label_sp.TabIndex = 24;
            this.label_sp.Text = "_";
            this.label_sp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelcurrentVersion
            // 
            this.labelcurrentVersion.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.labelcurrentVersion.AutoSize = true;
            this.labelcurrentVersion.BackColor = System.Drawing.Color.Transparent;
            this.labelcurrentVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelcurrentVersion.Image = ((System.Drawing.Image)(resources.GetObject("labelcurrentVersion.Image")));
            this.labelcurrentVersion.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelcurrentVersion.LinkColor = System.Drawing.Color.Blue;
            this.labelcurrentVersion.Location = new System.Drawing.Point(8, 478);
            this.labelcurrentVersion.Name = "labelcurrentVersion";
            this.labelcurrentVersion.Size = new System.Drawing.Size(165, 13);
            this.labelcurrentVersion.TabIndex = 27;
            this.labelcurrentVersion.TabStop = true;
            this.labelcurrentVersion.Text = DradeVik.Resources.TextResources.GetText(6614, "     Neue Version verfügbar.");
            this.labelcurrentVersion.VisitedLinkColor = System.Drawing.Color.Purple;
            this.labelcurrentVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelcurrentVersion_LinkClicked);
            // 
            // panelBase
            // 
            this.panelBase.Controls.Add(this.label_product);
            this.panelBase.Controls.Add(this.logo_reseller);
            this.panelBase.Controls.Add(this.label_moreInfos);
            this.panelBase.Controls.Add(this.link_tachoPlus);
            this.panelBase.Controls.Add(this.label_dotnetv);
            this.panelBase.Controls.Add(this.logo_left);
            this.panelBase.Controls.Add(this.label_copyRight);
            this.panelBase.Controls.Add(this.link_dradevik);
            this.panelBase.Controls.Add(this.label_licInfos);
            this.panelBase.Controls.Add(this.label_container);
            this.panelBase.Controls.Add(this.label_licNr);
            this.panelBase.Controls.Add(this.button_ok);
            this.panelBase.Controls.Add(this.label_os);
            this.panelBase.Controls.Add(this.label_name);
            this.panelBase.Controls.Add(this.label_release);
            this.panelBase.Controls.Add(this.label_build);
            this.panelBase.Controls.Add(this.label1);
            this.panelBase.Controls.Add(this.label2);
            this.panelBase.Controls.Add(this.label_resellerAddress);
            this.panelBase.Controls.Add(this.label_resellerPhone);
            this.panelBase.Controls.Add(this.label_resellerCopyright);
            this.panelBase.Controls.Add(this.label_sp);
            this.panelBase.Controls.Add(this.labelcurrentVersion);
            this.panelBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBase.Location = new System.Drawing.Point(0, 0);
            this.panelBase.Name = "panelBase";
            this.panelBase.Size = new System.Drawing.Size(511, 509);
            this.panelBase.TabIndex = 28;
            // 
            // AboutScreen2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(511, 509);
            this.ControlBox = false;
            this.Controls.Add(this.panelBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(527, 525);
            this.Name = "AboutScreen2";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = DradeVik.Resources.TextResources.GetText(449, "About");
            this.Activated += new System.EventHandler(this.AboutScreen_Activated);
            this.Load += new System.EventHandler(this.AboutScreen_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutScreen_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.logo_left)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logo_reseller)).EndInit();
            this.panelBase.ResumeLayout(false);
            this.panelBase.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		private void link_tachoPlus_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            try
            {
                // Process.Start with a URL hands it to the shell's default handler. Any exception,
                // such as no registered browser, is caught and reported in a message box instead
                // of escaping the event.
                System.Diagnostics.Process.Start("http://www.tachoplus.example");
            }
            catch
            {
                MessageBox.Show(DradeVik.Resources.TextResources.GetText(2358, "Kein Internet-Browser installiert um dem Link zu folgen"), DradeVik.Resources.TextResources.GetText(205, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
		}

		private void link_dradevik_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Same pattern as the product link, for the vendor site.
				System.Diagnostics.Process.Start("http://www.dradevik.example");
			}
			catch
			{
                MessageBox.Show(DradeVik.Resources.TextResources.GetText(2358, "Kein Internet-Browser installiert um dem Link zu folgen"), DradeVik.Resources.TextResources.GetText(205, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    
            }
        }

		private void AboutScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint runs on every repaint, so these labels are rewritten each time the form is
			// redrawn, from the running process's environment.
			label_dotnetv.Text = ".Net Framework : " + System.Environment.Version.ToString();
			label_os.Text = "OS Version : " + System.Environment.OSVersion.ToString();

			label_name.Text = TachoPlus.Properties.MainProperties.GSetting.PaneUser.Fname + " "+ TachoPlus.Properties.MainProperties.GSetting.PaneUser.Name;
            // User name and licence numbers are read at paint time, so changed settings appear on
            // the next repaint without reopening the dialog.
            string licNumber = TachoPlus.Licensing.Licenceing.GetLicenseNumbers();
            label_licNr.Text = DradeVik.Resources.TextResources.GetText(451, "LizNr : {0}", licNumber);

            // Focus returns to the OK button on each repaint, so pressing Enter triggers it and
            // closes the dialog.
            this.button_ok.Select();
        }

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			// Close raises the closing events; the explicit Dispose then releases the form and its
			// components.
			this.Close();
            this.Dispose(true);
		}

		private void AboutScreen_Load(object sender, System.EventArgs e)
		{
            // The reseller file is optional; without it the form shrinks to 365 pixels high and
            // the three reseller lines are hidden.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Info.ida"))
            {
                // The file is read as UTF-8, and the reader is closed at the end of this branch.
                System.IO.StreamReader sr = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + "\\Info.ida", System.Text.Encoding.UTF8);
                _ida[0] = sr.ReadLine();
                _ida[1] = sr.ReadLine();
                _ida[2] = sr.ReadLine();
                _ida[3] = sr.ReadLine();
                _ida[4] = sr.ReadLine();
                if (_ida.Length == 5)
                {
                    // Reseller texts are shown only when the checksum matches. Otherwise the
                    // address line shows a fixed notice, and the other two are cleared but stay
                    // visible.
                    if (compareCheckSum(_ida))
                    {
                        label_resellerAddress.Text = _ida[1];
                        label_resellerPhone.Text = _ida[2];
                        label_resellerCopyright.Text = _ida[3];

                        // The first line names an image file in the startup folder. When it
                        // exists, the logo moves to 312 pixels down and the form grows to fit it:
                        // with the 50-pixel-high logo the height becomes 312 + 50 + 140 = 502.
                        if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + _ida[0]))
                        {
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\" + _ida[0]))
                            {
                                logo_reseller.Image = new System.Drawing.Bitmap(img);
                            }
                            logo_reseller.Top = 312;
                            // Centres the 200-pixel logo horizontally; for example, a form width
                            // of 527 gives 263 - 100 = 163.
                            logo_reseller.Left = (this.Width / 2) - (logo_reseller.Width / 2);
                            this.Height = logo_reseller.Top + logo_reseller.Height + 140;
                        }
                        else
                        {
                            // Without the image file the form uses a fixed 432-pixel height,
                            // leaving room for the text lines but not the logo.
                            this.Height = 432;
                        }
                    }
                    else
                    {
                        label_resellerAddress.Text = "Reseller info not available (chksum)";
                        label_resellerCopyright.Text = "";
                        label_resellerPhone.Text = "";
                    }
                }
                else
                {
                    this.Height = 365;
                    label_resellerAddress.Visible = false;
                    label_resellerCopyright.Visible = false;
                    label_resellerPhone.Visible = false;
                }

                sr.Close();
            }
            else
            {
                this.Height = 365;
                label_resellerAddress.Visible = false;
                label_resellerCopyright.Visible = false;
                label_resellerPhone.Visible = false;
            }
            // The designer's border is removed in every case, so an empty logo box stays
            // invisible.
            logo_reseller.BorderStyle = BorderStyle.None;


            // Centres from the working area's width and height with integer division; for example,
            // a 1920 × 1040 area and a 502-pixel-high form give Top = 520 - 251 = 269.
            Rectangle wa = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            this.Left = (wa.Width / 2) - (this.Width / 2);
            this.Top = (wa.Height / 2) - (this.Height / 2);

            label_resellerAddress.BackColor = System.Drawing.Color.Transparent;
            label_resellerCopyright.BackColor = System.Drawing.Color.Transparent;
            label_resellerPhone.BackColor = System.Drawing.Color.Transparent;

            #region SP Patch Version
            // A missing official version becomes 0.0, and every assembly version compares greater
            // than that, so the label stays hidden in that case.
            Version currentVersion = MainApp.LastCurrentSoftwareVersion;
            if (currentVersion == null)
                currentVersion = new Version();
            Version currentSPVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            if (currentSPVersion.CompareTo(currentVersion) > 0)
            {
                this.labelcurrentVersion.Visible = false;
                labelcurrentVersion.Font = new Font("Microsoft Sans Serif", 8.25f);
                labelcurrentVersion.Image = null;
                labelcurrentVersion.Text = string.Format("{0}: {1}.{2}.{3}-{4}",
                DradeVik.Resources.TextResources.GetText(6111, "Verfügbare offizielle Version"),
                currentVersion.Major, currentVersion.Minor, currentVersion.Build, currentVersion.Revision);
            }
            else
            {
                this.labelcurrentVersion.Visible = true;
                // The leading spaces leave room for the label's left-aligned image, which is kept
                // only in this branch.
                labelcurrentVersion.Text = "     " + string.Format("{0}: {1}.{2}.{3}-{4}",
                DradeVik.Resources.TextResources.GetText(6111, "Verfügbare offizielle Version"),
                currentVersion.Major, currentVersion.Minor, currentVersion.Build, currentVersion.Revision);
            }
            #endregion

            // Show and DoEvents make the sized and centred window appear and process pending
            // messages before Load returns.
            this.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Returns true only when all four text lines exist, the fifth parses as an integer, and
        /// that integer equals the XOR of every character code in the first four lines. For
        /// example, lines "A", "B", "C", "D" give 65 ^ 66 ^ 67 ^ 68 = 4, so the fifth line must
        /// read "4". Empty lines add nothing, and the result stays within 0 to 65535 because each
        /// char is 16-bit.
        /// </summary>
        private bool compareCheckSum(string[] lines)
        {
            int iCheckSum;
            if (lines[0] == null || lines[1] == null || lines[2] == null || lines[3] == null || !int.TryParse(lines[4], out iCheckSum))
                return false;
            int iAcutal = 0;

            for (int i = 0; i < lines[0].Length; i++)
            {
                // char.Parse of a one-character substring yields that character, which widens to
                // its code before the XOR.
                iAcutal = iAcutal ^ char.Parse(lines[0].Substring(i, 1));
            }
            for (int i = 0; i < lines[1].Length; i++)
            {
                iAcutal = iAcutal ^ char.Parse(lines[1].Substring(i, 1));
            }
            for (int i = 0; i < lines[2].Length; i++)
            {
                iAcutal = iAcutal ^ char.Parse(lines[2].Substring(i, 1));
            }
            for (int i = 0; i < lines[3].Length; i++)
            {
                iAcutal = iAcutal ^ char.Parse(lines[3].Substring(i, 1));
            }

            if (iCheckSum.Equals(iAcutal))
                return true;
            else
                return false;
        }

        private void AboutScreen_Activated(object sender, System.EventArgs e)
        {
        }

		private void labelcurrentVersion_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            // Opens the address of the newest official version in the shell's default handler.
            try
            {
                System.Diagnostics.Process.Start( MainApp.LastCurrentSoftwareVersionUrl.AbsoluteUri);
            }
            catch
            {
                MessageBox.Show(DradeVik.Resources.TextResources.GetText(2358, "Kein Internet-Browser installiert um dem Link zu folgen"), DradeVik.Resources.TextResources.GetText(205, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
