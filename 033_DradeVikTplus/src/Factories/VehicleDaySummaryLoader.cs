/*
 * Builds one large T-SQL batch that produces one row per selected vehicle per calendar day, with
 * activity flags, an archive code and a lock value, and maps each result row to a caller-chosen
 * summary type. Retreive drives the flow: CreateCommandWrapper truncates the date range to whole
 * days, BuildSql writes the batch, and the reader is consumed row by row through Create<T>. The
 * batch fills table variables of days and vehicles, cross-joins them into @status, then runs a
 * fixed sequence of updates against @status before selecting it.
 */
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DradeVik.Tplus.Dss;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;

namespace DradeVik.Tplus.Factories {
    public partial class VehicleDaySummaryLoader {
        /// <summary>
        /// Rows are added in the order the final SELECT returns them, so the list is already sorted
        /// by vehicle, month and date. The reader is disposed before the command wrapper that owns
        /// its command.
        /// </summary>
        public static List<T> Retreive<T>(string connectionString, CalendarParams parms, bool showUtc, string timeZoneInfoId) where T : IVehicleDaySummary, new() {
            List<T> report = new List<T>();

     
            using (SqlCommandWrapper commandWrapper = CreateCommandWrapper(connectionString, parms, showUtc, timeZoneInfoId)) {
                using (SqlDataReader reader = commandWrapper.Command.ExecuteReader()) {
                    while (reader.Read()) {
                        report.Add(Create<T>(reader));
                    }
                }
            }

            return report;
        }

        private static SqlCommandWrapper CreateCommandWrapper(string connectionString, CalendarParams parms, bool showUtc, string timeZoneInfoId) {
            // Both bounds are set to midnight before the SQL is built, so BuildSql's day loop
            // steps through whole days and includes the end date itself.
            parms.StartDate = parms.StartDate.Date;
            parms.EndDate = parms.EndDate.Date;
            SqlCommandWrapper wrapper = new DssBase(connectionString).CreateSqlCommandWrapper(BuildSql(parms, showUtc, timeZoneInfoId), IsolationLevel.Unspecified);
            // CommandTimeout is in seconds, so the whole batch gets up to ten minutes.
            wrapper.Command.CommandTimeout =  600;
            return wrapper;
        }

        private static string BuildSql(CalendarParams parms, bool showUtc, string timeZoneInfoId) {
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append(@"
                    set nocount on
                    DECLARE @days TABLE (
                            date_d DATETIME UNIQUE,
                            utc_from DATETIME PRIMARY KEY,
                            utc_to DATETIME UNIQUE,
                            month_sort INT);
                    ");
            // sort is the month_sort value for the current month and current tracks the month last
            // seen. It starts at -1 so the first day always opens a new group.
            int sort = 0;
            int current = -1;
            List<string> dateStrings = new List<string>();
            TimeZoneInfo calendarTimeZone = TimeUtils.LoadTimezoneInfo(timeZoneInfoId);
            // If StartDate is after EndDate the loop never runs and dateStrings stays empty.
            for (DateTime date = parms.StartDate.Date; date <= parms.EndDate; date = date.AddDays(1)) {
                if(date.Month != current) {
                    // Each new month moves sort one step. For 30 Jan to 2 Feb with DateIncrement,
                    // January days get 1 and February days get 2. With DateDecrement they get -1
                    // and -2, so ascending month_sort puts February first.
                    sort += parms.Orderby == DateOrdering.DateIncrement ? 1 : -1;
                    current = date.Month;
                }
                // utc_from and utc_to bound the day as a half-open interval [from, to). All later
                // updates compare event times against them with >= and <.
                DateTime fromutc = date.ToUtctime(showUtc, calendarTimeZone);
                DateTime toutc = date.AddDays(1).ToUtctime(showUtc, calendarTimeZone);
                dateStrings.Add(string.Format("('{0:s}', '{1:s}', '{2:s}', {3})",date, fromutc, toutc, sort));
            }
            // The INSERT is skipped when no dates were produced, because a VALUES clause with no
            // rows is not valid SQL.
            if (dateStrings.Count > 0)
                sqlBuilder.Append("INSERT INTO @days (date_d, utc_from, utc_to, month_sort) VALUES " + string.Join(", ", dateStrings) + ";");
            sqlBuilder.Append(@"
                        DECLARE @vehicles TABLE (
					    ix_vehicle bigint primary key,
                            vehicle_sort int not null unique
                        );
                    ");
            int vsort = 0;
            // vehicle_sort follows the order of ListOfDriverVehicle, starting at 0. A repeated id
            // would break the primary key on ix_vehicle and fail the batch.
            foreach (long lid in parms.ListOfDriverVehicle)
                sqlBuilder.Append(string.Format(" INSERT INTO @vehicles VALUES ({0},{1});", lid, vsort++));
            sqlBuilder.Append(@" 
				declare @status table 
				(
					ix_vehicle bigint
						,date_d datetime not null
						,utc_from datetime not null
						,utc_to datetime not null
                        ,vehicle_sort int not null
                        ,month_sort int not null
                        --if a day is missing(due to trep 2 for this day being skipped, this flag will be true)
                        ,day_is_missing bit not null default 0 
						--  enum DaySymbolFlags:
						,hasstandby bit default 0
						,haswork bit default 0
						,hasdrive bit default 0
						,hascontrolactivity bit default 0
						,hastachodiscactivity bit default 0
						,hasmanualcorrections bit default 0
						,hasfuelrefill bit default 0
                        ,hasnotes bit default 0
						,hasscheduledtasks bit -- TODO
						,isstartofdownloaddata bit default 0
						,isendofdownloaddata bit default 0

						,archive_code int default  0 -- missing
	                    ,enum_lock tinyint default 255 -- not set

						primary key(ix_vehicle,date_d)
						,unique (ix_vehicle, utc_from, utc_to)
        			)
		        ");

            // Every day is paired with every vehicle. The inner join on t_vehicles drops ids that
            // have no row there, so those vehicles return no rows.
            sqlBuilder.Append(@" 
                    insert into @status (ix_vehicle,date_d,utc_from,utc_to
                        ,vehicle_sort, month_sort
					)
				    select vs.ix_vehicle,d.date_d,d.utc_from,d.utc_to
                        ,vs.vehicle_sort, d.month_sort
					from @days d
					cross join @vehicles vs
                    inner join t_vehicles v on v.ix_vehicle = vs.ix_vehicle
		        ");

            // A fuel refill is counted by the local date_d range, not the UTC interval, and only
            // for supplement rows of type 1.
            sqlBuilder.Append(@" 
                    update st set 
						hasfuelrefill = 1 
					from @status st 
					inner join t_vehicle_supplement vs on vs.ix_vehicle = st.ix_vehicle and vs.[date] >= st.date_d and vs.[date] < dateadd(day,1,st.date_d)
					where vs.ix_suppltype = 1
		        ");

            // The outer apply picks at most one overlapping reference per status row. The ORDER BY
            // ranks first a reference that ends before the day's end or starts at or after its
            // start, ahead of one that spans both bounds. The WHERE drops rows with no overlapping
            // reference. archive_code only ever rises: parse_state 2 maps to 5, states 0, 1 and 3
            // map to 3, and anything else maps to 1. From the default of 0, a state-2 reference
            // sets 5.
            sqlBuilder.Append(string.Format(@" 
                    update st set
						archive_code =
							case when
								     case parse_state 
                                        when 0 then {0} 
                                        when 1 then {1}  
                                        when 2 then {2}   
                                        when 3 then {3}   
                                        else {4}   
                                        end > archive_code
							    then case parse_state 
                                        when 0 then {5} 
                                        when 1 then {6}  
                                        when 2 then {7}   
                                        when 3 then {8}   
                                        else {9}   end 
							    else archive_code end
						,isstartofdownloaddata = case when firstdtime >= st.utc_from then 1 else isstartofdownloaddata end
						,isendofdownloaddata = case when lastdtime < st.utc_to then 1 else isendofdownloaddata end
					from @status st 
						inner join t_evntsources_ids ids on st.ix_vehicle = ids.eventsource

					outer apply (select top 1 ref.firstdtime, ref.lastdtime, ref.ix_reference, ref.parse_state
								from t_references ref 
								where 
                                    ids.ix_identification = ref.source_id 
                                    and ref.lastdtime >= st.utc_from and ref.firstdtime < st.utc_to
								    and ref.reftype = {10}
								order by 
                                    case when 
                                        ref.lastdtime < st.utc_to then 1 
                                        else (case when firstdtime >= st.utc_from then 1 else 0 end) 
                                    end desc
									
									
								) reference
					where reference.ix_reference is not null
		        ", 
                    3,
                    3,
                    5,
                    3,
                    1,

                    3,
                    3,
                    5,
                    3,
                    1,

                    6));
            // This runs after the archive update, so a day listed in t_data_missing ends with
            // archive_code 0 whatever a reference set earlier.
            sqlBuilder.Append(string.Format(@" 
                    update st set
	                    day_is_missing = 1, archive_code = {0}  
					from @status st 
						inner join t_evntsources_ids ids on st.ix_vehicle = ids.eventsource
						inner join t_data_missing missing on missing.eventsourceid_id = ids.id				
                    where st.date_d = missing.day 
		        ", 0));
            // enum_lock starts at 255 and is replaced only by a smaller minimum taken from that
            // day's activities, so it can only decrease.
            sqlBuilder.Append(@" 
                    update st set
	                    enum_lock = lk.min_lock
					from @status st 
						cross apply (select min(da.enum_lock) as min_lock
							from t_evntsources_ids a
							inner join t_vu_day_activities da on a.ix_identification = da.eventsourceid
							where st.ix_vehicle = a.eventsource and da.day_date = st.date_d) lk
					where lk.min_lock < st.enum_lock
		        ");



            // The standby, work and drive updates share one pattern: an event inside the day's UTC
            // interval with etype above 0, whose masked esubtype equals a fixed value. Each flag
            // is set independently, so one day can carry several.
            sqlBuilder.Append(@" 
                    update st set st.hasstandby = 1
					from @status st where exists (
						select 1 from t_evntsources_ids ei
						inner join t_events_base e on e.eventsource_id = ei.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_vehicle = ei.eventsource
						and e.etype > 0 and (e.esubtype & 0xFF98) = 0x0408
					)
		        ");

            sqlBuilder.Append(@" 
                    update st set st.haswork = 1
					from @status st where exists (
						select 1 from t_evntsources_ids ei
						inner join t_events_base e on e.eventsource_id = ei.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_vehicle = ei.eventsource
						and e.etype > 0 and (e.esubtype & 0xFF98) = 0x0410
					)

		        ");

            sqlBuilder.Append(@" 
                    update st set st.hasdrive = 1
					from @status st where exists (
						select 1 from t_evntsources_ids ei
						inner join t_events_base e on e.eventsource_id = ei.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_vehicle = ei.eventsource
						and e.etype > 0 and (e.esubtype & 0xFF98) = 0x0418
					)
		        ");

            // Unlike the masked checks above, this flag and the next two test exact etype values
            // and only need esubtype to be non-zero or one of the listed codes.
            sqlBuilder.Append(@" 
                    update st set st.hastachodiscactivity = 1
					from @status st where exists (
						select 1 from t_evntsources_ids ei
						inner join t_events_base e on e.eventsource_id = ei.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_vehicle = ei.eventsource
						and e.etype = 3 and e.esubtype > 0
					)
		        ");


            sqlBuilder.Append(@" 
                    update st set st.hasmanualcorrections = 1
					from @status st where exists (
						select 1 from t_evntsources_ids ei
						inner join t_events_base e on e.eventsource_id = ei.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_vehicle = ei.eventsource
						and e.etype = 6 and e.esubtype > 0
					)
		        ");

            sqlBuilder.Append(@" 
                    update st set st.hascontrolactivity = 1
					from @status st where exists (
						select 1 from t_evntsources_ids ei
						inner join t_events_base e on e.eventsource_id = ei.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_vehicle = ei.eventsource
						and e.etype in (2,1) and e.esubtype in (2048,18433)
					)
		        ");


            // Any note whose span overlaps the day sets hasnotes. Both bounds are inclusive here,
            // so a note ending exactly at utc_from still counts.
            sqlBuilder.Append(@" 
                    update st set
						 st.hasnotes = 1
					from @status st
				    inner join t_driver_notes note on note.vehicleid = st.ix_vehicle and note.enddate >= st.utc_from and note.startdate <= st.utc_to
		        ");

            // With DateDecrement the appended desc applies only to date_d. Vehicles stay
            // ascending, and month order is already reversed through the negative month_sort
            // values.
            sqlBuilder.Append(@" 
                    select * from @status
                    order by vehicle_sort, month_sort, date_d
		        ");
            if (parms.Orderby == DateOrdering.DateDecrement) sqlBuilder.Append(@"  desc
                ");
            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Maps a nullable bit column to three states. NULL gives Unknown, which applies to
        /// hasscheduledtasks since it has no default.
        /// </summary>
        private static IconState GetIconState(string name, SqlDataReader reader) {
            // GetOrdinal throws when the column is absent from the result set.
            int ix = reader.GetOrdinal(name);
            if (reader.IsDBNull(ix)) return IconState.Unknown;
            // The SQL bit column is read as bool: true gives Visible and false gives Hidden.
            return reader.GetFieldValue<bool>(ix) ? IconState.Visible : IconState.Hidden;
        }

    }
}
