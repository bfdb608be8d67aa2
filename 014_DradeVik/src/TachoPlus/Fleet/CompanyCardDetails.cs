/*
 * A dialog asks for a company card number and packs the scan's reference data, together with a
 * small identification text file, into a compressed .CCF archive in a subfolder of the card
 * archive. The public constructors read the last card number and company name from the current
 * user's registry, prefill the fields and keep the scan. OK checks that the number is not empty,
 * takes the download stamp from the scan's collection time and writes the archive. Only when that
 * succeeds does it set the OK result and store the number and stamp in the registry. Cancel writes
 * the values loaded at construction back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.RegistryUtility;
using Tplus.Entities;
using DradeVik.Tplus.Scans;

namespace TachoPlus.Fleet
{
	/// <summary>Zusammenfassende Beschreibung für CompanyCardDetails.</summary>
	public class CompanyCardDetails : Form
	{
		/// <summary>
		/// Supplies ReferenceData (Data bytes, SourceStr, CollectionDateTime); it is set by the
		/// constructor and must be non-null before OK is clicked.
		/// </summary>
		private ScanData _scanData;

		private Label label_cardID;
		private TextBox textBox_cardID;
		private TextBox textBox_company;
		private Label label_company;
		private Button button_ok;
		private Button button_cancel;

		/// <summary>
		/// Card number and company name as read from the registry, or as passed to the
		/// three-argument constructor; Cancel writes these back.
		/// </summary>
		private string _lastCardID;
		private string _lastCompany;
		/// <summary>
		/// Download stamp in yyyyMMdd_HHmmss form, set only in the OK handler.
		/// </summary>
		private string _lastdwn;
		private string _lastFileName;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private Container components;

		#region ctor

		/// <summary>
		/// Builds the controls and the title; both public constructors chain through here.
		/// </summary>
		private CompanyCardDetails()
		{
			InitializeComponent();
			this.Text =  MainApp.ApplicationName + " [" + TextResources.GetText( 1717, "Details Unternehmerkarte") + "]";
		}

		public CompanyCardDetails(ScanData ccScan) : this()
		{
		
			// Must run before the fields are prefilled; missing registry values come back as empty
			// strings.
			getFromRegistry();
			
			textBox_cardID.MaxLength			= 30;

			// erst mal company deaktivieren
			textBox_company.Enabled				= false;
			// The company field is hidden, so HolderName comes from the registry value or
			// constructor argument, not from user input.
			label_company.Enabled				= false;
			textBox_company.Visible				= false;
			label_company.Visible				= false;

			// programmieren
			textBox_cardID.Text					=_lastCardID;
			textBox_company.Text				=_lastCompany;

			_scanData							= ccScan;

		}

		/// <summary>
		/// Runs the one-argument constructor first, including its registry read and prefill, then
		/// overrides both values with the arguments.
		/// </summary>
		public CompanyCardDetails(ScanData ccScan, string lastID, string lastHolder ) : this(ccScan)
		{

			_lastCardID							= lastID;
			_lastCompany						= lastHolder;
			
			textBox_cardID.Text					=_lastCardID;
			textBox_company.Text				=_lastCompany;

		}



		#endregion ctor

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompanyCardDetails));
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
			this.label_cardID.Text = DradeVik.Resources.TextResources.GetText( 1718, "Kartennummer:");
			// 
			// textBox_cardID
			// 
			this.textBox_cardID.Location = new System.Drawing.Point(8, 24);
			this.textBox_cardID.Name = "textBox_cardID";
			this.textBox_cardID.Size = new System.Drawing.Size(288, 20);
			this.textBox_cardID.TabIndex = 1;
			this.textBox_cardID.Text = "";
			// 
			// textBox_company
			// 
			this.textBox_company.Location = new System.Drawing.Point(8, 64);
			this.textBox_company.Name = "textBox_company";
			this.textBox_company.Size = new System.Drawing.Size(288, 20);
			this.textBox_company.TabIndex = 3;
			this.textBox_company.Text = "";
			// 
			// label_company
			// 
			this.label_company.Location = new System.Drawing.Point(8, 48);
			this.label_company.Name = "label_company";
			this.label_company.Size = new System.Drawing.Size(288, 16);
			this.label_company.TabIndex = 2;
			this.label_company.Text = DradeVik.Resources.TextResources.GetText( 1719, "Firmenname:");
			// 
			// button_ok
			// 
			this.button_ok.Location = new System.Drawing.Point(200, 96);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(96, 24);
			this.button_ok.TabIndex = 4;
			this.button_ok.Text = DradeVik.Resources.TextResources.GetText( 1784, "&OK");
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.Location = new System.Drawing.Point(96, 96);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(96, 24);
			this.button_cancel.TabIndex = 5;
			this.button_cancel.Text = DradeVik.Resources.TextResources.GetText( 675, "&Abbrechen");
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// CompanyCardDetails
			// 
			this.AcceptButton = this.button_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 128);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.textBox_company);
			this.Controls.Add(this.textBox_cardID);
			this.Controls.Add(this.label_company);
			this.Controls.Add(this.label_cardID);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CompanyCardDetails";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Details Unternehmerkarte";
			this.ResumeLayout(false);
		}
		#endregion

		// zeitweises Abspeichern bis vollständige Daten
		private void SaveToRegistry()
		{
			// The company name is not written here, only the card number from the text box and the
			// download stamp.
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus","lCardID",textBox_cardID.Text,true); 
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus","ldddate", _lastdwn,true); 
		}

		// bei Abbrechen den letzten Wert wieder auf die Registry schreiben
		private void SaveToRegistryFromTemp()
		{
			// Restores both keys to the values held since construction.
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus","lCardID",_lastCardID,true); 
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus","lCompName", _lastCompany,true); 
		}
		
		private void getFromRegistry()
		{
			_lastCardID = (String)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lCardID", "");
			_lastCompany = (String)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lCompName", "");
		}

		#region Properties

		/// <summary>Mit dem ersten get, wird die Kartennummer aus der Registry gelesen
		/// wenn die Klasse anderwwartig instanziiert wird</summary>
		public string CardID
		{
			get
			{
				// An empty value triggers a registry read, which also overwrites _lastCompany; if
				// the key is absent, every call rereads and returns "".
				if(_lastCardID == null || _lastCardID.Equals("")) getFromRegistry();
				return _lastCardID;	
			}
		}

		/// <summary>Mit dem ersten get, wird der Firmenname aus der Registry gelesen
		/// wenn die Klasse anderwwartig instanziiert wird</summary>
		public string HolderName
		{
			get
			{
				if(_lastCompany == null || _lastCompany.Equals("")) getFromRegistry();
				return _lastCompany;
			}
		}

		/// <summary>Datum der letzten Unternehmerkarte, wenn ein neues
		/// Datum geliefert wird und die gleiche ID immer wieder kommt, dann ist
		/// bereits beim DL eine Abfrage möglich ob diese Karte bereits gezogen wurde
		/// es können aber auch mehrere Karten kommen deshalb zusätzlich noch den Namen
		/// prüfen lassen
		/// </summary>
		public string LastDownloaded
		{
			get { return _lastdwn; }
		}


		#endregion Properties

		private Boolean SaveCompanyCardToFile()
		{
			FileStream outFile = null;
			TextWriter _tw = null;
			DateTime now = DateTime.Now;

			// Card number and holder name go into the name unfiltered, giving
			// CC_<id>_<name>_yyyyMMdd_HHmm.CCF; the ArgumentException handler below lists the
			// characters not allowed.
			string cardFileName = "CC_" + CardID +
				"_" + HolderName + "_" + String.Format("{0:yyyyMMdd}_{1:HHmm}", now, now) + ".CCF";

			// Both temporary files have fixed names in the archive root, so each save overwrites
			// them; they are deleted only if compression succeeds.
			string dataFileName = System.IO.Path.GetFullPath(System.IO.Path.Combine(MainApp.CardArchiveDir.FullName, "referenceData.dat"));
			string configFileName = System.IO.Path.GetFullPath(System.IO.Path.Combine(MainApp.CardArchiveDir.FullName, "ident.cfg"));
			

			try 
			{
// jetzt erst Überabreitung nun wird der Cursor auf Wartezeit gestellt
				Cursor.Current = Cursors.WaitCursor;

				// The subfolder name comes from text resource 1722, so it follows the active
				// language text.
				if(!Directory.Exists(MainApp.CardArchiveDir + "\\" +
					TextResources.GetText( 1722, "Unternehmenskarten")))
				{
					try 
					{
						Directory.CreateDirectory(MainApp.CardArchiveDir + "\\" +
							TextResources.GetText(1722, "Unternehmenskarten"));
					}
					catch (Exception ex) 
					{
						// Rethrown as IOException so that the save warning below handles it.
						throw new IOException("temporäre Detaildaten im Kartenarchiv konnten nicht erstellt werden.\n"
							+ ex.Message);
					}
				}
							
// Kartenidentifikations-File schreiben
				_tw = new StreamWriter(configFileName, false, System.Text.Encoding.UTF8);
				// Four lines: card number, holder name, download stamp, source string; UTF-8, and
				// any existing file is replaced.
				_tw.Write(CardID + System.Environment.NewLine + HolderName + System.Environment.NewLine
					+ LastDownloaded + System.Environment.NewLine + _scanData.ReferenceData.SourceStr);
				_tw.Close();

// ReferenzDaten in ein binären File schreiben
				byte[] fileContent = (byte[])_scanData.ReferenceData.Data;
				// FileMode.Create truncates an existing file.
				outFile = new FileStream(dataFileName, System.IO.FileMode.Create);
				outFile.Write(fileContent, 0, fileContent.Length);
				outFile.Close();

// Alle Karteninfofiles in einen File komprimieren    
				Tplus.ZipUtils.ZipFile myZip = new Tplus.ZipUtils.ZipFile();

				string[] allFilesToCompress  = new string[2] { dataFileName, configFileName };

				// From here cardFileName is the full path, so an error message after this step
				// shows the path instead of the bare name.
				cardFileName = MainApp.CardArchiveDir + "\\" +
					TextResources.GetText(1722, "Unternehmenskarten") + "\\" +
					cardFileName;

				myZip.CompressFiles(cardFileName, allFilesToCompress);

				//zuletzt geschriebenen file speichern
				_lastFileName = cardFileName;

// jetzt die temporären Files wieder löschen
				File.Delete(dataFileName);
				File.Delete(configFileName);

			}
			catch(Exception x) when (x is IOException || x is UnauthorizedAccessException) 
			{
				// The warning is shown and false is returned; DialogResult stays unset, so the
				// dialog remains open.
				string message = TextResources.GetText(1372,
					"Datei \"{0}\" kann nicht gespeichert werden!",
					cardFileName);
				string caption = TextResources.GetText(419, "Kartenfile speichern");

				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return( false);
			}
			catch(ArgumentException) 
			{
				string message = TextResources.GetText(1725,
					"Folgende Zeichen sind nicht erlaubt: ") + "/ \\ : * ? \" < >";
				string caption = TextResources.GetText(419, "Kartenfile speichern");

				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return( false);
			}
			finally 
			{
				// Closes the writer or stream if an exception skipped the Close calls above;
				// closing an already closed stream has no further effect.
				Cursor.Current = Cursors.Default;
				if(outFile != null) 
					outFile.Close();

				if(_tw != null) 
					_tw.Close();
			}
			return true;
		}

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			// Only emptiness is checked; a card number made of spaces passes.
			if(textBox_cardID.Text.Length < 1)
			{
				MessageBox.Show(this, TextResources.GetText(1785, "Das Feld {0} darf nicht leer sein", label_cardID.Text));
				return;
			}
			
			// bei Erfolg im Dialog die Daten auf die Registry schreiben
			_lastCardID		= textBox_cardID.Text;

			// Must be set before saving, because LastDownloaded goes into the identification file.
			_lastdwn		= _scanData.ReferenceData.CollectionDateTime.ToString("yyyyMMdd_HHmmss");

			// Nun per Quitt-Schaltfläche dieses SaveToFile
			if(this.SaveCompanyCardToFile())
			{
				// Setting DialogResult closes the modal dialog; the registry is updated only after
				// a successful save.
				DialogResult = DialogResult.OK; 
				SaveToRegistry();
			}

			PersistToDb();
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			// Letzten Wert auf die Registry zurück schreiben
			SaveToRegistryFromTemp();
			// Closes the modal dialog with the Cancel result.
			DialogResult = DialogResult.Cancel; 
		}

		#region Database
		private void PersistToDb()
		{
		
		}

		private void Persist() 
		{
			PersistToDb();
			SaveCompanyCardToFile();
		}

		#endregion Database


	}
}
