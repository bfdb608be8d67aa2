/*
 * Builds read-only queries over the view v_vehicle_day_activities: all rows, the single top row
 * for one vehicle in a day range, or all rows for several vehicles in that range. Both filtered
 * queries sort by enum_lock descending. The vehicle-list constructor sends its id string through
 * ToIdList before it is placed into the SQL text.
 */
using System;
using System.Data.SqlClient;



namespace DradeVik.Tplus.Data
{
    public class VehicleDayActivitiesTbl : EntityReadonlyTable<VehicleDayActivitieRow>
    {
        public VehicleDayActivitiesTbl(SqlConnection sqlc)
            : base(sqlc, @" select * from v_vehicle_day_activities")
        {
        }
        /// <summary>
        /// Only the row with the highest enum_lock is returned. The lower bound is cut to midnight
        /// by .Date, while the upper bound keeps its time of day.
        /// </summary>
        public VehicleDayActivitiesTbl(SqlConnection sqlc, Int64 vehicleid, DateTime from, DateTime to)
				: base(sqlc, $@" select top 1 * from v_vehicle_day_activities where vehicleid = {vehicleid} and day_date >= {EntityRow.ToSQLDateString(from.Date)} and day_date <= {EntityRow.ToSQLDateString(to)} order by enum_lock desc")
        {
        }
        public VehicleDayActivitiesTbl(SqlConnection sqlc, string vehicleids, DateTime from, DateTime to)
				: base(sqlc, $@" select * from v_vehicle_day_activities where vehicleid in ({ToIdList(vehicleids)}) and day_date >= {EntityRow.ToSQLDateString(from.Date)} and day_date <= {EntityRow.ToSQLDateString(to)} order by enum_lock desc")
        {
        }

        /// <summary>
        /// Parses each comma-separated entry as a long and writes it back in invariant form, so
        /// only integer text reaches the IN list. For example, " 12, 7,,3" becomes "12,7,3". A null
        /// input returns null, and an entry that is not a number throws.
        /// </summary>
        private static string ToIdList(string ids)
        {
            if (ids == null)
            {
                return ids;
            }
            // RemoveEmptyEntries drops the empty entries between doubled commas, so they never
            // reach long.Parse.
            string[] parts = ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }
    }

}
