/*
 * A dialog for entering a registration that runs past midnight: a start date and time plus an end
 * time, with the end date locked to the day after the start. On accept it builds a start event and
 * an end event, converts both to UTC, and tags them Customer. Their subtype pair comes from the
 * RegisterType passed to the constructor. It then raises FlagsChanged with the pair and closes
 * with OK. Cancel only sets the dialog result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TachoPlus.Fleet {
	/// <summary>
	/// Zusammenfassung für frmFolgetag.
	/// </summary>
	public class frmFolgetag : System.Windows.Forms.Form
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.DateTimePicker dtp_dateBegin;
		/// <summary>
		/// This picker is disabled, so only the constructor and dtp_dateBegin_ValueChanged set it,
		/// always to one day after the start date.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtp_dateEnd;
		private System.Windows.Forms.DateTimePicker dtp_timeBegin;
		private System.Windows.Forms.DateTimePicker dtp_timeEnd;
		private System.Windows.Forms.Label lb_d1;
		private System.Windows.Forms.Label lb_d2;
		private System.Windows.Forms.Button bt_accep;
		private System.Windows.Forms.Button bt_abort;

		// declare the delegate
		public delegate void FollowFlagsHandler(DradeVik.Tplus.Entities.Event eve1, DradeVik.Tplus.Entities.Event eve2);
		// register that the delegate makes more than one method
		private FollowFlagsHandler al;

		// make then an event of the delegate
		public event FollowFlagsHandler FlagsChanged {
			// Handlers are combined into al, and OnFlagsChanged calls them in subscription order.
			add {
				al += value;
			}
			remove {
				al -= value;
			}
		}

		/// <summary>
		/// OnFlagsChanged - Triggert die Events
		/// </summary>
		/// <param name="eve1">Ereignis erster Tag</param>
		/// <param name="eve2">Ereignis zweiter Tag</param>
		protected void OnFlagsChanged(DradeVik.Tplus.Entities.Event eve1, DradeVik.Tplus.Entities.Event eve2) {
			// With no subscribers, accepting the dialog raises nothing.
			if(al!=null) {
				al(eve1, eve2);
			}
		}
		private System.DateTime _start = DateTime.MinValue;
		private System.DateTime _ende  = DateTime.MinValue;
		public enum RegisterType {
			Mitternacht, Folgetag
		}
		private RegisterType _type;

		public frmFolgetag(System.DateTime start, RegisterType type)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			_start = start;
			_ende  = _start.AddDays(1);
			
			dtp_dateBegin.Value = _start;
			dtp_dateEnd.Value = _start.AddDays(1);

			// Rebuilding from the parts drops any fraction of a second from start.
			dtp_timeBegin.Value = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second);
			dtp_timeEnd.Value = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second);

			// Only the time part of this picker is read on accept. Example: start 22:00 gives a
			// default end time of 06:00.
			dtp_timeEnd.Value = dtp_timeBegin.Value.AddHours(8);
			switch(type){
				case RegisterType.Mitternacht:
					this.Text = "Mitternachtseinsatz Normal"; break;
				case RegisterType.Folgetag:
					this.Text = "Mitternachtseinsatz Folgetag"; break;
			}
			_type = type;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFolgetag));
			this.dtp_dateBegin = new System.Windows.Forms.DateTimePicker();
			this.dtp_dateEnd = new System.Windows.Forms.DateTimePicker();
			this.dtp_timeBegin = new System.Windows.Forms.DateTimePicker();
			this.dtp_timeEnd = new System.Windows.Forms.DateTimePicker();
			this.lb_d1 = new System.Windows.Forms.Label();
			this.lb_d2 = new System.Windows.Forms.Label();
			this.bt_accep = new System.Windows.Forms.Button();
			this.bt_abort = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dtp_dateBegin
			// 
			this.dtp_dateBegin.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.dtp_dateBegin.CustomFormat = "";
			this.dtp_dateBegin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtp_dateBegin.Location = new System.Drawing.Point(144, 9);
			this.dtp_dateBegin.Name = "dtp_dateBegin";
			this.dtp_dateBegin.Size = new System.Drawing.Size(80, 20);
			this.dtp_dateBegin.TabIndex = 0;
			this.dtp_dateBegin.ValueChanged += new System.EventHandler(this.dtp_dateBegin_ValueChanged);
			// 
			// dtp_dateEnd
			// 
			this.dtp_dateEnd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.dtp_dateEnd.CustomFormat = "";
			this.dtp_dateEnd.Enabled = false;
			this.dtp_dateEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtp_dateEnd.Location = new System.Drawing.Point(144, 41);
			this.dtp_dateEnd.Name = "dtp_dateEnd";
			this.dtp_dateEnd.Size = new System.Drawing.Size(80, 20);
			this.dtp_dateEnd.TabIndex = 1;
			// 
			// dtp_timeBegin
			// 
			this.dtp_timeBegin.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.dtp_timeBegin.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtp_timeBegin.Location = new System.Drawing.Point(232, 9);
			this.dtp_timeBegin.Name = "dtp_timeBegin";
			this.dtp_timeBegin.ShowUpDown = true;
			this.dtp_timeBegin.Size = new System.Drawing.Size(64, 20);
			this.dtp_timeBegin.TabIndex = 2;
			// 
			// dtp_timeEnd
			// 
			this.dtp_timeEnd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.dtp_timeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtp_timeEnd.Location = new System.Drawing.Point(232, 41);
			this.dtp_timeEnd.Name = "dtp_timeEnd";
			this.dtp_timeEnd.ShowUpDown = true;
			this.dtp_timeEnd.Size = new System.Drawing.Size(64, 20);
			this.dtp_timeEnd.TabIndex = 3;
			// 
			// lb_d1
			// 
			this.lb_d1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.lb_d1.Location = new System.Drawing.Point(-16, 12);
			this.lb_d1.Name = "lb_d1";
			this.lb_d1.Size = new System.Drawing.Size(152, 16);
			this.lb_d1.TabIndex = 4;
			this.lb_d1.Text = DradeVik.Resources.TextResources.GetText(1774,"Datum/Zeit erster Tag:");
			this.lb_d1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lb_d2
			// 
			this.lb_d2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.lb_d2.Location = new System.Drawing.Point(-16, 44);
			this.lb_d2.Name = "lb_d2";
			this.lb_d2.Size = new System.Drawing.Size(152, 16);
			this.lb_d2.TabIndex = 5;
			this.lb_d2.Text = DradeVik.Resources.TextResources.GetText(1775,"Datum/Zeit zweiter Tag:");
			this.lb_d2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// bt_accep
			// 
			this.bt_accep.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bt_accep.Location = new System.Drawing.Point(216, 71);
			this.bt_accep.Name = "bt_accep";
			this.bt_accep.Size = new System.Drawing.Size(80, 24);
			this.bt_accep.TabIndex = 6;
			this.bt_accep.Text = DradeVik.Resources.TextResources.GetText(1354,"Übernehmen");
			this.bt_accep.Click += new System.EventHandler(this.bt_accep_Click);
			// 
			// bt_abort
			// 
			this.bt_abort.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bt_abort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bt_abort.Location = new System.Drawing.Point(128, 71);
			this.bt_abort.Name = "bt_abort";
			this.bt_abort.Size = new System.Drawing.Size(80, 24);
			this.bt_abort.TabIndex = 7;
			this.bt_abort.Text = DradeVik.Resources.TextResources.GetText(176,"Abbrechen");
			this.bt_abort.Click += new System.EventHandler(this.bt_abort_Click);
			// 
			// frmFolgetag
			// 
			this.AcceptButton = this.bt_accep;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bt_abort;
			this.ClientSize = new System.Drawing.Size(306, 103);
			this.Controls.Add(this.bt_abort);
			this.Controls.Add(this.bt_accep);
			this.Controls.Add(this.dtp_timeEnd);
			this.Controls.Add(this.dtp_timeBegin);
			this.Controls.Add(this.dtp_dateEnd);
			this.Controls.Add(this.dtp_dateBegin);
			this.Controls.Add(this.lb_d1);
			this.Controls.Add(this.lb_d2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmFolgetag";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Folgetag";
			this.ResumeLayout(false);

		}
		#endregion

		private void bt_abort_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void dtp_dateBegin_ValueChanged(object sender, System.EventArgs e)
		{
			// Keeps the end date exactly one day after the start date whenever the start date
			// changes.
			dtp_dateEnd.Value = dtp_dateBegin.Value.AddDays(1);
		}

		private void bt_accep_Click(object sender, System.EventArgs e)
		{
			// the calculation

			DateTime day   = this.dtp_dateBegin.Value;
			DateTime day2  = this.dtp_dateEnd.Value;
			// Only the date parts of the date pickers and only the time parts of the time pickers
			// are used.
			DateTime time  = this.dtp_timeBegin.Value;
			DateTime time2 = this.dtp_timeEnd.Value;

			DradeVik.Tplus.Entities.Event event1 = new DradeVik.Tplus.Entities.Event();
			DradeVik.Tplus.Entities.Event event2 = new DradeVik.Tplus.Entities.Event();
			// Example: a start of day D at 22:00 and an end at 06:00 give events at D 22:00 and
			// D+1 06:00, local time.
			event1.DateTime = new System.DateTime(day.Year, day.Month, day.Day, time.Hour, time.Minute, time.Second);
			event2.DateTime = new System.DateTime(day2.Year, day2.Month, day2.Day, time2.Hour, time2.Minute, time2.Second);

			event1.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Customer;
			event2.EventType = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Customer;

			// The combined values have no kind set, so ToUniversalTime treats them as local time.
			event1.DateTime = event1.DateTime.ToUniversalTime();
			event2.DateTime = event2.DateTime.ToUniversalTime();

			// Mitternacht gives the MidnightReg start/end pair, and Folgetag gives the TomorowReg
			// pair.
			switch(this._type) {
				case RegisterType.Mitternacht:
					event1.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.MidnightRegStart;
					event2.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.MidnightRegEnd; break;
				case RegisterType.Folgetag:
					event1.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.TomorowRegStart;
					event2.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.TomorowRegEnd; break;
			}
			
			// Handlers run before DialogResult is set, which closes a dialog shown with
			// ShowDialog.
			OnFlagsChanged(event1, event2);

			DialogResult = DialogResult.OK;
		}
	}
}
