/*
 * The dialog collects a card number and company name and checks that neither is empty. It writes
 * an identity text file and the scan's raw reference bytes into the card archive folder,
 * compresses both into a timestamped archive in a subfolder, then deletes the two temporary files.
 * The constructors prefill the boxes from values stored under the current user's registry key, or
 * from values the caller passes in. A successful save writes the entered values, archive path and
 * collection time back to the registry. Cancelling writes back only the card and company fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;


using DradeVik.Resources;
using DradeVik.Commons;

using DradeVik.Tplus.Utils;

using TachoPlus.Properties;
using TachoPlus.Parser;

using Tplus.ZipUtils;

namespace TachoPlus.Personal
{
	/// <summary>
	/// Summary description for CompanyCardDetails.
	/// </summary>
	public class CompanyCardDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_cardID;
		private System.Windows.Forms.TextBox textBox_cardID;
		private System.Windows.Forms.TextBox textBox_company;
		private System.Windows.Forms.Label label_company;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button button_cancel;

		/// <summary>
		/// Hold the values last loaded or accepted; CardID and HolderName return them when the file
		/// is built, and the cancel path writes them back.
		/// </summary>
		private string _lastCardID;
		private string _lastCompany;
		/// <summary>
		/// Set only on OK, from the scan's collection time in the form year, month, day,
		/// underscore, hour, minute, second.
		/// </summary>
		private string _lastdwn;
		/// <summary>
		/// Full archive path, assigned only after compression has returned.
		/// </summary>
		private string _lastFileName;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Must be non-null before OK is pressed, because both the collection time and the saved
		/// files are read from its reference data.
		/// </summary>
		private TachoPlus.Parser.ScanData _scanData;

		/// <summary>
		/// Builds the controls and title; both public constructors chain through here before
		/// touching the text boxes.
		/// </summary>
		private CompanyCardDetails ()
		{
			// Required for Windows Form Designer support
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			InitializeComponent();
			this.Text = string.Format("{0} [{1}]", MainProperties.ApplicationName, TextResources.GetText ( 1717, "Details Unternehmerkarte"));
		}

		/// <summary>
		/// The registry values are loaded first, so the boxes show what was last saved, or empty
		/// text when nothing is stored.
		/// </summary>
		public CompanyCardDetails(TachoPlus.Parser.ScanData ccScan) : this()
		{
			getFromRegistry();

			textBox_cardID.Text = _lastCardID;
			textBox_company.Text = _lastCompany;
			_scanData = ccScan;
		}

		/// <summary>
		/// Runs the registry load of the chained constructor first, then replaces those values with
		/// the caller's.
		/// </summary>
		public CompanyCardDetails(TachoPlus.Parser.ScanData ccScan, string lastID, string lastHolder) : this (ccScan)
		{
			_lastCardID= lastID;
			_lastCompany = lastHolder;
			textBox_cardID.Text = _lastCardID;
			textBox_company.Text = _lastCompany;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyCardDetails));
            this.label_cardID = new System.Windows.Forms.Label();
            this.textBox_cardID = new System.Windows.Forms.TextBox();
            this.textBox_company = new System.Windows.Forms.TextBox();
            this.label_company = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_cardID
            // 
            this.label_cardID.Location = new System.Drawing.Point(8, 8);
            this.label_cardID.Name = "label_cardID";
            this.label_cardID.Size = new System.Drawing.Size(288, 16);
            this.label_cardID.TabIndex = 0;
            this.label_cardID.Text = TextResources.GetText ( 1718, "Kartennummer:" );
            // 
            // textBox_cardID
            // 
            this.textBox_cardID.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_cardID.Location = new System.Drawing.Point(8, 24);
            this.textBox_cardID.Name = "textBox_cardID";
            this.textBox_cardID.Size = new System.Drawing.Size(288, 20);
            this.textBox_cardID.TabIndex = 1;
            // 
            // textBox_company
            // 
            this.textBox_company.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_company.Location = new System.Drawing.Point(8, 64);
            this.textBox_company.Name = "textBox_company";
            this.textBox_company.Size = new System.Drawing.Size(288, 20);
            this.textBox_company.TabIndex = 3;
            // 
            // label_company
            // 
            this.label_company.Location = new System.Drawing.Point(8, 48);
            this.label_company.Name = "label_company";
            this.label_company.Size = new System.Drawing.Size(288, 16);
            this.label_company.TabIndex = 2;
            this.label_company.Text = TextResources.GetText ( 1719, "Firmenname:" );
            // 
            // button_ok
            // 
            this.button_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_ok.Image = ResourceTPlusV3.ok_20;
            this.button_ok.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_ok.Location = new System.Drawing.Point(70, 96);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(110, 26);
            this.button_ok.TabIndex = 4;
            this.button_ok.Text = TextResources.GetText ( 1784, "&OK" );
            this.button_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_cancel.Image = ResourceTPlusV3.abbrechen_20;
            this.button_cancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_cancel.Location = new System.Drawing.Point(186, 96);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(110, 26);
            this.button_cancel.TabIndex = 5;
            this.button_cancel.Text = TextResources.GetText ( 675, "&Abbrechen" );
            this.button_cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // CompanyCardDetails
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 128);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.textBox_company);
            this.Controls.Add(this.textBox_cardID);
            this.Controls.Add(this.label_company);
            this.Controls.Add(this.label_cardID);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CompanyCardDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TextResources.GetText ( 1717, "Details Unternehmerkarte" );
            this.Activated += new System.EventHandler(this.CompanyCardDetails_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Private Methoden
		
		/// <summary>
		/// Writes the text box contents rather than the fields, plus the archive path and
		/// collection time; it is reached only after SaveCompanyCardToFile returns true.
		/// </summary>
		private void SaveToRegistry()
		{
			DradeVik.Tplus.Utils.RegistryUtils.WriteValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER,
				"Software\\Dradevik\\TachoPlus", 
				"lCardID", 
				textBox_cardID.Text, true); 

			DradeVik.Tplus.Utils.RegistryUtils.WriteValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER,
				"Software\\Dradevik\\TachoPlus", 
				"lCompName", 
				textBox_company.Text, true); 

			DradeVik.Tplus.Utils.RegistryUtils.WriteValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER,
				"Software\\Dradevik\\TachoPlus", 
				"lfccn", 
				_lastFileName, true); 

			DradeVik.Tplus.Utils.RegistryUtils.WriteValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER,
				"Software\\Dradevik\\TachoPlus", 
				"ldddate", 
				_lastdwn, true); 
		}

		/// <summary>
		/// Writes the fields, which hold the constructor values unless a rejected OK already
		/// replaced the card number.
		/// </summary>
		private void SaveToRegistryFromTemp()
		{
			DradeVik.Tplus.Utils.RegistryUtils.WriteValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER,
				"Software\\Dradevik\\TachoPlus", 
				"lCardID", 
				_lastCardID, true); 

			DradeVik.Tplus.Utils.RegistryUtils.WriteValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER,
				"Software\\Dradevik\\TachoPlus", 
				"lCompName", 
				_lastCompany, true);
		}

		/// <summary>
		/// An empty string is passed as the default for each value that cannot be read.
		/// </summary>
		private void getFromRegistry()
		{
			_lastCardID = (string)DradeVik.Tplus.Utils.RegistryUtils.ReadValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, 
				"Software\\Dradevik\\TachoPlus", 
				"lCardID", 
				"");
			_lastCompany = (string)DradeVik.Tplus.Utils.RegistryUtils.ReadValue ( DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, 
				"Software\\Dradevik\\TachoPlus", 
				"lCompName", 
				"");
		}

		#endregion

		#region Properties

		public string CardID
		{
			get 
			{
				// Reloading sets both fields, so an empty card number also resets the held company
				// name to the stored one.
				if (_lastCardID == null || _lastCardID.Equals(""))
					this.getFromRegistry();
				return _lastCardID;
			}
		}

		public string HolderName
		{
			get 
			{
				if (_lastCompany == null || _lastCompany.Equals(""))
					this.getFromRegistry();
				return _lastCompany;
			}
		}

		/// <summary>
		/// Null until OK passes both empty-field checks.
		/// </summary>
		public string LastDownloaded
		{
			get {return _lastdwn;}
		}

		#endregion

		#region private Methode

		private bool SaveCompanyCardToFile ()
		{
            System.IO.FileStream _myFilestream       = null;
			TextWriter			 _myWriter         = null;
			DateTime			 _actTime          = DateTime.Now;

			// Filename wie vom Server auch erstellen.
		    string _fileName = "CC_" + this.CardID + "_" + this.HolderName + "_" + string.Format("{0:yyyyMMdd}_{1:HHmm}", _actTime, _actTime) + ".CCF";

			// Both temporary files sit directly in the archive folder under fixed names, so each
			// save overwrites the previous ones before compressing.
			string _dataFileName = Path.GetFullPath(Path.Combine(MainApp.CardArchiveDir.FullName, "referenceData.dat"));
			string _cfgFileName = Path.GetFullPath(Path.Combine(MainApp.CardArchiveDir.FullName, "ident.cfg"));
		


			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


				//Check for card sub-dir

				if (!Directory.Exists(MainApp.CardArchiveDir + "\\" + TextResources.GetText ( 1722, "Unternehmenskarten" ) ) ) 	
				{
					//if not exists create it
					try	{ Directory.CreateDirectory(MainApp.CardArchiveDir + "\\" + TextResources.GetText ( 1722, "Unternehmenskarten" )); }
					catch(Exception x)	{throw new System.IO.IOException("temporäre Detaildaten im Kartenarchiv konnten nicht erstellt werden.\n" + x.Message);}
				}


                
				// The lines are card number, holder, collection time and reference source text,
				// written as UTF-8, replacing any existing file.
				_myWriter = new StreamWriter(_cfgFileName, false, System.Text.Encoding.UTF8);
				_myWriter.Write (this.CardID + System.Environment.NewLine + 
					this.HolderName + System.Environment.NewLine +
					this.LastDownloaded + System.Environment.NewLine +
					_scanData.ReferenceData.SourceStr);
				// Closing here flushes the text before the file is compressed; the second Close in
				// finally has no effect once the writer is closed.
				_myWriter.Close();//Wichtig
                


				byte[] buffer = _scanData.ReferenceData.Data;
				_myFilestream = new System.IO.FileStream(_dataFileName,FileMode.Create);
				_myFilestream.Write (buffer, 0, buffer.Length);
				_myFilestream.Close(); //Groß, das ist wichtig!	

				//back up in Karchive
				ZipFile acfZip = new ZipFile();

                var filesToZip = new[] { _dataFileName, _cfgFileName };
				// From here on the error message shows the full archive path instead of the bare
				// file name.
				_fileName =  MainApp.CardArchiveDir + "\\" + TextResources.GetText ( 1722, "Unternehmenskarten" ) + "\\" + _fileName;
				acfZip.CompressFiles(_fileName, filesToZip, null);
				_lastFileName = _fileName;

				//noch die temporären detaildateien löschen
				File.Delete ( _dataFileName );
				File.Delete ( _cfgFileName );
			}
			catch(System.Exception x) when (x is System.IO.IOException || x is System.UnauthorizedAccessException)
			{
				// A failure to create the subfolder is rethrown as IOException, so it also ends up
				// here.
				string errText = TextResources.GetText ( 1372, "Datei '{0}' kann nicht gespeichert werden!", _fileName);
				string errCap = TextResources.GetText ( 419, "Kartenfile speichern" );
				System.Windows.Forms.MessageBox.Show(errText,
					errCap,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);

				return false;

			}
			catch ( System.ArgumentException )
			{
				string errText = TextResources.GetText ( 1725, "Folgende Zeichen sind nicht erlaubt: ") +
					"/ \\ : * ? \" < >";
				string errCap = TextResources.GetText ( 419, "Kartenfile speichern" );
				System.Windows.Forms.MessageBox.Show(errText,
					errCap,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;

			}
			finally
			{
				// Restores the cursor on every path and closes any stream left open by an
				// exception before its own Close.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				if (_myFilestream!=null)
					_myFilestream.Close();
				if (_myWriter != null)
					_myWriter.Close();
			}

			return true;
		}
		#endregion


		#region Form - Event Handler

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			// The card number is checked first; if only the company is empty, _lastCardID has
			// already changed, and a later Cancel stores it.
			if (this.textBox_cardID.Text.Length < 1)
			{
				System.Windows.Forms.MessageBox.Show(this,
					TextResources.GetText ( 1785, "Das Feld {0} darf nicht leer sein", this.label_cardID.Text));
				return;
			}

			_lastCardID= this.textBox_cardID.Text;

			if (this.textBox_company.Text.Length < 1)
			{
				System.Windows.Forms.MessageBox.Show(this,
					TextResources.GetText ( 1785, "Das Feld {0} darf nicht leer sein", this.label_company.Text));
				return;
			}

			_lastCompany = this.textBox_company.Text;
			// Throws if no scan data was supplied.
			_lastdwn = _scanData.ReferenceData.CollectionDateTime.ToString("yyyyMMdd_HHmmss");

			// When saving fails, the message box has already been shown and the registry is
			// left unchanged.
			if (this.SaveCompanyCardToFile())
			{
				this.DialogResult = DialogResult.OK;
				this.SaveToRegistry();
			}
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			this.SaveToRegistryFromTemp();
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region Persist
		private void Persist()
		{
			this.SaveCompanyCardToFile();
		}
		#endregion

		private void CompanyCardDetails_Activated(object sender, System.EventArgs e)
		{
		
		}


	}
}
