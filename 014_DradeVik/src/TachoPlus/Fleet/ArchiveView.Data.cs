/*
 * The archive view's load and scan members, lost with its designer part, written from their calls in
 * the other pieces: LoadData (Display ends in it) fills the data of the current view mode from the
 * pieces' own loaders (LoadDriversData, LoadVehiclesData2, LoadTodoList, LoadInfringementList,
 * LoadEmptyDaysList) and the printed lists, for the months DrawYear and DrawMonth draw;
 * CreateDrawMatrix gives the empty day matrix the loaders fill; ReloadMasterData fetches the driver
 * and vehicle filters anew when a view change asked for it. The card and file reading are 019's: the
 * shell's one ScanForm (its smart card scanner reports to OnDataScanned) and a file parsed by
 * TransFile with the program's parser settings (OnFileParsed), as FormPersonal2 does for one card.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DradeVik.Resources;
using DradeVik.Tplus.Archive;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Utils;
using TachoPlus.Parser;
using TachoPlus.Properties;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using ViewModes = GaltaFen.DataContract.DayGraphics.ArchiveViewModes;

namespace TachoPlus.Fleet
{
	public partial class ArchiveView
	{
		/// <summary>
		/// The "from" date of the range (its text box and buttons) is offered only in the views that read a range.
		/// </summary>
		private void DateShowing_from_enable(bool enable)
		{
			_txtBox_dateShowing_from.Enabled = enable;
			bt_DateM_from.Enabled = enable;
			bt_DateP_from.Enabled = enable;
			bt_DateCalender_from.Enabled = enable;
		}

		/// <summary>
		/// An empty day matrix from dtimeFrom to dtimeTo: for the one driver or vehicle of key, or for every one of the
		/// current filter (drivers or vehicles by the view mode) when key is negative. The "all" entry has no key.
		/// </summary>
		private DrawMatrix CreateDrawMatrix(long key, DateTime dtimeFrom, DateTime dtimeTo)
		{
			DrawMatrix drawMatrix = new DrawMatrix();
			EntityFilter[] filter = IsVehicleMode() ? _vehiclesFilter : _driversFilter;
			if (filter == null)
				return drawMatrix;
			foreach (EntityFilter entity in filter)
			{
				if (entity.Key <= 0 || (key >= 0 && entity.Key != key))
					continue;
				drawMatrix.Add(new DayDataCollection(dtimeFrom, dtimeTo), entity.Key, entity.Value);
			}
			return drawMatrix;
		}

		private bool IsVehicleMode()
		{
			return _viewModeCurrent == ViewModes.VehiclesMonthly || _viewModeCurrent == ViewModes.VehiclesYearly ||
				_viewModeCurrent == ViewModes.Vehicles || _viewModeCurrent == ViewModes.Calibrations ||
				_viewModeCurrent == ViewModes.ControlCompany;
		}

		/// <summary>
		/// After a change of view, group or user the driver and vehicle filters are read anew.
		/// </summary>
		private void ReloadMasterData()
		{
			if (!_needsFreshMasterData)
				return;
			_needsFreshMasterData = false;
			_driversFilter = null;
			_vehiclesFilter = null;
			_drawMatrix = null;
			_dataUpToDate = false;
			UpdateDriverVehicleFilter();
		}

		/// <summary>
		/// Loads the data of the current view mode (load: read again even if the data is up to date) and repaints.
		/// The year view runs over the twelve months up to the shown day, the month view over its month.
		/// </summary>
		private void LoadData(bool load)
		{
			ReloadMasterData();
			if (load)
				_dataUpToDate = false;

			EntityFilter selected = _comboBox_Filter.SelectedIndex > 0 ? _comboBox_Filter.SelectedItem as EntityFilter : null;
			_selectionKey = selected != null ? selected.Key : -1;

			if (!_dataUpToDate)
			{
				DateTime monthStart = new DateTime(_selectedDay.Year, _selectedDay.Month, 1);
				switch (_viewModeCurrent)
				{
					case ViewModes.DriversYearly:
					case ViewModes.VehiclesYearly:
						_monthsBegin = monthStart.AddMonths(-11);
						_monthsEnd = monthStart.AddMonths(1).AddDays(-1);
						break;
					default:
						_monthsBegin = monthStart;
						_monthsEnd = monthStart.AddMonths(1).AddDays(-1);
						break;
				}

				switch (_viewModeCurrent)
				{
					case ViewModes.DriversYearly:
					case ViewModes.DriversMonthly:
						LoadDriversData(ref _drawMatrix, _viewModeCurrent == ViewModes.DriversYearly ? _selectionKey : -1, _monthsBegin, _monthsEnd);
						_archill.DataToDraw = _drawMatrix;
						break;
					case ViewModes.VehiclesYearly:
					case ViewModes.VehiclesMonthly:
						_drawMatrix = CreateDrawMatrix(_viewModeCurrent == ViewModes.VehiclesYearly ? _selectionKey : -1, _monthsBegin, _monthsEnd);
						LoadVehiclesData2(ref _drawMatrix, _viewModeCurrent == ViewModes.VehiclesYearly ? _selectionKey : -1, _monthsBegin, _monthsEnd);
						_archill.DataToDraw = _drawMatrix;
						break;
					case ViewModes.TodoList:
						LoadTodoList(_archill.TodoListVal);
						break;
					case ViewModes.InfringementList:
					case ViewModes.InfringementDriverList:
						LoadInfringementList();
						break;
					case ViewModes.EmptyDaysList:
						LoadEmptyDaysList();
						break;
					case ViewModes.Drivers:
						if (_driversList == null)
							_driversList = new DradeVik.Windows.Forms.DriversList(_selectedDay_from, _selectedDay, _driversFilter, StatusDialog());
						else
							_driversList.ReloadList(_selectedDay_from, _selectedDay, _driversFilter, StatusDialog());
						break;
					case ViewModes.Vehicles:
						if (_vehiclesList == null)
							_vehiclesList = new DradeVik.Windows.Forms.VehiclesList(_selectedDay_from, _selectedDay, _vehiclesFilter, StatusDialog());
						else
							_vehiclesList.ReloadList(_selectedDay_from, _selectedDay, _vehiclesFilter, StatusDialog());
						break;
					case ViewModes.ControlCompany:
						if (_controlCompanyList == null)
							_controlCompanyList = new DradeVik.Tplus.Data.ControlCompanyList(selected, StatusDialog());
						else
							_controlCompanyList.ReloadList(selected, StatusDialog());
						break;
				}
				if (_statusDialog != null)
					_statusDialog.Hide();
				_dataUpToDate = true;
			}
			pn_zf.Invalidate();
		}

		private DradeVik.Windows.Forms.PrinterStatusDialog2 StatusDialog()
		{
			if (_statusDialog == null || _statusDialog.IsDisposed)
				_statusDialog = new DradeVik.Windows.Forms.PrinterStatusDialog2(100);
			_statusDialog.CustomMessage = string.Empty;
			_statusDialog.Show();
			return _statusDialog;
		}

		/// <summary>
		/// Hands the callback of this view to the shell's scan dialog's card scanner (once).
		/// </summary>
		private void InitScanCard()
		{
			ScanForm scanDialog = StartupForm.GetScanDialog();
			scanDialog.SmartCardScanner.OnDataScanned -= _callBackOnScanned;
			scanDialog.SmartCardScanner.OnDataScanned += _callBackOnScanned;
		}

		/// <summary>
		/// Reads a card through the shell's scan dialog; OnDataScanned takes the result.
		/// </summary>
		private void ScanCard()
		{
			InitScanCard();
			StartupForm.GetScanDialog().ShowDialog(this);
		}

		/// <summary>
		/// Chooses a tachograph file (in the last folder opened, else the card archive) and reads it.
		/// </summary>
		private void ScanFile()
		{
			string scanPath = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "openPath", MainApp.CardArchiveDir.FullName);
			if (string.IsNullOrEmpty(scanPath) || !Directory.Exists(scanPath))
				scanPath = MainApp.CardArchiveDir.FullName;
			ScanFile(scanPath);
		}

		/// <summary>
		/// Chooses a tachograph file in folder, parses it with the program's parser settings and hands it to
		/// OnFileParsed; the dialog's result.
		/// </summary>
		private DialogResult ScanFile(string folder)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = string.Format("Digital Download Data|{0}", string.Join(";", ScanData.FileExtensionsDTCO));
				openFileDialog.Filter += "|" + string.Format("Tacho+ Data|{0}", string.Join(";", ScanData.FileExtensionsTPlus));
				openFileDialog.Filter += "|" + TextResources.GetText(1790, "Alle Dateien") + "(*.*)|*.*";
				openFileDialog.InitialDirectory = folder;
				DialogResult dr = openFileDialog.ShowDialog(this);
				if (dr != DialogResult.OK)
					return dr;

				Cursor.Current = Cursors.WaitCursor;
				TransFile tf = new TransFile();
				tf.ParseFile(openFileDialog.FileName, MainProperties.GetCurrentParserSettings(false));
				OnFileParsed(openFileDialog.FileName, tf.ScanData, tf.CorrectionEvents);
				return dr;
			}
		}

		/// <summary>
		/// A card was read: its data is the current scan data, and the view is loaded anew.
		/// </summary>
		private void OnDataScanned(ScanData scanData)
		{
			if (InvokeRequired)
			{
				Invoke((MethodInvoker)delegate { OnDataScanned(scanData); });
				return;
			}
			if (scanData == null)
				return;
			_currentScanData = scanData;
			_drawMatrix = null;
			_dataUpToDate = false;
			Display(true);
		}

		/// <summary>
		/// A file was read: its data and correction events are the current ones, and the view is loaded anew.
		/// </summary>
		private void OnFileParsed(string filename, ScanData scanData, EventsCollection corrections)
		{
			if (scanData == null)
				return;
			_currentScanData = scanData;
			_correctionsEvents = corrections;
			_drawMatrix = null;
			_dataUpToDate = false;
			Display(true);
		}

		/// <summary>
		/// The supplement entry of one driver over the cursor range: 023's AddSupplementEntryDialog (the newer copy of
		/// 014's SupplementEntry), given the driver's supplements of the range, logging to the driver's log.
		/// </summary>
		private void ShowSupplementEntry(long driver)
		{
			DradeVik.Tplus.Queries.DaysSupplements daysSupplements = new DradeVik.Tplus.Queries.DaysSupplements(MainProperties.ToConnectionAndLangAndUser());
			daysSupplements.Load(driver, _cursorDateA, _cursorDateE, null);
			System.Collections.Generic.List<DradeVik.Tplus.Entities.DaySupplement> current = new System.Collections.Generic.List<DradeVik.Tplus.Entities.DaySupplement>();
			foreach (System.Collections.Generic.List<DradeVik.Tplus.Entities.DaySupplement> day in daysSupplements.Values)
				current.AddRange(day);
			TPlus.Wrapper.Logging.Logger logger = new TPlus.Wrapper.Logging.Logger(TextResources.GetText(581, "Benutzer"), MainProperties.ConnectionString, Environment.UserName);
			using (TachoPlus.SharedControls.AddSupplementEntryDialog dialog = new TachoPlus.SharedControls.AddSupplementEntryDialog(driver, _cursorDateA, _cursorDateE, current, logger))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// The groups the user may see, "all" first (033's GroupItemSet); each carries its drivers' and vehicles' SQL condition.
		/// </summary>
		private static System.Collections.Generic.List<EntityFilter> GroupsFilter(string allName)
		{
			using (System.Data.SqlClient.SqlConnection conn = new DradeVik.Tplus.DataStoreService(Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString).GetSqlConnection())
				return DradeVik.Tplus.Queries.GroupItemSet.GetGroupFilter(MainProperties.UserId, allName, conn);
		}

		/// <summary>
		/// The drivers of the group condition and the property filter, "all" first when allName is given (033's DriverItemSet).
		/// </summary>
		private static System.Collections.Generic.List<EntityFilter> DriversFilter(string groupCondition, string allName, DradeVik.Tplus.Entities.FilterCondition propCondition)
		{
			using (System.Data.SqlClient.SqlConnection conn = new DradeVik.Tplus.DataStoreService(Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString).GetSqlConnection())
				return DradeVik.Tplus.Queries.DriverItemSet.GetFilter(MainProperties.UserId, JoinCondition(groupCondition, propCondition), allName, EntityFilter.FilterOptions.None, conn);
		}

		/// <summary>
		/// The vehicles of the group condition and the property filter, "all" first when allName is given (033's VehicleItemSet).
		/// </summary>
		private static System.Collections.Generic.List<EntityFilter> VehiclesFilter(string groupCondition, string allName, DradeVik.Tplus.Entities.FilterCondition propCondition)
		{
			using (System.Data.SqlClient.SqlConnection conn = new DradeVik.Tplus.DataStoreService(Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString).GetSqlConnection())
				return DradeVik.Tplus.Queries.VehicleItemSet.GetFilter(MainProperties.UserId, JoinCondition(groupCondition, propCondition), allName, EntityFilter.FilterOptions.None, conn);
		}

		private static string JoinCondition(string groupCondition, DradeVik.Tplus.Entities.FilterCondition propCondition)
		{
			string cond = string.IsNullOrEmpty(groupCondition) ? " 1=1 " : groupCondition;
			if (propCondition != null && propCondition.IsActive && !string.IsNullOrEmpty(propCondition.SqlCondition))
				cond += " AND " + propCondition.SqlCondition;
			return cond;
		}

		/// <summary>
		/// Writes the short texts and colour of the driver's work and absence supplements (033's DaysSupplements and
		/// DriverSupplementTyps) into the driver's days of the matrix.
		/// </summary>
		private void FillSupplements(DrawMatrix drawMatrix, DateTime dtimeFrom, DateTime dtimeTo, long driver)
		{
			DradeVik.Tplus.Queries.DaysSupplements daysSupplements = new DradeVik.Tplus.Queries.DaysSupplements(MainProperties.ToConnectionAndLangAndUser());
			daysSupplements.Load(driver, dtimeFrom, dtimeTo, null);
			DradeVik.Tplus.Queries.DriverSupplementTyps types = new DradeVik.Tplus.Queries.DriverSupplementTyps(MainProperties.ToConnectionAndLangAndUser());
			foreach (System.Collections.Generic.KeyValuePair<DateTime, System.Collections.Generic.List<DradeVik.Tplus.Entities.DaySupplement>> day in daysSupplements)
			{
				foreach (DradeVik.Tplus.Entities.DaySupplement supplement in day.Value)
				{
					string shortText = "";
					System.Drawing.Color shortColor = System.Drawing.Color.White;
					if (supplement.AbsenceCode > 0)
					{
						shortText = types.GetShort(GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementAbcence, supplement.AbsenceCode);
						shortColor = types.GetColor(GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementAbcence, supplement.AbsenceCode);
					}
					if (supplement.WorkCode > 0)
					{
						shortText = types.GetShort(GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementWork, supplement.WorkCode);
						shortColor = types.GetColor(GaltaFen.DataContract.Calendar.SupplementsCategory.SupplementWork, supplement.WorkCode);
					}
					DayData dayData = drawMatrix[driver][day.Key.Date];
					if (shortText != "" && dayData != null)
					{
						dayData.SupplementCodes = dayData.SupplementCodes + shortText + " ";
						dayData.SupplementColor = shortColor;
					}
				}
			}
		}

		/// <summary>
		/// The driver's tacho discs (references of type 33 and 244) starting from fromDate to the end of toDate; each is
		/// asked for and, confirmed, deleted with its events.
		/// </summary>
		private void DeleteDiscs(long driver, DateTime fromDate, DateTime toDate)
		{
			System.Data.DataTable discs = new System.Data.DataTable();
			using (System.Data.SqlClient.SqlConnection conn = new DradeVik.Tplus.DataStoreService(Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString).GetSqlConnection())
			{
				using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT DISTINCT ix_reference, firstdtime, lastdtime FROM t_references LEFT JOIN t_events ON ix_reference = t_events.reference LEFT JOIN t_actuators_ids ON t_events.eventsourceid = t_actuators_ids.ix_identification WHERE t_actuators_ids.actuator = @driver AND (reftype = 33 OR reftype = 244) AND firstdtime >= @from AND firstdtime < @to", conn))
				{
					cmd.Parameters.AddWithValue("@driver", driver);
					cmd.Parameters.AddWithValue("@from", fromDate.Date);
					cmd.Parameters.AddWithValue("@to", toDate.Date.AddDays(1));
					new System.Data.SqlClient.SqlDataAdapter(cmd).Fill(discs);
				}
				foreach (System.Data.DataRow dRow in discs.Rows)
				{
					string msg = TextResources.GetText(1392, "Tachoscheibe von {0:dd.MM.yyyy HH:mm} bis {1:dd.MM.yyyy HH:mm} löschen?", (DateTime)dRow["firstdtime"], (DateTime)dRow["lastdtime"]);
					if (MessageBox.Show(msg, TextResources.GetText(1393, "L Ö S C H E N ? ? ?"), MessageBoxButtons.OKCancel) != DialogResult.OK)
						continue;
					using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("DELETE FROM t_events WHERE reference = @reference; DELETE FROM t_references WHERE ix_reference = @reference", conn))
					{
						cmd.Parameters.AddWithValue("@reference", (long)dRow["ix_reference"]);
						cmd.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// The t_references columns the archive queries select, mapped for 033's query builder as 014's (older)
		/// ReferenceData mapped them; 045's ReferenceData, the one in the build, carries no mapping.
		/// </summary>
		private class ReferenceRow
		{
			[DradeVik.Data.DBMap("tplus", "t_references", "ix_reference", "PRIMARY, AUTOINCREMENT_0_1")]
			public long IxReference { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "reftype")]
			public GaltaFen.DataContract.ReferenceTypes Type { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "firstdtime")]
			public DateTime FirstDateTime { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "lastdtime")]
			public DateTime LastDateTime { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "collection_dtime")]
			public DateTime CollectionDateTime { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "parse_state")]
			public GaltaFen.DataContract.DBParsedStates ParseState { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "org", "REFERENCES t_organisations#ix_organisation")]
			public long OrganisationId { get; set; }
			[DradeVik.Data.DBMap("tplus", "t_references", "source_id")]
			public byte[] Source { get; set; }
		}

		/// <summary>
		/// The drivers' download state for the to-do list (014's DriverSet.TodoList, whose query it keeps): per driver
		/// card the last download and event, the first event and the last gap in the downloads; cond is the list's
		/// group condition.
		/// </summary>
		private static System.Data.DataTable DriversTodoSet(string cond)
		{
			string cmd = @"
				select substring(d.surname,1,30) as label1, substring(d.fname,1,30) as label2, 
					a.ix_identification,
					max(r.lastdtime) as lastevent,
					min(r.firstdtime) as firstevent,
					(	
						select max(r1.collection_dtime) from t_references r1 
						where r1.source_id = a.ix_identification  and r1.reftype = 1
					) as lastcollection,
					(	
						select min(r2.firstdtime) from t_references r2 
						where r2.source_id = a.ix_identification  and r2.reftype = 1  and r2.lastdtime > '19700101'
						and not exists (select * from t_references r22 where r22.source_id = r2.source_id and r22.reftype = 1  
											and r22.lastdtime > '19700101' and r2.firstdtime > r22.firstdtime and r2.firstdtime < r22.lastdtime)
						and exists (select * from t_references r23 where r23.source_id = r2.source_id and r23.reftype = 1  
											and r23.lastdtime > '19700101' and r2.firstdtime > r23.lastdtime)
					) as lastgapend,
					(
						select max(r3.lastdtime) from t_references r3
						where r3.source_id = a.ix_identification   and r3.reftype = 1 and r3.lastdtime > '19700101'
						and not exists (select * from t_references r32 where r32.source_id = r3.source_id  and r32.reftype = 1  
											and r32.lastdtime > '19700101' and r3.lastdtime > r32.firstdtime and r3.lastdtime < r32.lastdtime)
						and exists (select * from t_references r33 where r33.source_id = r3.source_id  and r33.reftype = 1  
											and r33.lastdtime > '19700101' and r3.lastdtime < r33.firstdtime)
					) as lastgapstart
				from v_drivers_tree d
					inner join t_actuators_ids a on d.ix_driver = a.actuator 
					left outer join t_references r on r.source_id = a.ix_identification and r.reftype = 1 and r.lastdtime > '19700101'
			" + cond +
				" group by " + 
				"	substring(d.surname,1,30), " +
				"	substring(d.fname,1,30), " +
				"	d.date_end, " +
				"	a.ix_identification " +
				" having datediff( day," +
				"( " +
				"		select max(r1.collection_dtime) from t_references r1 " +
				"		where r1.source_id = a.ix_identification  and r1.reftype = 1" +
				"	), d.date_end ) > 1 " +
				"";
			System.Data.DataTable table = new System.Data.DataTable();
			using (System.Data.SqlClient.SqlConnection conn = new DradeVik.Tplus.DataStoreService(Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString).GetSqlConnection())
			using (System.Data.SqlClient.SqlDataAdapter dap = new System.Data.SqlClient.SqlDataAdapter(cmd, conn))
				dap.Fill(table);
			return table;
		}
	}
}
