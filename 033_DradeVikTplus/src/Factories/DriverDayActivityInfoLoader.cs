/*
 * Loads one driver's per-day activity segments for a day range and time zone index, adding to each
 * the event that produced it and, where one encloses it, the driver's shift. A single SQL batch
 * first looks back for the most recent earlier day holding a positive-duration activity whose
 * event has etype 1, so the result can start before dayStart. It then selects every activity from
 * that day up to the end of dayEnd. Each row becomes a DriverDayActivityInfo whose event time is
 * tagged UTC and then converted for display with the supplied TimeZoneInfo.
 */
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Factories
{
    public static class DriverDayActivityInfoLoader
    {
        /// <summary>
        /// Rows are filtered by the integer timezone, while timeZoneInfo is used only to compute
        /// EventLocalTime, so the two are separate inputs. The list comes back ordered by day_date,
        /// then mt_from, and is empty when nothing matches.
        /// </summary>
        public static List<DriverDayActivityInfo> RetreiveInfo(string connectionString, long driverId, DateTime dayStart, DateTime dayEnd, int timezone, TimeZoneInfo timeZoneInfo)
        {
            // Truncating to midnight makes the lower bound cover the whole first day; the
            // look-back in the SQL also compares against this value and falls back to it when no
            // earlier day qualifies.
            dayStart = dayStart.Date;

            // The left outer join keeps activities with no enclosing shift, whose shift columns
            // then come back null; a shift matches only if it spans the activity's whole from_date
            // to to_date range and its flag_info is not 0x1000.
            var sql = @"
                declare @extendedstart datetime
                set @extendedstart = coalesce((
                select top(1) day_date
                from t_driver_day_activity_details a 
				inner join t_events_base e on e.ix_event = a.id_event
                where a.mt_duration > 0 and a.id_driver = @id_driver and a.day_date < @day_start and a.timezone = @timezone
				and  etype = 1
				order by from_date desc), @day_start)

                select a.day_date, a.mt_from, a.mt_duration
				,a.flag_activity,s.flag_info,e.etype,e.esubtype
				,s.start_date, s.end_date,e.edatetime
                from t_driver_day_activity_details a
				left outer join t_driver_day_shifts s on s.id_driver = a.id_driver and s.timezone = a.timezone 
					and s.start_date <= a.from_date and s.end_date >= a.to_date and s.flag_info !=  0x1000
				inner join t_events e on e.ix_event = a.id_event
                where a.mt_duration > 0 and a.id_driver = @id_driver and a.day_date >= @extendedstart and a.day_date < @day_end and a.timezone = @timezone
                order by a.id_driver, a.day_date, a.mt_from
            ";

            var result = new List<DriverDayActivityInfo>();

            using (var sqlWrapper = new DssBase(connectionString).CreateSqlCommandWrapper(sql))
            {
                sqlWrapper.Command.CommandTimeout = 600;
                sqlWrapper.Command.Parameters.AddWithValue("@id_driver", driverId);
                sqlWrapper.Command.Parameters.AddWithValue("@day_start", dayStart);
                // The upper bound is exclusive and set to the midnight after dayEnd, so a dayEnd
                // at any time of day D includes all of D and nothing of D+1.
                sqlWrapper.Command.Parameters.AddWithValue("@day_end", dayEnd.Date.AddDays(1));
                sqlWrapper.Command.Parameters.AddWithValue("@timezone", timezone);

                using (var reader = sqlWrapper.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // SpecifyKind only relabels the stored edatetime as UTC; the clock value
                        // itself is not shifted.
                        var item = new DriverDayActivityInfo()
                        {
                            IdDriver = driverId,
                            Timezone = timezone,
                            StartDay = reader.GetFieldValue<DateTime>("day_date"),
                            StartMinute = reader.GetFieldValue<int>("mt_from"),
                            DurationMinutes = reader.GetFieldValue<int>("mt_duration"),
                            ActivityDetailFlag = (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags)reader.GetFieldValue<int>("flag_activity"),
                            SourceEventSubType = (GaltaFen.DataContract.TachoGroups.EventSubtypes)reader.GetFieldValue<Int16>("esubtype"),
                            SourceEventType = (TachographBaseTypes.Enums.EventTypes)reader.GetFieldValue<Int16>("etype"),
                            ShiftInfo = (Entities.DriverDayShiftItem.InfoFlags)reader.GetFieldValue<Int16>("flag_info", 0x1000),
                            EventUtcTime = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("edatetime"), DateTimeKind.Utc),
                            ShiftStart = reader.GetFieldValue<DateTime>("start_date"),
                            ShiftEnd = reader.GetFieldValue<DateTime>("end_date"),
                        };

                        // Local time is derived after the item is built because it needs
                        // EventUtcTime already set.
                        item.EventLocalTime = Utils.TimeUtils.ToDisplaytime(item.EventUtcTime, false, timeZoneInfo);

                        result.Add(item);

                    }
                }
            }

            return result;
        }


    }
}
