/*
 * A reusable dialog drives a smart-card reader and shows the progress and result of reading one
 * tachograph card at a time. Reader events come from the SmartcardHandler and ProgressHandler
 * singletons on other threads, and each handler marshals itself back onto the UI thread before it
 * touches any control. Contact cards are read on a thread-pool task by SmartCardScanner, which
 * reports progress through a stored delegate and ends in OnDataScanned. Contactless cards only
 * have their UID read and raised through RfidUid. A set of text fields, progressCount and the
 * status row colour together decide what UpdateStatus draws, so every reset path goes through
 * UpdateStatusStartingSmartCard.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;
using TachoPlus;
using TachoPlus.Licensing;
using TachoPlus.Personal;
using TachoPlus.Parser;
using TachoPlus.ParserTreeView;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TachoPlus.SmartCardApi;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;
using Tplus.Reader;
using InfoBox;
using Tplus.Entities;




public class ScanForm : Form
{
	public delegate void FileParsed(string filename, ScanData scanData, EventsCollection corrections);

	public delegate void FileParsedFromKey(string filename, ScanData scanData, EventsCollection corrections, bool delete);

	public delegate void RfidUidHandler(byte[] uid);

	public delegate void CardDataStoredToDBHandler(object sender, long key);

	private Log log;

	private LogViewerForm logviewer;

	private SmartcardServer _server;

	private DataParser _parser;

	private ScardAdapter scardAdapter;

	private Label statusRow;

	private SmartCardScanner _cardReader = new SmartCardScanner();

	private ScanData _scanData;

	private RichTextBox CardInfoBox;

	private Button buttonShowTree;

	private Button bt_log;

	private Button bt_ok;

	private Button bt_abort;

	private Label lb_id;

	private Label lb_name;

	private PictureBox pictureBox1;

	private string cardDriverStatustext = "No Driver Response";

	/// <summary>
	/// When this is not empty, UpdateStatus shows it in place of cardDriverStatustext.
	/// </summary>
	private string cardReaderStatustext = "";

	private string progressStatustext = "";

	private string cardName = "";

	private string cardIdentNb = "";

	/// <summary>
	/// Drives the simulated percentage in UpdateStatus. It is bumped once per reader event and once
	/// per UpdateStatus call, and reset to zero whenever a new read starts.
	/// </summary>
	private int progressCount = 1;

	/// <summary>
	/// Set only when the last scan was a company card. It makes bt_ok_Click show CompanyCardDetails
	/// before closing.
	/// </summary>
	private bool _ccFlag;

	/// <summary>
	/// Hold the registry values from before OnDataScanned overwrote them for a company card, so
	/// CompanyCardDetails receives the previous card's values.
	/// </summary>
	private string _lastID;

	private string _lastHolder;

	/// <summary>
	/// True once a card was read successfully. It decides whether removing the card closes the
	/// dialog or shows it as a failed read.
	/// </summary>
	private bool _cardcompleted;

	public bool DeleteAfterTranfer;

	public bool EnableAllDetails;

	public bool EnableSaveFile;

	public string FilePath = "";

	public ArrayList KeyFiles = new ArrayList();

	private Button btSaveToFile;

	private OpenFileDialog openFileDialog;

	private SaveFileDialog saveFileDialog;

	private ProgressBar progressBar1;

	private FolderBrowserDialogCustom saveFolderDialog;

	/// <summary>
	/// When set and the scan is complete, the OK button turns into a save button and may fire on
	/// its own. OnDataScanned clears it when recommended data blocks are missing.
	/// </summary>
	public bool SaveOnOK;

	private System.Windows.Forms.Timer timer;

	private System.Windows.Forms.Timer timer1;

	private Panel panelContents;

	private Button button_extended;

	/// <summary>
	/// Only consulted when a completed card is removed: true hides the dialog, false keeps it
	/// visible.
	/// </summary>
	public bool HideOnRemove;

	/// <summary>
	/// Decided per inserted card in Scard_NewCard from the reader's terminal name. It controls the
	/// UID-only path and hides the dialog on reader errors.
	/// </summary>
	private bool _isContactless;

	/// <summary>
	/// Stored once in Init so that UpdateCardReadProgress can BeginInvoke itself from the reading
	/// thread. It must be assigned before any read starts.
	/// </summary>
	private DelegateUpdateCardReadProgress _delegateUpdateCardReadProgress;

	private IContainer components;

	public event RfidUidHandler RfidUid;

	public event CardDataStoredToDBHandler CardDataStoredToDB;

	/// <summary>
	/// The Show/Hide pair creates the window handle, which Invoke and InvokeRequired need before
	/// worker threads raise events. The pair also fires Load, so Init subscribes to the reader
	/// events. In web-service mode neither happens until the form is first shown.
	/// </summary>
	public ScanForm()
	{
		InitializeComponent();
		try
		{
			if ("".Equals(RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "ldddate", "")))
			{
				RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "ldddate", "", true);
			}
			else
			{
				RegistryUtils.DeleteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "ldddate");
			}
		}
		catch
		{
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "ldddate", "", true);
		}
		Visible = false;
		EnableSaveFile = LicenceFlags.IsPoliceControl || LicenceFlags.IsPoliceControlIxvoVia;
		btSaveToFile.Image = ResourceTPlusV3.sichern_20;
		button_extended.Visible = false;
		Text = TextResources.GetText(458, "Karten einlesen");
		// Collapsed height: 132 + 43 + 40 = 215, which cuts the dialog off below the status row
		// and hides CardInfoBox. bt_log_Click and the reset paths reuse this formula.
		Height = statusRow.Top + statusRow.Height + 40;
		statusRow.Text = "";
		statusRow.BackColor = SystemColors.Control;
		log = new Log(this);
		log.Info("Tplus Card Controller Started");
		if (!MainProperties.IfWebservice)
		{
			Show();
			Hide();
		}
		base.VisibleChanged += ScanForm_VisibleChanged;
	}

	/// <summary>
	/// Makes the dialog TopMost for about 200 ms so it jumps in front of other windows, then clears
	/// the flag so it doesn't stay pinned above everything. DoEvents lets each change take effect
	/// before the next one.
	/// </summary>
	internal void ShowTop()
	{
		Show();
		base.TopMost = true;
		Application.DoEvents();
		System.Threading.Thread.Sleep(200);
		base.TopMost = false;
		Application.DoEvents();
	}

	/// <summary>
	/// Stops the server's tasks and detaches from the singleton handlers. Otherwise those
	/// long-lived objects would keep this form reachable and keep calling into it after disposal.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		ResetScardServer();

		SmartcardHandler.getInstance().ScardNewCardEvent -= Scard_NewCard;
		SmartcardHandler.getInstance().ScardEvent -= Scard_CardEvent;
		ProgressHandler.getInstance().ProgressEvent -= SCard_Progress;
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. Note the two timers: timer (2500 ms) hides the dialog after a contactless
	/// UID, and timer1 (1000 ms) refreshes the status periodically.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanForm));
		this.statusRow = new System.Windows.Forms.Label();
		this.CardInfoBox = new System.Windows.Forms.RichTextBox();
		this.buttonShowTree = new System.Windows.Forms.Button();
		this.bt_log = new System.Windows.Forms.Button();
		this.bt_ok = new System.Windows.Forms.Button();
		this.bt_abort = new System.Windows.Forms.Button();
		this.lb_id = new System.Windows.Forms.Label();
		this.lb_name = new System.Windows.Forms.Label();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.btSaveToFile = new System.Windows.Forms.Button();
		this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
		this.progressBar1 = new System.Windows.Forms.ProgressBar();
		this.saveFolderDialog = new DradeVik.Windows.Forms.FolderBrowserDialogCustom();
		this.button_extended = new System.Windows.Forms.Button();
		this.timer = new System.Windows.Forms.Timer(this.components);
		this.timer1 = new System.Windows.Forms.Timer(this.components);
		this.panelContents = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		this.panelContents.SuspendLayout();
		this.SuspendLayout();
		// 
		// statusRow
		// 
		this.statusRow.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right);
		this.statusRow.BackColor = System.Drawing.Color.Transparent;
		this.statusRow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.statusRow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
		this.statusRow.Location = new System.Drawing.Point(8, 132);
		this.statusRow.Name = "statusRow";
		this.statusRow.Size = new System.Drawing.Size(464, 43);
		this.statusRow.TabIndex = 1;
		// 
		// CardInfoBox
		// 
		this.CardInfoBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right);
		this.CardInfoBox.Location = new System.Drawing.Point(8, 181);
		this.CardInfoBox.Name = "CardInfoBox";
		this.CardInfoBox.Size = new System.Drawing.Size(464, 138);
		this.CardInfoBox.TabIndex = 2;
		this.CardInfoBox.Text = "";
		// 
		// buttonShowTree
		// 
		this.buttonShowTree.Enabled = false;
		this.buttonShowTree.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.buttonShowTree.Location = new System.Drawing.Point(136, 48);
		this.buttonShowTree.Name = "buttonShowTree";
		this.buttonShowTree.Size = new System.Drawing.Size(144, 24);
		this.buttonShowTree.TabIndex = 3;
		this.buttonShowTree.Text = DradeVik.Resources.TextResources.GetText(454, "alle Details");
		this.buttonShowTree.Click += new System.EventHandler(this.buttonShowTree_Click);
		// 
		// bt_log
		// 
		this.bt_log.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.bt_log.Location = new System.Drawing.Point(8, 48);
		this.bt_log.Name = "bt_log";
		this.bt_log.Size = new System.Drawing.Size(112, 24);
		this.bt_log.TabIndex = 4;
		this.bt_log.Text = DradeVik.Resources.TextResources.GetText(455, "mehr Info");
		this.bt_log.Click += new System.EventHandler(this.bt_log_Click);
		// 
		// bt_ok
		// 
		this.bt_ok.Enabled = false;
		this.bt_ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.bt_ok.Image = ((System.Drawing.Image)(resources.GetObject("bt_ok.Image")));
		this.bt_ok.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
		this.bt_ok.Location = new System.Drawing.Point(8, 80);
		this.bt_ok.Name = "bt_ok";
		this.bt_ok.Size = new System.Drawing.Size(112, 28);
		this.bt_ok.TabIndex = 5;
		this.bt_ok.Text = DradeVik.Resources.TextResources.GetText(175, "OK");
		this.bt_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
		// 
		// bt_abort
		// 
		this.bt_abort.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.bt_abort.Image = ((System.Drawing.Image)(resources.GetObject("bt_abort.Image")));
		this.bt_abort.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
		this.bt_abort.Location = new System.Drawing.Point(136, 80);
		this.bt_abort.Name = "bt_abort";
		this.bt_abort.Size = new System.Drawing.Size(144, 28);
		this.bt_abort.TabIndex = 7;
		this.bt_abort.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
		this.bt_abort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_abort.Click += new System.EventHandler(this.bt_abort_Click);
		// 
		// lb_id
		// 
		this.lb_id.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
		this.lb_id.Location = new System.Drawing.Point(69, 9);
		this.lb_id.Name = "lb_id";
		this.lb_id.Size = new System.Drawing.Size(392, 15);
		this.lb_id.TabIndex = 8;
		// 
		// lb_name
		// 
		this.lb_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
		this.lb_name.Location = new System.Drawing.Point(69, 24);
		this.lb_name.Name = "lb_name";
		this.lb_name.Size = new System.Drawing.Size(395, 16);
		this.lb_name.TabIndex = 9;
		// 
		// pictureBox1
		// 
		this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
		this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		this.pictureBox1.Location = new System.Drawing.Point(8, 0);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(44, 42);
		this.pictureBox1.TabIndex = 10;
		this.pictureBox1.TabStop = false;
		// 
		// btSaveToFile
		// 
		this.btSaveToFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.btSaveToFile.Enabled = false;
		this.btSaveToFile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btSaveToFile.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
		this.btSaveToFile.Location = new System.Drawing.Point(309, 80);
		this.btSaveToFile.Name = "btSaveToFile";
		this.btSaveToFile.Size = new System.Drawing.Size(163, 28);
		this.btSaveToFile.TabIndex = 11;
		this.btSaveToFile.Text = DradeVik.Resources.TextResources.GetText(8004, "Datei speichern");
		this.btSaveToFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.btSaveToFile.Visible = false;
		this.btSaveToFile.Click += new System.EventHandler(this.bt_save_Click);
		// 
		// openFileDialog
		// 
		this.openFileDialog.Filter = "Tacho Data|*.ddd|All Files|*.*";
		// 
		// saveFileDialog
		// 
		this.saveFileDialog.Filter = "Tacho Data|*.ddd|All Files|*.*";
		// 
		// progressBar1
		// 
		this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right);
		this.progressBar1.Location = new System.Drawing.Point(8, 114);
		this.progressBar1.Name = "progressBar1";
		this.progressBar1.Size = new System.Drawing.Size(464, 16);
		this.progressBar1.TabIndex = 13;
		this.progressBar1.Value = 1;
		// 
		// button_extended
		// 
		this.button_extended.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.button_extended.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.button_extended.Location = new System.Drawing.Point(309, 48);
		this.button_extended.Name = "button_extended";
		this.button_extended.Size = new System.Drawing.Size(163, 24);
		this.button_extended.TabIndex = 14;
		this.button_extended.Text = DradeVik.Resources.TextResources.GetText(2214, "Erweitert...");
		this.button_extended.Click += new System.EventHandler(this.button_extended_Click);
		// 
		// timer
		// 
		this.timer.Interval = 2500;
		this.timer.Tick += new System.EventHandler(this.timer_Tick);
		// 
		// timer1
		// 
		this.timer1.Interval = 1000;
		this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
		// 
		// panelContents
		// 
		this.panelContents.Controls.Add(this.progressBar1);
		this.panelContents.Controls.Add(this.buttonShowTree);
		this.panelContents.Controls.Add(this.CardInfoBox);
		this.panelContents.Controls.Add(this.statusRow);
		this.panelContents.Controls.Add(this.bt_log);
		this.panelContents.Controls.Add(this.bt_ok);
		this.panelContents.Controls.Add(this.bt_abort);
		this.panelContents.Controls.Add(this.lb_id);
		this.panelContents.Controls.Add(this.lb_name);
		this.panelContents.Controls.Add(this.pictureBox1);
		this.panelContents.Controls.Add(this.btSaveToFile);
		this.panelContents.Controls.Add(this.button_extended);
		this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelContents.Location = new System.Drawing.Point(0, 0);
		this.panelContents.Name = "panelContents";
		this.panelContents.Size = new System.Drawing.Size(481, 331);
		this.panelContents.TabIndex = 15;
		// 
		// ScanForm
		// 
		this.AcceptButton = this.bt_ok;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(481, 331);
		this.ControlBox = false;
		this.Controls.Add(this.panelContents);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "ScanForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = DradeVik.Resources.TextResources.GetText(458, "Karten einlesen");
		this.Load += new System.EventHandler(this.OnLoad_Form);
		this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScanForm_Paint);
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		this.panelContents.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Creates the log viewer lazily and reuses it while it is open. Closing drops the reference,
	/// so the next call builds a new viewer.
	/// </summary>
	private void SetShowLog(bool on)
	{
		if (on)
		{
			if (logviewer == null)
			{
				logviewer = new LogViewerForm();
			}
			logviewer.Show();
		}
		else if (logviewer != null)
		{
			logviewer.Close();
			logviewer = null;
		}
	}

	private void buttonShowTree_Click(object sender, EventArgs e)
	{
		// Disabled first so repeated clicks don't open several tree windows. Only a new read or
		// OnDataScanned enables it again.
		buttonShowTree.Enabled = false;
		TreeViewForm treeViewForm = TreeViewForm.GetTreeViewForm(_parser.GetTreeRoot(), null);
		if (treeViewForm != null)
		{
			treeViewForm.Show();
		}
	}

	private void SCard_Progress(object sender, ProgressEventArgs e)
	{
		// Progress events arrive on a reader thread. Invoke blocks that thread until the UI has
		// updated the status.
		if (base.InvokeRequired)
		{
			base.Invoke(new SCardProgressEventHandler(SCard_Progress), sender, e);
			return;
		}
		// Saving is blocked while data is still arriving, because the raw parser buffer would be
		// incomplete.
		btSaveToFile.Enabled = false;
		progressStatustext = e.Current.ToString();
		UpdateStatus();
		Application.DoEvents();
	}

	private void Scard_CardEvent(object sender, SmartcardEventArgs e)
	{
		if (base.InvokeRequired)
		{
			base.Invoke(new SmartcardEventHandler(Scard_CardEvent), sender, e);
			return;
		}
		// Removal after a finished read closes the dialog or keeps it open according to
		// HideOnRemove. Removal during a read resets the display and then paints the row red, and
		// the red row stops UpdateStatus from advancing the progress bar.
		if (e.Status == ScStatus.EventRemove)
		{
			UpdateStatus();
			if (_cardcompleted)
			{
				Visible = !HideOnRemove;
				return;
			}
			UpdateStatusStartingSmartCard();
			statusRow.BackColor = Color.Red;
		}
		else if (e.Status == ScStatus.EventNew)
		{
			// The reset runs first because it overwrites cardDriverStatustext; the inserted text
			// is set after it so that it survives.
			UpdateStatusStartingSmartCard();
			cardDriverStatustext = TextResources.GetText(1216, "Karte eingelegt ");
			BringToFront();
		}
		else if (e.Status == ScStatus.EventReadCard)
		{
			UpdateStatusStartingSmartCard();
			cardDriverStatustext = TextResources.GetText(1217, "Lesen aktiv ");
			BackColor = SystemColors.Control;
			statusRow.BackColor = SystemColors.Control;
			progressCount = 0;
			BringToFront();
		}
		else if (e.Status == ScStatus.EventError)
		{
			// A reader error on a contactless card simply hides the dialog, since there is no read
			// progress to show.
			if (_isContactless)
			{
				Visible = false;
			}
			cardDriverStatustext = e.CardStatusText();
		}
		else if (e.CardStatusText() != null)
		{
			BackColor = SystemColors.Control;
			cardDriverStatustext = e.CardStatusText();
			UpdateStatus();
			BringToFront();
		}
		// Every reader event, including the early returns above through the Invoke branch, counts
		// toward the simulated progress.
		progressCount++;
	}

	/// <summary>
	/// Puts every per-card display value back to its idle state. The bar is set to 0 and the row
	/// colour to Control, so UpdateStatus passes its guard again. Callers that need a different
	/// driver text must set it after this call.
	/// </summary>
	public void UpdateStatusStartingSmartCard()
	{
		cardDriverStatustext = TextResources.GetText(578, "Karte neu einlegen !");
		_cardcompleted = false;
		Invalidate();
		progressStatustext = "";
		cardReaderStatustext = "";
		lb_id.Text = "";
		lb_name.Text = "";
		btSaveToFile.Visible = false;
		bt_ok.Text = "OK";
		bt_ok.Enabled = false;
		BackColor = SystemColors.Control;
		statusRow.BackColor = SystemColors.Control;
		progressCount = 0;
		progressBar1.Value = 0;
		UpdateStatus();
	}

	private void UpdateStatus()
	{
		if (base.InvokeRequired)
		{
			base.Invoke(new MethodInvoker(UpdateStatus));
			return;
		}
		// Only animates while the bar is below 100 and the row isn't red. So SetComplete (bar at
		// 100) and SetAborted or removal (red) freeze the shown text.
		if (progressBar1.Value >= 0 && progressBar1.Value < 100 && statusRow.BackColor != Color.Red)
		{
			int percent = 0;
			progressCount++;
			statusRow.Text = cardDriverStatustext;
			if (cardReaderStatustext != "")
			{
				statusRow.Text = cardReaderStatustext;
			}
			// Up to 20 counts the bar moves 2% per step, then 1% per step starting at 61%, capped
			// at 99. Example: a count of 5 gives 10%, 25 gives 65%, and 70 gives 110, clipped to
			// 99. Only SetComplete and OnDataScanned reach 100.
			if (progressCount <= 20)
			{
				percent = progressCount * 2;
			}
			else
			{
				percent = progressCount + 40;
			}
			if (percent > 99)
			{
				percent = 99;
			}
			// The percentage is appended only after a progress event has put text into
			// progressStatustext.
			if (progressStatustext != "")
			{
				statusRow.Text = statusRow.Text + "  ( " + percent.ToString() + " % )";
			}
			progressBar1.Value = percent;
		}
	}

	public void SetComplete()
	{
		if (base.InvokeRequired)
		{
			base.Invoke(new MethodInvoker(delegate
			{
				SetComplete();
			}));
			return;
		}
		// Putting the bar at 100 stops UpdateStatus from overwriting the completed message.
		progressBar1.Value = 100;
		statusRow.Text = TextResources.GetText(740, "Karte gelesen und gespeichert");
		BackColor = Color.LightGreen;
		_cardcompleted = true;
	}

	public void SetAborted()
	{
		if (base.InvokeRequired)
		{
			base.Invoke(new MethodInvoker(delegate
			{
				SetAborted();
			}));
			return;
		}
		// The red row blocks later UpdateStatus calls and disables OK, so the failed data can't be
		// handed over.
		statusRow.BackColor = Color.Red;
		statusRow.Text = TextResources.GetText(7376, "Lesefehler oder Abbruch");
		_cardcompleted = false;
		bt_ok.Enabled = false;
	}

	private void UpdateCardReadProgressStatus(string text, bool append, bool done)
	{
		// Appending keeps the log of read steps. Replacing starts a fresh log and disables OK and
		// the tree until a later call passes done.
		if (append)
		{
			CardInfoBox.AppendText(text);
		}
		else
		{
			buttonShowTree.Enabled = false;
			CardInfoBox.Text = text;
			bt_ok.Enabled = false;
		}
		if (done)
		{
			if (EnableAllDetails)
			{
				buttonShowTree.Enabled = true;
			}
			bt_ok.Enabled = true;
		}
		Application.DoEvents();
	}

	/// <summary>
	/// Returns a new array in reverse order and leaves the input untouched. For example, {1, 2, 3}
	/// becomes {3, 2, 1}.
	/// </summary>
	private static byte[] ByteArrReverse(byte[] b)
	{
		byte[] reversed = new byte[b.Length];
		for (int i = b.Length - 1; i >= 0; i--)
		{
			reversed[b.Length - i - 1] = b[i];
		}
		return reversed;
	}

	private void UpdateCardReadProgress(int step, string text)
	{
		// BeginInvoke doesn't block, so the reading thread goes on while the UI catches up. The
		// calls run on the UI thread in the order they were posted.
		if (base.InvokeRequired)
		{
			base.BeginInvoke(_delegateUpdateCardReadProgress, step, text);
			return;
		}
		cardReaderStatustext = "Reading... " + step.ToString();
		UpdateStatus();
		UpdateCardReadProgressStatus(text, append: true, done: false);
		Application.DoEvents();
	}

	/// <summary>
	/// Receives the holder name and card number from the reader thread, shows them in the header
	/// labels and writes them to the log.
	/// </summary>
	private void UpdateCardInfomation(string nameInCard, string cardId)
	{
		if (base.InvokeRequired)
		{
			base.BeginInvoke(new MethodInvoker(delegate
			{
				UpdateCardInfomation(nameInCard, cardId);
			}));
			return;
		}
		cardName = nameInCard;
		cardIdentNb = cardId;
		lb_name.Text = TextResources.GetText(867, "Name:    {0}", cardName);
		lb_id.Text = TextResources.GetText(1177, "Karten ID:{0}", cardIdentNb);
		log.Report("Card Driver: {0}, Id: {1}", cardName, cardIdentNb);
	}

	private async void Scard_NewCard(object sender, SmartcardEventArgs e)
	{
		// Any exception from marshalling the event onto the UI thread is swallowed and the event
		// is dropped.
		if (base.InvokeRequired)
		{
			try
			{
				base.Invoke(new SmartcardNewCardEventHandler(Scard_NewCard), sender, e);
			}
			catch
			{
			}
			return;
		}
		progressCount = 0;
		log.Report("Card Inserted");
		ShowTop();
		// The setting holds keywords separated by semicolons. A reader counts as contactless only
		// when its terminal name contains every keyword. Example: with "A;B" a name containing A
		// but not B gives 1 of 2 matches, so the card is read as a contact card.
		string[] keywords = MainProperties.GSetting.PaneCardReader.CardReaderRFIDCondition.Split(';');
		int matches = keywords.Count((string keyword) => e.CurrentCardTerminalName != null && e.CurrentCardTerminalName.Contains(keyword));
		_isContactless = keywords.Count() == matches;
		if (_isContactless)
		{
			// Stops the periodic status refresh, which would otherwise repaint progress text over
			// the UID.
			timer1.Enabled = false;
			try
			{
				SmartcardClient smartcardClient = new SmartcardClient(_server);
				byte[] uID = smartcardClient.GetUID();
				if (uID != null)
				{
					// The UID is reversed before display and before RfidUid is raised, so
					// subscribers get the same byte order as the status row, shown as hex pairs
					// separated by dashes.
					uID = ByteArrReverse(uID);
					statusRow.Text = "RFID UID: " + BitConverter.ToString(uID);
					UpdateCardReadProgressStatus(statusRow.Text, append: true, done: false);
					if (this.RfidUid != null)
					{
						this.RfidUid(uID);
					}
					// Restarting the timer gives each new UID a full 2.5 s on screen before
					// timer_Tick hides the dialog. If no UID comes back or the read throws, the
					// dialog simply stays as it is.
					timer.Stop();
					timer.Enabled = true;
					timer.Start();
					return;
				}
			}
			catch
			{
			}
		}
		else
		{
			// Each contact read gets a new parser, so data from the previous card never mixes into
			// the buffer that SaveBufferToFile writes.
			_parser = new DataParser(null);
			await StartCardRead(_server, _parser);
		}
	}

	/// <summary>
	/// Only errors matter here. They mark the read as aborted in red, and the other statuses arrive
	/// through Scard_CardEvent.
	/// </summary>
	private void _cardReader_OnCardReaderStatusChanged(ScStatus status)
	{
		if (status == ScStatus.EventError)
		{
			SetAborted();
		}
	}

	public SmartCardScanner SmartCardScanner
	{
		get
		{
			return _cardReader;
		}
	}

	/// <summary>
	/// Runs the blocking incremental read on a thread-pool thread so the UI stays responsive.
	/// Progress comes back through the stored delegate and the holder details through
	/// UpdateCardInfomation, and the final result is delivered to OnDataScanned, which Init
	/// subscribed.
	/// </summary>
	private async System.Threading.Tasks.Task StartCardRead(SmartcardServer server, DataParser parser)
	{
		scardAdapter = new ScardAdapter(server, parser);
		Application.DoEvents();
		await System.Threading.Tasks.Task.Run(delegate
		{
			_cardReader.ReadCardIncremental(parser, scardAdapter, _delegateUpdateCardReadProgress, UpdateCardInfomation);
		});
	}

	private void bt_log_Click(object sender, EventArgs e)
	{
		// Switches between the collapsed height and a fixed 400 pixels, which reveals the card
		// info log.
		if (Height >= 400)
		{
			Height = statusRow.Top + statusRow.Height + 40;
		}
		else
		{
			Height = 400;
		}
	}

	/// <summary>
	/// Clears all card state and stops the reader tasks before hiding, so the next insertion starts
	/// from an idle dialog.
	/// </summary>
	private void bt_abort_Click(object sender, EventArgs e)
	{
		BackColor = SystemColors.Control;
		statusRow.Text = "";
		statusRow.BackColor = SystemColors.Control;
		cardName = "";
		cardIdentNb = "";
		Height = statusRow.Top + statusRow.Height + 40;
		ResetScardServer();
		UpdateStatusStartingSmartCard();
		DialogResult = DialogResult.Cancel;
		Hide();
	}

	private async void bt_ok_Click(object sender, EventArgs e)
	{
		// Without reference data, or for a driver or workshop card that holds no driver, the
		// dialog just hides. DialogResult is not set, so nothing is handed over.
		if (_scanData?.ReferenceData == null || ((_scanData.ReferenceData.Type == ReferenceTypes.DriverCard || _scanData.ReferenceData.Type == ReferenceTypes.WorkshopCard) && _scanData.Drivers.Count == 0))
		{
			Hide();
			bt_ok.Enabled = false;
			return;
		}
		// For company cards in data-standard builds, the details dialog must be confirmed.
		// Cancelling returns early and the scan dialog stays open.
		if (_ccFlag && CompilationFlags.IsDataStandard)
		{
			CompanyCardDetails companyCardDetails = new CompanyCardDetails(_scanData, _lastID, _lastHolder);
			if (companyCardDetails.ShowDialog(this) == DialogResult.OK)
			{
				statusRow.Text = TextResources.GetText(1224, "Karte gespeichert");
				Cursor.Current = Cursors.Default;
				if (EnableSaveFile)
				{
					btSaveToFile.Enabled = true;
				}
			}
			else
			{
				return;
			}
		}
		BackColor = SystemColors.Control;
		// DoEvents gives the transfer text one paint pass before the row is cleared.
		statusRow.Text = TextResources.GetText(1503, "übertragen....");
		Application.DoEvents();
		statusRow.Text = "";
		statusRow.BackColor = SystemColors.Control;
		cardName = "";
		cardIdentNb = "";
		Height = statusRow.Top + statusRow.Height + 40;
		ResetScardServer();
		DialogResult = DialogResult.OK;
		UpdateStatusStartingSmartCard();
		
		Hide();
		bt_ok.Enabled = false;
	}

	private void InitScardServer()
	{
		if (_server != null)
		{
			_server.MakeCmd(ScCmds.CmdInitDriverAuto);
		}
	}

	private void ResetScardServer()
	{
		if (_server != null)
		{
			_server.MakeCmd(ScCmds.CmdStopAllTasks);
		}
	}

	private void DisconnectCard()
	{
		if (_server != null)
		{
			System.Threading.Tasks.Task.Run(delegate
			{
				_server.DisconnectCard();
			});
		}
	}

	/// <summary>
	/// Handles the scanner's result. Null means the read was aborted; otherwise the status is set
	/// from the validation state, missing data blocks and the save mode. In every case the server
	/// tasks are stopped and the card is disconnected afterwards.
	/// </summary>
	private async void OnDataScanned(ScanData scanData)
	{
		if (base.InvokeRequired)
		{
			base.Invoke(new MethodInvoker(delegate
			{
				OnDataScanned(scanData);
			}));
			return;
		}
		// OK is enabled even for a null result. bt_ok_Click then only hides the dialog, because
		// the reference data is missing.
		_scanData = scanData;
		bt_ok.Enabled = true;
		buttonShowTree.Enabled = false;
		BringToFront();
		if (scanData == null)
		{
			_cardcompleted = false;
			log.Report("Card Read Aborted");
			statusRow.BackColor = Color.Red;
			if (_cardReader != null)
			{
				statusRow.Text = TextResources.GetText(7377, "Lesevorgang abgebrochen!");
			}
			_ccFlag = false;
			bt_ok.Text = TextResources.GetText(175, "OK");
		}
		else
		{
			progressBar1.Value = 100;
			_cardcompleted = true;
			if (EnableAllDetails)
			{
				buttonShowTree.Enabled = true;
			}
			if (EnableSaveFile)
			{
				btSaveToFile.Visible = (btSaveToFile.Enabled = true);
			}
			if (scanData.ReferenceData.Type == ReferenceTypes.CompanyCard)
			{
				_ccFlag = true;
				// The previous values are read before the registry entries are rewritten, so
				// _lastID and _lastHolder keep the last company card's values. Failures while
				// writing are ignored.
				_lastID = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "lCardID", "");
				_lastHolder = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "lCompName", "");
				try
				{
					RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "lCardID", "", false);
					RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "lCompName", "", false);
					RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "ldddate", "", false);
				}
				catch
				{
				}
			}
			else
			{
				_ccFlag = false;
			}
			GetCardValidationStateInfo(scanData, out var statusText, out var rowColor, out var background);
			statusRow.Text = statusText;
			statusRow.BackColor = rowColor;
			if (background.HasValue)
			{
				BackColor = background.Value;
			}
			UpdateCardReadProgressStatus(Environment.NewLine + statusText, append: true, done: true);
			bool noNodesMissing = true;
			// Depends on the order of the MissNodeResult values: any state at or above the
			// recommended-nodes flag counts as missing. This overrides the validation colour,
			// lists the missing blocks and turns off SaveOnOK and the save branch below.
			if (scanData.MissNodeState >= DradeVik.Tplus.Entities.MissNodeResult.Warn)
			{
				statusRow.BackColor = Color.Red;
				statusRow.Text = TextResources.GetText(6488, "Fehlen folgende empfohlene Datenblöcke:") + "\n" + ScanData.TranslateMissedNodes(scanData.MissNodeList);
				SaveOnOK = false;
				noNodesMissing = false;
			}
			else if (scanData.ReferenceData.Type != ReferenceTypes.CompanyCard && scanData.Events.Count == 0)
			{
				statusRow.Text = statusRow.Text + "\n" + TextResources.GetText(1942, "Diese Karte hat keine auswertbaren Daten, es könnte eine noch nie benutzte Karte sein.");
				statusRow.BackColor = (BackColor = Color.LightGreen);
			}
			if (noNodesMissing)
			{
				// With AutoSaveDDDFiles set, bt_ok_Click is called straight away with null
				// arguments, so the data is handed over without the user pressing OK.
				if (SaveOnOK && !MainApp.IsDigiServ)
				{
					bt_ok.Text = TextResources.GetText(342, "Speichern");
					if (MainProperties.GSetting.PaneCardReader.AutoSaveDDDFiles)
					{
						bt_ok_Click(null, null);
					}
				}
				else
				{
					if (CompilationFlags.IsFreeDriver)
					{
						statusRow.Text = TextResources.GetText(2988, "Karte gelesen");
					}
					else
					{
						statusRow.Text = TextResources.GetText(740, "Karte gelesen und gespeichert");
					}

					bt_ok.Text = TextResources.GetText(175, "OK");
					Focus();
					((Button)AcceptButton).Focus();
					log.Report("Card Read done");
				}
			}
		}
	
		BringToFront();
		ResetScardServer();
		// Runs on a thread-pool task so that disconnecting doesn't hold up the UI thread.
		DisconnectCard();
	}

	/// <summary>
	/// Collects the status text line by line and picks the colours. background stays null except
	/// for the good states, so invalid cards colour only the status row. Example: a good company
	/// card gives "Karte gelesen", then the company-card line, with both colours LightGreen.
	/// </summary>
	private void GetCardValidationStateInfo(ScanData scanData, out string statusText, out Color rowColor, out Color? background)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(TextResources.GetText(2988, "Karte gelesen"));
		background = null;
		switch (scanData.ValidationState)
		{
		case ValidationStates.Invalid:
		case ValidationStates.OpeningFailed:
		case ValidationStates.NOT_LOGGED_IN:
			stringBuilder.AppendLine(TextResources.GetText(1504, "Ungültige Karte!"));
			rowColor = Color.Red;
			break;
		case ValidationStates.DataVerifyFailed:
			stringBuilder.AppendLine(TextResources.GetText(9081, "Teile der Daten haben die Datenprüfung nicht bestanden"));
			rowColor = Color.Red;
			break;
		case ValidationStates.Valid:
		case ValidationStates.ValidWithSkippedData:
			rowColor = Color.LightGreen;
			background = rowColor;
			if (scanData.ReferenceData.Type == ReferenceTypes.CompanyCard)
			{
				stringBuilder.AppendLine(TextResources.GetText(1721, "Unternehmenskarte gelesen, zum Speichern bereit..."));
			}
			else
			{
				stringBuilder.AppendLine(TextResources.GetText(739, "Karte gelesen, zum Speichern bereit..."));
			}
			break;
		// Any state not listed, including ones added later, is reported as unverifiable in red.
		default:
			stringBuilder.AppendLine(TextResources.GetText(1505, "Die Gültigkeit der Karte konnte nicht geprüft werden!"));
			rowColor = Color.Red;
			break;
		}
		statusText = stringBuilder.ToString();
	}

	private async void OnLoad_Form(object sender, EventArgs e)
	{
		bt_ok.Enabled = false;
		await Init();
		UpdateStatusStartingSmartCard();
	}

	/// <summary>
	/// Subscribes to the scanner and the handler singletons before the server exists, so early
	/// events can arrive while _server is still null. The server's helper methods check for that.
	/// The server instance is fetched off the UI thread and then told to start driver
	/// auto-initialisation.
	/// </summary>
	private async System.Threading.Tasks.Task Init()
	{
		_cardReader.OnDataScanned += OnDataScanned;
		_cardReader.OnCardReaderStatusChanged += _cardReader_OnCardReaderStatusChanged;
	
		SmartcardHandler.getInstance().ScardNewCardEvent += Scard_NewCard;
		SmartcardHandler.getInstance().ScardEvent += Scard_CardEvent;
		ProgressHandler.getInstance().ProgressEvent += SCard_Progress;



		_delegateUpdateCardReadProgress =UpdateCardReadProgress;
		_parser = new DataParser(null);
		await System.Threading.Tasks.Task.Run(() => _server = SmartcardServer.getInstance());
		InitScardServer();
	}

	private void bt_save_Click(object sender, EventArgs e)
	{
		SaveBufferToFile();
	}

	private bool SaveBufferToFile()
	{
		// The file name comes from the last scan result, or from the parser when no result came
		// in. The written bytes are always the parser's raw buffer.
		ScanData scanData = ((_scanData != null) ? _scanData : _parser.GetScanData());
		string suggestedName;
		if (CompilationFlags.IsDataStandard)
		{
			// Spaces, slashes, colons and dots are replaced so the name is a single file name.
			// Example: buffer name "X Y" with range "a.b" becomes "C_X_Y_a_b.DDD".
			suggestedName = scanData.BufferName + "_" + scanData.GetDateRange();
			suggestedName = suggestedName.Trim();
			suggestedName = suggestedName.Replace(" ", "_");
			suggestedName = suggestedName.Replace("\\", "_");
			suggestedName = suggestedName.Replace("/", "_");
			suggestedName = suggestedName.Replace(":", "_");
			suggestedName = suggestedName.Replace(".", "_");
			suggestedName = "C_" + suggestedName + ".DDD";
		}
		else
		{
			suggestedName = scanData.GetExportName(ScanData.CountrySpec.Sweden);
		}
		saveFileDialog.FileName = suggestedName;
		saveFileDialog.InitialDirectory = MainProperties.GSetting.PaneBackup.GetCardArchivePath(MainApp.CardArchiveDir.FullName, STypes.Default);
		if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
		{
			string fileName = saveFileDialog.FileName;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				using (FileStream stream = new FileStream(fileName, FileMode.Create))
				{
					stream.Write(_parser.Buffer, 0, _parser.Buffer.Length);
				}
				statusRow.Text = TextResources.GetText(1224, "Karte gespeichert");
				// Remembers the chosen folder so the next save opens there. Only IOException is
				// caught and reported, and other exceptions propagate to the caller.
				MainProperties.GSetting.PaneBackup.SetCardArchivePath(Path.GetDirectoryName(saveFileDialog.FileName));
				return false;
			}
			catch (IOException ex)
			{
				string content = TextResources.GetText(1372, "Datei '{0}' kann nicht gespeichert werden!", fileName);
				InformationBox.Show(ex.Message, content);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		return false;
	}

	private void button_extended_Click(object sender, EventArgs e)
	{
	}

	private void ScanForm_VisibleChanged(object sender, EventArgs ea)
	{
	}

	/// <summary>
	/// Fills the whole form red or green by validation state. INVALID, GOOD_READING_SKIPPED_CHECKS
	/// and the remaining states leave the paint unchanged.
	/// </summary>
	private void ScanForm_Paint(object sender, PaintEventArgs e)
	{
		ValidationStates? validationState = _scanData?.ValidationState;
		if (!validationState.HasValue)
		{
			return;
		}
		ValidationStates valueOrDefault = validationState.GetValueOrDefault();
		if (valueOrDefault == ValidationStates.OpeningFailed || valueOrDefault == ValidationStates.NOT_LOGGED_IN)
		{
			e.Graphics.FillRectangle(Brushes.Red, new RectangleF(0f, 0f, ((Control)sender).Width, ((Control)sender).Height));
		}
		else if (valueOrDefault == ValidationStates.Valid)
		{
			e.Graphics.FillRectangle(Brushes.LightGreen, new RectangleF(0f, 0f, ((Control)sender).Width, ((Control)sender).Height));
		}
	}

	/// <summary>
	/// Fires 2.5 s after a contactless UID is shown. It hides the dialog once, then hands over to
	/// timer1 for the periodic status refresh.
	/// </summary>
	private void timer_Tick(object sender, EventArgs e)
	{
		Hide();
		timer.Enabled = false;
		timer1.Enabled = true;
	}

	/// <summary>
	/// Each tick calls UpdateStatus, which also raises progressCount, so the simulated bar keeps
	/// creeping while it is below 100 and not red.
	/// </summary>
	private void timer1_Tick(object sender, EventArgs e)
	{
		UpdateStatus();
	}
}
