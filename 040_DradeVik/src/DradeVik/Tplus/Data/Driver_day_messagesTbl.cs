/*
 * Loads message rows for one driver and timezone, either for a single day or for an inclusive day
 * range. A subselect adds each row's enum_type from t_timaroules. AddOrUpdateMsg confirms existing
 * rows by marking them modified, or creates new ones. SaveChanged then deletes every row still
 * unchanged before writing through base.Update, so rows not confirmed since loading are removed
 * from the database. PrepareMessageUpdateList loads a range and marks its unacknowledged rows
 * deleted at once.
 */
namespace DradeVik.Tplus.Data
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class Driver_day_messagesTbl : EntityTable<Driver_day_messageRow>
    {
        /// <summary>
        /// Upper day limit for new rows in AddOrUpdateMsg; it stays MaxValue for constructors that
        /// do not set it.
        /// </summary>
        private System.DateTime _endData = DateTime.MaxValue;

        public Driver_day_messagesTbl(Driver_day_activitieRow act) : this(act.Connection, act.Driverid, act.Day_date, act.Timezone)
        {
        }

        public Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, System.DateTime day_date, int timezone) : this(sqlc, id_driver, day_date, timezone, false)
        {
        }

        /// <summary>
        /// With unackOnly only rows whose ack is before 1900 are loaded. Otherwise sign(Year(ack) -
        /// 1900) yields -1 for those rows and 1 for later ones, so unacknowledged messages sort
        /// first, each group by mt_from.
        /// </summary>
        public Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, System.DateTime day_date, int timezone, bool unackOnly) : base(sqlc, string.Concat(new object[] { "select *  ,(select enum_type from t_timaroules where id = id_timaroule) as enum_type from t_driver_day_messages where id_driver = ", id_driver, " and timezone = ", timezone, " and day_date = ", EntityRow.ToSQLDateString(day_date), unackOnly ? " and ack < '19000101'" : " order by sign(Year(ack) - 1900), mt_from" }), false)
        {
            this._endData = day_date;
        }

        /// <summary>
        /// Both range ends are inclusive, and end becomes the limit for rows added later.
        /// </summary>
        private Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, System.DateTime start, System.DateTime end, int timezone) : base(sqlc, string.Concat(new object[] { "select *  ,(select enum_type from t_timaroules where id = id_timaroule) as enum_type from t_driver_day_messages where id_driver = ", id_driver, " and timezone = ", timezone, " and day_date >= ", EntityRow.ToSQLDateString(start), " and day_date <= ", EntityRow.ToSQLDateString(end), " order by sign(Year(ack) - 1900), mt_from" }), false)
        {
            this._endData = end;
        }

        /// <summary>
        /// Acknowledged rows stay unchanged. Rows with Ack at or below MINSQLTIME are marked
        /// deleted in the DataTable and are removed when the table is saved.
        /// </summary>
        internal static Driver_day_messagesTbl PrepareMessageUpdateList(SqlConnection sqlc, long id_driver, System.DateTime start, System.DateTime end, int timezone)
        {
            Driver_day_messagesTbl tbl = new Driver_day_messagesTbl(sqlc, id_driver, start, end, timezone);
            foreach (Driver_day_messageRow row in tbl)
            {
                if (row.Ack <= EntityRow.MINSQLTIME)
                {
                    row.Delete();
                }
            }
            return tbl;
        }

        public Driver_day_messageRow AddOrUpdateMsg(long id_driver, System.DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2)
        {
            System.DateTime ack = EntityRow.MINSQLTIME;
            // Looks the message up by all eight values as one key.
            Driver_day_messageRow existingRow = this.FindItem(id_driver, day_date, timezone, id_timaroule, mt_from, mt_to, mt_value1, mt_value2);
            if (existingRow != null)
            {
                // Marking an unchanged row modified keeps SaveChanged from deleting it; the update
                // writes back the same values.
                if (existingRow.Row.RowState == DataRowState.Unchanged)
                {
                    existingRow.Row.SetModified();
                }
            }
            else
            {
                existingRow = this.NewItem(id_driver, day_date, timezone, id_timaroule, mt_from, mt_to, mt_value1, mt_value2, ack);
                // A row dated after _endData is still returned but never joins the table, so it is
                // not saved.
                if (day_date <= this._endData)
                {
                    base.Add(existingRow);
                }
            }
            return existingRow;
        }

        public int SaveChanged(System.Data.SqlClient.SqlTransaction tran, int updateBatchSize = 1)
        {
            foreach (DataRow row in base.Table.Rows)
            {
                // Any row neither added nor modified since loading is taken as no longer produced
                // and is deleted on save.
                if (row.RowState == DataRowState.Unchanged)
                {
                    row.Delete();
                }
            }
            // Inserts, updates and deletes go out in batches of updateBatchSize, one statement at
            // a time by default.
            return base.Update(tran, updateBatchSize);
        }

        /// <summary>
        /// New rows start with Ack = MINSQLTIME, so they count as unacknowledged.
        /// </summary>
        private Driver_day_messageRow NewItem(long id_driver, System.DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2, System.DateTime ack)
        {
            Driver_day_messageRow row = base.NewItem();
            row.Id_driver = id_driver;
            row.Day_date = day_date;
            row.Timezone = timezone;
            row.Id_timaroule = id_timaroule;
            row.Mt_from = mt_from;
            row.Mt_to = mt_to;
            row.Mt_value1 = mt_value1;
            row.Mt_value2 = mt_value2;
            row.Ack = ack;
            return row;
        }

        public Driver_day_messagesTbl(SqlConnection sqlc) : base(sqlc, "select * from t_driver_day_messages ", false)
        {
        }

        public Driver_day_messagesTbl(SqlConnection sqlc, string cond) : base(sqlc, "t_driver_day_messages", cond, null)
        {
        }

        /// <summary>
        /// Builds a WHERE condition matching all eight values for the (connection, cond)
        /// constructor.
        /// </summary>
        public Driver_day_messagesTbl(SqlConnection sqlc, long id_driver, System.DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2) : this(sqlc, string.Concat(new object[] { "id_driver = ", id_driver, " AND day_date = ", EntityRow.ToSQLDateString(day_date), " AND timezone = ", timezone, " AND id_timaroule = ", id_timaroule, " AND mt_from = ", mt_from, " AND mt_to = ", mt_to, " AND mt_value1 = ", mt_value1, " AND mt_value2 = ", mt_value2 }))
        {
        }

        public Driver_day_messageRow FindItem(long id_driver, System.DateTime day_date, int timezone, long id_timaroule, int mt_from, int mt_to, int mt_value1, int mt_value2) => 
            base.FindItem(new object[] { id_driver, day_date, timezone, id_timaroule, mt_from, mt_to, mt_value1, mt_value2 });

        /// <summary>
        /// Writes each getter's result back through its setter, so every column is filled, with
        /// Day_date and Ack passing through ToSQLDate.
        /// </summary>
        public override Driver_day_messageRow NewItem()
        {
            Driver_day_messageRow row = base.NewItem();
            row.Id_driver = row.Id_driver;
            row.Day_date = row.Day_date;
            row.Timezone = row.Timezone;
            row.Id_timaroule = row.Id_timaroule;
            row.Mt_from = row.Mt_from;
            row.Mt_to = row.Mt_to;
            row.Mt_value1 = row.Mt_value1;
            row.Mt_value2 = row.Mt_value2;
            row.Ack = row.Ack;
            return row;
        }
    }
}
