/*
 * Loads a driver's day activity rows for a date range and one time zone after first running a
 * driver update, and turns them into a sorted set of booking times. Load runs three steps in a
 * fixed order: UpdateDriver, then load, which fills ActivityDetails, then BuildBookingList, which
 * reads ActivityDetails and replaces Bookings. The constructor arguments become the query filters,
 * and the connection string serves both database steps. Both result sets are rebuilt on every
 * Load, so a second Load discards the earlier contents.
 */
using Common = DradeVik.Tplus.Common;
using SqlData = System.Data.SqlClient;

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Data.SqlTypes;

namespace DradeVik.Tplus.Queries
{
    public class DriverDayActivityDetails
    {
        /// <summary>
        /// Command timeout in seconds for the activity query.
        /// </summary>
        private const int Timeout5Min = 300; //5 minutes

        private string _connectionString;

        public DriverDayActivityDetails(string connectionString, long idDriver, DateTime dayFrom, DateTime dayTo, int timezone, string personalId)
        {
            _connectionString = connectionString;
            IdDriver = idDriver;
            DayFrom = dayFrom;
            DayTo = dayTo;
            TimeZone = timezone;
            PersonalId = personalId;
        }

        public long IdDriver { get; set; }
        internal int TimeZone { get; set; }
        internal DateTime DayFrom { get; set; }
        internal DateTime DayTo { get; set; }
        public SortedSet<DriverDayActivityDetailsRow> ActivityDetails { get; set; }
        public SortedSet<DateTime> Bookings { get; set; }
        public string PersonalId { get; set; }

        /// <summary>
        /// statusInfo is handed unchanged to the driver update; the parameterless Load passes null.
        /// </summary>
        public async Task Load(UpdateInfo statusInfo)
        {
            await UpdateDriver(statusInfo);
            await load(false);
            BuildBookingList();
        }

        public async Task Load()
        {
            await Load(null);
        }

        /// <summary>
        /// Walks the rows in sort order and records a row's start time when it begins a new booked
        /// stretch. previousRow moves only to a row that was recorded, so a row matching no branch
        /// leaves it unchanged. Since Bookings is a set, two recorded rows with the same
        /// DateTimeFull give a single entry.
        /// </summary>
        private void BuildBookingList()
        {
            Bookings = new System.Collections.Generic.SortedSet<DateTime>();
            DriverDayActivityDetailsRow previousRow = null;
            foreach (DriverDayActivityDetailsRow tr in ActivityDetails)
            {
                // The first row carrying a CheckActivityMask bit is recorded unless its flag is
                // exactly OverlapBefore. Either way it becomes the reference row.
                if (previousRow == null && (tr.FlagActivity & GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.CheckActivityMask) > 0)
                {
                    if (tr.FlagActivity != GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.OverlapBefore)
                    {
                        Bookings.Add(tr.DateTimeFull);
                    }
                    previousRow = tr;
                    continue;
                }
                // A later activity row counts only when the reference row is None, Start,
                // OverlapBeforeStart or OverlapBefore and this row has a positive duration.
                // Zero-length rows fall through to the next check.
                if (previousRow != null && (tr.FlagActivity & GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.CheckActivityMask) > 0)
                {
                    if ((previousRow.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.None
                        || previousRow.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Start
                        || previousRow.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.OverlapBeforeStart
                        || previousRow.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.OverlapBefore)
                        && tr.MtDuration > 0)
                    {
                        Bookings.Add(tr.DateTimeFull);
                        previousRow = tr;
                        continue;
                    }
                }
                // After an activity reference row, any following row whose own flag is one of
                // those four is recorded, even if it carries no activity bit.
                if (previousRow != null && (previousRow.FlagActivity & GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.CheckActivityMask) > 0)
                {
                    if (tr.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.None
                        || tr.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Start
                        || tr.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.OverlapBeforeStart
                        || tr.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.OverlapBefore)
                    {
                        Bookings.Add(tr.DateTimeFull);
                        previousRow = tr;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Restricts the update to this driver with ix_user 0 through a where-clause string built
        /// from IdDriver, and returns the count the update reports.
        /// </summary>
        private async Task<int> UpdateDriver(UpdateInfo statusInfo)
        {
            using (SqlConnectionWrapper cmw = new SqlConnectionWrapper(_connectionString))
            {
                string condition = string.Format(" where ix_user = 0 and {0}={1}", "ix_driver", IdDriver);
                int count = await Server.ClientAdapter.UpdateDBDriverSaldoAsync(cmw.Connection, condition, false, statusInfo, false, null, false);
                return count;
            }
        }

        private async Task<bool> load(bool vehicleIncluded = false)
        {
            string query = "";
            ActivityDetails = new SortedSet<DriverDayActivityDetailsRow>();
            if (vehicleIncluded)
            {
                query = @"                
                select id_driver, day_date, id_event, min(mt_from) as mt_from , sum(mt_duration) as mt_duration, flag_activity, timezone , isnull(cast(t_vehicles.label as varchar),//UNK//) as label, isnull(t_vehicles.id_plate,//UNK//) as plate, t_events.esubtype
                LEFT OUTER JOIN t_events ON t_driver_day_activity_details.id_event = t_events.ix_event 
                LEFT OUTER JOIN t_evntsources_ids ON t_evntsources_ids.id = t_events.eventsource_id 
                LEFT OUTER JOIN t_vehicles ON t_evntsources_ids.eventsource = t_vehicles.ix_vehicle 
                from t_driver_day_activity_details ";
            }
            else
            {
                query = @"                
                select id_driver, id_event, day_date, min(mt_from) as mt_from , sum(mt_duration) as mt_duration, flag_activity, timezone
                from t_driver_day_activity_details ";
            }

            // Both dates are written as yyyyMMdd, so the time of day is ignored and both ends of
            // the range are included.
            query += string.Format(@" where day_date >= '{1}' and day_date <= '{2}' and id_driver = {0} and timezone = {3}		
            ", IdDriver, DayFrom.ToString("yyyyMMdd"), DayTo.ToString("yyyyMMdd"), TimeZone);

            if (vehicleIncluded)
            {
                query += @"group by timezone, id_driver, day_date ,flag_activity, mt_from, t_vehicles.id_plate, cast(t_vehicles.label as varchar),t_events.esubtype, id_event
                order by timezone, id_driver, day_date, min(mt_from)";
            }
            else
            {
                // Grouping on mt_from, flag and event merges rows that share all of these and sums
                // their durations.
                query += @"group by timezone, id_driver, day_date ,flag_activity, mt_from, id_event
                order by timezone, id_driver, day_date, min(mt_from)";
            }

            using (SqlCommandWrapper cmw = new SqlCommandWrapper(query, _connectionString))
            {
                cmw.Command.CommandTimeout = DriverDayActivityDetails.Timeout5Min;
                using (SqlData.SqlDataReader myData = await cmw.Command.ExecuteReaderAsync(CommandBehavior.SingleResult))
                {
                    // The set orders rows by DriverDayActivityDetailsRow.CompareTo, and rows equal
                    // on every compared key are dropped even when their IdEvent differs. TimeZone
                    // is not filled here, so it is 0 for every row.
                    ActivityDetails = new SortedSet<DriverDayActivityDetailsRow>();
                    int rowCount = 0;
                    while (myData.Read())
                    {
                        // The explicit casts from SqlInt32 and SqlInt64 throw when a column value
                        // is NULL.
                        DriverDayActivityDetailsRow row = new DriverDayActivityDetailsRow()
                        {
                            DayDate = myData.GetDateTime(myData.GetOrdinal("day_date")),
                            FlagActivity = (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)(int)myData.GetSqlInt32(myData.GetOrdinal("flag_activity")),
                            IdDriver = (long)myData.GetSqlInt64(myData.GetOrdinal("id_driver")),
                            IdEvent = (long)myData.GetSqlInt64(myData.GetOrdinal("id_event")),
                            MtDuration = (int)myData.GetSqlInt32(myData.GetOrdinal("mt_duration")),
                            MtFrom = (int)myData.GetSqlInt32(myData.GetOrdinal("mt_from")),
                            VehicleLabel = vehicleIncluded ? myData.GetString(myData.GetOrdinal("label")) : "",
                            VehiclePlate = vehicleIncluded ? myData.GetString(myData.GetOrdinal("plate")) : ""
                        };
                        ActivityDetails.Add(row);
                        rowCount++;
                    }
                }
            }
            return true;
        }
    }
}
