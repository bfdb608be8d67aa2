/*
 * Holds a driver's day-by-day supplement entries (work, absence, expense, wage and correction
 * records) keyed by calendar date, plus the driver's starting balances. Load reads driver settings
 * from t_drivers, creates an empty list for every day from the calculation start to the end date,
 * then fills each day's list with one DaySupplement per t_driver_supplement row and finally
 * attaches vehicle and odometer data from country-sign events. The DataStoreService and the
 * settings passed to the constructor are shared by all loads. The dictionary members forward to an
 * inner Dictionary; only the indexer normalizes keys with .Date, so other lookups need midnight
 * dates. A static helper sums supplement minutes per driver and day for reporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.CommonProperties;


namespace DradeVik.Tplus.Queries
{
	public class DaysSupplements : IDictionary<DateTime, List<DaySupplement>>
	{
		/// <summary>
		/// Range actually loaded; Load may move the start back to StartDateCalculation.
		/// </summary>
		private DateTime _fromDate;
		// First Date 
		private DateTime _toDate;
		// Second date

		Dictionary<DateTime, List<DaySupplement>> _daySupplementsDict = new Dictionary<DateTime, List<DaySupplement>>();
		private  DataStoreService _dss;
		private ConnectionAndLangAndUser _settings;
		/// <summary>
		/// Set by Load from seconds stored in t_drivers; these stay at their defaults when the
		/// column is null or no driver row is found.
		/// </summary>
		public TimeSpan WeeklyTargetTime =  TimeSpan.Zero;
		/// <summary>
		/// MaxValue until Load sets it, so comparisons before loading treat the calculation as not
		/// yet started.
		/// </summary>
		public DateTime StartDateCalculation = DateTime.MaxValue;
		public TimeSpan StartSaldoOvertime = TimeSpan.Zero;
		public TimeSpan StartSaldoLawOvertime = TimeSpan.Zero;

		public DaysSupplements(ConnectionAndLangAndUser settings) 
		{
			_fromDate = DateTime.MinValue;
			_toDate = DateTime.MinValue;
			_settings = settings;
			_dss = new DataStoreService(settings.ConnectionString);  
		}

		public void Load(long driver, DateTime from, DateTime to, EventsCollection events)
		{
			Load(new List<long>() { driver }, from, to, events);
		}

		public void Load(List<long> drivers, DateTime from, DateTime to, EventsCollection events)
		{
			// An empty driver list leaves the instance unchanged.
			if (drivers?.Count == 0) return;
			// Driver ids become a comma list for the IN clause, e.g. [5, 7] gives "5,7".
			string driveridList = string.Join(",",drivers.Select(dId => dId));

            var query = $"SELECT ix_driver, selfDriver,start_calculation,target_time,saldo_intern,saldo_law,saldo_vacation FROM t_drivers WHERE ix_driver in ({driveridList})";
			var driverDs = new DataSet();
			driverDs.Tables.Add("Query");
			driverDs.Tables[0].Columns.Add("ix_driver", typeof(long));
			driverDs.Tables[0].Columns.Add("selfDriver", typeof(int));
			driverDs.Tables[0].Columns.Add("start_calculation", typeof(DateTime));
			driverDs.Tables[0].Columns.Add("target_time", typeof(double));
			driverDs.Tables[0].Columns.Add("saldo_intern", typeof(double));
			driverDs.Tables[0].Columns.Add("saldo_law", typeof(double));
			driverDs.Tables[0].Columns.Add("saldo_vacation", typeof(double));
			_dss.RetrieveCommand(query, driverDs);
			
			if (driverDs.Tables[0].Rows.Count == 0) return;
			
			// Settings are taken from the first returned row only, even when several drivers were
			// requested.
			var dr = driverDs.Tables[0].Rows[0];
			
			if (!(dr["target_time"] == DBNull.Value))
			{
				WeeklyTargetTime = TimeSpan.FromSeconds((double)dr["target_time"]);
			}
			if (!(dr["start_calculation"] == DBNull.Value))
			{
				StartDateCalculation = (DateTime)dr["start_calculation"];
			}
			// A missing or pre-1990 start date falls back to January 1 of the end date's year,
			// e.g. to = 2023-05-10 gives 2023-01-01.
			if (dr["start_calculation"] == DBNull.Value || StartDateCalculation < new DateTime(1990, 1, 1))
			{
				StartDateCalculation = new DateTime(to.Year, 1, 1);
			}
			if (!(dr["saldo_intern"] == DBNull.Value))
			{
				StartSaldoOvertime = TimeSpan.FromSeconds((double)dr["saldo_intern"]);
			}
			if (!(dr["saldo_law"] == DBNull.Value))
			{
				StartSaldoLawOvertime = TimeSpan.FromSeconds((double)dr["saldo_law"]);
			}
			// The range is widened so that days from the calculation start onward are present,
			// e.g. from 2023-03-01 with start 2023-01-01 loads from 2023-01-01.
			if (StartDateCalculation < from)
				from = StartDateCalculation.Date;
 
			// Creates one empty list per midnight date; Dictionary.Add throws if a day already
			// exists, so Load expects an instance without days in this range.
			for (DateTime dt = from.Date; dt <= to; dt = dt.AddDays(1d))
			{
				DaySupplement ds = new DaySupplement();
				ds.SaldoOvertime = StartSaldoOvertime;
				ds.SaldoLawOvertime = StartSaldoLawOvertime;
				Add(dt, new List<DaySupplement>());
			}

			_fromDate = from;
			_toDate = to;

			DriverSupplementTyps supplementTyps = new DriverSupplementTyps(_settings);
			// Rows come sorted by date and then by value_minutes descending, which fixes the order
			// of entries within each day's list.
			query = $@"SELECT ix_driver, id,date_d,type,code,mode,value,remarks 
                FROM t_driver_supplement WHERE ix_driver in ({string.Join(",", drivers.Select(dId => dId))}) 
                AND date_d>=N'{_fromDate:yyyyMMdd}'  
                AND date_d<=N'{_toDate:yyyyMMdd}' 
                AND is_system_entry = 0             
    
                ORDER BY date_d, value_minutes desc";
			var ds1 = new DataSet();
			ds1.Tables.Add("Query");
			ds1.Tables[0].Columns.Add("id",typeof(int));
			ds1.Tables[0].Columns.Add("date_d", typeof(DateTime));
			ds1.Tables[0].Columns.Add("type", typeof(int));
			ds1.Tables[0].Columns.Add("code", typeof(int));
			ds1.Tables[0].Columns.Add("mode", typeof(int));
			ds1.Tables[0].Columns.Add("value", typeof(string));
			ds1.Tables[0].Columns.Add("remarks",typeof(string));
			_dss.RetrieveCommand(query, ds1);

			// p is the index of the current row's entry in its day's list; it restarts at 0
			// whenever the date changes, because each row appends exactly one entry.
			var p = 0;
			for (int i = 0; i < ds1.Tables[0].Rows.Count ; i++)
			{
				DataRow row = ds1.Tables[0].Rows[i];
				var date = (DateTime)row["date_d"];
				if (i > 0  &&  (DateTime)ds1.Tables[0].Rows[i-1]["date_d"] != date)
				{
					p = 0;
				}

				// The type column decides which group of fields below is filled; each row matches
				// at most one category.
				SupplementsCategory supplType = (SupplementsCategory)(int)row["type"];
				this[date].Add(new DaySupplement { Type = (SupplementsCategory)row["type"] });
				this[date][p].IxDriver = (long)row["ix_driver"];
				this[date][p].Id = (int)row["id"];
				this[date][p].Date = (DateTime)row["date_d"];
				
				if (supplType == SupplementsCategory.SupplementWork)
				{
					this[date][p].WorkCode = (int)row["code"];
					this[date][p].WorkColor = supplementTyps.GetColor(supplType, (int)row["code"]).ToArgb();
					this[date][p].WorkString = supplementTyps.GetLText(supplType, (int)row["code"]);
					this[date][p].WorkShort = supplementTyps.GetShort(supplType, (int)row["code"]);
					this[date][p].WorkMode = (SupplementModes)row["mode"];
					// Account and law flags are stored as booleans from the supplement type's
					// numeric setting (any value above 0 counts as set).
					this[date][p].WorkAccountFlag = supplementTyps.GetAcountFalg(supplType, (int)row["code"]) > 0;
					this[date][p].WorkLawFlag = supplementTyps.GetLawFlag(supplType, (int)row["code"]) > 0;
					if (this[date][p].WorkTime > TimeSpan.Zero)
					{
						this[date][p].WorkString += "..";
						this[date][p].WorkShort += "..";
					}
					// Values are time texts parsed by TplusConverter and added to the entry's
					// existing time.
					this[date][p].WorkTime += TplusConverter.ParseTimeSpan((string)row["value"]);
				}
				if (supplType == SupplementsCategory.SupplementAbcence)
				{
					this[date][p].AbsenceCode = (int)row["code"];
					this[date][p].AbsenceColor = supplementTyps.GetColor(supplType, (int)row["code"]).ToArgb();
					this[date][p].AbsenceString = supplementTyps.GetLText(supplType, (int)row["code"]);
					this[date][p].AbsenceShort = supplementTyps.GetShort(supplType, (int)row["code"]);
					this[date][p].AbsenceMode = (SupplementModes)row["mode"];
					this[date][p].AbsenceAccountFlag = supplementTyps.GetAcountFalg(supplType, (int)row["code"]) > 0;
					this[date][p].AbsenceLawFlag = supplementTyps.GetLawFlag(supplType, (int)row["code"]) > 0;
					if (this[date][p].AbsenceTime > TimeSpan.Zero)
					{
						this[date][p].AbsenceString += "..";
						this[date][p].AbsenceShort += "..";
					}
					this[date][p].AbsenceTime += TplusConverter.ParseTimeSpan((string)row["value"]);
				}
				if (supplType == SupplementsCategory.SupplementExpence)
				{
					// Expense and wage values are parsed from text and accumulated as float.
					this[date][p].ExpenceValue += (float)SupplementViewRow.ParseSupplExpenses((string)row["value"]);
				}
				if (supplType == SupplementsCategory.SupplementWage)
				{
					this[date][p].SupplWageValue += (float)SupplementViewRow.ParseSupplExpenses((string)row["value"]);
				}
				if (supplType == SupplementsCategory.SupplementCorrection)
				{
					this[date][p].CorrectionCode = (int)row["code"];
					this[date][p].CorrectionColor = supplementTyps.GetColor(supplType, (int)row["code"]).ToArgb();
					this[date][p].CorrectionString = supplementTyps.GetLText(supplType, (int)row["code"]);
					this[date][p].CorrectionShort = supplementTyps.GetShort(supplType, (int)row["code"]);
					this[date][p].CorrectionMode = (SupplementModes)row["mode"];
					this[date][p].CorrectionAccountFlag = supplementTyps.GetAcountFalg(supplType, (int)row["code"]) > 0;
					this[date][p].CorrectionLawFlag = supplementTyps.GetLawFlag(supplType, (int)row["code"]) > 0;
					this[date][p].CorrectionComment = row["remarks"] as string;
					// Unlike work and absence, the correction time is assigned rather than added,
					// and its remarks go to CorrectionComment instead of the shared comment.
					this[date][p].CorrectionTime = TplusConverter.ParseTimeSpan((string)row["value"]);
				}
				if (supplType != SupplementsCategory.SupplementCorrection)
				{
					// Remarks of all other categories go through AddCommentOnce on the entry.
					this[date][p].AddCommentOnce(row["remarks"] as string);
				}

				p++;
			}

			if (events != null)
			{
				foreach (Event ev in events)
				{ 
					
					// Only country sign start and end events are used; their value is split on ';'
					// into at most three parts, the first read as kilometres and the second as
					// vehicle.
					if ((ev.EventSubType == EventSubtypes.Country_sign_start || ev.EventSubType == EventSubtypes.Country_sign_end))
					{
						string[] val = ev.Value.Split(new char[] { ';' }, 3);
						// The event time is converted to display time first so the event lands on
						// the same day the supplements are shown under.
						DateTime dt = TimeUtils.ToDisplaytime(ev.DateTime, _settings.ShowUtc, _settings.TimeZoneInfo);

						// The data goes to the last entry of that day; days not loaded or without
						// entries are skipped.
						var add = this[dt]?.LastOrDefault()  ?? null;

						if (add != null)
						{
							// The vehicle text is padded with spaces, cut to 17 characters and
							// trimmed, e.g. "ABC 123" stays "ABC 123" and longer names are
							// truncated.
							add.Vehicle = (val[1] + "                   ").Substring(0,17).TrimEnd();
							int udi;
							// A kilometre text that is not an integer is stored as 0.
							if (!int.TryParse(val[0], out udi)) udi = 0;
							if (ev.EventSubType == EventSubtypes.Country_sign_start) add.KmStart = udi;
							else if (ev.EventSubType == EventSubtypes.Country_sign_end) add.KmEnd = udi;
						}
					}
				}
			}
		}

		/// <summary>
		/// One row of the per-day minute totals, read by name from the ix_driver, date_d and
		/// minutes columns.
		/// </summary>
		public class SupplementTotalInMinutesPerDay
		{
			public long DriverId { get; set; }
			public DateTime Date { get; set; }
			public int Minutes { get; set; }

			public static SupplementTotalInMinutesPerDay Create(SqlDataReader reader)
			{
				var result = new SupplementTotalInMinutesPerDay();
				result.DriverId = reader.GetFieldValue<long>("ix_driver");
				result.Date = reader.GetFieldValue<DateTime>("date_d");
				result.Minutes = result.Minutes = reader.GetFieldValue<int>("minutes");

				return result;
			}
		}

		/// <summary>
		/// Returns an empty list without querying when there are no drivers or no base type ids.
		/// </summary>
		public static List<SupplementTotalInMinutesPerDay> GetSupplementsValueInMinutes(string connectionString, List<DriverItem> drivers, DateTime from, DateTime to, List<int> supplementBaseTypeIds)
		{
			var result = new List<SupplementTotalInMinutesPerDay>();

			if (drivers.Count == 0 ||
				supplementBaseTypeIds.Count == 0)
			{
				return result;
			}

			var driverIds = string.Join(",", drivers.Select(x => x.IxDriver));
			var basetypeIds = string.Join(",", supplementBaseTypeIds);

			// Each value of the form "h:mm" is converted to minutes and summed per driver and day,
			// e.g. "2:30" gives 2*60+30 = 150; values without ':' count as 0.
			var query = $@"
                select ix_driver, date_d, 
	                sum((case when charindex(':',value,0) > 0 
	                then cast(left(value, charindex(':',value,0)-1) as int)*60+ cast(right(value, len(value)-charindex(':',value, 0)) as int)
	                else 0
	                end)) as minutes
                from t_driver_supplement
                where basetypeid in ({basetypeIds})
                and ix_driver in ({driverIds})
                AND date_d>=@from
                AND date_d<=@to
                AND is_system_entry = 0   
                group by ix_driver, date_d
            ";

			using (var cmd = new SqlCommandWrapper(query, connectionString))
			{
				cmd.Command.CommandTimeout = 300;
				// Only the date parts of from and to are sent, so both bounds are whole days.
				cmd.Command.Parameters.AddWithValue("@from", from.Date);
				cmd.Command.Parameters.AddWithValue("@to", to.Date);
				using (var reader = cmd.Command.ExecuteReader())
				{
					while (reader.Read())
						result.Add(SupplementTotalInMinutesPerDay.Create(reader));
				}
			}

			return result;
		}

		/// <summary>
		/// Indexes the inner dictionary directly, so the key must be a loaded midnight date or a
		/// KeyNotFoundException follows.
		/// </summary>
		public  double TotalWorkTimeMinutes(DateTime key)
		{
			return _daySupplementsDict[key].Sum(x => x.WorkTime.TotalMinutes);
		}
		public double TotalAbsenceTimeMinutes(DateTime key)
		{
			return _daySupplementsDict[key].Sum(x => x.AbsenceTime.TotalMinutes);
		}
		/// <summary>
		/// Reads and writes use the date part of the key, and reading a day that is not loaded
		/// returns null rather than throwing.
		/// </summary>
		public List<DaySupplement> this[DateTime key]
		{
			get
			{
				List<DaySupplement> value;
				if (_daySupplementsDict.TryGetValue(key.Date, out value))
					return value;
				else
					return null;
			}
			set { _daySupplementsDict[key.Date] = value; }
		}
		public ICollection<DateTime> Keys { get { return _daySupplementsDict.Keys; } }
		public ICollection<List<DaySupplement>> Values { get { return _daySupplementsDict.Values; } }
		public int Count { get { return _daySupplementsDict.Count; } }
		public bool IsReadOnly { get { return false; } }
		/// <summary>
		/// These members forward to the inner dictionary without date normalization, so keys with a
		/// time of day do not match loaded days.
		/// </summary>
		public bool ContainsKey(DateTime key) { return _daySupplementsDict.ContainsKey(key); }
		public void Add(DateTime key, List<DaySupplement> value) { _daySupplementsDict.Add(key, value); }
		public bool Remove(DateTime key) { return _daySupplementsDict.Remove(key); }
		public bool TryGetValue(DateTime key, out List<DaySupplement> value) { return _daySupplementsDict.TryGetValue(key, out value); }
		public void Add(KeyValuePair<DateTime, List<DaySupplement>> item) { _daySupplementsDict.Add(item.Key, item.Value); }
		public void Clear() { _daySupplementsDict.Clear(); }
		public bool Contains(KeyValuePair<DateTime, List<DaySupplement>> item) { return _daySupplementsDict.Contains(item); }
		public void CopyTo(KeyValuePair<DateTime, List<DaySupplement>>[] array, int arrayIndex) { ((ICollection<KeyValuePair<DateTime, List<DaySupplement>>>)_daySupplementsDict).CopyTo(array, arrayIndex); }
		/// <summary>
		/// Removes by key alone; the value in the pair is not compared.
		/// </summary>
		public bool Remove(KeyValuePair<DateTime, List<DaySupplement>> item) { return _daySupplementsDict.Remove(item.Key); }
		public IEnumerator<KeyValuePair<DateTime, List<DaySupplement>>> GetEnumerator() { return _daySupplementsDict.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
