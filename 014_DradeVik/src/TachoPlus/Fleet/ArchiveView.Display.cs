/*
 * Handles the archive window's mode switching and user commands. Each mode method saves the
 * previous mode, sets the new one, raises flags such as _needsFreshMasterData and
 * _baseViewModeChanged, and calls Display. Display enables the filter, date and day-count controls
 * that fit the mode, then calls LoadData under the _lockDisplay guard. The filter handlers clear
 * cached state (_drawMatrix, _dataUpToDate, the driver and vehicle filters) before redrawing.
 * Other methods build the to-do list from two query results, gather infringements per driver
 * behind a progress dialog the user can cancel, store hand-entered events, and run an external
 * dump program before scanning its files.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Data;
using System.Windows.Forms;

using Microsoft.Win32;

using DradeVik;
using DradeVik.Resources;
using DradeVik.Data;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Roules;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Crypto;
using DradeVik.Tplus.Scans;
using DradeVik.Windows.Forms;
using DradeVik.Tplus.Utils;
using Tplus.Reader;
using TachoPlus.Parser;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using Illustrator = TachoPlus.Personal.Illustrator;
using ViewModes = GaltaFen.DataContract.DayGraphics.ArchiveViewModes; // the archive view's modes (045 settles them there)
using ReferenceTypes = GaltaFen.DataContract.ReferenceTypes;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
using EventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;
using TachoPlus.Licensing;
using Credential = TachoPlus.SharedControls.Credential;
using DradeVik.Tplus.Credentials;
using TachoPlus.Properties;
using ViewModesG = GaltaFen.DataContract.DayGraphics.ViewModes;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Factories;
using Dradevik.Tplus.CustomConfig;
using AsyncBridge;
using System.Data.SqlClient;

namespace TachoPlus.Fleet
{
	public partial class ArchiveView : System.Windows.Forms.Form
	{
		/// <summary>
		/// When the MDI parent is a StartupForm, the parent's HideView takes the form out instead
		/// of Close; with any other parent or none, the form is closed.
		/// </summary>
		private void CloseView()
		{
			if (MdiParent != null && (MdiParent.GetType() == typeof(StartupForm)))
				((StartupForm)MdiParent).HideView(this);
			else
				Close();
		}

		private void HandInput()
		{
			TachoPlus.Personal.FormHandinput fh;
			
			// The dialog date is the cursor's start date once one has been set (anything above
			// MinValue); otherwise it is the current time.
			DateTime dt=_cursorDateA>DateTime.MinValue?_cursorDateA:DateTime.Now;
			// In these five modes the filter key is passed as the third constructor argument with
			// 0 second; every other mode swaps them. For example, Vehicles with key 42 gives (dt,
			// 0, 42). SelectedItem must be non-null, or reading Key throws.
			if ((_viewModeCurrent==ViewModes.VehiclesMonthly) || (_viewModeCurrent==ViewModes.VehiclesYearly) || (_viewModeCurrent==ViewModes.Vehicles) || (_viewModeCurrent==ViewModes.Calibrations) || (_viewModeCurrent==ViewModes.ControlCompany))
			{
				fh=new TachoPlus.Personal.FormHandinput(dt, 0, ((EntityFilter)_comboBox_Filter.SelectedItem).Key);
			} else
				fh=new TachoPlus.Personal.FormHandinput(dt, ((EntityFilter)_comboBox_Filter.SelectedItem).Key, 0);

			// ShowDialog does not dispose a modal form, which is why Dispose is called at the end.
			fh.ShowDialog(this);
			
			// The Count check guards the [0] and [Count-1] reads below.
			if (fh.DialogResult==DialogResult.OK && fh.NewEvents.Count>0)
			{
				EventsCollection ec = fh.NewEvents;
				ec.SetFilter(EventTypes.NoOperation, new EventSubtypes[1]);
				// The collection's date bounds are opened to the full DateTime range.
				fh.NewEvents._fromDate = DateTime.MinValue;
				fh.NewEvents._toDate = DateTime.MaxValue;
				
				GaltaFen.DataContract.ReferenceData rd=new GaltaFen.DataContract.ReferenceData();
				rd.Type=ReferenceTypes.ManualCorrection;
				rd.Data=new byte[0];
				// The reference span comes from the first and last entries in the collection's own
				// order. Events held as 08:00, 09:30, 12:15 give 08:00 to 12:15.
				rd.FirstDateTime=fh.NewEvents[0].DateTime;
				rd.LastDateTime=fh.NewEvents[fh.NewEvents.Count-1].DateTime;
				// Only the collection time is stamped in UTC; the event times stay as the dialog
				// produced them.
				rd.CollectionDateTime=DateTime.UtcNow;
				
				// The reference must be stored first; StoreEvents then gets the instance returned
				// by the store, not the local one.
				rd = new DataStoreService(CustomConfig.DefaultDbConnectionString).StoreReferenceData(rd);
				
				// Fresh, empty dictionaries are passed to StoreEvents on every call.
				ActuatorsDictionary actuatorId = new ActuatorsDictionary();
				EventSourcesDictionary eventSrcId = new EventSourcesDictionary();
				new DataStoreService(CustomConfig.DefaultDbConnectionString).StoreEvents(fh.NewEvents, rd, eventSrcId, actuatorId);
			}
			fh.Dispose();
		}

		/// <summary>
		/// Passes load=true through to LoadData; the filter handlers call Display(false) instead.
		/// </summary>
		private void Display()
		{
			Display(true);
		}
		
		private void Display(bool load)
		{
			// _lockDisplay is 1 while this method runs, so any Display call reached in that time
			// returns without loading.
			if(_lockDisplay>0) return;
			
			_lockDisplay=1;
			// All three cursor labels are hidden on every redisplay; the user must place the
			// cursor again.
			lb_cursor.Visible=false;
			lb_cursor2.Visible=false;
            lb_cursor3.Visible=false;
			
			// Each branch sets which of the entity filter, date text, from-date, day-count and
			// navigation controls are usable; the group combo is enabled in every branch.
			if(_viewModeCurrent==ViewModes.TodoList)
			{
				_comboBox_Filter.Enabled=false;
				_comboBox_FilterGrp.Enabled=true;
				_txtBox_dateShowing.Enabled=false;
				// To-do mode turns off all date controls and leaves the day-count index unchanged.
				DateShowing_from_enable(false);
				comboBox_dayCount_view.Enabled=false;
				
				bt_DateCalender.Enabled=false;
				bt_DateP.Enabled=false;
				bt_DateM.Enabled=false;
			}
			else if(_viewModeCurrent==ViewModes.InfringementList || _viewModeCurrent==ViewModes.InfringementDriverList)
			{
				_comboBox_Filter.Enabled=true;
				_comboBox_FilterGrp.Enabled=true;
				comboBox_dayCount_view.Enabled=true;
				DateShowing_from_enable(true);
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}
			else if(_viewModeCurrent==ViewModes.EmptyDaysList)
			{
				_comboBox_Filter.Enabled=true;
				_comboBox_FilterGrp.Enabled=true;
				// Index 7 means seven days in addSelectedDayCount, whose default case adds the
				// index itself.
				comboBox_dayCount_view.SelectedIndex = 7;
				
				DateShowing_from_enable(true);
				comboBox_dayCount_view.Enabled=true;
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}
			else if(_viewModeCurrent==ViewModes.DriverSaldo)
			{
				// DriverSaldo, Drivers and Vehicles share one setup: a single date with
				// navigation, the day count fixed at index 7, and the entity filter off.
				_comboBox_Filter.Enabled=false;
				_comboBox_FilterGrp.Enabled=true;
                comboBox_dayCount_view.SelectedIndex = 7;
				
				DateShowing_from_enable(false);
                comboBox_dayCount_view.Enabled = false;
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}
			else if(_viewModeCurrent==ViewModes.Drivers)
			{
				_comboBox_Filter.Enabled=false;
				_comboBox_FilterGrp.Enabled=true;
				comboBox_dayCount_view.SelectedIndex = 7;
				
				DateShowing_from_enable(false);
		        comboBox_dayCount_view.Enabled=false;
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}
			else if(_viewModeCurrent==ViewModes.Vehicles)
			{
				_comboBox_Filter.Enabled=false;
				_comboBox_FilterGrp.Enabled=true;
                comboBox_dayCount_view.SelectedIndex = 7;
				
				DateShowing_from_enable(false);
		        comboBox_dayCount_view.Enabled=false;
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}
			else if(_viewModeCurrent==ViewModes.Calibrations)
			{
				// Calibrations matches the three modes above, except that the entity filter stays
				// usable.
				_comboBox_Filter.Enabled=true;
				_comboBox_FilterGrp.Enabled=true;
				comboBox_dayCount_view.SelectedIndex = 7;
				
				DateShowing_from_enable(false);
				comboBox_dayCount_view.Enabled=false;
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}
			else if(_viewModeCurrent==ViewModes.ControlCompany)
			{
				// ControlCompany sets no day-count index and disables every date control, so the
				// earlier date and count stay in force.
				_comboBox_Filter.Enabled=false;
				_comboBox_FilterGrp.Enabled=true;
				
				DateShowing_from_enable(false);
		        comboBox_dayCount_view.Enabled=false;
				_txtBox_dateShowing.Enabled=false;
				bt_DateCalender.Enabled=false;
				bt_DateP.Enabled=false;
				bt_DateM.Enabled=false;
			}
			else
			{
				_comboBox_Filter.Enabled=true;
				_comboBox_FilterGrp.Enabled=true;
				// The remaining modes use index 15, which addSelectedDayCount treats as one
				// calendar month.
				comboBox_dayCount_view.SelectedIndex = 15;

				comboBox_dayCount_view.Enabled=false;
				DateShowing_from_enable(false);
				_txtBox_dateShowing.Enabled=true;
				bt_DateCalender.Enabled=true;
				bt_DateP.Enabled=true;
				bt_DateM.Enabled=true;
			}

			try
			{
				// Focus goes to pn_zf only after a successful load; a throw skips it.
				LoadData(load);
				pn_zf.Focus();
			}
			finally
			{
				// The lock is released after LoadData, also when it throws, so further Display
				// calls still work.
				_lockDisplay=0;
			}
		}

		private void OnClick_bt_masterData(object sender, EventArgs e)
		{
			// Group management opens only inside a StartupForm; anywhere else the button does
			// nothing.
			if (MdiParent != null && MdiParent.GetType() == typeof(StartupForm))
			{
				((StartupForm)MdiParent).ShowGroups();
			}
		}
		
		private void OnClick_bt_close(object sender, EventArgs e)
		{
			CloseView();			
		}

		private void OnClick_bt_settings(object sender, EventArgs e)
		{
			DialogResult dr;
			
			if (MdiParent != null && MdiParent.GetType() == typeof(StartupForm))
			{
				dr = ((StartupForm)MdiParent).ShowSettings();
			}
			else
			{
				dr = StartupForm.ShowSettings(this);
			}

			// An Abort result from the settings dialog closes this view and ends the application
			// with ExitCode.Ok.
			if (dr == DialogResult.Abort)
			{
				CloseView();
				Application.ExitThread();
				MainApp.Exit(MainApp.ExitCode.Ok);
			}
		}

		private void OnSelectedIndexChanged_comboBox_Filter(object sender, EventArgs e)
		{
			// While _filterChanged is true, changes of the entity filter are ignored.
			if (_filterChanged) return;
			
			lb_cursor.Visible = false;
			
			// Dropping _drawMatrix and clearing _dataUpToDate make the next load rebuild rather
			// than reuse cached data.
			_drawMatrix = null;
			_dataUpToDate = false;

			Display(false);
		}
		
		private void OnSelectedIndexChanged_comboBox_FilterGrp(object sender, EventArgs e)
		{
						
			// Only changes raised by the group combo itself are handled.
			if (sender != _comboBox_FilterGrp) return;
			
			if (_filterChanged) return;
			
			_driversFilter = null;
			_vehiclesFilter = null;
			// This method sets _filterChanged but never resets it, so later changes of either
			// combo are ignored while it stays true.
			_filterChanged = true;
			_dataUpToDate = false;
			
			// The group's key and name are written under HKCU only when an item is selected; with
			// none selected, the previous values stay.
			if (_comboBox_FilterGrp.SelectedItem!=null)
			{
				RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus",
			                         	"groupDriver", ((EntityFilter)_comboBox_FilterGrp.SelectedItem).Key, true);
				RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus",
			                         	"groupDriverName", ((EntityFilter)_comboBox_FilterGrp.SelectedItem).Value, true);
			}
			
			// The driver and vehicle filters are rebuilt after being nulled above and before
			// Display, so the load sees the new group.
			UpdateDriverVehicleFilter();
			Display(false);
		}
		
		private void pn_zf_Resize(object sender, EventArgs e)
		{
		}

		private void pn_Rahmen_Resize(object sender, EventArgs e)
		{
			try
			{
				// The inner panel is kept 25 pixels narrower than the frame; exceptions thrown
				// while setting the width are swallowed.
				pn_zf.Width = pn_Rahmen.Width - 25;
			}
			catch {}
			lb_cursor.Visible = false;
			pn_zf.Invalidate();
		}

		private void ShowContextMenu(Label lb_cursor)
		{
			// The menu sits just below the label: x is the label's horizontal centre minus
			// ZF_DAY_B_HOEHE, y is its bottom edge. Left 100 and Width 40 give a centre of 120
			// before that subtraction.
			ShowContextMenu(new Point(lb_cursor.Left+(lb_cursor.Width/2)-ZF_DAY_B_HOEHE, lb_cursor.Top+lb_cursor.Height));
		}

		
		private void ShowContextMenu(Point point)
		{
			// Driver modes get contextMenu and vehicle modes get contextMenuVh; every other mode
			// shows no menu.
			if (_viewModeCurrent == ViewModes.DriversYearly)
				contextMenu.Show(pn_zf, point);
			else if (_viewModeCurrent == ViewModes.VehiclesYearly || _viewModeCurrent == ViewModes.VehiclesMonthly)
				contextMenuVh.Show(pn_zf, point);
			else if (_viewModeCurrent == ViewModes.DriversMonthly)
				contextMenu.Show(pn_zf, point);
		}
		
		private void pn_zf_DoubleClick(object sender, EventArgs e)
		{
			// In infringement-overview state the details open as an expert infringement report;
			// otherwise the default details view opens.
			if (asInfriOverview)
			{
				AnalyseView av;
				av = new AnalyseView(false, ViewModesG.ExpertInfringementReport);
				ShowDetails(av);
			} else
				ShowDetails();
		}
		
		/// <summary>
		/// The previous mode is saved before the comparison, so clicking the active button leaves
		/// both fields equal and returns early. Moving between the yearly and monthly driver views
		/// leaves _baseViewModeChanged as it was; any other previous mode sets it.
		/// </summary>
		private void OnClick_button_DriverYear(object sender, EventArgs e)
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.DriversYearly;

			if (_viewModeCurrent == _viewModePrevious) return;

			_needsFreshMasterData = true;
			lb_cursor.Visible = false;
			
			if (_viewModePrevious != ViewModes.DriversMonthly)
				_baseViewModeChanged = true;
			
			Display();
		}
		
		private void OnClick_button_DriversMonth(object sender, EventArgs e)
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.DriversMonthly;

			if (_viewModeCurrent == _viewModePrevious) return;

			_needsFreshMasterData = true;
			lb_cursor.Visible = false;
			
			if (_viewModePrevious != ViewModes.DriversYearly)
				_baseViewModeChanged = true;
			
			Display();
		}

		/// <summary>
		/// The vehicle buttons follow the same pattern, pairing the yearly and monthly vehicle
		/// views.
		/// </summary>
		private void OnClick_button_VehicleYear(object sender, EventArgs e)
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.VehiclesYearly;

			if (_viewModeCurrent == _viewModePrevious) return;
			
			_needsFreshMasterData = true;
			lb_cursor.Visible = false;
			
			if (_viewModePrevious != ViewModes.VehiclesMonthly)
				_baseViewModeChanged = true;
			
			Display();
		}
		private void OnClick_button_VehiclesMonth(object sender, EventArgs e)
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.VehiclesMonthly;

			if (_viewModeCurrent == _viewModePrevious) return;
			
			_needsFreshMasterData = true;
			lb_cursor.Visible = false;
			
			if (_viewModePrevious != ViewModes.VehiclesYearly)
				_baseViewModeChanged = true;
			
			Display();
		}
		
		private void StartToDoView()
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.TodoList;
			
			if (_viewModeCurrent == _viewModePrevious) return;
			
			// The to-do view always counts as a base mode change, and all three cursor labels are
			// hidden.
			_needsFreshMasterData = true;
			_baseViewModeChanged = true;
			lb_cursor.Visible = false;
			lb_cursor2.Visible = false;
			lb_cursor3.Visible = false;
			
			Display();
		}
		
		/// <summary>
		/// Fills the list with driver rows (type 0) from DriversTodoSet and vehicle rows (type 1)
		/// from the query below. The warn and missed thresholds come from settings, defaulting to
		/// 14/22 days for drivers and 150/180 for vehicles. The list is sorted at the end.
		/// </summary>
		private void LoadTodoList(ArchiveIllustrator.TodoList todoList)
		{
			todoList.Clear();
			todoList.TypeImageList = imageList_todo_types;
			String sql;
			String wherexp = "";
			String andgrp = "";
			
			// The group combo's SqlCondition is embedded as text in both WHERE clauses, so a group
			// must be selected.
			String grp = ((EntityFilter)_comboBox_FilterGrp.SelectedItem).SqlCondition.Trim();
			wherexp = String.Format(" where is_activ = 1 and {0} ",grp);
			
			// In this template {0} is a table alias and {1} a reference type. It keeps references
			// whose first and last times are both set, with first before last and first before the
			// collection time.
			String addstd = " and {0}.firstdtime is not NULL and {0}.lastdtime is not NULL and {0}.firstdtime < {0}.lastdtime and {0}.firstdtime < {0}.collection_dtime and {0}.reftype = {1}";
			
			AddTodoStatus(0,
			              DradeVik.Tplus.Settings.GetParam("todo_driver_warn_days", 14),
			              DradeVik.Tplus.Settings.GetParam("todo_driver_missed_days", 22),
			              DriversTodoSet(wherexp),
			              todoList);

			andgrp = String.Format(" and {0} ",grp);
			
			// For each vehicle label and chassis this returns the latest collection, latest event
			// end and earliest event start. gap1 is a VU transfer whose start lies inside no other
			// transfer (gap2 is null), so a gap precedes it; gap3 covers transfers ending before
			// that start. SUBSTRING from position 0 with length 30 yields at most 29 characters in
			// SQL Server.
			sql = "select substring(v_vehicles_tree.label,0,30) as label1,"
			+ "substring(v_vehicles_tree.id_chassi,0,30) as label2, "
			+ "max(t_references.collection_dtime) as lastcollection, "
			+ "max(t_references.lastdtime) as lastevent, "
			+ "min(t_references.firstdtime) as firstevent, "
			+ "max(gap1.firstdtime) as lastgapend, "
			+ "max(gap3.lastdtime) as lastgapstart "
			+ "from v_vehicles_tree inner join t_evntsources_ids "
			+ "on v_vehicles_tree.ix_vehicle = t_evntsources_ids.eventsource "
			+ "left outer join t_references "
			+ "on t_references.source_id = t_evntsources_ids.ix_identification "
			+ "left outer join t_references as gap1 on gap1.source_id = t_evntsources_ids.ix_identification " + String.Format(addstd,"gap1",(int)ReferenceTypes.VUTransfer)
			+ "left outer join t_references as gap2 on gap2.source_id = t_evntsources_ids.ix_identification "
			+ " and gap1.firstdtime > gap2.firstdtime and gap1.firstdtime <= gap2.lastdtime " + String.Format(addstd,"gap2",(int) ReferenceTypes.VUTransfer)
			+ "left outer join t_references as gap3 on gap3.source_id = t_evntsources_ids.ix_identification "
			+ " and gap3.lastdtime < gap1.firstdtime " + String.Format(addstd,"gap3",(int) ReferenceTypes.VUTransfer)
			+ " WHERE gap2.ix_reference is null "
			+ " AND v_vehicles_tree.is_activ = 1 "
			+ String.Format(" and t_references.reftype = {0}",(int)ReferenceTypes.VUTransfer)
			+ andgrp + "group by substring(v_vehicles_tree.label,0,30)," +
			"substring(v_vehicles_tree.id_chassi,0,30) "; 

			AddTodoStatus(1,
			              DradeVik.Tplus.Settings.GetParam("todo_vehicle_warn_days", 150),
			              DradeVik.Tplus.Settings.GetParam("todo_vehicle_missed_days", 180),
			              LoadToDoSet(sql),
			              todoList);
			
			todoList.Sort();
		}
		
		/// <summary>
		/// Each row starts at status 2 with "-" fields. A collection date sets status 1 below
		/// warn_days and 3 from missed_days on, and leaves 2 in between. Example: warn 14, missed
		/// 22, collected 10 days ago gives status 1, elapsesIn "12", sortval 22-10-1000 = -988.
		/// Collected 30 days ago gives status 3, "-8", sortval -3008.
		/// </summary>
		private void AddTodoStatus(int type, int warn_days, int missed_days, DataTable data, ArchiveIllustrator.TodoList todoList)
		{
			foreach (DataRow row in data.Rows)
			{
				ArchiveIllustrator.TodoInfo ti = new ArchiveIllustrator.TodoInfo();
				ti.status = 2;
				ti.lastcollection = "-";
				ti.lastevent = "-";
				ti.type = type;
				ti.label = String.Format("{0} {1}",row["label1"],row["label2"]);
				ti.elapsesIn = "-";
				ti.lastgapstart = "-";
				ti.lastgapend = "-";
				// Rows without a collection date keep status 2 and sortval -2000.
				ti.sortval = -1000*ti.status;
				// DBNull values fail the DateTime type test, so the "-" placeholder stays.
				if (row["lastevent"].GetType() == typeof(DateTime))
					ti.lastevent = ((DateTime)row["lastevent"]).ToShortDateString();
				
				if (row["lastcollection"].GetType() == typeof(DateTime))
				{
					ti.lastcollection = ((DateTime)row["lastcollection"]).ToShortDateString();
					
					int elapsed = DateTime.Today.Subtract((DateTime)row["lastcollection"]).Days;

					if (elapsed < warn_days)
						ti.status = 1;
					
					if (elapsed >= missed_days)
						ti.status = 3;
					
					// Gap dates are shown only when all three are dates and the earliest event
					// differs from the last gap end, that is, when the latest uncovered transfer
					// is not where the data begins.
					if (row["firstevent"].GetType() == typeof(DateTime)
					    && row["lastgapend"].GetType() == typeof(DateTime)
					    && row["lastgapstart"].GetType() == typeof(DateTime)
					    && (DateTime)row["firstevent"] != (DateTime)row["lastgapend"]
					   )
					{
						ti.lastgapend = ((DateTime)row["lastgapend"]).ToShortDateString();
						ti.lastgapstart = ((DateTime)row["lastgapstart"]).ToShortDateString();
					}
					ti.elapsesIn = (missed_days-elapsed).ToString();
					ti.sortval = missed_days - elapsed - (ti.status*1000);
				}
				todoList.Add(ti);
			}
		}
		
		private DataTable LoadToDoSet(string sql)
		{
			// The typed columns are declared up front; AddTodoStatus reads them by these names, so
			// the SQL aliases must match.
			DataSet ds = new DataSet();
			ds.Tables.Add("Query");
			ds.Tables[0].Columns.Add("label2", typeof(string));
			ds.Tables[0].Columns.Add("label1", typeof(string));
			ds.Tables[0].Columns.Add("lastcollection", typeof(DateTime));
			ds.Tables[0].Columns.Add("lastevent", typeof(DateTime));
			ds.Tables[0].Columns.Add("firstevent", typeof(DateTime));
			ds.Tables[0].Columns.Add("lastgapstart", typeof(DateTime));
			ds.Tables[0].Columns.Add("lastgapend", typeof(DateTime));

			new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveCommand(sql, ds, 300);

			return ds.Tables[0];
		}
	
		/// <summary>
		/// Indexes 0 to 10 add that many days, 11 to 14 add two to five weeks, and 15 adds one
		/// calendar month. AddMonths clamps to the month's end, so the 31st moves to the last day
		/// of a shorter month.
		/// </summary>
		private DateTime addSelectedDayCount(DateTime dt)
		{
			switch(comboBox_dayCount_view.SelectedIndex)
			{
				case 11:
					return dt.AddDays(14);
				case 12:
					return dt.AddDays(21);
				case 13:
					return dt.AddDays(28);
				case 14:
					return dt.AddDays(35);
				case 15:
					return dt.AddMonths(1);
				default :
					return dt.AddDays(comboBox_dayCount_view.SelectedIndex);
			}
		}
		
		/// <summary>
		/// Mirrors addSelectedDayCount; both switches must keep the same index map.
		/// </summary>
		private DateTime subtractSelectedDayCount(DateTime dt)
		{
			switch(comboBox_dayCount_view.SelectedIndex)
			{
				case 11:
					return dt.AddDays(-14);
				case 12:
					return dt.AddDays(-21);
				case 13:
					return dt.AddDays(-28);
				case 14:
					return dt.AddDays(-35);
				case 15:
					return dt.AddMonths(-1);
				default :
					return dt.AddDays(-comboBox_dayCount_view.SelectedIndex);
			}
		}
		
		/// <summary>
		/// The analysis window is widened back to a Monday and forward to a Sunday at 23:59, plus
		/// 21 days. A Wednesday to Friday range starts on the Monday before and ends on the Sunday
		/// 23 days after that Friday. Only StartDate to EndDate is read for infringements.
		/// </summary>
		private void LoadInfringementList()
		{
			AnalyseView av = new AnalyseView(false, ViewModesG.DriverWeek);
			av.EndDate = _selectedDay;
			av.StartDate = _selectedDay_from;
			av.ExpandedStartDate = _selectedDay_from;
			av.ExpandedEndDate = _selectedDay;
      
			while (av.ExpandedStartDate.DayOfWeek != DayOfWeek.Monday) av.ExpandedStartDate = av.ExpandedStartDate.AddDays(-1);
			
    		DateTime endDate = new DateTime(av.ExpandedEndDate.Year, av.ExpandedEndDate.Month, av.ExpandedEndDate.Day, 23, 59, 0);
    		while (endDate.DayOfWeek != DayOfWeek.Sunday) endDate = endDate.AddDays(1);
    		endDate = endDate.AddDays(21);
    		av.ExpandedEndDate = endDate;

			_infringements = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, TachoPlus.Infringements.Infringement>>();
			
			// The progress dialog is created once and reused on later loads.
			if (dbStatus == null) dbStatus = new PrinterStatusDialog2(500);
			dbStatus.CustomMessage = string.Empty;
			dbStatus.AllowAbort = true;
			dbStatus.Show();

			// Index 0 stands for all drivers, so the loop starts at 1 and the message counts i of
			// Count-1. Cancellation is checked after each driver.
			if (_comboBox_Filter.SelectedIndex > 0)
				LoadInfringementDriver(av, (EntityFilter)_comboBox_Filter.SelectedItem);
			else
			{
				for (int i = 1; i < _comboBox_Filter.Items.Count; i++)
				{
					EntityFilter ef = (EntityFilter)_comboBox_Filter.Items[i];
					dbStatus.CustomMessage = TextResources.GetText(906, "{0} von {1}, {2}", i, _comboBox_Filter.Items.Count - 1, ef.Value);
					LoadInfringementDriver(av, ef);
					if (dbStatus.updatePrinterSiteStatus(400, -1)) //cancel
						break;
				}
			}
			dbStatus.AllowAbort = false;
			dbStatus.CustomMessage = string.Empty;
			dbStatus.Hide();
		}
		
		private bool LoadInfringementDriver(AnalyseView av, EntityFilter filter)
		{
			// Returns false when no details data is available or the user cancels after
			// preloading. The 200 and 300 arguments report the stage reached.
			if (!GetDetailsData(av, filter.Key, true, false))
				return false;
			
			dbStatus.updatePrinterSiteStatus(200, -1);
			
			av.PreLoadData();

			if (dbStatus.updatePrinterSiteStatus(300, -1)) //cancel
				return false;
			
			foreach (TachoPlus.Infringements.Infringement infringement in av.DRoules.DaysInfringements(av.StartDate, av.EndDate, new System.Collections.Generic.List<TachoPlus.Infringements.Infringement>()))
				_infringements.Add(new System.Collections.Generic.KeyValuePair<string, TachoPlus.Infringements.Infringement>(filter.Value, infringement));
			// 019's Illustrator writes each line's article and short text by its rules' law settings.
			_illustrator.Rules = av.DRoules;
			
			return true;
		}

		private void LoadEmptyDaysList()
		{
		}

		private void OnActivated_Form(object sender, EventArgs e)
		{
			// The user-dependent setup runs on first activation and after a change of user.
			// ReloadMasterData runs on every activation.
			if (_userName == null || _userName != MainProperties.UserName)
			{
				_userName = MainProperties.UserName;
				button_newRefGroupSelector.Visible = (LicenceFlags.IsEnterprise || LicenceFlags.IsEnterprise) && Credential.Check(Role.ArchSelGroups);
				textBox_newRefGroup.Text = NewRefGroupSelectorForm.InitNewRefGroup();

				_filterGrp = null;
				_needsFreshMasterData = true;
				_baseViewModeChanged = true;
				UpdateDriverVehicleFilter();
				Display();
			}
			
			if (!_externalsCreated && TachoPlus.Fleet.Tools.ExternalPrograms.Externals.ExternalCollection != null)
			{
				// The externals button is added once, 32 pixels below the close button, guarded by
				// _externalsCreated.
				Button bt_Externals = new Button();
				bt_Externals.Width = 136;
				bt_Externals.Height = 32;
				bt_Externals.Left =	bt_close.Left;
				bt_Externals.Top =	bt_close.Top + 32;
				
				pn_InnerMenu.Controls.Add(bt_Externals);
				_externalsCreated = true;
			}
			
			ReloadMasterData();
			
		}

		private void lb_cursor_DoubleClick(object sender, EventArgs e)
		{
			// The timer is stopped first, so its Tick cannot fire after the double-click is
			// handled.
			timer_doubleClick.Stop();
			if (asInfriOverview)
			{
				AnalyseView av;
				av = new AnalyseView(false, ViewModesG.ExpertInfringementReport);
				ShowDetails(av);
			} else
				ShowDetails();
		}

		private void menu_DeleteTS_Click(object sender, EventArgs e)
		{
			long Key=-1;
			// The key comes from _cKey in monthly driver view and otherwise from the selected
			// filter entry. With "all" (index 0) in other modes, nothing is deleted.
			if (_viewModeCurrent == ViewModes.DriversMonthly)
			{
				Key = _cKey;
				DeleteDiscs(Key, _cursorDateA, _cursorDateE);
				lb_cursor.Visible = false;

				_drawMatrix = null;
				// LoadData is called directly rather than through Display, so the lock and the
				// control states are left as they are.
				LoadData(true);
			} else if (_comboBox_Filter.SelectedIndex > 0)
			{
				Key = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
				DeleteDiscs(Key, _cursorDateA, _cursorDateE);
				lb_cursor.Visible = false;

				_drawMatrix = null;
				LoadData(true); 
			}
		}

		private void OnClick_menu_Erweitert(object sender, EventArgs e)
		{
			long Key=-1;
			if (_viewModeCurrent == ViewModes.DriversMonthly)
			{
				Key = _cKey;
				ShowSupplementEntry(Key);
				Display(false);
			} else if (_comboBox_Filter.SelectedIndex > 0)
			{
				Key = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
				ShowSupplementEntry(Key);
				Display(false);
			}
		}
		
		private void DumpDBox()
		{
			// _DumpDBoxStarted_ keeps a second start from overlapping a run; it is cleared after a
			// start failure and after the scan.
			if (!File.Exists(MainApp.Path2DumpDBoxExe) || MainApp.DumpDBoxStarted) return;

			MainApp.DumpDBoxStarted = true;
			ProcessStartInfo startInfo = new ProcessStartInfo(MainApp.Path2DumpDBoxExe);
			startInfo.WorkingDirectory = Path.GetDirectoryName(MainApp.Path2DumpDBoxExe);

			try
			{
				_DBoxProcess = Process.Start(startInfo);
			}
			catch (Exception ex)
			{
				MessageBox.Show(TextResources.GetText(1356, "Fehler beim Starten der Anwendung {0}") + "\"DumpDBox\" (" + startInfo.FileName + ")" + ex.Message,
				                Application.ProductName,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				MainApp.DumpDBoxStarted = false;
				return;
			}
			
			// Polling with DoEvents keeps the window repainting while the external program runs.
			while(!_DBoxProcess.HasExited)
			{
				System.Threading.Thread.Sleep(10);
				Application.DoEvents();
			}
			
			ScanData currentScanData = _currentScanData;
			
			//Import VU-Data
			DialogResult dr = ScanFile(MainApp.Path2DBoxFiles);
			
			if (dr != DialogResult.OK)
			    _currentScanData = currentScanData; //reset otherwise a later Import Collect Action would use wrong data the error occurs in this order: 1st NightlyScan (ok), 2nd Dbox_import (ok) 3rd DBox_import (!ok - the data of the nightlyscan were imported)
				
			MainApp.DumpDBoxStarted = false;
		}

		private void lb_cursor2_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				ShowContextMenu(lb_cursor2);
		}

		private void lb_cursor2_DoubleClick(object sender, EventArgs e)
		{
			ShowDetails();
		}

		private void lb_cursor3_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				ShowContextMenu(lb_cursor3);
		}

		private void lb_cursor3_DoubleClick(object sender, EventArgs e)
		{
			ShowDetails();
		}
		
		private void menuItem_EditTS_Click(object sender, EventArgs e)
		{
			long Key = -1;
			// Unlike delete and supplement, editing falls back to _cKey when "all" is selected
			// outside monthly driver view.
			Form_EditTS frmEdit = new Form_EditTS();
			
			if (_viewModeCurrent == ViewModes.DriversMonthly)
			{
				Key = _cKey;
			}
			else if (_comboBox_Filter.SelectedIndex > 0)
			{
				Key = ((EntityFilter)_comboBox_Filter.SelectedItem).Key;
			} else {
				Key = _cKey;
			}
				
			frmEdit.DateFrom = _cursorDateA;
			frmEdit.DateTo = _cursorDateE;
			//berkalkulierte Fahrer aufgrund der Lizenz sperren:
			frmEdit.lDriver = DriversFilter(null, null, null);
			frmEdit.lVehicle = VehiclesFilter(null, null, null);
			frmEdit.Driver = Key;
			frmEdit.ShowDialog(this);
			// The archive is redisplayed only after the edit dialog returns OK.
			if (frmEdit.DialogResult == System.Windows.Forms.DialogResult.OK)
				Display(false);
			frmEdit.Dispose();
		}

		private void StartInfringementView()
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.InfringementList;
			
			if (_viewModeCurrent == _viewModePrevious) return;
			
			// Index 11 sets a 14-day span for the infringement list.
			comboBox_dayCount_view.SelectedIndex=11;
			_needsFreshMasterData = true;
			_baseViewModeChanged = true;
			_dataUpToDate = false;
			
			Display(false);
		}
		
		private void StartInfringementDriverView()
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.InfringementDriverList;
			
			if (_viewModeCurrent == _viewModePrevious) return;
			
			// The driver infringement view starts with the same 14-day span and flags as the
			// infringement list.
			comboBox_dayCount_view.SelectedIndex=11;
			_needsFreshMasterData = true;
			_baseViewModeChanged = true;
			_dataUpToDate = false;
			
			Display(false);
		}
		
		private void StartEmptyDaysView()
		{
			_viewModePrevious = _viewModeCurrent;
			_viewModeCurrent = ViewModes.EmptyDaysList;
			
			if (_viewModeCurrent == _viewModePrevious) return;
			
			// Unlike the infringement views, this keeps the day-count index and loads through
			// Display() with load=true.
			_needsFreshMasterData = true;
			_baseViewModeChanged = true;
			lb_cursor.Visible = false;
			lb_cursor2.Visible = false;
			lb_cursor3.Visible = false;
			
			Display();
		}
	}
}
