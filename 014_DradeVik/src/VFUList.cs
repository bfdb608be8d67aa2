/*
 * Lists the login events recorded on one given date and lets the user pick one, which is passed to
 * FlagsChanged subscribers. The constructor throws on missing or empty input, then builds the
 * controls, sets the texts and fills the list; collectTimes needs the controls to exist, so this
 * order matters. Each row keeps its Event in Tag. The set button raises the event with the
 * selected row's Event and then closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using TachoPlus.Parser;
using GaltaFen.DataContract.TachoGroups;

/// <summary>
/// Summary description for VFUList.
/// </summary>
public class VFUList : System.Windows.Forms.Form
{
	#region Events
	public delegate void FollowFlagsHandler(Event eve);
	public event FollowFlagsHandler FlagsChanged;

	/// <summary>
	/// Does nothing when no handler is subscribed.
	/// </summary>
	protected void OnFlagsChanged(Event eve)
	{
		if(FlagsChanged != null)
			FlagsChanged(eve);
	}
	#endregion

	#region members
	private System.Windows.Forms.Label label_logins;

	private EventsCollection _events;
	private ArrayList _logins = new ArrayList();
	private ScanData _data;
	private System.ComponentModel.Container components;
	private string _date;
	private System.Windows.Forms.Button button_abort;
	private System.Windows.Forms.Button button_setFollow;

	private System.Windows.Forms.ColumnHeader header_time;
	private System.Windows.Forms.ColumnHeader header_vehicle;
	private System.Windows.Forms.ListView listView_logins;
	#endregion

	#region Constructors
	public VFUList(string date, EventsCollection col, ScanData data)
	{
		this._date = date;

		// Both arguments must be non-null, col must hold at least one event and ReferenceData must
		// be present; otherwise the localized exception is thrown before any control is built.
		if (col != null && data != null && col.Count > 0 && data.ReferenceData != null)
		{
			try
			{
				_data = data;
				_events = col;
			}
			catch
			{
				throw new Exception(DradeVik.Resources.TextResources.GetText(1116, "Keine Daten vorhanden", new object[0]));
			}
		}
		else
		{
			throw new Exception(DradeVik.Resources.TextResources.GetText(1116, "Keine Daten vorhanden", new object[0]));
		}			
		InitializeComponent();
		initTexts();
		this.collectTimes(listView_logins);
	}

	
	#endregion
	
	#region Methods

	private void collectTimes(ListView list)
	{
		// DateTime.Parse uses the current culture and throws FormatException if the date string
		// cannot be parsed.
		DateTime date = DateTime.Parse(this._date);

		// clear List
		this._logins.Clear();

		// realing columns
		list.Columns[0].Width = list.Width / 2 - 2;
		list.Columns[1].Width = list.Width / 2 - 2;

		// first iteration for collecting the data
		for (int i = 0; i < _events.Count; i++)
		{
			DateTime function = _events[i].DateTime;
		

			// A day matches when the calendar dates of both timestamps
			// agree. Only Login subtypes are kept.
			if (function.Date == date.Date)
			{
				if(_events[i].EventSubType == EventSubtypes.Login)
				{
					this._logins.Add(this._events[i]);
				}
			}
		}

		// second iteration for display
		for (int i = 0; i < this._logins.Count; i++)
		{
			ListViewItem login_item = new ListViewItem();

			login_item.Tag = this._logins[i];
			// Hour is not padded; minute is padded to two digits, so 8:05 is shown as "8:05".
			login_item.Text = ((Event)this._logins[i]).DateTime.Hour.ToString() + ":" +((Event)this._logins[i]).DateTime.Minute.ToString("00");
			// Drops the first two characters of MatricStr and trims the rest, so the string must
			// have at least two characters.
			login_item.SubItems.Add(((Event)this._logins[i]).EventSource.MatricStr.Substring(2).Trim());
			list.Items.Add(login_item);
		}
	}

	private void initTexts()
	{
		this.Text = DradeVik.Resources.TextResources.GetText(1117, "Anmeldungsliste", new object[0]);
		// Replaces the designer's placeholder text by appending the date string exactly as it was
		// passed in.
		this.label_logins.Text = DradeVik.Resources.TextResources.GetText(1118, "Anmeldezeitpunkt(e) ", new object[0]) + this._date;
		this.button_abort.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen", new object[0]);
		this.button_setFollow.Text = DradeVik.Resources.TextResources.GetText(1119, "Folgetag setzen", new object[0]);
	}
	#endregion
	
	#region Destructors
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
	#endregion


	#region EventHandlers
	private void button_abort_Click(object sender, System.EventArgs e)
	{
		this.DialogResult = DialogResult.Cancel;
	}

	private void button_setFollow_Click(object sender, System.EventArgs e)
	{
		if(this.listView_logins.SelectedItems.Count == 0)
		{
			MessageBox.Show(DradeVik.Resources.TextResources.GetText(1536, "Wählen Sie einen Anmeldezeitpunkt aus", new object[0]), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		else
		{
			// Handlers run while the dialog is still open; setting DialogResult afterwards closes
			// the modal form.
			OnFlagsChanged((Event)this.listView_logins.SelectedItems[0].Tag);
			this.DialogResult = DialogResult.OK;
		}
	}
	#endregion
	#region Windows Form Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VFUList));
		this.label_logins = new System.Windows.Forms.Label();
		this.button_abort = new System.Windows.Forms.Button();
		this.button_setFollow = new System.Windows.Forms.Button();
		this.listView_logins = new System.Windows.Forms.ListView();
		this.header_time = new System.Windows.Forms.ColumnHeader();
		this.header_vehicle = new System.Windows.Forms.ColumnHeader();
		this.SuspendLayout();
		// 
		// label_logins
		// 
		this.label_logins.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.label_logins.Location = new System.Drawing.Point(18, 10);
		this.label_logins.Name = "label_logins";
		this.label_logins.Size = new System.Drawing.Size(260, 28);
		this.label_logins.TabIndex = 1;
		this.label_logins.Text = DradeVik.Resources.TextResources.GetText(1120, "Anmeldezeitpunkt(e) 99.99.9999", new object[0]);
		// 
		// button_abort
		// 
		this.button_abort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.button_abort.Location = new System.Drawing.Point(7, 288);
		this.button_abort.Name = "button_abort";
		this.button_abort.Size = new System.Drawing.Size(261, 30);
		this.button_abort.TabIndex = 4;
		this.button_abort.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen", new object[0]);
		this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
		// 
		// button_setFollow
		// 
		this.button_setFollow.Location = new System.Drawing.Point(7, 326);
		this.button_setFollow.Name = "button_setFollow";
		this.button_setFollow.Size = new System.Drawing.Size(261, 30);
		this.button_setFollow.TabIndex = 3;
		this.button_setFollow.Text = DradeVik.Resources.TextResources.GetText(1119, "Folgetag setzen", new object[0]);
		this.button_setFollow.Click += new System.EventHandler(this.button_setFollow_Click);
		// 
		// listView_logins
		// 
		this.listView_logins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.header_time,
																						   this.header_vehicle});
		this.listView_logins.FullRowSelect = true;
		this.listView_logins.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.listView_logins.HideSelection = false;
		this.listView_logins.Location = new System.Drawing.Point(8, 40);
		this.listView_logins.Name = "listView_logins";
		this.listView_logins.Size = new System.Drawing.Size(256, 234);
		this.listView_logins.TabIndex = 5;
		this.listView_logins.View = System.Windows.Forms.View.Details;
		// 
		// header_time
		// 
		this.header_time.Text = DradeVik.Resources.TextResources.GetText(766, "Anmeldung", new object[0]);
		// 
		// header_vehicle
		// 
		this.header_vehicle.Text = DradeVik.Resources.TextResources.GetText(526, "Fahrzeug", new object[0]);
		// 
		// VFUList
		// 
		this.AcceptButton = this.button_setFollow;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.button_abort;
		this.ClientSize = new System.Drawing.Size(276, 366);
		this.ControlBox = false;
		this.Controls.Add(this.button_setFollow);
		this.Controls.Add(this.button_abort);
		this.Controls.Add(this.label_logins);
		this.Controls.Add(this.listView_logins);
		this.Cursor = System.Windows.Forms.Cursors.Default;
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "VFUList";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = DradeVik.Resources.TextResources.GetText(1121, "VFUList", new object[0]);
		this.ResumeLayout(false);

	}
	#endregion
}
