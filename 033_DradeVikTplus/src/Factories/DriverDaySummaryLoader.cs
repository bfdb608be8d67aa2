/*
 * Builds per-driver, per-day summaries for a date range. A single generated T-SQL batch fills
 * table variables of days and drivers, then creates one status row for each driver and day and
 * sets its flags and counters from many tables through successive updates. Each returned row
 * becomes a T. Afterwards, supplement records loaded through DriverSupplements are attached to the
 * summaries with the same date and driver. Before the batch is built, CreateCommandWrapper
 * resolves the database timezone index and can trigger a saldo recalculation on its own
 * connection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GaltaFen.DataContract.Calendar;
using System.Text;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.CommonProperties;
using DriverSupplements = DradeVik.Tplus.Queries.DriverSupplements;

namespace DradeVik.Tplus.Factories
{
    public partial class DriverDaySummaryLoader
    {
        /// <summary>
        /// The reader and the command are disposed before the supplements are loaded, so the two
        /// phases never share an open result set.
        /// </summary>
        public static List<T> Retrieve<T>(string connectionString, CalendarParams parms, bool showUtc, bool triggerDriverCalc, string lang, string timeZoneInfoId, UpdateInfo infoHandler) where T : class, IDriverDaySummary, new()
        {
            List<T> summaries = new List<T>();

            using (SqlCommandWrapper command = CreateCommandWrapper(connectionString, parms, showUtc, triggerDriverCalc, lang, timeZoneInfoId, infoHandler))
            {
                using (SqlDataReader reader = command.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T info = Create<T>(reader);
                        summaries.Add(info);
                    }
                }
            }

            // The timezone is loaded again here from the same id, so the supplement query sees the
            // same user, language and UTC settings as the main batch.
            ConnectionAndLangAndUser connAndLanUser = new ConnectionAndLangAndUser() { ConnectionString = connectionString, CurrentLangCode = lang, IxUser = parms.UserId, ShowUtc = showUtc, TimeZoneInfo = TimeUtils.LoadTimezoneInfo(timeZoneInfoId) };
            DriverSupplements dayQ = new DriverSupplements(connAndLanUser);

            dayQ.DaysSuppl.Load(parms.ListOfDriverVehicle, parms.StartDate, parms.EndDate, null);
            // Flattens every per-key collection of supplements into one list.
            var supplements = dayQ.DaysSuppl.SelectMany(x => x.Value).ToList();
            // Only supplements with a positive Id are attached. Sorting by category and then by Id
            // fixes the order in which entries are appended to each summary's lists.
            using (var supplement = supplements.Where(x => x.Id > 0).OrderBy(x => x.Type).ThenBy(x => x.Id).GetEnumerator())
            {
                while (supplement.MoveNext())
                {
                    // The batch's primary key on driver and date allows at most one summary per
                    // driver and day, so each supplement normally lands in a single summary. Every
                    // supplement scans the whole summary list.
                    foreach (var summary in summaries.Where(x => x.Date == supplement.Current.Date && x.DriverVehicle == supplement.Current.IxDriver))
                    {
                        // Work, absence and correction supplements go to three separate lists.
                        // Supplements of any other category are skipped.
                        if (supplement.Current.Type == SupplementsCategory.SupplementWork)
                        {
                            summary.ListOfAdditionalTimes.Add(new DriverDaySupplementSummary
                            {
                                Id = supplement.Current.Id,
                                Type = (int)supplement.Current.Type,
                                Code = supplement.Current.WorkCode,
                                Mode = (int)supplement.Current.WorkMode,
                                Remark = supplement.Current.Comment,
                                ShortName = supplement.Current.WorkShort,
                                Value = supplement.Current.WorkTime.ToString(),
                                ArgbColor = supplement.Current.WorkColor
                            });
                        }
                        else if (supplement.Current.Type == SupplementsCategory.SupplementAbcence)
                        {
                            summary.ListOfAbsences.Add(new DriverDaySupplementSummary
                            {
                                Id = supplement.Current.Id,
                                Type = (int)supplement.Current.Type,
                                Code = supplement.Current.AbsenceCode,
                                Mode = (int)supplement.Current.AbsenceMode,
                                Remark = supplement.Current.Comment,
                                ShortName = supplement.Current.AbsenceShort,
                                Value = supplement.Current.AbsenceTime.ToString(),
                                ArgbColor = supplement.Current.AbsenceColor

                            });
                        }
                        else if (supplement.Current.Type == SupplementsCategory.SupplementCorrection)
                        {
                            summary.ListOfSaldoCorrections.Add(new DriverDaySupplementSummary
                            {
                                Id = supplement.Current.Id,
                                Type = (int)supplement.Current.Type,
                                Code = supplement.Current.CorrectionCode,
                                Mode = (int)supplement.Current.CorrectionMode,
                                Remark = supplement.Current.CorrectionComment,
                                ShortName = supplement.Current.CorrectionShort,
                                Value = supplement.Current.CorrectionTime.ToString(),
                                ArgbColor = supplement.Current.CorrectionColor
                            });
                        }
                    }
                }
            }

            return summaries;
        }

        /// <summary>
        /// Truncates the caller's StartDate and EndDate to midnight in place, so the caller's
        /// CalendarParams is changed too.
        /// </summary>
        private static SqlCommandWrapper CreateCommandWrapper(string connectionString, CalendarParams parms, bool showUtc, bool triggerDriverCalc, string lang, string timeZoneInfoId, UpdateInfo infoHandler)
        {
            parms.StartDate = parms.StartDate.Date;
            parms.EndDate = parms.EndDate.Date;
            int dbTimezoneId;
            // This connection only serves the timezone lookup and the optional recalculation. It
            // is closed before the query command is created.
            using (SqlConnection sqlConn = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
            {
                // The returned index filters every timezone-dependent table in the batch.
                dbTimezoneId = ClientAdapter.RetreiveTimeZoneIndex(sqlConn, timeZoneInfoId, showUtc);
                // Recalculation runs only when requested and the driver list is non-empty; a null
                // list counts as empty here.
                if (triggerDriverCalc && (parms.ListOfDriverVehicle?.Count ?? 0) > 0) ClientAdapter.UpdateDBDriverListSaldo(sqlConn, parms.ListOfDriverVehicle, infoHandler, showUtc, timeZoneInfoId);
            }
            var timeZoneInfo = TimeUtils.LoadTimezoneInfo(timeZoneInfoId);
            SqlCommandWrapper commandWrapper = new DssBase(connectionString).CreateSqlCommandWrapper(BuildSql(parms, showUtc, dbTimezoneId, lang, timeZoneInfo), IsolationLevel.Unspecified);
            // Ten minutes, because the batch runs more than a dozen updates over every driver-day
            // row.
            commandWrapper.Command.CommandTimeout = 600;
            return commandWrapper;
        }

        /// <summary>
        /// Apart from the quote-escaped language code, every value (dates, driver ids, timezone
        /// index, category numbers) goes into the SQL text as a literal, not as a parameter.
        /// </summary>
        private static string BuildSql(CalendarParams parms, bool showUtc, int dbTimezoneId, string lang, TimeZoneInfo timeZoneInfo)
        {
            // A null language becomes "default", which is matched against the lang column of the
            // supplement texts join.
            if (lang == null) lang = "default";
            StringBuilder sql = new StringBuilder();
            sql.Append(@"
                    set nocount on
                    DECLARE @days TABLE (
                            date_d DATETIME UNIQUE,
                            utc_from DATETIME PRIMARY KEY,
                            utc_to DATETIME UNIQUE,
                            month_sort INT);
                    ");

            // month_sort moves by one each time the month changes: up for ascending order, down
            // otherwise. For a two-month range in descending order, the first month gets -1 and
            // the second gets -2.
            int month_sort = 0;
            int last_month = -1;

            List<string> days = new List<string>();
            // The loop runs from StartDate through EndDate inclusive, producing one VALUES row per
            // calendar day.
            for (DateTime date = parms.StartDate.Date; date <= parms.EndDate; date = date.AddDays(1))
            {
                //seq
                if (date.Month != last_month)
                {
                    month_sort += parms.Orderby == DateOrdering.DateIncrement ? 1 : -1; // not so generic!
                    last_month = date.Month;
                }


                // Each day's UTC window runs from its own midnight to the next day's midnight,
                // both converted by TimeUtils under the showUtc flag. The windows are used for the
                // event, reference and note overlaps.
                DateTime utc_from = TimeUtils.ToUtctime(date, showUtc, timeZoneInfo);
                DateTime utc_to = TimeUtils.ToUtctime(date.AddDays(1), showUtc, timeZoneInfo);
                // The "s" format writes sortable ISO text regardless of the current culture.
                days.Add($"(N'{date:s}', N'{utc_from:s}', N'{utc_to:s}', {month_sort})");
            }

            string values = "INSERT INTO @days (date_d, utc_from, utc_to, month_sort) VALUES " + string.Join(", ", days) + ";";
            sql.Append(values);

            sql.Append(@"
                    DECLARE @drivers TABLE (
						ix_driver bigint primary key,
                        driver_sort int not null unique
);
                    ");
            int driver_sort = 0;
            // driver_sort is the zero-based position in the list. A duplicate id breaks the
            // primary key or the unique constraint and fails the whole batch.
            foreach (long vehicle in parms.ListOfDriverVehicle)
            {
                sql.Append(string.Format(" INSERT INTO @drivers VALUES ({0},{1});", vehicle, driver_sort++));
            }

            // One row per driver and day, keyed on the pair. Flag columns default to 0, except
            // hasscheduledtasks, which has no default and stays null.
            sql.Append(@" 
					declare @status table 
					(
						ix_driver bigint not null
						,date_d datetime not null
						,utc_from datetime not null
						,utc_to datetime not null
                        ,driver_sort int not null
                        ,target int
                        ,driver_target int default 0
                        ,month_sort int not null
                        ,day_is_missing bit not null default 0 
						--  enum DaySymbolFlags:
						,hasstandby bit default 0
						,standbytime int default 0
						,haswork bit default 0
						,worktime int default 0
						,hasdrive bit default 0
						,drivetime int default 0
						,hascontrolactivity bit default 0
						,hastachodiscactivity bit default 0
						,hasmanualcorrections bit default 0
						,hastimaactivity bit default 0
						,hasnotes bit default 0
						,hasattestation bit default 0
						,hasfuelrefill bit default 0
						,hasexpenses bit default 0
						,hasscheduledtasks bit -- TODO
						,isstartofdownloaddata bit default 0
						,isendofdownloaddata bit default 0
						,isverified bit default 0
						,haschangessincelastverify bit default 0
--						,isbeforeemployement bit
--						,isafteremployement bit
						,isunmutabledata bit default 0
						,hastimaexception bit default 0
						,hasinfringement bit default 0
						,archive_code int default 0
						,hascardoverlap bit default 0
						,total_supplements_count int default 0
						,unakmsgs int default 0 --!!
						primary key(ix_driver,date_d)
						,unique (ix_driver, utc_from, utc_to)
    				)
		        ");
            // The cross join pairs every day with every driver. The inner join to t_drivers drops
            // ids it cannot find, so such drivers get no rows at all.
            sql.Append(@" 
					--make shure we have one entry for each driver and day 30ms (+150)
                    insert into @status (ix_driver,date_d,utc_from,utc_to
                        ,driver_sort, month_sort
                        ,driver_target
--						,isbeforeemployement
--						,isafteremployement
					)
				    select dr.ix_driver,d.date_d,d.utc_from,d.utc_to
                        ,ds.driver_sort, d.month_sort
                        ,dr.target_time
--						,case when dr.date_start > d.date_d then 1 else 0 end as isbeforeemployement
--						,case when dr.date_end < d.date_d then 1 else 0 end as isafteremployement
					from @days d
					cross join @drivers ds
                    inner join t_drivers dr on dr.ix_driver = ds.ix_driver
		        ");
            // A day counts as verified when a type-2 log entry with an acknowledge date after 1970
            // covers it. The activity update below overwrites this flag wherever an activity row
            // exists.
            sql.Append(@" 
                    update st set 
						isverified = 1 
					from @status st 
					inner join t_log lg on lg.driverid = st.ix_driver
						and lg.date_from <= st.date_d and lg.date_to >= st.date_d
					where  lg.enum_type = 2  and lg.date_ack > '19700101'
		        ");
            // A day is marked unmutable when an init record of type 2 exists in the same timezone
            // on any later day.
            sql.Append(string.Format(@" 
                    update st set
						isunmutabledata = 1
					from @status st 
					inner join  t_driver_day_activities_init ai on ai.day_date > st.date_d 
							and ai.driverid = st.ix_driver
							and ai.timezone = {0}
							and ai.init_type = 2 
		        ", dbTimezoneId));
            // Only days that have an activity row in the requested timezone get values here; the
            // others keep the defaults and a null target. Each flag tests bits of flag_info. Mask
            // 0x60000 covers two bits, so 0x20000 alone already sets haschangessincelastverify.
            // Bit 0x400 sets archive_code to 2.
            sql.Append(string.Format(@" 
                    update st set
						 hasstandby					  = case  when da.standby > 0 then 1 else 0 end
                        ,standbytime                  = da.standby
						,haswork                      =  case when da.work > 0 then 1 else 0 end
                        ,worktime                     =  da.work
						,hasdrive                     =  case when da.drive > 0 then 1 else 0 end
                        ,drivetime                    =  da.drive
						,hastachodiscactivity         =  case when (da.flag_info & 0x2) > 0 then 1 else 0 end
						,hastimaactivity              =  case when (da.flag_info & 0x4) > 0 then 1 else 0 end
						,hasmanualcorrections         =  case when (da.flag_info & 0x8) > 0 then 1 else 0 end
						,isstartofdownloaddata        =  case when (da.flag_info & 0x100) > 0 then 1 else 0 end
						,isendofdownloaddata          =  case when (da.flag_info & 0x200) > 0 then 1 else 0 end
						,isverified                   =  case when (da.flag_info & 0x10000) > 0 then 1 else 0 end
						,haschangessincelastverify    =  case when (da.flag_info & 0x60000) > 0 then 1 else 0 end
						,archive_code                 =  case when (da.flag_info & 0x400) > 0 then 2 else 0 end --gap
                        ,target                       = da.target
						,hascardoverlap               =  case when (da.flag_info & {0}) > 0 then 1 else 0 end
					from @status st 
					inner join t_driver_day_activities da on da.day_date = st.date_d --1st 1 to 1 join no group or or required
							and da.driverid = st.ix_driver
					where da.timezone = {1}
		        ", (uint)Common.Tima.ActionInfoFlag.CardOverlap, dbTimezoneId));

            // Only unacknowledged messages, with ack before 1900, whose rule has either action bit
            // count. The masked action maps 0x080000 to 1, 0x000100 to 2 and both bits to 3, and
            // the highest value per driver and day wins. Days with no such message keep 0.
            sql.Append(string.Format(@" 
                    update st set unakmsgs = msgs.unakmsg
                    from @status st 
                    inner join
	                    (select id_driver, day_date, max(case (rc.[flag_action] & 0x080100) when 0x080000 then 1 when 0x000100 then 2 when 0x080100 then 3 else 0 end) as unakmsg
	                    from t_driver_day_messages mc 
	                    inner join t_timaroules rc on rc.id = mc.id_timaroule
	                    where mc.timezone = {0} and mc.[ack] < '19000101' and (rc.[flag_action] & 0x080100) > 0
	                    group by id_driver, day_date) as msgs
                    on	msgs.id_driver = st.ix_driver and msgs.day_date = st.date_d
		        ", dbTimezoneId));
            // A type-1 vehicle supplement anywhere within the calendar day marks a fuel refill.
            sql.Append(@" 
                    update st set 
						hasfuelrefill = 1 
					from @status st 
					inner join t_vehicle_supplement vs on vs.ix_driver = st.ix_driver and vs.[date] >= st.date_d and vs.[date] < dateadd(day,1,st.date_d)
					where vs.ix_suppltype = 1
		        ");
            // archive_code can only rise. parse_state values 0, 1 and 3 map to 3, 2 maps to 5, and
            // anything else maps to 1. A day with gap code 2 and parse_state 2 becomes 5, while
            // parse_state 7 leaves it at 2. This runs after the activity update, so its start and
            // end download flags replace the bit-based ones for days with an overlapping
            // reference.
            sql.Append(@" 
                    update st set -- 320ms
						archive_code =
							case when
								 case parse_state when 0 then 3 when 1 then 3 when 2 then 5 when 3 then 3 else 1 end > archive_code
							then case parse_state when 0 then 3 when 1 then 3 when 2 then 5 when 3 then 3 else 1 end
							else archive_code end
						,isstartofdownloaddata = case when firstdtime >= st.utc_from then 1 else 0 end -- REM isstartofdownloaddata end
						,isendofdownloaddata = case when r.collection_dtime < st.utc_to then 1 else 0 end --REM isendofdownloaddata end
					from @status st 
						inner join t_actuators_ids a on st.ix_driver = a.actuator
						inner join t_references r on a.ix_identification = r.source_id
							and r.collection_dtime >= st.utc_from and r.firstdtime < st.utc_to
					where reftype = 1 
		        ");
            // Any type-1, subtype 0x0800 event inside the day's UTC window sets the
            // control-activity flag.
            sql.Append(@" 
                    update st set st.hascontrolactivity = 1
					from @status st where exists (
						select 1 from t_actuators_ids a
						inner join t_events_base e on e.actuator_id = a.id and  e.edatetime >= st.utc_from and e.edatetime < st.utc_to
						where st.ix_driver = a.actuator
						and etype = 1 and esubtype = 0x0800
					)
		        ");
            // The joins only choose which days are updated: a day needs a supplement of the three
            // categories with a base type. The subquery counts all of that day's supplements in
            // those categories, so every joined row writes the same count. The language value has
            // its quotes doubled before insertion.
            sql.Append(string.Format(@"
                    update sts set 
						sts.total_supplements_count = (select count(*) from t_driver_supplement tds where tds.ix_driver = sts.ix_driver AND tds.date_d = sts.date_d and tds.basetypeid > 0  and tds.type in ({0},{1},{2}))
					from @status sts
				    inner join t_driver_supplement s on s.ix_driver = sts.ix_driver and s.date_d = sts.date_d
						and s.value_minutes =  (select max(value_minutes) from t_driver_supplement s2 where s2.ix_driver = s.ix_driver and s2.date_d = s.date_d and s2.basetypeid > 0  and s2.type in ({3},{4},{5}))
                        and s.basetypeid > 0  and s.type in ({6},{7},{8})
					left outer join t_supplement_texts st on st.baseid = s.basetypeid and st.lang = '{9}' 
					inner join t_supplement_base_types sb on sb.id = s.basetypeid
				    where s.basetypeid > 0  and s.type in ({10},{11},{12})
		        ", (int)SupplementsCategory.SupplementWork, (int)SupplementsCategory.SupplementAbcence, (int)SupplementsCategory.SupplementCorrection
        , (int)SupplementsCategory.SupplementWork, (int)SupplementsCategory.SupplementAbcence, (int)SupplementsCategory.SupplementCorrection
        , (int)SupplementsCategory.SupplementWork, (int)SupplementsCategory.SupplementAbcence, (int)SupplementsCategory.SupplementCorrection
        , lang.Replace("'", "''")
        , (int)SupplementsCategory.SupplementWork, (int)SupplementsCategory.SupplementAbcence, (int)SupplementsCategory.SupplementCorrection));
            // Types 3 and 6 set hasexpenses. Any supplement with non-empty remarks sets hasnotes,
            // and driver notes can also set it further down.
            sql.Append(@" 
                    update sts set 
						 sts.hasexpenses = 1
					from @status sts
				    inner join t_driver_supplement s on s.ix_driver = sts.ix_driver and s.date_d = sts.date_d
						and s.value_minutes =  (select max(value_minutes) from t_driver_supplement s2 where s2.ix_driver = s.ix_driver and s2.date_d = s.date_d and s2.type in (3,6))
                        and s.type in (3,6)
				    where s.type in (3,6) -- 3 expenses, 6 supplwages

                    update sts set 
						 sts.hasnotes = 1
					from @status sts
				    inner join t_driver_supplement s on s.ix_driver = sts.ix_driver and s.date_d = sts.date_d
				    where s.remarks is not null and len(s.remarks) > 0
		        ");
            // An attestation must match the calendar date exactly.
            sql.Append(@" 
--create index ix_atteststion on t_attestations(ix_driver, date_attest) --without: 2993ms
                    update st set
						 st.hasattestation = 1
					from @status st
				    inner join t_attestations a on a.ix_driver = st.ix_driver and a.date_attest = st.date_d
		        ");
            // A note sets hasnotes when it overlaps the day's UTC window; both bounds are
            // inclusive.
            sql.Append(@" 
                    update st set
						 st.hasnotes = 1
					from @status st
				    inner join t_driver_notes note on note.driverid = st.ix_driver and note.enddate >= st.utc_from and note.startdate <= st.utc_to
		        ");
            // Only exceptions of enum_type 1 on the exact date count.
            sql.Append(@" 
                    update st set
						 st.hastimaexception = 1
					from @status st
					inner join t_timadayexceptions a on a.id_driver = st.ix_driver and a.[day] = st.date_d
				    where a.enum_type = 1 --DayOfWeek
		        ");
            // An infringement counts when it overlaps the calendar day, from midnight up to the
            // next midnight, with both bounds exclusive.
            sql.Append(@" 
                    update st set
						 st.hasinfringement = 1
					from @status st where exists(
						select 1 from t_infri_sets ise 
						inner join t_infri_store ist on ist.set_id = ise.id
					where ise.driver_id = st.ix_driver
						and ist.infri_start < DATEADD(day,1,st.date_d) AND ist.infri_end > st.date_d
					)
		        ");
            sql.Append(@" 
                    select * from @status
                    order by driver_sort, month_sort, date_d
		        ");

            // desc applies only to date_d, so driver and month still sort ascending. The negative
            // month_sort values then put later months first, with days reversed inside each month.
            if (parms.Orderby == DateOrdering.DateDecrement)
                sql.Append(@"  desc
                ");

            return sql.ToString();
        }

        /// <summary>
        /// Maps a nullable bit column by name: null gives Unknown, true gives Visible and false
        /// gives Hidden. For example, hasscheduledtasks, which is never set, always yields Unknown.
        /// </summary>
        private static IconState GetIconState(string name, SqlDataReader reader)
        {
            int ix = reader.GetOrdinal(name);
            return reader.IsDBNull(ix) ? IconState.Unknown : reader.GetFieldValue<bool>(ix) ? IconState.Visible : IconState.Hidden;
        }
    }
}
