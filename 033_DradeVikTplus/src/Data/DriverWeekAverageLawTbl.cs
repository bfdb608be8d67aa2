/*
 * Loads one row per driver and week, holding that week's activity minutes plus sums over a
 * trailing window of weeks, and derives law reserve and target figures from each row. BuildCommand
 * writes a single SQL batch that fills temporary tables of weeks and of per-driver law settings,
 * crosses them, joins the current week and the window weeks, then drops the temporary tables.
 * LocalLoad runs that batch, puts the previous rows back if loading throws, keys the rows by
 * driver and week, and then walks them to store a running per-driver sum of target fill minutes.
 * Refresh reloads only when the command text, with parameter values substituted, differs from the
 * last loaded text. Row properties combine the minutes according to setting switches that the
 * query returns as 0/1 columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Server;
using TachoPlus.Infringements;
using GaltaFen.DataContract.Infringements;
using DradeVik.TPlus.Common.Infringements;

namespace DradeVik.Tplus.Data
{
	public class DriverWeekAverageLawTbl : EntityReadonlyTable<DriverWeekAverageLawRow>
	{
		/// <summary>
		/// Gives the base a fixed query over tables named wks and wk_target; the b join takes the
		/// t.wks weeks ending at the current week, e.g. wks 4 at week 100 sums weeks 97 to 100, and
		/// law id 4 picks the swiss columns.
		/// </summary>
		public DriverWeekAverageLawTbl(SqlConnection sqlc)
			: base(sqlc, 
			          " select t.driverid, w.wk1970, w.maxdate as upto_date " + 
			          " ,t.name, t.id_personal, t.date_b, t.fullpath, t.date_start, t.date_end, t.start_calculation " +
			          " ,t.id_law, t.wks, t.[target], t.law_target " +
			          " ,a.drive, a.work, a.timawork, a.timaroule, a.[standby], a.other, a.other_law, a.vacation, a.short_pause, a.absence_law " +
			          " ,case when t.id_law = 4 then a.law_swiss_cut else a.law_eu_cut end as law_cut " +
					  " ,case when t.id_law = 4 then a.law_tima_swiss_cut else a.law_tima_eu_cut end as law_tima_cut " +
			          " ,case when t.id_law = 4 then min(b.wk1970_swiss) else min(b.wk1970) end as from_wk1970 " +
                      " ,case when t.id_law = 4 then min(b.mindate_swiss) else min(b.mindate) end as from_date " +
                      " ,case when t.id_law = 4 then sum(b.skip_wdays_swiss) else sum(b.skip_wdays) end as sum_skip_wdays " +
					  " ,max(b.last_data) as last_data " +
                      " ,sum(b.[target]) as sum_target " +
                      " ,case when t.id_law = 4 then sum(b.days_swiss) else sum(b.[days]) end as sum_days " +
                      " ,sum(b.drive) as sum_drive " +
                      " ,sum(b.work) as sum_work " +
                      " ,sum(b.timawork) as sum_timawork " +
                      " ,sum(b.timaroule) as sum_timaroule " +
                      " ,sum(b.[standby]) as sum_standby " +
                      " ,sum(b.other) as sum_other " +
                      " ,sum(b.other_law) as sum_other_law " +
                      " ,sum(b.vacation) as sum_vacation " +
                      " ,sum(b.short_pause) as sum_short_pause " +
                      " ,sum(b.absence_law) as sum_absence_law " +
                      " ,case when t.id_law = 4 then sum(b.law_swiss_cut) else sum(b.law_eu_cut) end as sum_law_cut " +
                      " ,case when t.id_law = 4 then sum(b.law_tima_swiss_cut) else sum(b.law_tima_eu_cut) end as sum_law_tima_cut " +
			          " from wks w cross join wk_target t left outer join t_driver_week_activities a on w.wk1970 = a.wk1970 and t.driverid = a.driverid " + 
			          " left outer join t_driver_week_activities b on w.wk1970 >= b.wk1970 and w.wk1970 - t.wks < b.wk1970 and t.driverid = b.driverid " +
			          " group by t.driverid, w.wk1970, w.maxdate " +
			          " ,t.name, t.id_personal, t.date_b, t.fullpath, t.date_start, t.date_end, t.start_calculation " +
			          " ,t.id_law, t.wks, t.[target], t.law_target " + 
			          " ,a.drive, a.work, a.timawork, a.timaroule, a.[standby], a.other, a.other_law, a.vacation, a.short_pause, a.absence_law " +
			          " ,a.law_tima_eu_cut, a.law_tima_swiss_cut,a.law_eu_cut, a.law_swiss_cut order by t.driverid,w.wk1970"
				)
		{
		}

		/// <summary>
		/// Forwards the single driver id as text, so it goes through the same parsing and parameter
		/// path as a list.
		/// </summary>
		public DriverWeekAverageLawTbl(SqlConnection sqlc, CommonSettings gSettings, long driver, DateTime start, DateTime end, bool skipEmpty, bool isUtcTimeZone, string timeZoneInfoId)
			: this(sqlc, gSettings,driver.ToString(),start,end,skipEmpty,isUtcTimeZone,timeZoneInfoId)
		{}

		/// <summary>
		/// Starts from an empty DataTable and fills it at once through LocalLoad; a null or empty
		/// drivers string loads every driver that passes the base condition.
		/// </summary>
		public DriverWeekAverageLawTbl(SqlConnection sqlc, CommonSettings gSettings, string drivers, DateTime start, DateTime end, bool skipEmpty, bool isUtcTimeZone, string timeZoneInfoId)
			: base(new DataTable())
		{
			// Appended to the where clause of the driver query in BuildCommand, so it must start
			// with " and".
			string condition = " and ix_user = 0 and link_access = -1 ";
			SqlParameter[] parameters;
			if (String.IsNullOrEmpty(drivers))
			{
				parameters = new SqlParameter[0];
			}
			else
			{
				// Non-numeric entries are dropped, so "12, 7,x" yields 12 and 7.
				var driverIds = ParseDriverIds(drivers);
				parameters = GetInConditionParameters(driverIds);
				// Builds the IN list from the parameter names, e.g. "@driverId0,@driverId1", so
				// ids never enter the SQL text directly.
				string names = String.Join(",", parameters.Select(c => c.ParameterName));
				condition = condition + " and ix_driver in(" + names + ") ";
			}
			// The resolved index is sent as @timezone and limits every t_driver_week_activities
			// row the batch reads.
			var timezone = ClientAdapter.RetreiveTimeZoneIndex(sqlc, timeZoneInfoId, isUtcTimeZone);
			LocalLoad(BuildCommand(sqlc, condition, parameters, gSettings, start, end, timezone, skipEmpty));
			
		}

		/// <summary>
		/// Create table which does not load anything into it !
		/// </summary>
		public DriverWeekAverageLawTbl()
			: base(new DataTable())
		{ }

		/// <summary>
		/// Only on success load the new data and return true. On error you still have your old data !
		/// </summary>
		public bool Refresh(SqlConnection sqlc, CommonSettings gSettings, string condition, DateTime start, DateTime end, bool reload,UpdateInfo infoHandler, bool skipEmpty, string timeZoneInfoId, bool isUtcTimeZone)
		{
			// Runs the saldo update for the drivers matching the condition before reading, and
			// returns how many drivers it updated.
			var driversUpdated = ClientAdapter.UpdateDBDriverSaldo(sqlc, " where " + condition, infoHandler, isUtcTimeZone, null, false, false);
			// Clearing the stored text makes the comparison below fail, so a forced reload or any
			// updated driver always leads to a new load.
			if (reload || driversUpdated > 0)
				_lastText = "";
			var timezone = ClientAdapter.RetreiveTimeZoneIndex(sqlc, timeZoneInfoId, isUtcTimeZone);
			// The condition is raw SQL text placed in the where clause, so this command carries
			// only the four standard parameters.
			SqlCommand command = BuildCommand(sqlc, " and " + condition, new SqlParameter[0], gSettings, start, end, timezone, skipEmpty);
			// The same resolved text as the last successful load means the same query, so the rows
			// are left as they are and false is returned.
			if (ComparableTextFromCommand(command) == _lastText)
				return false;

			// If LocalLoad throws, it restores the previous rows and adapter before passing the
			// exception on.
			LocalLoad(command);
			return true;
		}

		/// <summary>
		/// Replaces each parameter name in the text with its value's string form, so two commands
		/// compare equal only when both text and values match.
		/// </summary>
		private string ComparableTextFromCommand(SqlCommand command)
		{
			var result = command.CommandText;
			foreach (SqlParameter c in command.Parameters)
			{
				result = result.Replace(c.ParameterName, c.Value.ToString());
			}
			return result;
		}

		private List<long> ParseDriverIds(string drivers)
		{
			var result = new List<long>();

			// long.TryParse with default styles accepts surrounding spaces, and duplicate ids are
			// kept as given.
			var txtSplitter = drivers.Split(new[] { ',' });
			foreach (var item in txtSplitter)
			{
				long driverId;
				if (long.TryParse(item, out driverId))
				{
					result.Add(driverId);
				}
			}
			return result;
		}

		private SqlParameter[] GetInConditionParameters(IEnumerable<long> driverIds)
		{
			// One BigInt parameter per id, named @driverId0, @driverId1 and so on in list order.
			SqlParameter[] parameters = new SqlParameter[driverIds.Count()];
			for (int i = 0; i < parameters.Length; i++)
			{
				var driverIdParameterName = "@driverId" + i;
				var p = new SqlParameter(driverIdParameterName, SqlDbType.BigInt) { Value = driverIds.ElementAt(i) };
				parameters[i] = p;
			}

			return parameters;
		}

		public DriverWeekAverageLawRow FindItem(long driverId, DateTime week)
		{
			// Weeks are counted from Monday 1970-01-05 and the division truncates, as
			// DATEDIFF(d,'19700105',...)/7 does in the batch; e.g. 1970-01-12 gives 1 and
			// 1970-01-11 23:00 gives 0.
			int wk1970 = (int)((week - new DateTime(1970, 1, 5)).TotalDays / 7);
			return FindItem(driverId, wk1970);
		}

		public DriverWeekAverageLawRow FindItem(long driverId, int wk1970)
		{
			// Key values go in the order of the primary key set in LocalLoad: driver id, then week
			// number.
			return FindItem(new object[] { driverId, wk1970 });
		}

        /// <summary>
        /// Updates saldo for the listed drivers, then loads them; an empty list joins to an empty
        /// string, which loads all drivers unfiltered.
        /// </summary>
        public static DriverWeekAverageLawTbl UpdateAndLoad(SqlConnection sqlc, CommonSettings gSettings, IEnumerable<long> drivers, DateTime start,
            DateTime end,UpdateInfo infoHandler, bool skipEmpty, bool isUtcTimeZone, string timeZoneInfoId)
		{
			ClientAdapter.UpdateDBDriverListSaldo(sqlc, drivers, infoHandler, isUtcTimeZone, timeZoneInfoId, false);
			var driversDescription = String.Join(",", drivers);
			return new DriverWeekAverageLawTbl(sqlc, gSettings, driversDescription, start, end, skipEmpty, isUtcTimeZone, timeZoneInfoId);
		}

		public static DriverWeekAverageLawTbl Load(SqlConnection sqlc, CommonSettings gSettings, string drivers, DateTime start,
			DateTime end, bool skipEmpty, bool isUtcTimeZone, string timeZoneInfoId)
		{
			return new DriverWeekAverageLawTbl(sqlc, gSettings, drivers, start, end, skipEmpty, isUtcTimeZone, timeZoneInfoId);
		}

		/// <summary>
		/// Resolved text of the last successful load; empty means nothing loaded yet or a reload
		/// was forced.
		/// </summary>
		string _lastText = "";
		int LocalLoad(SqlCommand command)
		{
			// Copies the rows and keeps the adapter before clearing, so a failed load can put both
			// back.
			DataTable backup = Table.Copy();
			var backupAdapter = DbAdapter;
			Table.Clear();

			// The running-sum column is added only once and survives later loads, because only
			// rows are cleared.
			if (!Table.Columns.Contains("sum_target_fill"))
				Table.Columns.Add("sum_target_fill", typeof(int));

			DbAdapter = new SqlDataAdapter(command);
			// CommandTimeout is in seconds, so the batch may run for up to 30 minutes.
			DbAdapter.SelectCommand.CommandTimeout = 1800;
			int res;
			try
			{
				res = Load();
			}
			catch
			{
				// On error the previous rows and adapter are put back.
				Table.Clear();
				Table.Merge(backup);
				DbAdapter = backupAdapter;
				throw;
			}
			// FindItem looks rows up by this driver and week key, which is set after every load.
			Table.PrimaryKey = new DataColumn[] {
				Table.Columns["driverid"],
				Table.Columns["wk1970"] };

			// Each row gets the sum of WeekTargetFillMinutes over the driver's earlier rows, which
			// depends on the query ordering rows by driver and then week; e.g. fills 0, 120, 60
			// give sums 0, 0, 120.
			long lastWithTargetFillDriver = -1;
			int lastSumTargetFillMinutes = 0;
			foreach (var row in this)
			{
				if (lastWithTargetFillDriver != row.Driverid)
				{
					lastWithTargetFillDriver = row.Driverid;
					lastSumTargetFillMinutes = 0;
				}
				// The sum must be stored before the fill is read, since WeekTargetFillMinutes
				// depends on WeekTargetMinutes, which subtracts SumTargetFillMinutes.
				row.SumTargetFillMinutes = lastSumTargetFillMinutes;
				lastSumTargetFillMinutes += row.WeekTargetFillMinutes;
			}

			// Stored only after a load that did not throw, so Refresh compares against data
			// actually in the table.
			_lastText = ComparableTextFromCommand(command);
			return res;
		}

		private static SqlCommand BuildCommand(SqlConnection connection, string condition, SqlParameter[] parameters, CommonSettings gSettings, 
			DateTime start, DateTime end, int timezone, bool skipEmpty)
		{
			// Compared with the resolved law id: law 4 uses a 26-week window and the 2400 law
			// target branch is skipped; other laws use the configured span.
			int maxWeek = 4;
			int weekAverageSpan = gSettings.PaneInfringements.EuLawWeekAverageSpan;

			bool timaIsWorkLaw = gSettings.PaneInfringements.TimaIsWorkLaw;
			bool shortPauseIsSoldWork = gSettings.PaneInfringements.ShortPauseIsSoldWork;
			bool standbyAsWork = gSettings.PaneInfringements.CountStandbyAsWork;
			bool shortPauseIsLawWork = gSettings.PaneInfringements.ShortPauseIsLawWork;
			
			// Only start is clamped, to at most 31 days after now; end is used as given.
			DateTime futureLimit = DateTime.Now.AddDays(31);
			start = (start > futureLimit) ? futureLimit : start;
			// Fills #wks with one row per week from start's week through end's week, mindate its
			// Monday and maxdate its Sunday at midnight; e.g. start 1970-01-14 gives week 1 from
			// 1970-01-12 to 1970-01-18, and end before start gives no rows.
			string cte_weeks = @"
				DECLARE @wk1970 INT;
				DECLARE @wk1970_end INT;
				SET @wk1970 = DATEDIFF(d,'19700105',@start)/7 -- weeks since monday 19700101
				SET @wk1970_end = DATEDIFF(d,'19700105',@end)/7
				CREATE TABLE #wks (
					wk1970 INT PRIMARY KEY, 
					mindate DATETIME, 
					maxdate DATETIME); -- sunday of week
				WHILE @wk1970 <= @wk1970_end
				BEGIN
					INSERT INTO #wks VALUES (
						@wk1970, 
						DATEADD(wk,@wk1970,'19700105'),
						DATEADD(wk,@wk1970,'19700111'));
					SET @wk1970 = @wk1970 + 1 
				END
            ";

			// A driver's law is its own inh_law when nonzero, otherwise the default law passed as
			// @law.
			string lawIdExp = " case when d.inh_law = 0 then @law else d.inh_law end ";
			// The largest positive recorded week target wins over the driver's target_time.
			string targetTimeExp = " case when max(w.[target]) > 0 then max(w.[target]) else d.target_time end ";
			// One #wk_target row per driver having at least one 7-day week in the timezone;
			// law_target is 2400 for laws other than 4, else 2880 when the target is 2880 or more,
			// the target when positive, or 2880; e.g. law 4 with target 2500 gives 2500, and
			// law_maxwork is always 3600.
			string cte_wk_target = 
				string.Format(@"
			    select ix_driver as driverid
				-- global driver (sort) values
					,substring( d.[surname],1,80) + ' ' + substring(d.[fname],1,80) as [name] 
					,substring(d.[id_personal],1,80) as [id_personal] 
					,d.[date_b],  max(d.[fullpath]) as fullpath, d.[date_start], d.[date_end], d.[start_calculation] 
				-- law and target values
					,{0} as id_law
					,case when {1} = {2} then 26 else {3} end as wks
					,{4} as [target]
					,case	when {5} != {6} then {7}
 							when {8} >= {9} then {10}
 							when {11} > 0 then {12}
							else {13} end as law_target
                    ,{14} as law_maxwork
					,(select max(last_data) from t_driver_week_activities da where da.driverid = d.ix_driver) as last_download
				into #wk_target
				from v_drivers_tree d
				inner join t_driver_week_activities w on d.ix_driver = w.driverid
				where w.days = 7 and w.timezone = @timezone {15}
				group by ix_driver, inh_law, target_time
					,substring( d.[surname],1,80) + ' ' + substring(d.[fname],1,80)
					,substring(d.[id_personal],1,80)
					,d.[date_b], d.[date_start], d.[date_end], d.[start_calculation]
            ", 
					lawIdExp, lawIdExp, maxWeek, weekAverageSpan,  // - id_law, wks
					targetTimeExp, // - target
					lawIdExp, maxWeek, 2400, targetTimeExp, 2880, 2880, targetTimeExp, targetTimeExp, 2880, 3600,// - law_target, law_maxwork
					condition);

			// Laws in this list read the swiss column variants and need days_swiss > 0 in window
			// weeks.
			string swissLawIds = TachoPlus.Infringements.LawSettings.LawIdsHavingShortPauseIsLawWork(gSettings);
			// The suffixes select column variants, e.g. with both switches on the EU cut column is
			// law_tima_shortpause_eu_cut, while the swiss column only ever takes the tima suffix.
			string tima_u = timaIsWorkLaw ? "_tima" : "";
		    string shortpause_u = shortPauseIsLawWork ? "_shortpause" : "";

		    // The where clause requires a matching current-week row a in the timezone, so weeks
		    // without one produce no row, and only weeks overlapping the driver's date_start to
		    // date_end are kept; with skipEmpty a row also needs last_download to reach the Sunday
		    // of the earliest window week.
		    string exec_calc =
				@"
                select *
				into #wks_x_target
				from #wks w 
				cross join #wk_target t;

				select t.driverid, t.wk1970, t.maxdate as upto_date
				-- driver values
				,t.name, t.id_personal, t.date_b, t.fullpath, t.date_start, t.date_end, t.start_calculation 
				,t.id_law, t.wks, t.[target], t.law_target, t.law_maxwork				
				-- current week values
				,a.drive, a.work, a.timawork, a.timaroule, a.[standby], a.other, a.other_law, a.vacation, a.short_pause, a.absence_law
				,case when t.id_law in (" + swissLawIds + ") then a.law" + tima_u + "_swiss_cut else a.law" + tima_u + shortpause_u + "_eu_cut end as law_cut" 
				  + @"
				-- composed current week value switches
				," + Convert.ToInt32(shortPauseIsLawWork) + @" as short_pause_is_law_work
				," + Convert.ToInt32(shortPauseIsSoldWork)  + @" as short_pause_is_sold_work	
				," + Convert.ToInt32(standbyAsWork) + @" as standby_as_work	
				," + Convert.ToInt32(timaIsWorkLaw) + @" as with_tima
				-- true data values
				,case when t.id_law in (" + swissLawIds + @") then min(b.wk1970_swiss) else min(b.wk1970) end as from_wk1970
				,case when t.id_law in (" + swissLawIds + @") then min(b.mindate_swiss) else min(b.mindate) end as from_date
				,case when t.id_law in (" + swissLawIds + @") then sum(b.skip_wdays_swiss) else sum(b.skip_wdays) end as sum_skip_wdays
				,max(b.last_data) as last_data
				,sum(b.[target]) as sum_target
				,case when t.id_law in (" + swissLawIds + @") then sum(b.days_swiss) else sum(b.[days]) end as sum_days
				,sum(b.drive) as sum_drive 
				,sum(b.work) as sum_work 
				,sum(b.timawork) as sum_timawork 
				,sum(b.timaroule) as sum_timaroule 
				,sum(b.[standby]) as sum_standby
				,sum(b.other) as sum_other
				,sum(b.other_law) as sum_other_law
				,sum(b.vacation) as sum_vacation
				,sum(b.short_pause) as sum_short_pause
				,sum(b.absence_law) as sum_absence_law
                ,case when t.id_law in (" + swissLawIds + ") then sum(b.law" + tima_u + "_swiss_cut) else sum(b.law" + tima_u + shortpause_u + @"_eu_cut) end as sum_law_cut
                ,t.last_download
				from #wks_x_target t
				left outer join t_driver_week_activities a on t.driverid = a.driverid
				inner join t_driver_week_activities b on t.driverid = b.driverid
				where t.mindate < t.date_end and t.maxdate > t.date_start and
				t.wk1970 >= b.wk1970 
					and  t.wk1970 - t.wks < b.wk1970 
					and t.driverid = b.driverid
					and b.timezone = @timezone
					and (t.id_law not in (" + swissLawIds + @") or b.days_swiss > 0)
					and t.wk1970 = a.wk1970 and t.driverid = a.driverid and a.timezone = @timezone" +
				@"
				group by t.driverid, t.wk1970, t.maxdate
					,t.name, t.id_personal, t.date_b, t.fullpath, t.date_start, t.date_end, t.start_calculation 
					,t.id_law, t.wks, t.[target], t.law_target, t.law_maxwork, t.last_download
					,a.drive, a.work, a.timawork, a.timaroule, a.[standby], a.other, a.other_law, a.vacation, a.short_pause, a.absence_law
					,a.law" + tima_u + "_swiss_cut, a.law" + tima_u + shortpause_u + @"_eu_cut
                " + (skipEmpty ? "having t.last_download >= min(b.maxdate) " : " ") +
				@"
				order by t.driverid,t.wk1970
            ";

			// The temporary tables are dropped at the end of the same batch, since the statements
			// share one session.
			string clean_up = @"
				drop table #wks;
				drop table #wk_target;
                drop table #wks_x_target;
			";

			// Sent as one batch so the temporary tables made by the first parts are visible to the
			// later ones.
			string SQLstr = cte_weeks + cte_wk_target + exec_calc + clean_up;
			
			SqlCommand command = new SqlCommand(SQLstr, connection);

			// Date parameters drop the time of day, so start and end count only by calendar day.
			SqlParameter sqlp1 = new SqlParameter("@start", SqlDbType.Date);
			sqlp1.Value = start;
			command.Parameters.Add(sqlp1);

			SqlParameter sqlp2 = new SqlParameter("@end", SqlDbType.Date);
			sqlp2.Value = end;
			command.Parameters.Add(sqlp2);

			// The default law id fills @law, used for every driver whose inh_law is 0.
			int lawid = (int)TachoPlus.Infringements.LawSettings.GetDefaultLaw(gSettings);
			SqlParameter sqlp3 = new SqlParameter("@law", SqlDbType.Int);
			sqlp3.Value = lawid;
			command.Parameters.Add(sqlp3);

			SqlParameter sqlTimezone = new SqlParameter("@timezone", SqlDbType.Int);
			sqlTimezone.Value = timezone;
			command.Parameters.Add(sqlTimezone);

			// The driver id parameters match the IN list built into the condition by the
			// constructor.
			command.Parameters.AddRange(parameters);

			return command;
		}
	}


	/// <summary>
	/// Reads one row of the loaded table, and its properties turn the raw minutes into local and
	/// law figures according to the 0/1 switch columns.
	/// </summary>
	public class DriverWeekAverageLawRow : EntityRow, IWeekAverageForInfringement
	{
		public DriverWeekAverageLawRow(SqlConnection sqlc, DataRow row)
			: base(sqlc, row)
		{ }

		/// <summary>
		/// Each accessor reads one column through Def, with the shown value as its fallback.
		/// </summary>
		public long Driverid { get { return Def<long>(Row["driverid"], 0); } }
		public int Wk1970 { get { return Def<int>(Row["wk1970"], 0); } }
		public DateTime Upto_date { get { return Def(Row["upto_date"], DateTime.MinValue); } }

		// ReSharper disable InconsistentNaming
		public string Name { get { return Def<string>(Row["name"], null); } }
		public string Id_personal { get { return Def<string>(Row["id_personal"], null); } }
		public DateTime Date_b { get { return Def(Row["date_b"], DateTime.MinValue); } }
		public string Fullpath { get { return Def<string>(Row["fullpath"], null); } }
		public DateTime Date_start { get { return Def(Row["date_start"], DateTime.MinValue); } }
		public DateTime Date_end { get { return Def(Row["date_end"], DateTime.MinValue); } }
		public DateTime Start_calculation { get { return Def(Row["start_calculation"], DateTime.MinValue); } }
		public long Id_law { get { return Def<long>(Row["id_law"], 0); } }
		public int Wks { get { return Def<int>(Row["wks"], 0); } }
		public double Target { get { return Def<double>(Row["target"], 0); } }
		public double Law_target { get { return Def<double>(Row["law_target"], 0); } }
        public int Law_maxwork { get { return Def<int>(Row["law_maxwork"], 0); } }
		public int Drive { get { return Def<int>(Row["drive"], 0); } }
		public int Work { get { return Def<int>(Row["work"], 0); } }
		public int Timawork { get { return Def<int>(Row["timawork"], 0); } }
		public int Timaroule { get { return Def<int>(Row["timaroule"], 0); } }
		public int Standby { get { return Def<int>(Row["standby"], 0); } }
		public int Other { get { return Def<int>(Row["other"], 0); } }
		public int Other_law { get { return Def<int>(Row["other_law"], 0); } }
		public int Vacation { get { return Def<int>(Row["vacation"], 0); } }
		public int Short_pause { get { return Def<int>(Row["short_pause"], 0); } }
		public int Absence_law { get { return Def<int>(Row["absence_law"], 0); } }
		public int Law_cut { get { return Def<int>(Row["law_cut"], 0); } }
		public int Short_pause_is_law_work { get { return Def<int>(Row["short_pause_is_law_work"], 0); } }
		public int Short_pause_is_sold_work { get { return Def<int>(Row["short_pause_is_sold_work"], 0); } }
		public int Standby_as_work { get { return Def<int>(Row["standby_as_work"], 0); } }
		public int With_tima { get { return Def<int>(Row["with_tima"], 0); } }
		public int From_wk1970 { get { return Def<int>(Row["from_wk1970"], 0); } }
		public DateTime From_date { get { return Def(Row["from_date"], DateTime.MinValue); } }
		public int Sum_skip_wdays { get { return Def<int>(Row["sum_skip_wdays"], 0); } }
		public DateTime Last_data { get { return Def(Row["last_data"], DateTime.MinValue); } }
		public int Sum_target { get { return Def<int>(Row["sum_target"], 0); } }
		public int Sum_days { get { return Def<int>(Row["sum_days"], 0); } }
		public int Sum_drive { get { return Def<int>(Row["sum_drive"], 0); } }
		public int Sum_work { get { return Def<int>(Row["sum_work"], 0); } }
		public int Sum_timawork { get { return Def<int>(Row["sum_timawork"], 0); } }
		public int Sum_timaroule { get { return Def<int>(Row["sum_timaroule"], 0); } }
		public int Sum_standby { get { return Def<int>(Row["sum_standby"], 0); } }
		public int Sum_other { get { return Def<int>(Row["sum_other"], 0); } }
		public int Sum_other_law { get { return Def<int>(Row["sum_other_law"], 0); } }
		public int Sum_vacation { get { return Def<int>(Row["sum_vacation"], 0); } }
		public int Sum_short_pause { get { return Def<int>(Row["sum_short_pause"], 0); } }
		public int Sum_absence_law { get { return Def<int>(Row["sum_absence_law"], 0); } }
		public int Sum_law_cut { get { return Def<int>(Row["sum_law_cut"], 0); } }
		public DateTime Last_download { get { return Def(Row["last_download"], DateTime.MinValue); } }
        public int Wks_full { get { return Def<int>(Row["wks_full"], 0); } }
		// ReSharper restore InconsistentNaming

		public string LongName 
		{ 
			get 
			{
				// Adds the personal id in brackets when it is not "", and the end date when it is
				// before 2199-12-31, e.g. "name [id]  - end date".
				string result = Name;
				if (Id_personal != "")
					result = result + " [" + Id_personal + "]";
				if (Date_end < new DateTime(2199, 12, 31))
					result = result + "  - " + Date_end.ToShortDateString();
				return result;
			} 
		}

		public int LocalDriveMinutes
		{
			get
			{
				return Drive;
			}
		}
		public int LocalStandbyMinutes
		{
			get
			{
				return Standby;
			}
		}
		public int LocalWorkMinutes
		{
			get
			{
				// Short pause is added when it counts as law work; with tima, timaroule is added,
				// otherwise timawork is taken out, e.g. work 2000, short pause 30, timawork 100
				// gives 1900 with all switches off.
				int result = Work;
				if (Short_pause_is_law_work == 1)
					result = result + Short_pause;
				if (With_tima == 1)
					result = result + Timaroule;
				else
					result = result - Timawork;
				return result;
			}
		}
		public int LocalOtherMinutes
		{
			get
			{
				// Without tima, both tima amounts land here instead, so timawork moves from work
				// to other.
				int result = Other + Vacation;
				if (With_tima != 1)
					result = result + Timawork + Timaroule;
				return result;
			}
		}
		public int LocalOtherLawMinutes
		{
			get
			{
				return Other_law + Absence_law;
			}
		}
		public int LocalAbsenceLawMinutes
		{
			get
			{
				return Absence_law;
			}
		}
		public int LocalLawCutMinutes
		{
			get
			{
				return Law_cut;
			}
		}
		public int LocalPaidMinutes
		{
			get
			{
				// Short pause cancels out of work when it counts as law work and comes back once
				// when it counts as sold work; with both switches it is counted once, with only
				// law work not at all.
				int result = LocalDriveMinutes + LocalOtherMinutes + LocalWorkMinutes;
				if (Standby_as_work == 1)
					result = result + LocalStandbyMinutes;
				if (Short_pause_is_law_work == 1)
					result = result - Short_pause;
				if (Short_pause_is_sold_work == 1)
					result = result + Short_pause;
				return result;
			}
		}
		public int LocalLawMinutes
		{
			get
			{
				// Absence minutes come in through LocalOtherLawMinutes.
				return LocalDriveMinutes + LocalWorkMinutes + LocalOtherLawMinutes;
			}
		}

		public string LawTxt
		{
			get
			{
                // "--" marks a law without a known week average, and the reserve and target
                // properties then return 0.
                return LawSettings.IsEUWeekAverageOfKnownLaw((Laws)Id_law) ? "EU" :
                        LawSettings.IsWeekAverageOfKnownLaw((Laws)Id_law) ? "CH" : "--";
			}
		}

		public bool ValidLimitLaw
		{
			get
			{
				return Id_law == 4 && From_date.ToString("yyyyMMdd") == "20110101";
			}
		}

		public int UptoYWk
		{
			get
			{
				return WeekYear(Upto_date);
			}
		}

		public int UptoY
		{
			get 
			{
				return UptoYWk / 100;
			}
		}

		public int UptoWk
		{
			get
			{
				return UptoYWk % 100;
			}
		}

		public int SumSkipWDays
		{
			get 
			{ 
				// Counts the window weeks before the first week with data as 5 weekdays each, plus
				// skipped weekdays; e.g. week 100, wks 4, data from week 98 gives 1 week, so 5
				// days plus Sum_skip_wdays.
				return (From_wk1970 - Wk1970 + Wks - 1) * 5 + Sum_skip_wdays;
			}
		}

		public int SumSkipTargetMinutes
		{
			get 
			{ 
				// Credits each skipped weekday with a fifth of the weekly law target, truncated;
				// e.g. 5 days at 2400 gives 2400.
				return (int)(SumSkipWDays * Law_target / 5);
			}
		}
		public int SumLawCutMinutes
		{
			get 
			{ 
				return Sum_law_cut;
			}
		}
		public int TotalLawCutMinutes
		{
			get 
			{ 
				return SumSkipTargetMinutes + SumLawCutMinutes;
			}
		}
		public int MaxLawMinutes
		{
			get 
			{ 
				// 2880 per window week, e.g. 11520 for 4 weeks or 74880 for 26.
				return 2880 * Wks;
			}
		}
		public int LawReserveMinutes
		{
			get 
			{ 
				// Reserve left in the window, e.g. 11520 minus a total cut of 9000 gives 2520.
				return (LawTxt == "--") ? 0 : MaxLawMinutes - TotalLawCutMinutes;
			}
		}
		public int LawTargetReserveMinutes
		{
			get 
			{ 
				return LawReserveMinutes - SumTargetFillMinutes;
			}
		}
		public int WeekLawMinutes
		{
			get 
			{
				// Adds back the current week's own cut, since the total already includes it; e.g.
				// reserve 2520 plus cut 2200 gives 4720.
				return (LawTxt == "--") ? 0 : LawReserveMinutes + Law_cut;
			}
		}
		public bool WeekIsFullyArchived
		{
			get 
			{
				return Last_download >= Upto_date;
			}
		}

		/// <summary>
		/// Filled by LocalLoad after each load; reads and writes the column it adds.
		/// </summary>
		public int SumTargetFillMinutes
		{
			get { return Def(Row["sum_target_fill"], 0); }
			set { Row["sum_target_fill"] = value; }
		}

		public int WeekTargetMinutes
		{
			get
			{
				if (LawTxt == "--")
					return 0;
				// Capped at Law_maxwork; e.g. 4720 with no earlier fill becomes 3600.
				int result = WeekLawMinutes - SumTargetFillMinutes;
				if (Law_maxwork < result)
					result = Law_maxwork;
				return result;
			}
		}

		public int WeekTargetFillMinutes
		{
			get
			{
				// Only weeks whose data has not all been downloaded get a planned fill.
				if (WeekIsFullyArchived || LawTxt == "--")
					return 0;
				// Planned target not yet covered by the recorded cut, e.g. target 2400 with cut
				// 1000 gives 1400, dropped to 0 when it exceeds WeekTargetMinutes or is negative.
				var result = (int)Target - Law_cut;
				if (WeekTargetMinutes < result)
					result = 0;
				if (result < 0)
					result = 0;
				return result;
			}
		}

		public int LawWeekAverageMinutes
		{
			// Integer average over the window, e.g. 9000 over 4 weeks gives 2250.
			get { return TotalLawCutMinutes / Wks; }
		}
		public int LawWeekTargetAverageMinutes
		{
			// Also counts the planned fills of earlier weeks and of this week.
			get { return (TotalLawCutMinutes + SumTargetFillMinutes + WeekTargetFillMinutes) / Wks; }
		}

		private int WeekYear(DateTime dt)
		{
			// Week of year with Monday start and the first four-day week rule, then the year is
			// corrected at the year edges.
			int result = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
			int month = dt.Month;
			// A December day in week 1 belongs to next year, giving (Y+1)*100+1.
			if (result == 1 && month == 12)
			{
				return (dt.Year + 1) * 100 + result;
			}
			// A January day in week 52 or 53 belongs to the previous year, e.g. (Y-1)*100+53.
			if (result >= 52 && dt.Month == 1)
			{
				return (dt.Year - 1) * 100 + result;
			}
			return dt.Year * 100 + result;
		}
	}
}
