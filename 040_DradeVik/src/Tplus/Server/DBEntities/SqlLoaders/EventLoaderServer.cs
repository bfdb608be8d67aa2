namespace Tplus.Server.DBEntities.SqlLoaders
{
    using System.Data.SqlClient;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using System.Text;
    using DradeVik.Tplus.Entities;
    using DradeVik.Tplus.Entities.Interfaces;
    using DradeVik.Tplus.Data;
    using DradeVik.Tplus.Common.Tima;
    using DradeVik.Tplus.Server;
    using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
    using ActivityDetailFlags = GaltaFen.DataContract.TachoGroups.ActivityDetailFlags;

    public static class EventLoaderServer
    {
        /// <summary>
        /// Event type list for "etype not in (...)" clauses, holding only the automatic-correction
        /// type. Because it is plain digits it can be spliced into SQL text directly, and it is
        /// computed once when the class is first used.
        /// </summary>
        private static readonly string EXCLUDEEVENTTYPES = ((ushort) EventTypes.AutomaticCorrection).ToString();
        /// <summary>
        /// Same exclusion as EXCLUDEEVENTTYPES plus the vehicle type, for queries that must ignore
        /// vehicle-unit events. The values are joined with commas without spaces, so the result
        /// reads as a valid SQL IN list.
        /// </summary>
        private static readonly string EXCLUDEEVENTTYPESNOVEHICLE = ((ushort) EventTypes.AutomaticCorrection).ToString() + "," + ((ushort)EventTypes.Vehicle).ToString();

        /// <summary>
        /// Subtypes that LoadDriverEvents reads and that LoadActionInfoFlags treats as activity
        /// changes: drive, work, standby and pause in their ferry, previous-country, manual and
        /// detected forms, plus first and last vehicle use, card insertion and withdrawal in both
        /// slots, activity change, deleted stamp, and the begin/end markers. The last item has no
        /// trailing comma, so anything added must keep that shape.
        /// </summary>
        private static readonly string ACTIVITYEVENTS = ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.DriverDrive).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryDrive).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityFerryDrive).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryDriveFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualDriveFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.DriverWork).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryWork).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityFerryWork).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryWorkFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualWorkFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualWork).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.DriverStandby).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryStandby).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityFerryStandby).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryStandbyFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualStandby).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualStandbyFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.DriverPause).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryPause).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityFerryPause).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityPreviousCountryPauseFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualPause).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualPauseFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualPauseDetected).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualDriveDetected).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualWorkDetected).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualStandbyDetected).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualPauseDetectedFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualDriveDetectedFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualWorkDetectedFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualStandbyDetectedFerry).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.VehicleLastUse).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.VehicleFirstUse).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.CardWithdrawalSlot1).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.CardWithdrawalSlot2).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.CardInsertionSlot1).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.CardInsertionSlot2).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityChange).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityDeletedStamp).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ControlDeviceNotRequiredBegin).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.ControlDeviceNotRequiredEnd).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.FerryTrainPassageBegin).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.FerryTrainPassageEnd).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.OtherConditionBegin).ToString() + ","
                                                + ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.OtherConditionEnd).ToString();

        /// <summary>
        /// ACTIVITYEVENTS with the regulator-deletion timestamp subtype put in front. The "changed
        /// since stamp" queries use this wider list, so a regulator deletion also counts as a
        /// change, while the event load itself does not read those rows.
        /// </summary>
        private static readonly string AFFECTINGEVENTS = ((ushort)GaltaFen.DataContract.TachoGroups.EventSubtypes.TimestampOfDeletionByRegulator).ToString() + ","
                                                + ACTIVITYEVENTS;

        internal static byte[] GetDbStamp(SqlConnection sqlc)
        {
            // string.Format is called with no arguments here and only returns the literal query
            // text.
            SqlCommand cmd = new SqlCommand(string.Format("select @@dbts"), sqlc);
            return (byte[])cmd.ExecuteScalar();
        }

        /// <summary>
        /// Returns the newest stamp from t_db_version rows whose version, compared through
        /// dbo.f_sortable_version, is at or below the literal in the query and whose update is less
        /// than two years old. When no row qualifies, max() yields NULL and null is the value
        /// handed to Def for that case. The optional transaction lets this query run inside the
        /// caller's open transaction.
        /// </summary>
        public static byte[] GetVuStampToSkip(SqlConnection sqlc, SqlTransaction tran = null)
        {
            var cmd = new SqlCommand("select max(stamp) from t_db_version where dbo.f_sortable_version(current_ver) <= dbo.f_sortable_version('1.28.8.0') and updated > DATEADD(year,-2,GETDATE())", sqlc, tran);
            return cmd.ExecuteScalar().Def<byte[]>(null);
        }

        /// <summary>
        /// Returns one row per driver that needs its day data recalculated, with the stamp, tariff
        /// and balance columns the calculation starts from. cond is inserted as text and must begin
        /// with WHERE, because the query adds "AND (...)" straight after it. schema is glued
        /// directly to each table name, so it must end with its separator or be empty.
        /// </summary>
        internal static DataTable PreUpdateCheck(SqlConnection sqlc, DBTimeZone dbtz, String cond, String schema = "")
        {
            DataSet dsResult = new DataSet();
            SqlCommand cmd = new SqlCommand();
            
            if (cond == null)
            {
                // With no condition, all drivers matching these active, linked, user-0 filters are
                // checked.
                cond = " WHERE ix_user = 0 AND is_activ = 1 AND link_access = -1 ";
            }
            else if (cond.StartsWith(" where ix_user = 0 and ix_driver in "))
            {
                // A caller's explicit id list is rebuilt as SQL parameters. Only the first '(' and
                // the first ')' are used, so the list must be the only bracketed part of the
                // condition.
                int start = cond.IndexOf('(');
                int end = cond.IndexOf(')');
                if (start >= 0 && end >= 0 && end > start)
                {
                    // Example: " where ix_user = 0 and ix_driver in (12, 7)" yields "12" and " 7".
                    // long.TryParse accepts the leading space, so both parse and the condition
                    // becomes "... in (@driverId0,@driverId1)".
                    string[] ids = cond.Substring(start+1,end-start-1).Split(new char[]{','});
                    long[] imds = new long[ids.Length];
                    // If any id fails to parse, the loop stops and no parameters are added, so the
                    // caller's condition text is used unchanged.
                    bool allConvertedToleft = true;
                    for (int i = 0; i < imds.Length; i++)
                    {
                        long imd;
                        if (long.TryParse(ids[i], out imd))
                        {
                            imds[i] = imd;
                        }
                        else
                        {
                            allConvertedToleft = false;
                            break;
                        }
                    }
                    // The parameter rewrite applies only to lists shorter than 1000 ids; longer
                    // lists keep their literal text.
                    if (allConvertedToleft && imds.Length < 1000)
                    {
                        string[] driverIds = new string[imds.Length];
                        for (int i = 0; i < imds.Length; i++)
                        {
                            SqlParameter inParm = new SqlParameter("@driverId" + i, SqlDbType.BigInt);
                            //BT5723 send as parameter to fix the sorting of the result (qiven list will be sorted here in database)
                            inParm.Value = imds[i];
                            cmd.Parameters.Add(inParm);
                            driverIds[i] = inParm.ParameterName;
                        }
                        cond = " where ix_user = 0 and ix_driver in (" + String.Join(",", driverIds) + ")";
                    }
                }
            }

            // {0} is the driver condition, {1} the excluded event types, {2} the schema prefix and
            // {3} the change-relevant subtypes. A driver qualifies when its status row is absent
            // or when its inherited stamp, or the stamp of any listed source, is newer than the
            // status row's to_stamp.
            string cmdtext = string.Format(@"
                SELECT DISTINCT
                    d.ix_driver,
                    d.stamp,
                    d.inh_stamp,
                    d.date_start,
                    d.date_end,
                    d.saldo_law,
                    d.start_calculation,
                    d.target_time,
                    d.saldo_intern,
                    d.saldo_vacation,
                    d.inh_tariffmodel

                FROM {2}v_drivers_tree d 
                    LEFT OUTER JOIN {2}t_driver_day_activity_status s on s.id_driver = d.ix_driver AND s.timezone = @timezone AND s.updated >= @referenceDate

                {0} AND (s.to_stamp IS NULL
                    OR d.inh_stamp > s.to_stamp
                    OR EXISTS (SELECT * FROM {2}t_events e INNER JOIN {2}t_actuators_ids a ON e.actuator_id = a.id WHERE a.actuator = d.ix_driver
                                AND e.etype NOT IN ({1}) AND e.esubtype IN ({3})
                                AND e.stamp > s.to_stamp)
                    --in the driver supplement, ignore system entries 
                    OR exists (SELECT * FROM {2}t_driver_supplement ds WHERE ds.ix_driver = d.ix_driver AND is_system_entry = 0 AND ds.stamp > s.to_stamp)
                    OR exists (SELECT * FROM {2}t_tima_history th WHERE th.id_timamodel = d.inh_id_timamodel AND th.stamp > s.to_stamp)
                    OR exists (SELECT * FROM {2}t_timadayexceptions td WHERE td.id_driver = d.ix_driver AND td.stamp > s.to_stamp)
                    OR exists (SELECT * FROM {2}t_timarouleexceptions tr WHERE tr.id_driver = d.ix_driver AND tr.stamp > s.to_stamp)
                    OR exists (SELECT * FROM {2}t_tariff_history tt WHERE tt.tariffmodelid = d.inh_tariffmodel AND tt.stamp > s.to_stamp)
                    OR exists (SELECT 1 FROM {2}t_drivers_to_update du WHERE du.ix_driver = d.ix_driver AND du.stamp > s.to_stamp))
            ", cond, EXCLUDEEVENTTYPES, schema, AFFECTINGEVENTS);

            // Parameters from the id rewrite above were already added to this same command, so it
            // is filled in here instead of being created again.
            cmd.Connection = sqlc;
            cmd.CommandText = cmdtext;

            // The status table keeps one row per driver and time zone, so the join must match the
            // caller's zone index.
            SqlParameter time_zone_sql_param = new SqlParameter("@timezone", System.Data.SqlDbType.Int);
            time_zone_sql_param.Value = dbtz.TzIndex;
            cmd.Parameters.Add(time_zone_sql_param);

            // Because the join also requires s.updated >= today, a status row last updated before
            // today drops out of the join. s.to_stamp is then NULL and that driver is always
            // returned.
            SqlParameter ref_date_sql_param = new SqlParameter("@referenceDate", System.Data.SqlDbType.DateTime);
            ref_date_sql_param.Value = DateTime.Today;
            cmd.Parameters.Add(ref_date_sql_param);

            SqlDataAdapter daImd = new SqlDataAdapter(cmd);
            // The query checks several tables for every driver, so the timeout is set well above
            // the 30-second default.
            daImd.SelectCommand.CommandTimeout = 1200; //20 min
            daImd.Fill(dsResult);

            // Fill puts the single result set into the first table, which is returned without its
            // DataSet.
            return dsResult.Tables[0];
        }

        /// <summary>
        /// True when the settings row for user 2, section Global_ProgOptions and name
        /// programOptions has a value that contains the pattern's text anywhere, because LIKE with
        /// % on both ends matches any substring. If no such row exists, false.
        /// </summary>
        internal static bool GetInhibitMirroringOption(SqlConnection sqlc, String schema = "")
        {
            var cmdtext = string.Format(@"
                if exists (select 1 from {0}t_settings where ix_user = @user and section = @section and name = @name and value like @value)
                    select 1;
                else
                    select 0;
			", schema);

            var cmd = new SqlCommand(cmdtext, sqlc);
            cmd.CommandTimeout = 300;

            cmd.Parameters.AddWithValue("@user", 2);
            cmd.Parameters.AddWithValue("@section", "Global_ProgOptions");
            cmd.Parameters.AddWithValue("@name", "programOptions");
            cmd.Parameters.AddWithValue("@value", "%10001%");

            // The batch always selects 1 or 0; Def(0) covers an empty result, and the int cast
            // matches the integer literal SQL Server returns.
            return (int)cmd.ExecuteScalar().Def(0) == 1;
        }

        /// <summary>
        /// Returns one row per calendar day from 'from' through the day after 'to', each with a
        /// flag built by adding ActionInfoFlag values that describe the day's imports, data
        /// problems and changes made after the day's log stamp. The table's primary key is set to
        /// the date column so callers can look up a day with Rows.Find.
        /// </summary>
        internal static DataSet LoadActionInfoFlags(SqlConnection sqlc, long actuator, DateTime from, DateTime to)
        {
            // Values are formatted into the text rather than passed as parameters: {1} and {2} are
            // the day range as yyyyMMdd, {3} the actuator, {4} to {10} the flag values, {11} the
            // excluded types, {12} the UTC start and {13} the activity subtypes. Each #days row
            // pairs a local day with a 24-hour UTC window that starts at the UTC form of from.Date
            // and moves forward one day at a time.
            var cmdtext = @"
                set nocount on
                DECLARE @day DATETIME; 
                DECLARE @from DATETIME; 
                DECLARE @to DATETIME; 
                SET @day = N'{1}'
                SET @from = N'{12}'
                SET @to = dateadd(dd,1,@from)
                CREATE TABLE #days (
	                date_d DATETIME PRIMARY KEY
	                ,utc_from DATETIME
	                ,utc_to DATETIME
                 	,log_stamp binary(8)
               );
                WHILE @day <= N'{2}'
                BEGIN
                    INSERT INTO #days VALUES (@day,@from,@to,0x0000000000000000);
                    SET @day = dateadd(dd,1,@day) 
                    SET @from = @to;
                    SET @to = dateadd(dd,1,@to) 
                END
                update #days set log_stamp = (select max(lg.to_stamp) from t_log lg where lg.driverid = {3} and lg.date_from <= date_d and lg.date_to >= date_d and lg.enum_type = 2)
				select dd.date_d,
	            (select case coalesce(max(r.parse_state),0) when 2 then {4} when 0 then 0x00 else {5} end 
		                + case when max(r.firstdtime) >= dd.utc_from then {6} else 0 end
		                + case when min(r.collection_dtime) <  dd.utc_to then {7} else 0 end
	                 from t_references r where r.collection_dtime >= dd.utc_from and r.firstdtime < dd.utc_to
			                and reftype = 1 and r.source_id in (select a.ix_identification from t_actuators_ids a where a.actuator = {3}))
	                + case when dd.log_stamp > 0x0000000000000000 then {8} else 0 end
	                + case when exists (select * from t_events  e where  e.actuator_id in (select a.id from t_actuators_ids a where a.actuator = {3})  
			                and e.edatetime >= dd.utc_from and e.edatetime < dd.utc_to 
			                 and e.etype not in ({11}) and e.stamp > dd.log_stamp and e.esubtype in ({13}))
		                then {9} else 0 end
                    + case when exists (select * from t_driver_supplement s where s.ix_driver = {3} and s.date_d >= dd.date_d  and s.date_d < dateadd(dd,1,dd.date_d)
								                and s.stamp > dd.log_stamp)
		                then {10} else 0 end
                as flag
                from #days dd 
                group by dd.date_d,dd.utc_from,dd.utc_to,dd.log_stamp
                order by dd.date_d
                drop table #days
                set nocount on
				";

            // Example: from = day 1 and to = day 3 gives @day running from day 1 through day 4, so
            // four rows are returned. Each row's window starts where the previous one ended.
            cmdtext = string.Format(cmdtext, "",
                from.ToString("yyyyMMdd"),
                to.AddDays(1).ToString("yyyyMMdd"),
                actuator,
                ((int)ActionInfoFlag.Imported).ToString("d"),
                ((int)ActionInfoFlag.CorruptedData).ToString("d"),
                ((int)ActionInfoFlag.UnknownSourceType).ToString("d"),
                ((int)ActionInfoFlag.ExtraData).ToString("d"),
                ((int)ActionInfoFlag.ModifiedLog).ToString("d"),
                ((int)ActionInfoFlag.CorrectedData).ToString("d"),
                ((int)ActionInfoFlag.ModifiedSupplement).ToString("d"),
                EXCLUDEEVENTTYPESNOVEHICLE,
                from.Date.ToUniversalTime().ToString("s"),
                ACTIVITYEVENTS);

            // The batch builds and drops a temp table, so it must run as one command text on this
            // connection; set nocount on keeps the row counts of the inserts and update from
            // appearing as extra results ahead of the select.
            var daActions = new SqlDataAdapter(cmdtext, sqlc);
            var dsResult = new DataSet();
            daActions.Fill(dsResult);
            // The first column is date_d, and it is unique because #days declares it as the
            // primary key.
            dsResult.Tables[0].PrimaryKey = new DataColumn[] { dsResult.Tables[0].Columns[0] };


            return dsResult;
        }

        /// <summary>
        /// Earliest event at or after afterDate that is neither an automatic correction nor a
        /// vehicle event, has a change-relevant subtype, belongs to the driver's identifications
        /// and was written after the given stamp. stamp is sent as binary(8) so the comparison
        /// works against rowversion values. If nothing matches, DateTime.MaxValue is the value
        /// handed to Def.
        /// </summary>
        internal static DateTime GetOldestModifiedNonVehicleEventDate(SqlConnection sqlc, long ix_driver, DateTime afterDate, byte[] stamp, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
					select min(e.edatetime) from {0}t_events e 
						inner join {0}t_actuators_ids a on e.actuator_id = a.id
						where e.edatetime >= @edatetime and e.etype not in ({1}) and e.esubtype in ({2})
						and a.actuator = @actuator and e.stamp > @stamp
			", schema, EXCLUDEEVENTTYPESNOVEHICLE, AFFECTINGEVENTS), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = stamp;
            cmd.Parameters.AddWithValue("@edatetime", afterDate);
            cmd.Parameters.AddWithValue("@actuator", ix_driver);

            return cmd.ExecuteScalar().Def(DateTime.MaxValue);
        }
        
        /// <summary>
        /// Like GetOldestModifiedNonVehicleEventDate, but vehicle events count too and the date
        /// bound is strict: an event exactly at afterDate is not returned.
        /// </summary>
        internal static DateTime GetOldestModifiedEventDate(SqlConnection sqlc, long ix_driver, DateTime afterDate, byte[] stamp, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
					select min(e.edatetime) from {0}t_events e 
						inner join {0}t_actuators_ids a on e.actuator_id = a.id
						where e.etype not in ({1}) and e.esubtype in ({2})
						and a.actuator = @actuator and e.edatetime > @edatetime
                        and e.stamp > @stamp;
			", schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = stamp;
            cmd.Parameters.AddWithValue("@edatetime", afterDate);
            cmd.Parameters.AddWithValue("@actuator", ix_driver);

            return cmd.ExecuteScalar().Def(DateTime.MaxValue);
        }

        /// <summary>
        /// Latest changed event, written after the stamp, on or before the start of max_date's day.
        /// Example: max_date at 14:30 gives a cut-off of 00:00 that day, so later events on that
        /// day are left out. DateTime.MinValue is the value handed to Def when nothing matches.
        /// </summary>
        internal static DateTime GetLastModifiedEventDate(SqlConnection sqlc, long ix_driver, byte[] stamp, DateTime max_date, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
					select max(e.edatetime) from {0}t_events e 
						inner join {0}t_actuators_ids a on e.actuator_id = a.id
						where  e.etype not in ({1}) and e.esubtype in ({2}) and a.actuator = @actuator and e.stamp > @stamp and e.edatetime <= @edatetime
			", schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = stamp;
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@edatetime", max_date.Date);

            return cmd.ExecuteScalar().Def(DateTime.MinValue);
        }

        /// <summary>
        /// Earliest change-relevant event for the driver from the start of start_date's day,
        /// regardless of stamp, with DateTime.MaxValue handed to Def when there is none.
        /// </summary>
        internal static DateTime GetFirstEventAfterDate(SqlConnection sqlc, long ix_driver, DateTime start_date, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
				select min(e.edatetime) from {0}t_events e 
					inner join {0}t_actuators_ids a on e.actuator_id = a.id
					where e.etype not in ({1}) and e.esubtype in ({2})  
					and a.actuator = @actuator and e.edatetime >= @edatetime
			", schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@edatetime", start_date.Date);

            return cmd.ExecuteScalar().Def(DateTime.MaxValue);
        }

        /// <summary>
        /// Latest change-relevant event from the start of start_date's day to the start of
        /// max_date's day, both ends included. With no match the result is start_date.Date, so the
        /// return value is never earlier than the window start.
        /// </summary>
        internal static DateTime GetLastEventDate(SqlConnection sqlc, long ix_driver, DateTime start_date, DateTime max_date, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
				select max(e.edatetime) from {0}t_events e 
					inner join {0}t_actuators_ids a on e.actuator_id = a.id
					where e.etype not in ({1}) and e.esubtype in ({2})  
					and a.actuator = @actuator and e.edatetime >= @start_date and e.edatetime <= @max_date
			", schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@start_date", start_date.Date);
            cmd.Parameters.AddWithValue("@max_date", max_date.Date);

            return cmd.ExecuteScalar().Def(start_date.Date);
        }

        

        /// <summary>
        /// Latest lastdtime among type-1 references from any identification of the driver. 1
        /// January 1970 is the value handed to Def when the driver has none. The extra ix_driver
        /// format argument has no placeholder and does not change the text.
        /// </summary>
        internal static DateTime GetLastCardDownloadDate(SqlConnection sqlc, long ix_driver, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
                select max(r.lastdtime) from  {0}t_references r
                    inner join {0}t_actuators_ids a on r.source_id = a.ix_identification
                    where r.reftype = 1 and a.actuator = @actuator
			", schema, ix_driver ), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@actuator", ix_driver);

            return cmd.ExecuteScalar().Def(new DateTime(1970, 1, 1));
        }

        /// <summary>
        /// Latest day in t_driver_day_activities whose flag_info has the 0x40 bit set. Null is
        /// handed to Def when no day has that bit set, so callers must handle a missing value.
        /// </summary>
        internal static DateTime? GetLastComputedCardDownloadDate(SqlConnection sqlc, long ix_driver, String schema = "")
        {
            var cmd = new SqlCommand(string.Format(@"
                select max(day_date) from {0}t_driver_day_activities 
                    where driverid = @driverid and flag_info & 0x40 = 0x40
			", schema,ix_driver), sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@driverid", ix_driver);

            return cmd.ExecuteScalar().Def<DateTime?>(null);
        }

        /// <summary>
        /// Maps each day to the value of its first subtype-0x0900 event in the window from
        /// from.Date up to the start of the day after 'to'. Example: to at 10:00 on day 5 gives an
        /// upper bound of 00:00 on day 6, so all of day 5 is included.
        /// </summary>
        internal static Dictionary<DateTime, int> GetDistances(SqlConnection sqlc, long ix_driver, DateTime from, DateTime to)
        {
            var cmdtext = @"
                select e.edatetime, v.value from t_events_base e
	                inner join t_event_values v on v.event_id = e.ix_event
                where e.esubtype = 0x0900 
	                and e.actuator_id in (select a.id from t_actuators_ids a where a.actuator = @driverid)
	                and e.edatetime >= @from and e.edatetime < @to;
			";

            Dictionary<DateTime, int> distances = new Dictionary<DateTime, int>();
            using (SqlCommand cmd = new SqlCommand(cmdtext, sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", ix_driver);
                cmd.Parameters.AddWithValue("@from", from.Date);
                // The query has no ORDER BY, so when a day has several matching rows, the one that
                // is kept depends on the order the server returns them in.
                cmd.Parameters.AddWithValue("@to", to.AddDays(1).Date);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var date = reader.GetDateTime(0).Date;
                        // Only the first value per date is stored, so a second row on the same day
                        // is skipped instead of making Dictionary.Add throw.
                        if (!distances.ContainsKey(date))
                            distances.Add(date, Int32.Parse(reader.GetString(1)));
                    }
                }
            }

            return distances;
        }

        /// <summary>
        /// Finds the newest subtype-0x0901 event in the same window that no later 0x0900 event on
        /// the same identification follows. It returns that event's day and sets distance to its
        /// value. With no match it returns DateTime.MaxValue and distance stays 0.
        /// </summary>
        internal static DateTime GetLastPartialDistance(SqlConnection sqlc, long ix_driver, DateTime from, DateTime to, out int distance)
        {
            var cmdtext = @"
                select top(1) e.edatetime, v.value from t_events_base e
	                inner join t_event_values v on v.event_id = e.ix_event
                where esubtype = 0x0901
	                and not exists ((select 1 from t_events_base e2 where e2.esubtype = 0x0900 and e2.actuator_id = e.actuator_id and e2.edatetime > e.edatetime))
	                and actuator_id in (select a.id from t_actuators_ids a where a.actuator = @driverid)
	                and edatetime >= @from and edatetime < @to
	                order by e.edatetime desc
			";


            var lastPartialMaxDate = DateTime.MaxValue;
            using (SqlCommand cmd = new SqlCommand(cmdtext, sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", ix_driver);
                cmd.Parameters.AddWithValue("@from", from.Date);
                cmd.Parameters.AddWithValue("@to", to.AddDays(1).Date);
                // distance is set before the query runs so the out parameter has a value even when
                // no row is read.
                distance = 0;

                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        lastPartialMaxDate = ((DateTime)reader[0]).Date;
                        // The stored value is text, and Int32.Parse throws if it is not a whole
                        // number.
                        distance = Int32.Parse(reader.GetString(1));
                    }
                }
            }

            return lastPartialMaxDate;
        }

        /// <summary>
        /// True when the driver has any subtype-0x0900 event before the start of from's day. The
        /// batch always selects 1 or 0.
        /// </summary>
        internal static bool HasDistanceBefore(SqlConnection sqlc, long ix_driver, DateTime from)
        {
            var cmdtext = @"
                if exists (select 1 from t_events_base where esubtype = 0x0900 
		                and actuator_id  in (select a.id from t_actuators_ids a where a.actuator = @driverid) and edatetime < @from)
	                select 1 else select 0
			";

            using (SqlCommand cmd = new SqlCommand(cmdtext, sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", ix_driver);
                cmd.Parameters.AddWithValue("@from", from.Date);
                var count = cmd.ExecuteScalar().Def(0);

                return count > 0;
            }
        }


        /// <summary>
        /// Returns the latest subtype-0x2201 event of type 1 or 2 before the start of startDate's
        /// day. It returns null if there is none, or if a later event of subtype 0x2202, 3 or 1281
        /// appears before that start. A 1281 event at exactly 23:59:59 does not cancel it.
        /// </summary>
        public static DateTime? GetOutOfScopeStart(SqlConnection sqlc, long ix_driver, DateTime startDate)
        {
            // string.Format is called with no arguments here, so the text is used unchanged.
            var cmdtext = string.Format(@"
                    declare @out_on datetime
			        set @out_on = (select max(e.edatetime)
					        FROM  t_events e 
					        INNER JOIN t_actuators_ids ai ON e.actuator_id = ai.id
					        WHERE e.esubtype in (0x2201)
										        and e.etype in (1,2)
										        and ai.actuator=@actuator
										        and e.edatetime < @start_date
					        )
			        if(@out_on is not null)
			        begin
				        if exists( select 1 from  t_events e 
						        INNER JOIN t_actuators_ids ai ON e.actuator_id = ai.id
						        WHERE e.esubtype in (0x2202,3,1281)
															        and e.etype in (1,2)
															        and not (e.esubtype = 1281 and datepart(hour,e.edatetime) = 23 
																        and datepart(minute,e.edatetime) = 59 and datepart(second,e.edatetime) = 59 )
															        and e.edatetime > @out_on
															        and ai.actuator=@actuator
															        and e.edatetime < @start_date
						        )
				        select null
				        else
				        select @out_on
			        end
			        else
				        select  @out_on
                    ");

            var cmd = new SqlCommand(cmdtext, sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@start_date", startDate.Date);

            // NULL comes back as DBNull, and the 'as' cast turns it into a null DateTime?.
            var val = cmd.ExecuteScalar();
            return val as DateTime?;
        }


        /// <summary>
        /// Loads the driver's activity-relevant events between start and end in the fixed sort
        /// order of GetLoadDriverEventsSql and returns them as Event objects. VU rows can be
        /// narrowed by a stamp and a start time. A closing pause may be appended, and manual
        /// entries overlapped by a newer card may have their subtypes rewritten.
        /// </summary>
        internal static List<Event> LoadDriverEvents(
              SqlConnection sqlc
            , long driverId
            , DateTime start
            , DateTime end
            , DateTime? loadVuFrom
            , byte[] firstNoErrorVuEventStamp
            , Boolean forShift = false
            , bool ignoreOverlappedManualEntries = true)
        {
            // The latest stored event from start's day up to two days ahead, used after the read
            // to decide whether a closing pause is needed.
            var maxPureShiftDate = EventLoaderServer.GetLastEventDate(sqlc, driverId, start, DateTime.Now.AddDays(2));

            // The SQL text mentions @stamp and @load_vu_from only under the same conditions used
            // below to add them, so those checks must stay the same in both places.
            var sql = GetLoadDriverEventsSql(start, end, loadVuFrom, firstNoErrorVuEventStamp, forShift);

            // The capacity guess is one event per hour of the range; it only sizes the list.
            var events_end = new List<Event>((int)((end - start).TotalHours));

            using (var cmd = sqlc.CreateCommand())
            {
                // Ten minutes, written as a TimeSpan converted to seconds.
                cmd.CommandTimeout = (int)new TimeSpan(0, 10, 0).TotalSeconds; //10 min
                cmd.CommandText = sql;
                if (firstNoErrorVuEventStamp != null && firstNoErrorVuEventStamp.Length > 0)
                {
                    cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = firstNoErrorVuEventStamp;
                }
                if (loadVuFrom.HasValue)
                    cmd.Parameters.AddWithValue("@load_vu_from", loadVuFrom.Value);


                cmd.Parameters.AddWithValue("@actuator", driverId);
                cmd.Parameters.AddWithValue("@start", start);
                cmd.Parameters.AddWithValue("@end", end);

                // laststop holds the corrected time of the most recent deleted-activity stamp, so
                // a following activity change at that exact time can be dropped.
                Event lastev = null;
                DateTime laststop = DateTime.MinValue;
                // Collects each distinct actuator id seen (key and value are equal) for the
                // card-overlap pass.
                Dictionary<int, int> actuatorIdsDictionary = new Dictionary<int, int>();

                using (var rd = cmd.ExecuteReader())
                {
                    var iDriverEvent_subType = rd.GetOrdinal("esubtype");
                    var iDriverEvent_eventDateTime = rd.GetOrdinal("edatetime");
                    // The activity column exists only in the shift query, so its ordinal is looked
                    // up only then.
                    var iDriverEvent_flag_actviity = (forShift) ? rd.GetOrdinal("activity") : -1;
                    var iDriverEvent_actuator_id = rd.GetOrdinal("actuator_id");
                    var iDriverEvent_eventsource_id = rd.GetOrdinal("eventsource_id");
                    var iDriverEvent_etype = rd.GetOrdinal("etype");
                    var iDriverEvent_Ix_Event = rd.GetOrdinal("ix_event");
                    var iDriverEvent_IsVehicleExternal = rd.GetOrdinal("is_vehicle_external");


                    while (rd.Read())
                    {
                        // esubtype is read as a signed short and reinterpreted as ushort, so
                        // subtype codes above 0x7FFF map back to their unsigned value.
                        EventSubtypes t = (EventSubtypes)(ushort)rd.GetInt16(iDriverEvent_subType);
                        // Stored times are treated as UTC, and the kind is set so later
                        // comparisons and conversions treat them as UTC.
                        DateTime d = DateTime.SpecifyKind((DateTime)rd.GetDateTime(iDriverEvent_eventDateTime), DateTimeKind.Utc);

                        d = DradeVik.Tplus.EventBase.GetCorrectedTimeForActivityEvent(t, d);

                        // The query sorts deleted stamps ahead of other events at the same time,
                        // so the stamp is always read before the activity change it cancels. The
                        // stamp itself is not returned.
                        if (t == EventSubtypes.ActivityDeletedStamp)
                        {
                            laststop = d;
                            continue;
                        }
                        else
                            if (t == EventSubtypes.ActivityChange && d == laststop)
                              continue; //ignore

                        // In shift mode, an event whose detail flags carry the manual marker
                        // becomes shift standby if it was an activity change and shift work
                        // otherwise. Any other activity change becomes a shift pause unless its
                        // flag equals TypeObvailleManualFlag exactly.
                        ActivityDetailFlags flag;
                        if (forShift)
                        {
                            flag = (ActivityDetailFlags)rd.GetInt32(iDriverEvent_flag_actviity);
                            if ((flag & ActivityDetailFlags.TypeManualMarker) > 0)
                            {
                                if (t == EventSubtypes.ActivityChange)
                                    t = EventSubtypes.ActivityShiftStandby;
                                else
                                    t = EventSubtypes.ActivityShiftWork;
                            }
                            else if (flag != ActivityDetailFlags.TypeObvailleManualFlag && t == EventSubtypes.ActivityChange)
                            {
                                t = EventSubtypes.ActivityShiftPause;
                            }
                        }

                        // Events with several card identifications are collected here so that
                        // overlaps between those cards can be resolved after the read.
                        var actuatorId = rd.GetInt32(iDriverEvent_actuator_id);

                        int actuatorIdOut;
                        if (!actuatorIdsDictionary.TryGetValue(actuatorId, out actuatorIdOut))
                        {
                            actuatorIdsDictionary.Add(actuatorId, actuatorId);
                        }

                        lastev = Event.CreateDeep(d
                            , t
                            , (EventTypes)rd.GetInt16(iDriverEvent_etype)
                            , rd.GetInt32(iDriverEvent_eventsource_id)
                            , rd.GetInt64(iDriverEvent_Ix_Event)
                            , actuatorId);

                        // The query maps a missing vehicle row to 0, so this boolean read never
                        // sees NULL.
                        lastev.IsVehicleExternal = rd.GetBoolean(iDriverEvent_IsVehicleExternal);

                        events_end.Add(lastev);
                    }

                }

                // If the range goes past the driver's latest stored event and the last loaded
                // event sits exactly at that time without ending an activity, a Tima pause five
                // minutes later closes the open activity. Its source, id and actuator are -1, so
                // the overlap pass below never treats it as a card event.
                if (end > maxPureShiftDate && lastev != null && lastev.DateTime == maxPureShiftDate &&
                    !DradeVik.Tplus.EventBase.IsKnownDriverActivityEndingSubType(lastev.EventSubType))
                {
                    Event e = Event.CreateDeep(maxPureShiftDate.AddMinutes(5), EventSubtypes.DriverPause, EventTypes.Tima, -1, -1, -1);
                    events_end.Add(e);
                }

                // Subtype changes are made on the Event objects themselves, so the returned
                // events_end shows them.
                if (ignoreOverlappedManualEntries)
                {
                    var castedEvents = new DradeVik.Tplus.CastedList<Event, IDriverEvent>(events_end);
                    //deal with card overlaps
                    EventLoaderServer.IgnoreOverlappedManualEntriesFromDifferentCards(castedEvents, actuatorIdsDictionary, sqlc, null);
                }
            }

            return events_end;
        }

        /// <summary>
        /// Builds the event query for LoadDriverEvents. The type and subtype lists are inlined, and
        /// the VU and date filters are added only for the arguments that are set. In shift mode it
        /// also reads each event's activity detail flag.
        /// </summary>
        private static string GetLoadDriverEventsSql(DateTime start, DateTime end, DateTime? loadVuFrom, byte[] firstNoErrorVuEventStamp, Boolean forShift)
        {
            // Takes the flag of the first detail row with positive duration for the event; events
            // without such a row get 0x10000000 instead.
            String shadow_column = (forShift) ? @"
				   ,coalesce((select top 1 flag_activity from t_driver_day_activity_details 

                                    where id_event = ix_event and id_driver = d.actuator and mt_duration > 0),0x10000000) as activity
                " : "";

            var sqlBuilder = new StringBuilder(@"
			select  e.edatetime
                    ,e.esubtype
                    ,e.etype
                    ,e.eventsource_id
                    ,e.ix_event
                    ,e.actuator_id
                    ,ISNULL(veh.is_vehicle_external, 0) as is_vehicle_external
                     " + shadow_column +
             @"
				from t_events_base e 
				inner join t_actuators_ids d on e.actuator_id = d.id
                left join t_evntsources_ids ids on e.eventsource_id = ids.id
                left join t_vehicles veh on veh.ix_vehicle = ids.eventsource
				where e.etype not in (" + EXCLUDEEVENTTYPES + ") and e.esubtype in (" + ACTIVITYEVENTS + @") and d.actuator = @actuator
			");

            // VU rows (etype 2) must be at or after the first error-free VU stamp; other event
            // types pass this filter unchanged.
            if (firstNoErrorVuEventStamp != null && firstNoErrorVuEventStamp.Length > 0)
            {
                sqlBuilder.Append(@" and( e.etype != 2 or e.stamp >= @stamp)");
            }

            // Also limits only VU rows, here to those strictly after loadVuFrom.
            if (loadVuFrom.HasValue)
                sqlBuilder.Append(@" and( e.etype != 2 or e.edatetime > @load_vu_from)");

            // Starts on or before 1 January 1990 add no lower bound, and end = DateTime.MaxValue
            // adds no upper bound. @start and @end are still added as parameters, but the query
            // does not use them.
            if (start > new DateTime(1990, 1, 1))
                sqlBuilder.Append(@" and e.edatetime >= @start ");
            if (end < DateTime.MaxValue)
                sqlBuilder.Append(@" and e.edatetime < @end");

            if (forShift)
            {
                // Shift ordering truncates seconds for the listed insertion, withdrawal and
                // first/last use subtypes so they sort with other events of the same minute, then
                // puts deleted stamps first, then sorts vehicle before other types before manual
                // corrections, and the four manual
                // subtypes share one rank.
                sqlBuilder.Append(@"
                         order by
                       -- BT 5241 round to minute only for insert/removal, first-/last- use                        
                            case when e.esubtype in (
                                 0x500 --(ushort)EventSubtypes.VehicleFirstUse
                                ,0x501 --(ushort)EventSubtypes.VehicleLastUse
                                ,1    --(ushort)EventSubtypes.CardInsertionSlot1
                                ,2    --(ushort)EventSubtypes.CardInsertionSlot2
                                ,3    --(ushort)EventSubtypes.CardWithdrawalSlot1
                                ,4    --(ushort)EventSubtypes.CardWithdrawalSlot2 
                                --BT5894 corrected sort for this events to fix the buildpauses calculation
                                ) then dateadd(second, -datepart(second,e.edatetime), e.edatetime) 
                            else e.edatetime
                            end                            
                            , case e.esubtype when 0x7F02 then 0 else 1 end -- deleted stamp before other
                            , case e.etype when 2 --(ushort)EventTypes.Vehicle
                                then 0 
                                when 6 --(ushort)EventTypes.ManualCorrection 
                                then 2 
                                else 1 
                            end
			                , case when e.esubtype in (
                                     0x460 --(ushort)EventSubtypes.ManualPause
                                    ,0x468 --(ushort)EventSubtypes.ManualStandby 
                                    ,0x470 --(ushort)EventSubtypes.ManualWork
                                    ,0x478 --(ushort)EventSubtypes.ManualDrive
                                    ) 
                                then 0x06ff 
                                else e.esubtype 
                                end
                            , e.reference desc
			                , e.etype
                            , edatetime
                ");
            }
            else
            {
                // Same tie-breakers as the shift ordering, but with exact times and no final
                // edatetime key: deleted stamps first, then the type rank, then the four manual
                // subtypes sharing one rank, then newer references first.
                sqlBuilder.Append(@" order by e.edatetime
                            ,case esubtype when 0x7F02 then 0 else 1 end -- deleted stamp before other
                            ,case etype when 2 then 0 when 6 then 2 else 1 end -- vehicle, any other, tima
			                , case when e.esubtype in (
                                     0x460 --(ushort)EventSubtypes.ManualPause
                                    ,0x468 --(ushort)EventSubtypes.ManualStandby 
                                    ,0x470 --(ushort)EventSubtypes.ManualWork
                                    ,0x478 --(ushort)EventSubtypes.ManualDrive
                                    ) 
                                then 0x06ff 
                                else e.esubtype 
                                end
                            , e.reference desc
                            , e.etype");
            }


            return sqlBuilder.ToString();
        }

        #region Manual entries card overlaps

        /// <summary>
        /// Loads the identification record for every collected actuator id and runs the overlap
        /// pass; the count of changed events is discarded.
        /// </summary>
        public static void IgnoreOverlappedManualEntriesFromDifferentCards(IList<IDriverEvent> events, Dictionary<int, int> actuatorIdsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            Dictionary<int, ActuatorsIdentifications> actuatorIdentifications
                = LoadActuatorIdentifications(actuatorIdsDictionary,  conn,  tran);

            IgnoreOverlappedManualEntriesFromDifferentCards(events, actuatorIdentifications, conn, tran);
        }

        /// <summary>
        /// Finds manual pause, work and standby entries of a card that fall inside the time covered
        /// by the card used before it and rewrites them as card-swap merge subtypes. Returns how
        /// many events were changed. The events must be sorted by time, because the scan stops at
        /// the first event past the cut-off.
        /// </summary>
        public static int IgnoreOverlappedManualEntriesFromDifferentCards(IList<IDriverEvent> events, Dictionary<int, ActuatorsIdentifications> actuatorIdentificationsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            int cardOverlappedManualiesCount = 0;

            if (events.Count == 0 || actuatorIdentificationsDictionary.Values.Count == 0)
            {
                return cardOverlappedManualiesCount;
            }

            // The ordering comes from ActuatorsIdentificationsLoaderServer, sorted by last event
            // time. Index 0 has no earlier card to compare with.
            var orderedActuatorIdList = ActuatorsIdentificationsLoaderServer.GetOrderedActuatorIdentificationsList(actuatorIdentificationsDictionary); //sorted by last event date time

            if (orderedActuatorIdList.Count == 0)
            {
                return cardOverlappedManualiesCount;
            }

            if (orderedActuatorIdList.Count == 1)
            {
                // With one card there is nothing to compare, so only a cut-off stored by an
                // earlier run is applied again.
                var actuatorIdentification = orderedActuatorIdList[0];
                if (actuatorIdentification.ManualEventsIgnoredUntil != null)
                {
                    cardOverlappedManualiesCount += IgnoreManualEventsForActuatorIdentification(events, actuatorIdentification.Id, actuatorIdentification.ManualEventsIgnoredUntil.Value);
                }
            }
            else
            {
                // Refreshes LastInsertedEventDateTime on these same objects, which the loop below
                // reads.
                ActuatorsIdentificationsLoaderServer.LoadUpdateActuatorIdentificationLastInsertedEventDateTime(actuatorIdentificationsDictionary, conn, tran);

                List<ActuatorsIdentifications> toUpdate = new List<ActuatorsIdentifications>();

                //first card
                if (orderedActuatorIdList[0].ManualEventsIgnoredUntil != null)
                {
                    cardOverlappedManualiesCount += IgnoreManualEventsForActuatorIdentification(events, orderedActuatorIdList[0].Id, orderedActuatorIdList[0].ManualEventsIgnoredUntil.Value);
                }

                for (var i = 1; i < orderedActuatorIdList.Count; ++i)
                {
                    // Each card is cut off at the last inserted event time of the card before it
                    // in the order. Example: if the card at i-1 last inserted at 10:00, this
                    // card's manual pause, work and standby entries up to and including 10:00 are
                    // rewritten.
                    var actuatorIdentification = orderedActuatorIdList[i];

                    var prevCardLastInsertedEventDateTime = orderedActuatorIdList[i - 1].LastInsertedEventDateTime;
                    if (prevCardLastInsertedEventDateTime != null)
                    {
                        // The year-2106 check follows the existing note and skips the card at i
                        // rather than processing it.
                        if (prevCardLastInsertedEventDateTime.Value.Year == 2106)
                        {
                            //avoid already ignored actuator identification
                            continue;
                        }

                        int ignoreManualEventsCount = IgnoreManualEventsForActuatorIdentification(events, actuatorIdentification.Id, prevCardLastInsertedEventDateTime.Value);

                        // The cut-off is saved only for cards that had events changed; those
                        // records are written back in one Update call.
                        if (ignoreManualEventsCount > 0)
                        {
                            actuatorIdentification.ManualEventsIgnoredUntil = prevCardLastInsertedEventDateTime;
                            toUpdate.Add(actuatorIdentification);
                            cardOverlappedManualiesCount += ignoreManualEventsCount;
                        }
                    }
                }

                if (toUpdate.Count > 0)
                {
                    ActuatorsIdentificationsLoaderServer.Update(toUpdate, conn, tran);
                }
            }

            return cardOverlappedManualiesCount;
        }

        /// <summary>
        /// Linear search for an identification's position in the ordered list, or null when the id
        /// is absent.
        /// </summary>
        private static int? GetActuatorIndexInList(List<ActuatorsIdentifications> orderedActuatorIdList, int actuatorId)
        {
            for (int i = 0; i < orderedActuatorIdList.Count; ++i)
            {
                if (orderedActuatorIdList[i].Id == actuatorId)
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans events in time order up to and including untilDateTime. It rewrites manual pause,
        /// work and standby entries from this actuator's driver card to their card-swap merge
        /// subtypes and returns how many were changed. Manual drive and other subtypes are left
        /// unchanged.
        /// </summary>
        private static int IgnoreManualEventsForActuatorIdentification(IList<IDriverEvent> events, int actuatorId, DateTime untilDateTime)
        {
            int cardOverlappedManualiesCount = 0;

            //no need to process events that exceed dateTime limitation
            for (int i = 0; i < events.Count; ++i)
            {
                var driverEvent = events[i];

                // Because the input is sorted, the first event later than the cut-off ends the
                // scan.
                if (driverEvent.DateTime > untilDateTime)
                {
                    break;
                }

                if (driverEvent.EventType == EventTypes.DriverCard
                    && driverEvent.ActuatorId == actuatorId
                    && driverEvent.IsManualActivity)
                {
                    switch (driverEvent.EventSubType)
                    {
                        case GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualPause:
                            driverEvent.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityCardSwapMergePause;
                            ++cardOverlappedManualiesCount;
                            break;
                        case GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualWork:
                            driverEvent.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityCardSwapMergeWork;
                            ++cardOverlappedManualiesCount;
                            break;
                        case GaltaFen.DataContract.TachoGroups.EventSubtypes.ManualStandby:
                            driverEvent.EventSubType = GaltaFen.DataContract.TachoGroups.EventSubtypes.ActivityCardSwapMergeStandby;
                            ++cardOverlappedManualiesCount;
                            break;
                    }
                }
            }

            return cardOverlappedManualiesCount;
        }

        /// <summary>
        /// Turns the collected actuator ids into a list, loads their identification records and
        /// indexes them by Id. Ids without a stored record are not in the result, and a repeated Id
        /// from the loader would make Dictionary.Add throw.
        /// </summary>
        private static Dictionary<int, ActuatorsIdentifications> LoadActuatorIdentifications(Dictionary<int, int> actuatorIdsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            var actuatorIds = new List<int>();
            foreach (var id in actuatorIdsDictionary.Keys)
            {
                actuatorIds.Add(id);
            }

            var actuatorIdentifications = ActuatorsIdentificationsLoaderServer.GetByIdList(actuatorIds, conn, tran);

            var dictonary = new Dictionary<int, ActuatorsIdentifications>();
            foreach (var ident in actuatorIdentifications)
            {
                dictonary.Add(ident.Id, ident);
            }

            return dictonary;
        }

        /// <summary>
        /// Walks the events in order and reports true when a driver-card event returns to a card
        /// placed earlier in the ordered list than the card seen before it. An id missing from the
        /// list stops the walk with false. orderedActuatorIdList must not be empty, because index 0
        /// is read for the first card event.
        /// </summary>
        private static bool IsPossibleCardOverlap(IList<IDriverEvent> events, List<ActuatorsIdentifications> orderedActuatorIdList)
        {
            bool isPossibleCardOverlap = false;
            int lastActuatorListIndex = 0;
            for (int i = 0; i < events.Count; ++i)
            {
                var driverEvent = events[i];
                //skip not set actuator identification
                if (driverEvent.EventType == EventTypes.DriverCard
                    && driverEvent.ActuatorId > 0
                    && driverEvent.ActuatorId != orderedActuatorIdList[lastActuatorListIndex].Id)
                {
                    var actuatorIndex = GetActuatorIndexInList(orderedActuatorIdList, driverEvent.ActuatorId);
                    if (actuatorIndex == null)
                    {
                        break;
                    }
                    // Example: cards ordered A, B; events A, B, A move the index 0 to 1, and the
                    // last A has index 0, so the result is true.
                    if (actuatorIndex < lastActuatorListIndex)
                    {
                        isPossibleCardOverlap = true;
                        break;
                    }
                    else
                    {
                        lastActuatorListIndex = actuatorIndex.Value;
                    }
                }
            }

            return isPossibleCardOverlap;
        }

        #endregion
    }
}
