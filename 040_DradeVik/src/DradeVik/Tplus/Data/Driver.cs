namespace DradeVik.Tplus.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using GaltaFen.DataContract.TachoGroups;

#if SERVER_2008_COPIES // out of the build: 042's newer Driver_day_activity_detailsTbl/-detailRow (Data\Driver_day_activity_detailsTbl.cs, DRepository.cs) are built
    public class Driver_day_activity_detailsTbl : EntityTable<Driver_day_activity_detailRow>
    {
        private Driver_day_activitieRow _refDayActivity;
        private List<Driver_day_activity_detailRow> _currentdaysRows = new List<Driver_day_activity_detailRow>();
        private List<Driver_day_activity_detailRow> _lastdaysRows = new List<Driver_day_activity_detailRow>();
        private List<Driver_day_activity_detailRow> _beforeLastdaysRows = new List<Driver_day_activity_detailRow>();

        public Driver_day_activity_detailsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "select id_driver, day_date, timezone, id_event, id_event_end, mt_from, mt_duration, flag_activity, eventsource_id from t_driver_day_activity_details where " + cond, false)
        {
        }

        public Driver_day_activity_detailsTbl(
            System.Data.SqlClient.SqlConnection sqlc,
            long id_driver,
            System.DateTime day_date,
            int timezone,
            long id_event,
            int mt_from,
            int flag_activity)
            : this(sqlc, "id_driver = " + id_driver + " AND day_date = " + EntityRow.ToSQLDateString(day_date) + " AND timezone = " + timezone + " AND id_event = " + id_event + " AND mt_from = " + mt_from + " AND flag_activity = " + flag_activity)
        {
        }

        /// <summary>
        /// The key values must be given in the same order and with the same types as the table's
        /// primary key columns.
        /// </summary>
        public Driver_day_activity_detailRow FindItem(long id_driver, System.DateTime day_date, int timezone, long id_event, int mt_from, int flag_activity)
        {
            return this.FindItem(new object[] { id_driver, day_date, timezone, id_event, mt_from, flag_activity });
        }

        /// <summary>
        /// Each assignment reads the value through its getter, which falls back to a default when
        /// the column is DBNull. It then writes that value back, so a new row starts with 0 or a
        /// zeroed date instead of DBNull. The same pattern is used in the other NewItem overrides.
        /// </summary>
        public override Driver_day_activity_detailRow NewItem()
        {
            Driver_day_activity_detailRow row = base.NewItem();
            row.Id_driver = row.Id_driver;
            row.Day_date = row.Day_date;
            row.Timezone = row.Timezone;
            row.Id_event = row.Id_event;
            row.Id_event_end = row.Id_event_end;
            row.Mt_from = row.Mt_from;
            row.Mt_duration = row.Mt_duration;
            row.Flag_activity = row.Flag_activity;
            return row;
        }

        public List<Driver_day_activity_detailRow> CurrentdaysRows
        {
            get { return _currentdaysRows; }
        }

        public List<Driver_day_activity_detailRow> LastdaysRows
        {
            get { return _lastdaysRows; }
        }

        public List<Driver_day_activity_detailRow> BeforeLastdaysRows
        {
            get { return _beforeLastdaysRows; }
        }

        public Driver_day_activity_detailsTbl(Driver_day_activitieRow dayActivity)
            : this(dayActivity.Connection, BuildWhere(dayActivity)) // load any already existing activities
        {
            _refDayActivity = dayActivity;
        }

        /// <summary>
        /// Loads all rows for one driver and timezone between fromDay and toDay, both days
        /// included. _refDayActivity stays null, so adding rows or saving through this instance is
        /// not possible.
        /// </summary>
        public Driver_day_activity_detailsTbl(
            System.Data.SqlClient.SqlConnection sqlc,
            long id_driver,
            System.DateTime fromDay,
            System.DateTime toDay,
            int timezone)
            : this(sqlc, string.Format(
                          @" id_driver = {0} 
				  AND day_date >= {1} 
				  AND day_date <= {2} 
                  AND timezone = {3}", id_driver, EntityRow.ToSQLDateString(fromDay), EntityRow.ToSQLDateString(toDay), timezone))
        {
            // load all already existing activities in the wanted timespan of the period
        }


        public static Driver_day_activity_detailsTbl NewDaySwapActivities(Driver_day_activitieRow dayActivity)
        {
            return new Driver_day_activity_detailsTbl(dayActivity, true); // do not load any already existing activities, just provide the structure needed
        }

        public void Clear(Driver_day_activitieRow dayActivity)
        {
            _refDayActivity = dayActivity;
            this.Clear();
        }
        /// <summary>
        /// Starts with an empty table ("1=0") so no existing rows are tracked for saving. The day's
        /// existing rows are copied only into CurrentdaysRows, so SaveReplaceDayActivities removes
        /// them from the pending set but still sees them. The bool argument only picks this
        /// overload.
        /// </summary>
        Driver_day_activity_detailsTbl(Driver_day_activitieRow dayActivity, bool clear)
            : this(dayActivity.Connection, "1=0") // Do net load existing driver_activities at this point!
        {
            _refDayActivity = dayActivity;
            // The inner table is a separate instance, so the rows it loads belong to that instance
            // and not to this one.
            _currentdaysRows.AddRange(new Driver_day_activity_detailsTbl(dayActivity)); // load all already existing activities otherwise it will overwrite existing activities
        }

        /// <summary>
        /// Rotates the three day buffers without allocating. The list that held the day before last
        /// becomes the empty current list. After two calls, rows added today can be found in
        /// BeforeLastdaysRows.
        /// </summary>
        public void NextDay(Driver_day_activitieRow dayActivity)
        {
            _refDayActivity = dayActivity;
            // The oldest list is reused and cleared here, so any outside reference to
            // BeforeLastdaysRows taken before this call becomes empty.
            List<Driver_day_activity_detailRow> tmp = _beforeLastdaysRows;
            _beforeLastdaysRows = _lastdaysRows;
            _lastdaysRows = _currentdaysRows;
            _currentdaysRows = tmp;
            _currentdaysRows.Clear();
        }

        /// <summary>
        /// Replaces every stored detail row of the driver and timezone from start.Date to end.Date
        /// inclusive, then inserts the rows still pending in this table, all inside tran. Rows from
        /// an earlier day that were kept in CurrentdaysRows are dropped first, so only rows added
        /// since are written.
        /// </summary>
        public void SaveReplaceDayActivities(System.DateTime start, System.DateTime end, SqlTransaction tran, int updateBatchSize = 1)
        {
            string sqlDelete = "delete from t_driver_day_activity_details where id_driver = @driver and day_date >= @start and day_date <= @end and timezone = @timezone;\n";
            // Removes the rows of the current day from the table before the bulk delete. Without
            // this step they would be written again on top of the rows the delete just cleared.
            foreach (Driver_day_activity_detailRow row in _currentdaysRows)
            {
                this.Remove(row);
            }
            // The delete runs before Update so that the inserts cannot collide with rows that
            // already exist for the same key. Both commands use tran, so a failure in either one
            // leaves the range as it was, as long as the caller rolls back.
            using (SqlCommand deleteCommand = this.Connection.CreateCommand())
            {
                deleteCommand.Transaction = tran;
                deleteCommand.CommandText = sqlDelete;
                // The driver and timezone come from the last day activity that was assigned. If no
                // such day activity was set (the sql or range constructors), _refDayActivity is null
                // and this line throws.
                deleteCommand.Parameters.AddWithValue("@driver", _refDayActivity.Driverid);
                // Only the date part is compared, so start and end times of day have no effect. For
                // example, 2024-03-01 23:00 to 2024-03-03 01:00 deletes the days 1, 2 and 3.
                deleteCommand.Parameters.AddWithValue("@start", start.Date);
                deleteCommand.Parameters.AddWithValue("@end", end.Date);
                deleteCommand.Parameters.AddWithValue("@timezone", _refDayActivity.Timezone);
                // The delete may cover many days of detail rows, which is why it gets a longer timeout
                // than the default.
                deleteCommand.CommandTimeout = 600;
                deleteCommand.ExecuteNonQuery();
            }

            // The adapter's generated insert is replaced by an explicit column list with
            // positional parameters @p1 to @p9. The order of those parameters has to match the
            // column order of the select in the base constructor.
            this.DbAdapter.InsertCommand.CommandTimeout = 1800;
            this.DbAdapter.InsertCommand.CommandText = "INSERT INTO[t_driver_day_activity_details] ([id_driver], [day_date], [timezone], [id_event], [id_event_end], [mt_from], [mt_duration], [flag_activity], [eventsource_id]) VALUES(@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
            // updateBatchSize defaults to 1, which sends one insert per round trip. A larger value
            // groups the inserts into batches.
            this.Update(tran, updateBatchSize);
        }

        /// <summary>
        /// Adds a detail row stamped with the driver, date and timezone of the current day
        /// activity. The row is tracked both in the table for saving and in CurrentdaysRows.
        /// </summary>
        public Driver_day_activity_detailRow AddToDriverDay(long idEvent, long idEventEnd, int mtFrom, int mtDuration, ActivityDetailFlags activity, int eventsourceId)
        {
            // Only instances tied to a day activity know which driver and day to stamp, so the
            // sql-condition and range constructors cannot add rows.
            if (_refDayActivity == null)
            {
                throw new NotSupportedException("Driver_day_activity_detailRow Method only supported with Driver_day_activity_detailsTbl(Driver_day_activitieRow dayActivity) constructor instances");
            }
            // base.NewItem is called directly to skip the override below, because every key field
            // is set explicitly right after.
            Driver_day_activity_detailRow newRow = base.NewItem();
            newRow.Id_driver = _refDayActivity.Driverid;
            newRow.Day_date = _refDayActivity.Day_date;
            newRow.Timezone = _refDayActivity.Timezone;
            newRow.Id_event = idEvent;
            newRow.Id_event_end = idEventEnd;
            newRow.Mt_from = mtFrom;
            newRow.Mt_duration = mtDuration;
            newRow.Activity = activity;
            newRow.EventsourceId = eventsourceId;

            Add(newRow);
            _currentdaysRows.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Selects the rows of a single day for one driver and timezone. The date is written as
        /// yyyyMMdd, a format SQL Server reads the same way under any language setting.
        /// </summary>
        static string BuildWhere(Driver_day_activitieRow dayActivity)
        {
            return string.Format(
                       @" id_driver = {0} 
				  AND day_date = '{1:yyyyMMdd}' 
                  AND timezone = {2}", dayActivity.Driverid, dayActivity.Day_date, dayActivity.Timezone);
        }
    }

    public class Driver_day_activity_detailRow : EntityRow
    {
        public Driver_day_activity_detailRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public long Id_driver
        {
            get { return Def(Row["id_driver"], 0L); }
            set { Row["id_driver"] = value; }
        }

        public System.DateTime Day_date
        {
            get { return Def(Row["day_date"], new System.DateTime()); }
            set { Row["day_date"] = ToSQLDate(value); }
        }

        public int Timezone
        {
            get { return Def(Row["timezone"], 0); }
            set { Row["timezone"] = value; }
        }

        public long Id_event
        {
            get { return Def(Row["id_event"], 0L); }
            set { Row["id_event"] = value; }
        }

        public int? EventsourceId
        {
            // A missing event source reads as null rather than 0, which keeps "no source" apart
            // from source 0.
            get { return Def(Row["eventsource_id"], (int?)null); }
            set { Row["eventsource_id"] = value; }
        }

        public long Id_event_end
        {
            get { return Def(Row["id_event_end"], 0L); }
            set { Row["id_event_end"] = value; }
        }

        public int Mt_from
        {
            get { return Def(Row["mt_from"], 0); }
            set { Row["mt_from"] = value; }
        }

        public int Mt_duration
        {
            get { return Def(Row["mt_duration"], 0); }
            set { Row["mt_duration"] = value; }
        }

        public int Flag_activity
        {
            get { return Def(Row["flag_activity"], 0); }
            set { Row["flag_activity"] = value; }
        }

        /// <summary>
        /// A typed view over flag_activity. Both properties share the same column.
        /// </summary>
        public ActivityDetailFlags Activity
        {
            get { return (ActivityDetailFlags)Flag_activity; }
            set { Flag_activity = (int)value; }
        }

        /// <summary>
        /// The end minute of the activity. For example, Mt_from 480 and Mt_duration 90 give 570.
        /// The value is not wrapped at midnight, so it can go past 1440.
        /// </summary>
        public int Mt_to => Mt_from + Mt_duration;

        public override string ToString()
        {
            return string.Format("Driver:{0} EvntSrcId{1} (Day_date:{2} Activity:{3} - {4} ({5}) {6}",
                Id_driver, EventsourceId, Day_date.ToShortDateString(), ToHHMM(Mt_from), ToHHMM(Mt_to), ToHHMM(Mt_duration), Activity);
        }
    }
#endif

    public class ReportcolumnsTbl : EntityTable<ReportcolumnRow>
    {
        public ReportcolumnsTbl(SqlConnection sqlc)
            : base(sqlc, "select * from t_reportcolumns ", false)
        {
        }

        public ReportcolumnsTbl(SqlConnection sqlc, string cond)
            : base(sqlc, "t_reportcolumns", cond, " order by label")
        {
        }

        public ReportcolumnsTbl(SqlConnection sqlc, int id)
            : this(sqlc, "id = " + id.ToString())
        {
        }

        public ReportcolumnRow FindItem(int id)
        {
            return this.FindItem(new object[] { id });
        }

        public override ReportcolumnRow NewItem()
        {
            ReportcolumnRow row = base.NewItem();
            row.Id = row.Id;
            row.Label = row.Label;
            row.Addition_balance = row.Addition_balance;
            return row;
        }
    }

    public class ReportcolumnRow : EntityRow
    {
        public ReportcolumnRow(SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Id
        {
            get
            {
                return Def(Row["id"], 0);
            }
            set
            {
                Row["id"] = value;
            }
        }

        public string Label
        {
            get
            {
                return Def(Row["label"], (string)null);
            }
            set
            {
                Row["label"] = value;
            }
        }

        public bool Addition_balance
        {
            get
            {
                return Def(Row["addition_balance"], false);
            }
            set
            {
                Row["addition_balance"] = value;
            }
        }
    }

    public class Supplement_textsTbl : EntityTable<Supplement_textRow>
    {
        public Supplement_textsTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_supplement_texts ", false)
        {
        }

        public Supplement_textsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_supplement_texts", cond, null)
        {
        }

        /// <summary>
        /// Single quotes in lang are doubled before the value is put into the condition. A null
        /// lang produces lang = '', which matches only empty strings.
        /// </summary>
        public Supplement_textsTbl(System.Data.SqlClient.SqlConnection sqlc, int baseid, string lang)
            : this(sqlc, "baseid = " + baseid + " AND lang = '" + lang?.Replace("'", "''") + "'")
        {
        }

        public Supplement_textRow FindItem(int baseid, string lang)
        {
            return this.FindItem(new object[] { baseid, lang });
        }

        public override Supplement_textRow NewItem()
        {
            Supplement_textRow row = base.NewItem();
            row.Baseid = row.Baseid;
            row.Lang = row.Lang;
            row.StpShort = row.StpShort;
            row.StpLText = row.StpLText;
            row.StpExplanation = row.StpExplanation;
            return row;
        }

        public Supplement_textsTbl(System.Data.SqlClient.SqlConnection sqlc, int baseid)
        : this(sqlc, "baseid = " + baseid.ToString())
        {
        }
    }

    public class Supplement_textRow : EntityRow
    {
        public Supplement_textRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Baseid
        {
            get
            {
                return Def(Row["baseid"], 0);
            }
            set
            {
                Row["baseid"] = value;
            }
        }

        public string Lang
        {
            get
            {
                return Def(Row["lang"], (string)null);
            }
            set
            {
                Row["lang"] = value;
            }
        }

        public string StpShort
        {
            get
            {
                return Def(Row["stpShort"], (string)null);
            }
            set
            {
                Row["stpShort"] = value;
            }
        }

        public string StpLText
        {
            get
            {
                return Def(Row["stpLText"], (string)null);
            }
            set
            {
                Row["stpLText"] = value;
            }
        }

        public string StpExplanation
        {
            get
            {
                return Def(Row["stpExplanation"], (string)null);
            }
            set
            {
                Row["stpExplanation"] = value;
            }
        }
    }

    public class TariffmodelsTbl : EntityTable<TariffmodelRow>
    {
        public TariffmodelsTbl(SqlConnection sqlc)
            : base(sqlc, "select * from t_tariffmodels ", false)
        {
        }

        public TariffmodelsTbl(SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariffmodels", cond, " order by label")
        {
        }

        public TariffmodelsTbl(SqlConnection sqlc, int id)
            : this(sqlc, "id = " + id.ToString())
        {
        }

        public TariffmodelRow FindItem(int id)
        {
            return this.FindItem(new object[] { id });
        }

        public override TariffmodelRow NewItem()
        {
            TariffmodelRow row = base.NewItem();
            row.Id = row.Id;
            row.Label = row.Label;
            return row;
        }
    }

    public class TariffmodelRow : EntityRow
    {
        public TariffmodelRow(SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Id
        {
            get
            {
                return Def(Row["id"], 0);
            }
            set
            {
                Row["id"] = value;
            }
        }

        public string Label
        {
            get
            {
                return Def(Row["label"], (string)null);
            }
            set
            {
                Row["label"] = value;
            }
        }
    }

    public class Tariffmodel_tariffsTbl : EntityTable<Tariffmodel_tariffRow>
    {
        public Tariffmodel_tariffsTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_tariffmodel_tariffs ", false)
        {
        }

        public Tariffmodel_tariffsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariffmodel_tariffs", cond, null)
        {
        }

        public Tariffmodel_tariffsTbl(System.Data.SqlClient.SqlConnection sqlc, int tariffmodelid, System.DateTime validfrom)
            : this(sqlc, "tariffmodelid = " + tariffmodelid + " AND validfrom = " + EntityRow.ToSQLDateString(validfrom))
        {
        }

        public Tariffmodel_tariffRow FindItem(int tariffmodelid, System.DateTime validfrom)
        {
            return this.FindItem(new object[] { tariffmodelid, validfrom });
        }

        public override Tariffmodel_tariffRow NewItem()
        {
            Tariffmodel_tariffRow row = base.NewItem();
            row.Tariffmodelid = row.Tariffmodelid;
            row.Tariffid = row.Tariffid;
            row.Validfrom = row.Validfrom;
            return row;
        }

        public Tariffmodel_tariffsTbl(System.Data.SqlClient.SqlConnection sqlc, int tariffmodelid)
        : this(sqlc, "tariffmodelid = " + tariffmodelid.ToString())
        {
        }
    }

    public class Tariffmodel_tariffRow : EntityRow
    {
        public Tariffmodel_tariffRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Tariffmodelid
        {
            get
            {
                return Def(Row["tariffmodelid"], 0);
            }
            set
            {
                Row["tariffmodelid"] = value;
            }
        }

        public int Tariffid
        {
            get
            {
                return Def(Row["tariffid"], 0);
            }
            set
            {
                Row["tariffid"] = value;
            }
        }

        public System.DateTime Validfrom
        {
            get
            {
                return Def(Row["validfrom"], new System.DateTime());
            }
            set
            {
                Row["validfrom"] = ToSQLDate(value);
            }
        }
    }

    public class TariffperiodsTbl : EntityTable<TariffperiodRow>
    {
        public TariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_tariffperiods ", false)
        {
        }

        public TariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariffperiods", cond, " order by label")
        {
        }

        public TariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc, int id)
            : this(sqlc, "id = " + id.ToString())
        {
        }

        public TariffperiodRow FindItem(int id)
        {
            return this.FindItem(new object[] { id });
        }

        public override TariffperiodRow NewItem()
        {
            TariffperiodRow row = base.NewItem();
            row.Id = row.Id;
            row.Reportcolumnid = row.Reportcolumnid;
            row.Label = row.Label;
            row.Weekdays = row.Weekdays;
            row.Activity = row.Activity;
            row.From_minute = row.From_minute;
            row.To_minute = row.To_minute;
            row.Factor = row.Factor;
            return row;
        }
    }

    public class TariffperiodRow : EntityRow
    {
        public TariffperiodRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Id
        {
            get
            {
                return Def(Row["id"], 0);
            }
            set
            {
                Row["id"] = value;
            }
        }

        public int Reportcolumnid
        {
            get
            {
                return Def(Row["reportcolumnid"], 0);
            }
            set
            {
                Row["reportcolumnid"] = value;
            }
        }

        public string Label
        {
            get
            {
                return Def(Row["label"], (string)null);
            }
            set
            {
                Row["label"] = value;
            }
        }

        public byte Weekdays
        {
            get
            {
                return Def(Row["weekdays"], (byte)0);
            }
            set
            {
                Row["weekdays"] = value;
            }
        }

        public byte Activity
        {
            get
            {
                return Def(Row["activity"], (byte)0);
            }
            set
            {
                Row["activity"] = value;
            }
        }

        public short From_minute
        {
            get
            {
                return Def(Row["from_minute"], (short)0);
            }
            set
            {
                Row["from_minute"] = value;
            }
        }

        public short To_minute
        {
            get
            {
                return Def(Row["to_minute"], (short)0);
            }
            set
            {
                Row["to_minute"] = value;
            }
        }

        public double Factor
        {
            get
            {
                return Def(Row["factor"], 0.0);
            }
            set
            {
                Row["factor"] = value;
            }
        }
    }

    public class TariffsTbl : EntityTable<TariffRow>
    {
        public TariffsTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_tariffs ", false)
        {
        }

        public TariffsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariffs", cond, " order by label")
        {
        }

        public TariffsTbl(System.Data.SqlClient.SqlConnection sqlc, int id)
            : this(sqlc, "id = " + id.ToString())
        {
        }

        public TariffRow FindItem(int id)
        {
            return this.FindItem(new object[] { id });
        }

        public override TariffRow NewItem()
        {
            TariffRow row = base.NewItem();
            row.Id = row.Id;
            row.Label = row.Label;
            return row;
        }
    }

    public class TariffRow : EntityRow
    {
        public TariffRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Id
        {
            get
            {
                return Def(Row["id"], 0);
            }
            set
            {
                Row["id"] = value;
            }
        }

        public string Label
        {
            get
            {
                return Def(Row["label"], (string)null);
            }
            set
            {
                Row["label"] = value;
            }
        }

        /// <summary>
        /// Copies the supplement links of tariff 0 to this tariff and skips links it already has,
        /// so running it again adds nothing. It returns true only if at least one row was inserted.
        /// It uses this.Connection, which must be open, and it runs without a transaction.
        /// </summary>
        public bool CloneDefaultSupplements()
        {
            bool ret = false;
            using (SqlCommand cmd = new SqlCommand(
                @"
				insert into t_tariff_supplements (tariffid,supplid) 
					select @new_tariff,supplid from t_tariff_supplements b where b.tariffid = @default_tariff
					and not exists (select 1 from t_tariff_supplements c where c.tariffid = @new_tariff and c.supplid = b.supplid)
			", this.Connection))
            {
                cmd.Parameters.AddWithValue("@new_tariff", this.Id);
                cmd.Parameters.AddWithValue("@default_tariff", 0); // default System tariff is = 0
                ret = cmd.ExecuteNonQuery() > 0;
            }
            return ret;
        }
    }

    public class Tariff_historyTbl : EntityTable<Tariff_historyRow>
    {
        public Tariff_historyTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_tariff_history ", false)
        {
        }

        public Tariff_historyTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariff_history", cond, null)
        {
        }

        public override Tariff_historyRow NewItem()
        {
            Tariff_historyRow row = base.NewItem();
            row.Tariffmodelid = row.Tariffmodelid;
            row.Tariffid = row.Tariffid;
            row.Tariffperiodid = row.Tariffperiodid;
            row.Affectedfrom = row.Affectedfrom;
            row.Updated = row.Updated;
            row.Stamp = row.Stamp;
            return row;
        }
    }

    public class Tariff_historyRow : EntityRow
    {
        public Tariff_historyRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Tariffmodelid
        {
            get
            {
                return Def(Row["tariffmodelid"], 0);
            }
            set
            {
                Row["tariffmodelid"] = value;
            }
        }

        public int Tariffid
        {
            get
            {
                return Def(Row["tariffid"], 0);
            }
            set
            {
                Row["tariffid"] = value;
            }
        }

        public int Tariffperiodid
        {
            get
            {
                return Def(Row["tariffperiodid"], 0);
            }
            set
            {
                Row["tariffperiodid"] = value;
            }
        }

        public System.DateTime Affectedfrom
        {
            get
            {
                return Def(Row["affectedfrom"], new System.DateTime());
            }
            set
            {
                Row["affectedfrom"] = ToSQLDate(value);
            }
        }

        public System.DateTime Updated
        {
            get
            {
                return Def(Row["updated"], new System.DateTime());
            }
            set
            {
                Row["updated"] = ToSQLDate(value);
            }
        }

        public byte[] Stamp
        {
            get
            {
                return Def(Row["stamp"], (byte[])null);
            }
            set
            {
                Row["stamp"] = value;
            }
        }
    }

    public class Tariff_supplementsTbl : EntityTable<Tariff_supplementRow>
    {
        public Tariff_supplementsTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_tariff_supplements ", false)
        {
        }

        public Tariff_supplementsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariff_supplements", cond, null)
        {
        }

        public Tariff_supplementsTbl(System.Data.SqlClient.SqlConnection sqlc, int tariffid, int supplid)
            : this(sqlc, "tariffid = " + tariffid + " AND supplid = " + supplid)
        {
        }

        public Tariff_supplementRow FindItem(int tariffid, int supplid)
        {
            return this.FindItem(new object[] { tariffid, supplid });
        }

        public override Tariff_supplementRow NewItem()
        {
            Tariff_supplementRow row = base.NewItem();
            row.Tariffid = row.Tariffid;
            row.Supplid = row.Supplid;
            return row;
        }

        public Tariff_supplementsTbl(System.Data.SqlClient.SqlConnection sqlc, int tariffid)
        : this(sqlc, "tariffid = " + tariffid.ToString())
        {
        }
    }

    public class Tariff_supplementRow : EntityRow
    {
        public Tariff_supplementRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Tariffid
        {
            get
            {
                return Def(Row["tariffid"], 0);
            }
            set
            {
                Row["tariffid"] = value;
            }
        }

        public int Supplid
        {
            get
            {
                return Def(Row["supplid"], 0);
            }
            set
            {
                Row["supplid"] = value;
            }
        }
    }

    public class Tariff_tariffperiodsTbl : EntityTable<Tariff_tariffperiodRow>
    {
        public Tariff_tariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_tariff_tariffperiods ", false)
        {
        }

        public Tariff_tariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_tariff_tariffperiods", cond, null)
        {
        }

        public Tariff_tariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc, int tariffid, int tariffperiodid)
            : this(sqlc, "tariffid = " + tariffid + " AND tariffperiodid = " + tariffperiodid)
        {
        }

        public Tariff_tariffperiodRow FindItem(int tariffid, int tariffperiodid)
        {
            return this.FindItem(new object[] { tariffid, tariffperiodid });
        }

        public override Tariff_tariffperiodRow NewItem()
        {
            Tariff_tariffperiodRow row = base.NewItem();
            row.Tariffid = row.Tariffid;
            row.Tariffperiodid = row.Tariffperiodid;
            return row;
        }

        public Tariff_tariffperiodsTbl(System.Data.SqlClient.SqlConnection sqlc, int tariffid)
        : this(sqlc, "tariffid = " + tariffid.ToString())
        {
        }
    }

    public class Tariff_tariffperiodRow : EntityRow
    {
        public Tariff_tariffperiodRow(System.Data.SqlClient.SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public int Tariffid
        {
            get
            {
                return Def(Row["tariffid"], 0);
            }
            set
            {
                Row["tariffid"] = value;
            }
        }

        public int Tariffperiodid
        {
            get
            {
                return Def(Row["tariffperiodid"], 0);
            }
            set
            {
                Row["tariffperiodid"] = value;
            }
        }
    }

#if SERVER_2008_COPIES // out of the build: 042's newer TimaschedulesTbl (Data\TimaschedulesTbl.cs) is built
    public class TimaschedulesTbl : EntityTable<TimascheduleRow>
    {
        public TimaschedulesTbl(System.Data.SqlClient.SqlConnection sqlc)
            : base(sqlc, "select * from t_timaschedules ", false)
        {
        }

        public TimaschedulesTbl(System.Data.SqlClient.SqlConnection sqlc, long id_timamodel, System.DateTime validfrom)
            : this(sqlc, "id_timamodel = " + id_timamodel + " AND validfrom = " + EntityRow.ToSQLDateString(validfrom))
        {
        }

        public TimascheduleRow FindItem(long id_timamodel, System.DateTime validfrom)
        {
            return this.FindItem(new object[] { id_timamodel, validfrom });
        }

        public override TimascheduleRow NewItem()
        {
            TimascheduleRow row = base.NewItem();
            row.Id_timamodel = row.Id_timamodel;
            row.Validfrom = row.Validfrom;
            row.Label = row.Label;
            row.Id_timaweek = row.Id_timaweek;
            row.Worktargetmultiplier = row.Worktargetmultiplier;
            row.Enum_timaoverlaphandling = row.Enum_timaoverlaphandling;
            row.Flag_minworkactiondisable = row.Flag_minworkactiondisable;
            row.Flag_minpauseactiondisable = row.Flag_minpauseactiondisable;
            row.Flag_mindayworkactiondisable = row.Flag_mindayworkactiondisable;
            row.Flag_maxdayworkactiondisable = row.Flag_maxdayworkactiondisable;
            return row;
        }

        public TimaschedulesTbl(System.Data.SqlClient.SqlConnection sqlc, string cond)
            : base(sqlc, "t_timaschedules", cond, " order by validfrom")
        {
        }

        /// <summary>
        /// Loads every schedule of the model in validfrom order and binds the list display to
        /// validfrom.
        /// </summary>
        public TimaschedulesTbl(TimamodelRow model)
            : this(model.Connection, "id_timamodel = " + model.Id.ToString())
        {
            this._valueMember = "validfrom";
            this._displayMember = "validfrom";
        }
        /// <summary>
        /// The bool only separates this overload from the (sqlc, id, validfrom) constructor. It
        /// loads at most one schedule: the latest one whose validfrom is on or before day.
        /// </summary>
        internal TimaschedulesTbl(
            System.Data.SqlClient.SqlConnection sqlc,
            long id_timamodel,
            System.DateTime day, 
            bool dummy)
            : base(sqlc, string.Format("select top 1 * from t_timaschedules where id_timamodel = {0} AND validfrom <= N'{1}' order by validfrom desc", id_timamodel, day.ToString("yyyyMMdd")), false)
        {
            // load timaschedules using topcount and order by descs ensures get only last timaschedule
        }

        /// <summary>
        /// The comparison is strictly before day, so a schedule that starts on day itself is not
        /// included.
        /// </summary>
        public static TimaschedulesTbl RetreiveUpTo(
            System.Data.SqlClient.SqlConnection sqlc,
            long id_timamodel,
            System.DateTime day)
        {
            return new TimaschedulesTbl(
                 sqlc,
                 string.Format("id_timamodel = {0} AND validfrom < N'{1}'", id_timamodel, day.ToString("yyyyMMdd")));
        }

        /// <summary>
        /// The comparison is strictly after day. Together with RetreiveUpTo, this leaves out only a
        /// schedule that starts exactly on day.
        /// </summary>
        internal static TimaschedulesTbl RetreiveAbove(
            System.Data.SqlClient.SqlConnection sqlc,
            long id_timamodel,
            System.DateTime day)
        {
            return new TimaschedulesTbl(
                 sqlc,
                 string.Format("id_timamodel = {0} AND validfrom > N'{1}'", id_timamodel, day.ToString("yyyyMMdd")));
        }

        /// <summary>
        /// Clones the first loaded schedule into the new model at validfrom, using the date part
        /// only. If no schedule is loaded, it creates a default one. Update saves every pending
        /// change in this table, not only the new row.
        /// </summary>
        public TimascheduleRow CloneFirstOrNew(
             long newIdTimamodel,
             string newLabel,
             bool combine,
             DateTime validfrom
             )
        {
            validfrom = validfrom.Date;
            TimascheduleRow row = CloneOrNew(
              GetFirstItem(),
              newIdTimamodel,
              newLabel,
              combine,
              validfrom);
            Update();
            return row;
        }

        /// <summary>
        /// The count is read once before the loop, so schedules added by CloneOrNew are not cloned
        /// again. Each clone keeps the validfrom of its source.
        /// </summary>
        public void Clone(
            long newIdTimamodel,
            string newLabel,
            bool combine
            )
        {
            // clone schedules and save
            for (int i = 0, l = this.Count; i < l; i++)
            {
                CloneOrNew(
                       this[i],
                       newIdTimamodel,
                       newLabel,
                       combine,
                       this[i].Validfrom);
            }

            Update();
        }
        public TimascheduleRow CloneOrNew(
            TimascheduleRow refSchedule,
            long newIdTimamodel,
            string newLabel,
            bool combine,
            DateTime validfrom
            )
        {
            // Called with null, this produces a fresh row named "Default"; either way the row
            // takes over validfrom.
            TimascheduleRow newSchedule = CloneOrNew(refSchedule);
            if (refSchedule == null)
            {
                newSchedule.Label = "Default";
            }
            newSchedule.Validfrom = validfrom;
            // dont forget to assign  idtimamodel 
            // clone uses newIdTimamodel parameter. not this._refTimamodel.Id beacause this TimaschedulesTbl object represend new Timamodel
            newSchedule.Id_timamodel = newIdTimamodel;
            // When combine is set, the new label is prefixed to the source label, or to "Default"
            // for a fresh row. For example, "Night" and "Week A" give "Night Week A". CutLabel
            // then shortens the result.
            newSchedule.Label = EntityRow.CutLabel(combine ? newLabel + " " + newSchedule.Label : newLabel);
            // The row is only added to the table here. The caller has to call Update to save it.
            Add(newSchedule);
            return newSchedule;
        }
    }
#endif
}
