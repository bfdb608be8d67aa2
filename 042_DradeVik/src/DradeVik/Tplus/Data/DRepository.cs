/*
 * Typed wrappers map SQL Server tables for driver day activities, driver day messages, groups, day
 * exceptions, day definitions and their rules onto DataRow-backed objects. Each row getter reads
 * its column through Def with a per-column fallback, and each setter writes the column back,
 * passing dates through ToSQLDate. Each table class builds its SELECT from literal values, loads
 * it through its EntityTable base, and writes changes back through Update. Driver day messages
 * follow a set order: load a date range and mark unacknowledged rows deleted, re-add or touch each
 * current message, then SaveChanged drops untouched rows and writes the rest. Rule rows for a
 * driver and day are read only, joined with that driver's per-day exceptions so that disabled
 * action bits are masked out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// One timed activity segment of a driver's day, with minute offsets for its start and length
    /// and a flags column that Activity exposes as a typed enum.
    /// </summary>
    public class Driver_day_activity_detailRow : EntityRow
    {
        public Driver_day_activity_detailRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }
        public Int64 Id_driver { get { return Def(Row["id_driver"], 0L); } set { Row["id_driver"] = value; } }
        public DateTime Day_date { get { return Def(Row["day_date"], DateTime.MinValue); } set { Row["day_date"] = ToSQLDate(value); } }
        public Int32 Timezone { get { return Def(Row["timezone"], 0); } set { Row["timezone"] = value; } }
        public Int64 Id_event { get { return Def(Row["id_event"], 0L); } set { Row["id_event"] = value; } }
        public int? EventsourceId { get { return Def(Row["eventsource_id"], (int?)null); } set { Row["eventsource_id"] = value; } }
        public Int64 Id_event_end { get { return Def(Row["id_event_end"], 0L); } set { Row["id_event_end"] = value; } }
        public Int32 Mt_from { get { return Def(Row["mt_from"], 0); } set { Row["mt_from"] = value; } }
        public Int32 Mt_duration { get { return Def(Row["mt_duration"], 0); } set { Row["mt_duration"] = value; } }
        public Int32 Flag_activity { get { return Def(Row["flag_activity"], 0); } set { Row["flag_activity"] = value; } }
        /// <summary>
        /// Casts straight to and from Flag_activity, so flag values that are not declared in the
        /// enum still pass through unchanged.
        /// </summary>
        public GaltaFen.DataContract.TachoGroups.ActivityDetailFlags Activity
        {
            get { return (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)Flag_activity; }
            set { Flag_activity = (int)value; }
        }
        /// <summary>
        /// The end is not stored; it is derived from the start and the length. For example, a start
        /// of 480 with a length of 90 gives 570.
        /// </summary>
        public Int32 Mt_to { get { return Mt_from + Mt_duration; } }
        public override string ToString()
        {
            // The opening parenthesis after EvntSrcId is never closed in the format, and the id
            // has no colon before it; the text is only for display.
            return String.Format("Driver:{0} EvntSrcId{1} (Day_date:{2} Activity:{3} - {4} ({5}) {6}",
                Id_driver, EventsourceId, Day_date.ToShortDateString(), ToHHMM(Mt_from), ToHHMM(Mt_to), ToHHMM(Mt_duration), Activity);
        }
    }
    /// <summary>
    /// Messages are keyed by driver, day, timezone, rule, range and the two values. Each
    /// constructor picks either a free condition or a full SELECT that adds the rule's enum_type
    /// through a subquery.
    /// </summary>
    public class Driver_day_messagesTbl : EntityTable<Driver_day_messageRow>
    {
        public Driver_day_messagesTbl(SqlConnection sqlc) : base(sqlc, "select * from t_driver_day_messages ") { }
        public Driver_day_messagesTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_driver_day_messages", cond) { }
        /// <summary>
        /// Builds an equality condition on all eight key columns, with the day turned into SQL
        /// literal form by ToSQLDateString, so at most the matching message is loaded.
        /// </summary>
        public Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2)
            : this(sqlc, string.Concat(
                "id_driver = ", id_driver, " AND day_date = ", EntityRow.ToSQLDateString(day_date), " AND timezone = ", timezone, " AND id_timaroule = ", id_timaroule, " AND mt_from = ", mt_from, " AND mt_to = ", mt_to, " AND mt_value1 = ", mt_value1, " AND mt_value2 = ", mt_value2)) { }
        /// <summary>
        /// Passes the eight key values to the base lookup by position, in this exact order. The
        /// order must match what the base table keys on.
        /// </summary>
        public Driver_day_messageRow FindItem(long id_driver, DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2)
        {
            return FindItem(new object[] { id_driver, day_date, timezone, id_timaroule, mt_from, mt_to, mt_value1, mt_value2 });
        }

        /// <summary>
        /// Reads each column through its getter and writes it back through its setter. As a result,
        /// every column of a new row holds the getter's fallback value, and dates go through
        /// ToSQLDate.
        /// </summary>
        public override Driver_day_messageRow NewItem()
        {
            Driver_day_messageRow r = base.NewItem();
            r.Id_driver = r.Id_driver;
            r.Day_date = r.Day_date;
            r.Timezone = r.Timezone;
            r.Id_timaroule = r.Id_timaroule;
            r.Mt_from = r.Mt_from;
            r.Mt_to = r.Mt_to;
            r.Mt_value1 = r.Mt_value1;
            r.Mt_value2 = r.Mt_value2;
            r.Ack = r.Ack;
            return r;
        }
        /// <summary>
        /// Takes the connection, driver, day and timezone from an activity row and loads all of
        /// that day's messages, including acknowledged ones.
        /// </summary>
        public Driver_day_messagesTbl(Driver_day_activitieRow act) : this(act.Connection, act.Driverid, act.Day_date, act.Timezone) { }
        public Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, DateTime day_date, int timezone) : this(sqlc, id_driver, day_date, timezone, false) { }
        /// <summary>
        /// With unackOnly set, only rows whose ack is before 1900 are loaded, with no ordering.
        /// Otherwise all rows are loaded: those with an ack year below 1900 sort first, then those
        /// in 1900, then acknowledged ones, each group ordered by mt_from.
        /// </summary>
        public Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, DateTime day_date, int timezone, bool unackOnly)
            : base(sqlc,
            "select *  ,(select enum_type from t_timaroules where id = id_timaroule) as enum_type" +
            " from t_driver_day_messages" +
            " where id_driver = " + id_driver +
            " and timezone = " + timezone +
            " and day_date = " + EntityRow.ToSQLDateString(day_date) +
            (unackOnly ? " and ack < '19000101'" : " order by sign(Year(ack) - 1900), mt_from")
            )
        {
            // Records the day as the upper bound, so AddOrUpdateMsg later adds new rows to this
            // table only for this day or earlier.
            _endData = day_date;
        }
        /// <summary>
        /// Loads an inclusive day range with the same ordering as the single-day query. It is
        /// reachable only through PrepareMessageUpdateList.
        /// </summary>
        private Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, DateTime start, DateTime end, int timezone)
            : base(sqlc,
            "select *  ,(select enum_type from t_timaroules where id = id_timaroule) as enum_type" +
            " from t_driver_day_messages" +
            " where id_driver = " + id_driver +
            " and timezone = " + timezone +
            " and day_date >= " + EntityRow.ToSQLDateString(start) +
            " and day_date <= " + EntityRow.ToSQLDateString(end) +
            " order by sign(Year(ack) - 1900), mt_from"
            )
        { _endData = end; }
        /// <summary>
        /// Start of a refresh cycle. It loads the range and marks every unacknowledged message
        /// deleted, so that only acknowledged ones survive unless AddOrUpdateMsg touches them
        /// again.
        /// </summary>
        internal static Driver_day_messagesTbl PrepareMessageUpdateList(SqlConnection sqlc, long id_driver, DateTime start, DateTime end, int timezone)
        {
            Driver_day_messagesTbl res = new Driver_day_messagesTbl(sqlc, id_driver, start, end, timezone);
            foreach (Driver_day_messageRow r in res)
            {
                // Freshly loaded rows are Unchanged, so Delete only marks them and leaves the row
                // collection intact while the loop enumerates it.
                if (r.Ack <= EntityRow.MINSQLTIME) r.Delete();
            }
            return res;
        }

        /// <summary>
        /// If a matching message already exists, it is only flagged modified, which keeps its ack
        /// value and protects it from SaveChanged. Otherwise a new row is created unacknowledged.
        /// </summary>
        public Driver_day_messageRow AddOrUpdateMsg(long id_driver, DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2)
        {
            DateTime unack = EntityRow.MINSQLTIME;
            Driver_day_messageRow cur = FindItem(id_driver, day_date, timezone, id_timaroule, mt_from, mt_to, mt_value1, mt_value2);
            if (cur != null)
            {
                // Only Unchanged rows are flagged. Rows that are already Added, Modified or
                // Deleted keep their state.
                if (cur.Row.RowState == DataRowState.Unchanged) cur.Row.SetModified();
            }
            else
            {
                cur = NewItem(id_driver, day_date, timezone, id_timaroule, mt_from, mt_to, mt_value1, mt_value2, unack);
                // A new row is added to the table only when its day is not after _endData. Later
                // days still return a row, but that row is never saved by this table.
                if (day_date <= _endData) Add(cur);
            }
            return cur;
        }
        /// <summary>
        /// Any row still Unchanged at this point was neither added nor touched by AddOrUpdateMsg,
        /// so it is deleted in the database. New, modified and already deleted rows are then
        /// written in batches of updateBatchSize inside the given transaction.
        /// </summary>
        public int SaveChanged(SqlTransaction tran, int updateBatchSize = 1)
        {
            foreach (DataRow dr in Table.Rows)
            {
                if (dr.RowState == DataRowState.Unchanged) dr.Delete(); // Delete all but modified/new
            }
            return Update(tran, updateBatchSize);
        }

        /// <summary>
        /// Fills every key column and the ack value of a new row. The row is not added to the table
        /// here; the caller decides that.
        /// </summary>
        private Driver_day_messageRow NewItem(long id_driver, DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2, DateTime ack)
        {
            Driver_day_messageRow cur = base.NewItem();
            cur.Id_driver = id_driver;
            cur.Day_date = day_date;
            cur.Timezone = timezone;
            cur.Id_timaroule = id_timaroule;
            cur.Mt_from = mt_from;
            cur.Mt_to = mt_to;
            cur.Mt_value1 = mt_value1;
            cur.Mt_value2 = mt_value2;
            cur.Ack = ack;
            return cur;
        }
        /// <summary>
        /// Defaults to the largest date, so tables built from a plain condition accept new rows for
        /// any day.
        /// </summary>
        DateTime _endData = DateTime.MaxValue;
    }
    /// <summary>
    /// One generated message per driver, day, rule and minute range. Ack holds when it was
    /// acknowledged, or a minimum value while it is still open.
    /// </summary>
    public class Driver_day_messageRow : EntityRow
    {
        public Driver_day_messageRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }
        public Int64 Id_driver { get { return Def(Row["id_driver"], 0L); } set { Row["id_driver"] = value; } }
        public DateTime Day_date { get { return Def(Row["day_date"], DateTime.MinValue); } set { Row["day_date"] = ToSQLDate(value); } }
        public Int32 Timezone { get { return Def(Row["timezone"], 0); } set { Row["timezone"] = value; } }
        public Int64 Id_timaroule { get { return Def(Row["id_timaroule"], 0L); } set { Row["id_timaroule"] = value; } }
        public Int32 Mt_from { get { return Def(Row["mt_from"], 0); } set { Row["mt_from"] = value; } }
        public Int32 Mt_to { get { return Def(Row["mt_to"], 0); } set { Row["mt_to"] = value; } }
        public Int32 Mt_value1 { get { return Def(Row["mt_value1"], 0); } set { Row["mt_value1"] = value; } }
        public Int32 Mt_value2 { get { return Def(Row["mt_value2"], 0); } set { Row["mt_value2"] = value; } }
        public DateTime Ack { get { return Def(Row["ack"], DateTime.MinValue); } set { Row["ack"] = ToSQLDate(value); } }

        /// <summary>
        /// Runs a separate query each time it is called and returns the first rule with this
        /// message's Id_timaroule, as given by GetFirstItem.
        /// </summary>
        public TimarouleRow RetrieveTimaroule()
        {
            TimaroulesTbl tims = new TimaroulesTbl(Connection, Id_timaroule);
            return tims.GetFirstItem();
        }
        /// <summary>
        /// Reads true for any ack after the start of 1900. Setting true stamps the current UTC time
        /// only when the row was not yet acknowledged. Setting true on an acknowledged row, or
        /// setting false, writes MINSQLTIME.
        /// </summary>
        public Boolean AckBool { get { return Ack > new DateTime(1900, 1, 1); } set { Ack = value && !AckBool ? DateTime.Now.ToUniversalTime() : MINSQLTIME; } }
        /// <summary>
        /// enum_type comes from the subquery on t_timaroules in the message queries. Rows loaded
        /// without that subquery have no such column, and the getters fall back to 0.
        /// </summary>
        public Common.Tima.TimaRouleTypes Type { get { return (Common.Tima.TimaRouleTypes)Enum_type; } }
        public Int16 Enum_type{get{return Row.Table.Columns.Contains("enum_type") ? Def<Int16>(Row["enum_type"], 0) : (Int16)0;}}
    }
    /// <summary>
    /// Group rows, loaded in full, by a free condition or by a single ix_group.
    /// </summary>
    public class GroupsTbl : EntityTable<GroupRow>
    {
        public GroupsTbl(SqlConnection sqlc) : base(sqlc, "select * from t_groups ") { }
        public GroupsTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_groups", cond) { }
        public GroupsTbl(SqlConnection sqlc, long ix_group)
            : this(sqlc, "ix_group = " + ix_group)
        { }
        public GroupRow FindItem(long ix_group)
        {
            return FindItem(new object[] { ix_group });
        }

        /// <summary>
        /// Round-trips every column through its getter and setter, so a new group row starts with
        /// each getter's fallback value rather than an empty column.
        /// </summary>
        public override GroupRow NewItem()
        {
            GroupRow r = base.NewItem();
            r.Ix_group = r.Ix_group;
            r.Parent = r.Parent;
            r.Name = r.Name;
            r.Tariffmodel = r.Tariffmodel;
            r.Lang = r.Lang;
            r.Law = r.Law;
            r.Prop0 = r.Prop0;
            r.Prop1 = r.Prop1;
            r.Prop2 = r.Prop2;
            r.Prop3 = r.Prop3;
            r.Prop4 = r.Prop4;
            r.Stamp = r.Stamp;
            r.Id_timamodel = r.Id_timamodel;
            return r;
        }
    }
    /// <summary>
    /// Group columns mapped one to one. Stamp is exposed as a raw byte array.
    /// </summary>
    public class GroupRow : EntityRow
    {
        public GroupRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }
        public Int64 Ix_group { get { return Def(Row["ix_group"], 0L); } set { Row["ix_group"] = value; } }
        public Int64 Parent { get { return Def(Row["parent"], 0L); } set { Row["parent"] = value; } }
        public String Name { get { return Def(Row["name"], (String)null); } set { Row["name"] = value; } }
        public Int32 Tariffmodel { get { return Def(Row["tariffmodel"], 0); } set { Row["tariffmodel"] = value; } }
        public Int64 Lang { get { return Def(Row["lang"], 0L); } set { Row["lang"] = value; } }
        public Int64 Law { get { return Def(Row["law"], 0L); } set { Row["law"] = value; } }
        public Int64 Prop0 { get { return Def(Row["prop0"], 0L); } set { Row["prop0"] = value; } }
        public Int64 Prop1 { get { return Def(Row["prop1"], 0L); } set { Row["prop1"] = value; } }
        public Int64 Prop2 { get { return Def(Row["prop2"], 0L); } set { Row["prop2"] = value; } }
        public Int64 Prop3 { get { return Def(Row["prop3"], 0L); } set { Row["prop3"] = value; } }
        public Int64 Prop4 { get { return Def(Row["prop4"], 0L); } set { Row["prop4"] = value; } }
        public Byte[] Stamp { get { return Def(Row["stamp"], (Byte[])null); } set { Row["stamp"] = value; } }
        public Int64 Id_timamodel { get { return Def(Row["id_timamodel"], 0L); } set { Row["id_timamodel"] = value; } }
    }
    /// <summary>
    /// Per-driver day overrides keyed by driver, day and enum_type. Each row points to the day
    /// definition that applies on that date.
    /// </summary>
    public class TimadayexceptionsTbl : EntityTable<TimadayexceptionRow>
    {
        public TimadayexceptionsTbl(SqlConnection sqlc) : base(sqlc, "select * from t_timadayexceptions ") { }
        public TimadayexceptionsTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_timadayexceptions", cond) { }
        public TimadayexceptionsTbl(SqlConnection sqlc, Int64 id_driver, DateTime day, Int16 enum_type)
            : this(sqlc, "id_driver = " + id_driver + " AND day = " + EntityRow.ToSQLDateString(day) + " AND enum_type = " + enum_type)
        { }
        public TimadayexceptionRow FindItem(Int64 id_driver, DateTime day, Int16 enum_type)
        {
            return FindItem(new object[] { id_driver, day, enum_type });
        }

        /// <summary>
        /// Reads each column through its getter and writes it back through its setter, so a new
        /// exception row starts with the getters' fallback values.
        /// </summary>
        public override TimadayexceptionRow NewItem()
        {
            TimadayexceptionRow r = base.NewItem();
            r.Id_driver = r.Id_driver;
            r.Day = r.Day;
            r.Enum_type = r.Enum_type;
            r.Id_timaday = r.Id_timaday;
            r.Updated = r.Updated;
            r.Stamp = r.Stamp;
            return r;
        }

        // загружаем данные стимпа ток к которым притом по порядку дат (11,12,13 ...)
        internal TimadayexceptionsTbl(SqlConnection sqlc, long id_driver, byte[] toStamp)
            : base(sqlc, "t_timadayexceptions", "id_driver = " + id_driver + " AND stamp > " + EntityRow.ToSQLByteString(toStamp), "order by day")
        { }

        /// <summary>
        /// Same filter as the Int16 constructor, with the type given as the enum and cast to its
        /// Int16 value.
        /// </summary>
        public TimadayexceptionsTbl (SqlConnection sqlc, long id_driver, DateTime day, Common.Tima.TimaDayTypes type)
            : this(sqlc, "id_driver = " + id_driver 
                        + " AND day = " + EntityRow.ToSQLDateString(day) + " AND enum_type = "+(Int16)type)
        {}


                /// <summary>
                /// The range includes from and excludes to, so passing day 1 and day 8 loads seven
                /// days.
                /// </summary>
                public TimadayexceptionsTbl(SqlConnection sqlc, long id_driver, DateTime from, DateTime to) 
            : this(sqlc, "id_driver = " + id_driver + 
                               " AND day >= " + EntityRow.ToSQLDateString(from) + " AND day < " + EntityRow.ToSQLDateString(to))
        { }

        /// <summary>
        /// Looks up the day definition assigned to one driver and date through a parameterized
        /// query. It returns -1 when the query yields no row. The time of day is dropped from the
        /// date before the lookup.
        /// </summary>
        public static long ExceptionIdDay(SqlConnection sqlc, long id_driver, DateTime day, 
                                                Common.Tima.TimaDayTypes type = Common.Tima.TimaDayTypes.DayOfWeek)
        {
            SqlCommand c = sqlc.CreateCommand();
            c.CommandText = "select id_timaday from t_timadayexceptions" +
                        " where id_driver = @driver AND day = @day AND enum_type = @type";
            c.Parameters.AddWithValue("@driver", id_driver);
            c.Parameters.AddWithValue("@day", day.Date);
            c.Parameters.AddWithValue("@type", (int)type);
            long? idtimaday = (long?)c.ExecuteScalar();
            if (!idtimaday.HasValue) return -1;
            else return idtimaday.GetValueOrDefault();
        }

        // сохранение информации о Исключительном дне 
        public static  void StoreExceptionIdDay(SqlConnection sqlc, long driver, DateTime dateFrom, DateTime dateTo,
                                               long dayId, bool clear, 
                                                Common.Tima.TimaDayTypes type = Common.Tima.TimaDayTypes.DayOfWeek)
        {
            StoreExceptionIdDay(sqlc, new long[] { driver }, dateFrom, dateTo, dayId, clear, type);
        }
        /// <summary>
        /// Builds a single SQL batch for all the drivers and runs it with one command. When clear
        /// is false and dayId is negative there is nothing to do.
        /// </summary>
        public static void StoreExceptionIdDay(SqlConnection sqlc, long[] drivers, DateTime dateFrom, DateTime dateTo,
                                               long dayId, bool clear,
                                                Common.Tima.TimaDayTypes type = Common.Tima.TimaDayTypes.DayOfWeek)
        {
            if (!clear && dayId < 0) return;

            // Starts with -1 so the IN list is never empty, even when the drivers array is empty.
            // For example, drivers 5 and 7 give the list -1,5,7.
            string idDrivers = "-1";
            string cmtext = "";
            foreach (long drv in drivers)
            {
                idDrivers += "," + drv;

                // если день задается добавлением или заменой
                if (dayId >= 0)
                {
                    // Covers whole days from dateFrom to dateTo inclusive, so a two-day range with
                    // two drivers adds four inserts.
                    for (DateTime day = dateFrom.Date; day <= dateTo.Date; day = day.AddDays(1d))
                    {
                        // Without clear, each insert is guarded by an if not exists check, so
                        // existing overrides are kept. With clear, the delete that runs first
                        // makes the guard unnecessary.
                        if (!clear)
                        {
                            cmtext += string.Format(@"
                                if not exists (select * from t_timadayexceptions where id_driver = {0} and day = {1} and enum_type = {2} )",
                                drv, EntityRow.ToSQLDateString(day), (int)type);
                        }
                        cmtext += string.Format(@"
                                    INSERT INTO t_timadayexceptions ([id_driver],[day],[id_timaday],[enum_type],[updated]) 
                                        VALUES ({0}, {1}, {2}, {3}, {4})",
                                        drv, EntityRow.ToSQLDateString(day), dayId, (int)type, EntityRow.ToSQLDateString(DateTime.Now));
                    }
                }
            }
            // если надо упразднить, то в приоритетлом порядке
            if (clear)
            {
                // The delete is put in front of the inserts, so the range is emptied for all
                // listed drivers before new rows are written. If dayId is negative, only this
                // delete runs.
                cmtext = string.Format(@"
                        delete from t_timadayexceptions where id_driver in ({0}) AND day >= {1} AND day <= {2} AND enum_type = {3};",
                        idDrivers,EntityRow.ToSQLDateString(dateFrom.Date),EntityRow.ToSQLDateString(dateTo.Date),(int)type) + cmtext;
            }
            // This happens only when clear is false and no insert was added, for example when the
            // drivers array is empty.
            if (cmtext.Length == 0) return;
            SqlCommand c = sqlc.CreateCommand();
            c.CommandText = cmtext;
            c.ExecuteScalar();
        }
    }
    /// <summary>
    /// A single override row. Type and Enum_type share the enum_type column.
    /// </summary>
    public class TimadayexceptionRow : EntityRow
    {
        public TimadayexceptionRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }
        public Int64 Id_driver { get { return Def(Row["id_driver"], 0L); } set { Row["id_driver"] = value; } }
        public DateTime Day { get { return Def(Row["day"], DateTime.MinValue); } set { Row["day"] = ToSQLDate(value); } }
        public Int16 Enum_type { get { return Def(Row["enum_type"], (Int16)0); } set { Row["enum_type"] = value; } }
        public Int64 Id_timaday { get { return Def(Row["id_timaday"], 0L); } set { Row["id_timaday"] = value; } }
        public DateTime Updated { get { return Def(Row["updated"], DateTime.MinValue); } set { Row["updated"] = ToSQLDate(value); } }
        public Byte[] Stamp { get { return Def(Row["stamp"], (Byte[])null); } set { Row["stamp"] = value; } }
        public Common.Tima.TimaDayTypes Type { get { return (Common.Tima.TimaDayTypes)Enum_type; } set { Enum_type = (Int16)value; } }
    }
    /// <summary>
    /// Day definitions. The condition-based constructor sorts by label, but the unfiltered one does
    /// not sort.
    /// </summary>
    public class TimadaysTbl : EntityTable<TimadayRow>
    {
        public TimadaysTbl(SqlConnection sqlc) : base(sqlc, "select * from t_timadays ") { }
        public TimadaysTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_timadays", cond, " order by label") { }
        public TimadaysTbl(SqlConnection sqlc, long id)
            : this(sqlc, "id = " + id)
        { }
        public TimadayRow FindItem(long id)
        {
            return FindItem(new object[] { id });
        }

        /// <summary>
        /// Writes the getters' fallback values into every column of the new day row.
        /// </summary>
        public override TimadayRow NewItem()
        {
            TimadayRow r = base.NewItem();
            r.Id = r.Id;
            r.Label = r.Label;
            r.Enum_type = r.Enum_type;
            r.Mt_worktarget = r.Mt_worktarget;
            r.Firstused = r.Firstused;
            return r;
        }

        /// <summary>
        /// Loads every day definition of one type, for example the day-of-week kind used as the
        /// default by the exception helpers.
        /// </summary>
        public TimadaysTbl(SqlConnection sqlc, Common.Tima.TimaDayTypes type) : base(sqlc, "t_timadays", "enum_type = " + (int)type) { }

        /// <summary>
        /// Uses the first loaded day as the template, or passes null if the table is empty and lets
        /// the base CloneOrNew decide.
        /// </summary>
        public TimadayRow CloneFirstOrNew(string newLabel, bool combine, bool withRoules)
        {
            return CloneOrNew(GetFirstItem(), newLabel, combine, withRoules);
        }
        /// <summary>
        /// Sets the label to newLabel alone, or to newLabel, a space and the template's label when
        /// combine is set, trimmed by CutLabel. The day is saved before its rules are copied, so
        /// the rules take newDay.Id as it stands after the save. Rules are copied only when both
        /// withRoules is set and a template exists.
        /// </summary>
        public TimadayRow CloneOrNew(TimadayRow refDay, string newLabel, bool combine, bool withRoules, bool leaveOriginalLabelInRules = false)
        {
            TimadayRow newDay = CloneOrNew(refDay);
            newDay.Label = EntityRow.CutLabel(combine? newLabel + " " + newDay.Label : newLabel);
            Add(newDay);
            Update();
            if (withRoules && refDay != null)
            {
                // An empty name is passed when the rules should keep their original labels.
                // Otherwise newLabel is passed to the rule clone.
                string renameRoule = leaveOriginalLabelInRules ? "" : newLabel;
                refDay.RetreiveTimaroules().Clone(newDay.Id, renameRoule, true);
            }
            return newDay;
        }
    }
    /// <summary>
    /// One day definition with its work target in minutes. It gives access to its rules, either
    /// plain or resolved for a driver.
    /// </summary>
    public class TimadayRow : EntityRow
    {
        public TimadayRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }
        public Int64 Id { get { return Def(Row["id"], 0L); } set { Row["id"] = value; } }
        public String Label { get { return Def(Row["label"], (String)null); } set { Row["label"] = value; } }
        public Int16 Enum_type { get { return Def(Row["enum_type"], (Int16)0); } set { Row["enum_type"] = value; } }
        public Int32 Mt_worktarget { get { return Def(Row["mt_worktarget"], 0); } set { Row["mt_worktarget"] = value; } }
        public DateTime Firstused { get { return Def(Row["firstused"], DateTime.MinValue); } set { Row["firstused"] = ToSQLDate(value); } }


        /// <summary>
        /// Runs a new query on each call and returns the editable rules of this day.
        /// </summary>
        public TimaroulesTbl RetreiveTimaroules()
        {
            return new TimaroulesTbl(this);
        }

        /// <summary>
        /// Returns this day's rules merged with the given driver's disable flags for that date.
        /// </summary>
        public TimaDriverDayRoulesTbl RetreiveTimaDriverDayRoules(Int64 ix_driver, DateTime day)
        {
            return new TimaDriverDayRoulesTbl(this, ix_driver, day);
        }
        // ------------------- type from timaday ---------------
        public Common.Tima.TimaDayTypes Type { get { return (Common.Tima.TimaDayTypes)Def(Row["enum_type"], (short)0); } set { Row["enum_type"] = (short)value; } }
    }
    /// <summary>
    /// A read-only rule set joined with driver exceptions, so each row carries both flag_action and
    /// flag_actiondisable.
    /// </summary>
    public class TimaDriverDayRoulesTbl : EntityReadonlyTable<TimaDriverDayRouleRow>
    {
        /// <summary>
        /// The unfiltered form joins any exception that has a positive driver and a day after 1970
        /// and keeps rules whose id_timaday is above 102. A rule with several such exceptions can
        /// therefore appear more than once.
        /// </summary>
        public TimaDriverDayRoulesTbl(SqlConnection sqlc)
            : base(sqlc,
			"\tselect tr.*, tre.flag_actiondisable\tfrom t_timaroules tr left outer join t_timarouleexceptions tre on tre.id_timaroule = tr.id and tre.id_driver > 0 and  tre.day > '19700101'" +
                    " where tr.id_timaday > 102")
        { }
        /// <summary>
        /// The cond text must begin with its own WHERE clause, because it is placed between the
        /// join and the ORDER BY. With a driver, exceptions are matched on that driver and on the
        /// day as yyyyMMdd text, and rows are ordered by enum_type. Without a driver, the disable
        /// flags are the constant 0 and rows are sorted by DBActionMapSort first.
        /// </summary>
        private static string BuildJoin(Int64 ix_driver, DateTime day, string cond)
        {
            if (ix_driver > 0)
                return string.Format(@"select tr.*, tre.flag_actiondisable from t_timaroules tr 
				    left outer join t_timarouleexceptions tre on tre.id_timaroule = tr.id and tre.id_driver = {1} and  tre.day = N'{0}'
                    {2} order by enum_type", day.ToString("yyyyMMdd"), ix_driver, cond);
            else
                return string.Format(@"select tr.*, 0 as flag_actiondisable from t_timaroules tr 
                    {0} order by {1}, enum_type", cond, Common.Tima.ActionFlags.DBActionMapSort);
        }
        // Roules for specified Timanorm (Timaday) and driver
        internal TimaDriverDayRoulesTbl(SqlConnection sqlc, Int64 idTimaday, Int64 ix_driver, DateTime day)
            : base(sqlc, BuildJoin(ix_driver, day, " where tr.id_timaday = " + idTimaday)) { }
        /// <summary>
        /// Loads the rules of two day definitions at once, for example a normal day and an
        /// exception day, under the same driver join.
        /// </summary>
        public TimaDriverDayRoulesTbl(SqlConnection sqlc, Int64 idTimaday, Int64 idTimaday2, Int64 ix_driver, DateTime day)
            : base(sqlc, BuildJoin(ix_driver, day, " where tr.id_timaday in ( " + idTimaday + "," + idTimaday2 + ") ")) { }
        internal TimaDriverDayRoulesTbl(TimadayRow timaday, Int64 ix_driver, DateTime day)
            : this(timaday.Connection, timaday.Id, ix_driver, day) { }
    }
    /// <summary>
    /// A rule row as loaded by TimaDriverDayRoulesTbl, with both its own action flags and the
    /// driver's disable flags for the day.
    /// </summary>
    public class TimaDriverDayRouleRow : EntityRow
    {
        public TimaDriverDayRouleRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }

        public Int64 Id { get { return Def(Row["id"], 0L); } }
        public Int64 Id_timaday { get { return Def(Row["id_timaday"], 0L); } }
        public string Label { get { return Def(Row["label"], (String)null); } }
        public Int32 Mt_from { get { return Def(Row["mt_from"], 0); } }
        public Int32 Mt_to { get { return Def(Row["mt_to"], 0); } }
        public Int32 Mt_limit { get { return Def(Row["mt_limit"], 0); } }
        public Int16 Enum_type { get { return Def(Row["enum_type"], (Int16)0); } }
        public Int32 Flag_action { get { return Def(Row["flag_action"], 0); } }
        public Double Actionmultiplier { get { return Def(Row["actionmultiplier"], 0.0); } }
        public string Message { get { return Def(Row["message"], (String)null); } }
        public int Idcounter { get { return Def(Row["idcounter"], 0); } }
        public Double Countermultiplier { get { return Def(Row["countermultiplier"], 0.0); } }
        public DateTime Firstused { get { return Def(Row["firstused"], DateTime.MinValue); } }
        public Int32 Flag_actiondisable { get { return Def(Row["flag_actiondisable"], 0); } }

        /// <summary>
        /// Casts the stored flag integer directly to the action bit map.
        /// </summary>
        internal Common.Tima.ActionMap Action { get { return (Common.Tima.ActionMap)Def(Row["flag_action"], 0); } }
        internal Common.Tima.ActionMap Actiondisable { get { return (Common.Tima.ActionMap)Def(Row["flag_actiondisable"], 0); } }
        /// <summary>
        /// Clears every action bit that the driver's exception disables. For example, action bits
        /// 0110 with disable bits 0010 leave 0100.
        /// </summary>
        internal Common.Tima.ActionMap Actionmasked { get { return Action & ~Actiondisable; } }
        // ------------------- type from timaroule ---------------
        public Common.Tima.TimaRouleTypes Type { get { return (Common.Tima.TimaRouleTypes)Def(Row["enum_type"], (short)0); } set { Row["enum_type"] = (int)value; } }
        public string SFrom { get { return ToHHMM(Mt_from); } }
        public string STo { get { return ToHHMM(Mt_to); } }
        public string SLimit { get { return ToHHMM(Mt_limit); } }
        /// <summary>
        /// Warn and Correct test the masked flags, so an exception that disables a bit turns the
        /// matching property off even though the rule still sets it.
        /// </summary>
        public Boolean Warn { get { return (Common.Tima.ActionFlags.AnyFlagSet(Actionmasked, Common.Tima.ActionMap.Warn)); } }
        public Boolean Correct { get { return (Common.Tima.ActionFlags.AnyFlagSet(Actionmasked, Common.Tima.ActionMap.ApplyToTimaRoule)); } }
        /// <summary>
        /// True whenever the joined exception disables any bit. It is always false when the table
        /// was loaded without a driver, because the disable flags are then 0.
        /// </summary>
        public Boolean Exception { get { return (Actiondisable != 0); } }
    }
}
