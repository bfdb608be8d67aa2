/*
 * Loads and writes the activity segments stored in t_driver_day_activity_details, each keyed by
 * driver, day, timezone, event, start minute and activity flag. An instance bound to one day row
 * can append segments with AddToDriverDay, which adds them both to the table and to the
 * current-day list. NextDay rotates the current, last and before-last day lists, so a caller
 * walking through days keeps the two previous days' segments in memory. SaveReplaceDayActivities
 * deletes the stored segments for a date range and inserts this table's pending rows in one
 * transaction.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using GaltaFen.DataContract.TachoGroups;
namespace DradeVik.Tplus.Data {
    public class Driver_day_activity_detailsTbl : EntityTable<Driver_day_activity_detailRow>
    {

        #region historical rows and management

        /// <summary>
        /// Day row whose driver, day and timezone key new segments and whose driver and timezone
        /// scope the delete. It stays null unless a day-bound constructor, Clear or NextDay sets
        /// it.
        /// </summary>
        private Driver_day_activitieRow _refDayActivity;
        /// <summary>
        /// Segment lists for the current day and the two days before it; NextDay rotates these list
        /// objects rather than copying rows.
        /// </summary>
        private List<Driver_day_activity_detailRow> _currentdaysRows = new List<Driver_day_activity_detailRow>();
        private List<Driver_day_activity_detailRow> _lastdaysRows = new List<Driver_day_activity_detailRow>();
        private List<Driver_day_activity_detailRow> _beforeLastdaysRows = new List<Driver_day_activity_detailRow>();
        #endregion

        #region standard init

	    /// <summary>
	    /// Loads the listed columns of the rows matching cond, which is appended after where as raw
	    /// SQL.
	    /// </summary>
	    public Driver_day_activity_detailsTbl(SqlConnection sqlc, string cond) : 
            base(sqlc,
                 "select id_driver, day_date, timezone, id_event, id_event_end, mt_from, mt_duration, flag_activity, eventsource_id from t_driver_day_activity_details where " + cond,
                 false)
        {}

	    /// <summary>
	    /// Loads one segment by its six key values, each concatenated into the condition; only the
	    /// day goes through ToSQLDateString.
	    /// </summary>
	    public Driver_day_activity_detailsTbl(SqlConnection sqlc,
                                              long      id_driver,
                                              DateTime  day_date,
                                              int       timezone,
                                              long      id_event,
                                              int       mt_from,
                                              int       flag_activity) : 
            this(sqlc,
                 "id_driver = " + id_driver + 
                 " AND day_date = " + EntityRow.ToSQLDateString(day_date) +
                 " AND timezone = " + timezone +
                 " AND id_event = " + id_event +
                 " AND mt_from = " + mt_from +
                 " AND flag_activity = " + flag_activity)
        {}

        /// <summary>
        /// The key order here must match the base FindItem: driver, day, timezone, event, start
        /// minute, activity flag.
        /// </summary>
        public Driver_day_activity_detailRow FindItem(long     id_driver,
                                                      DateTime day_date,
                                                      int      timezone,
                                                      long     id_event,
                                                      int      mt_from,
                                                      int      flag_activity)
        {
            return FindItem(new object[] {id_driver, day_date, timezone, id_event, mt_from, flag_activity});
        }

        /// <summary>
        /// Reads each key and value property and writes it back so the columns hold the getters'
        /// values; eventsource_id is not in this list.
        /// </summary>
        public override Driver_day_activity_detailRow NewItem()
        {
            var result = base.NewItem();
            result.Id_driver     = result.Id_driver;
            result.Day_date      = result.Day_date;
            result.Timezone      = result.Timezone;
            result.Id_event      = result.Id_event;
            result.Id_event_end  = result.Id_event_end;
            result.Mt_from       = result.Mt_from;
            result.Mt_duration   = result.Mt_duration;
            result.Flag_activity = result.Flag_activity;

            return result;
        }

        #endregion

        public  List<Driver_day_activity_detailRow> CurrentdaysRows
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

        /// <summary>
        /// create instance for one specific day - has no effect to property CurrentdaysRows .. BeforeLastdaysRows
        /// </summary>
        public Driver_day_activity_detailsTbl(Driver_day_activitieRow dayActivity) :
            this(dayActivity.Connection, BuildWhere(dayActivity))
        {
            // Binding the day lets AddToDriverDay key new segments; the loaded rows stay only in
            // this table and not in the lists.
            _refDayActivity = dayActivity;
        }

	    /// <summary>
	    /// Loads one driver's segments for one timezone from fromDay to toDay, both days included;
	    /// the line breaks and tabs are only whitespace in the SQL.
	    /// </summary>
	    public Driver_day_activity_detailsTbl(SqlConnection       sqlc,
                                              long                id_driver,
                                              DateTime            fromDay,
                                              DateTime            toDay,
                                              int                 timezone) :
            this(sqlc,
                 string.Format(" id_driver = {0} \r\n" +
				               "\t\t\t\t  AND day_date >= {1} \r\n" +
				               "\t\t\t\t  AND day_date <= {2} \r\n" +
                               "                  AND timezone = {3}",
                               id_driver,
                               EntityRow.ToSQLDateString(fromDay),
                               EntityRow.ToSQLDateString(toDay),
                               timezone))
        {}

        /// <summary>
        /// Returns an empty, day-bound table whose current-day list already holds that day's stored
        /// segments.
        /// </summary>
        public static Driver_day_activity_detailsTbl NewDaySwapActivities(Driver_day_activitieRow dayActivity)
        { 
            return new Driver_day_activity_detailsTbl(dayActivity, true);
        }

        /// <summary>
        /// Rebinds to dayActivity and then calls the base Clear; the three day lists are left as
        /// they are.
        /// </summary>
        public void Clear(Driver_day_activitieRow dayActivity)
        {
            _refDayActivity = dayActivity;
            Clear();
        }

        /// <summary>
        /// The "1=0" condition matches no row, so this table starts empty but keeps the column
        /// layout. The day's stored segments are loaded through a second instance and added to
        /// _currentdaysRows, so those rows belong to that instance and not to this one. The clear
        /// argument only selects this overload.
        /// </summary>
        private Driver_day_activity_detailsTbl(Driver_day_activitieRow dayActivity, bool clear) :
            this(dayActivity.Connection, "1=0")// clear
        {
            _refDayActivity = dayActivity;
            _currentdaysRows.AddRange(new Driver_day_activity_detailsTbl(dayActivity));
        }

        /// <summary>
        /// Rotates the lists: current becomes last, last becomes before-last, and the old
        /// before-last list object is emptied and reused as the new current list. A caller that
        /// kept a reference from one of the list properties will see that list's contents change.
        /// </summary>
        public void NextDay(Driver_day_activitieRow dayActivity)
        { 
            _refDayActivity = dayActivity;
            //shift lists
            var help = _beforeLastdaysRows;
            _beforeLastdaysRows = _lastdaysRows;
            _lastdaysRows = _currentdaysRows;
            _currentdaysRows = help;
            _currentdaysRows.Clear();
        }

        /// <summary>
        /// Replaces the bound driver's stored segments for one timezone from start.Date to end.Date
        /// inclusive. Each row in the current-day list is first passed to Remove, then the delete
        /// runs in tran, and then Update sends this table's pending rows through the explicit
        /// nine-column insert, also in tran. The delete comes first so the new rows are not deleted
        /// along with the old ones. _refDayActivity must be set.
        /// </summary>
        public void SaveReplaceDayActivities(DateTime start, DateTime end, SqlTransaction tran, int updateBatchSize = 1)
        {
            const string replaceSql = "delete from t_driver_day_activity_details where id_driver = @driver and day_date >= @start and day_date <= @end and timezone = @timezone;\n";

            foreach (var dayRow in _currentdaysRows)
            {
                Remove(dayRow);
            }

            using (var sqlc = Connection.CreateCommand())
            {
                sqlc.Transaction    = tran;
                sqlc.CommandText    = replaceSql;
                sqlc.Parameters.AddWithValue("@driver", _refDayActivity.Driverid);
                sqlc.Parameters.AddWithValue("@start", start.Date);
                sqlc.Parameters.AddWithValue("@end", end.Date);
                sqlc.Parameters.AddWithValue("@timezone", _refDayActivity.Timezone);
                // The delete gets 600 seconds; the insert below gets 1800.
                sqlc.CommandTimeout = 600;
                sqlc.ExecuteNonQuery();
            }
            
            DbAdapter.InsertCommand.CommandTimeout = 1800;
            DbAdapter.InsertCommand.CommandText = "INSERT INTO[t_driver_day_activity_details] ([id_driver], [day_date], [timezone], [id_event], [id_event_end], [mt_from], [mt_duration], [flag_activity], [eventsource_id]) VALUES(@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
            // With the default updateBatchSize of 1, each row is sent as its own insert.
            Update(tran, updateBatchSize);
        }

        /// <summary>
        /// Requires a day-bound instance, and the key comes from that day row rather than from the
        /// arguments. The row is created with base.NewItem, so this class's NewItem write-back is
        /// skipped. The row is added both to the table, where Update will insert it, and to the
        /// current-day list.
        /// </summary>
        public Driver_day_activity_detailRow AddToDriverDay(long                         idEvent,
                                                            long                         idEventEnd,
                                                            int                          mtFrom,
                                                            int                          mtDuration,
                                                            ActivityDetailFlags          activity,
                                                            int                          eventsourceId)
        {
            if (_refDayActivity == null)
                throw new NotSupportedException("Driver_day_activity_detailRow Method only supported with Driver_day_activity_detailsTbl(Driver_day_activitieRow dayActivity) constructor instances");

            var newActivity = base.NewItem();

            newActivity.Id_driver     = _refDayActivity.Driverid;
            newActivity.Day_date      = _refDayActivity.Day_date;
            newActivity.Timezone      = _refDayActivity.Timezone;
            newActivity.Id_event      = idEvent;
            newActivity.Id_event_end  = idEventEnd;
            newActivity.Mt_from       = mtFrom;
            newActivity.Mt_duration   = mtDuration;
            newActivity.Activity      = activity;
            newActivity.EventsourceId = eventsourceId;

            Add(newActivity);
            _currentdaysRows.Add(newActivity);

            return newActivity;
        }

        /// <summary>
        /// Writes the day as a 'yyyyMMdd' literal with string.Format instead of going through
        /// ToSQLDateString.
        /// </summary>
        private static string BuildWhere(Driver_day_activitieRow dayActivity)
        {
            return string.Format(" id_driver = {0} \r\n" +
                                   "\t\t\t\t  AND day_date = '{1:yyyyMMdd}' \r\n" +
                                   "                  AND timezone = {2}",
                     dayActivity.Driverid, dayActivity.Day_date, dayActivity.Timezone);
        }
    }
}
