/*
 * The constructor builds a work table in the database holding each distinct combination of
 * actuator, event source and reference found in events that match the date range, group, driver
 * and vehicle filters. The other members return SQL fragments that callers splice into their own
 * queries to limit them to that table. SelectAll is true when no filter applies; most fragments
 * are then empty, so callers query everything. Dispose drops the work table and must be called
 * once the fragments are no longer needed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace DradeVik.Tplus.ExportMergeLibrary
{
    class SqlSelector : IDisposable
    {
        /// <summary>
        /// Stored so that Dispose can open its own connection.
        /// </summary>
        readonly string _connectionString;
        /// <summary>
        /// Work table name, derived from the construction time down to fractions of a second.
        /// </summary>
        readonly string _tableName;
        internal readonly bool SelectAll;
        internal readonly DateTime FromDay;
        internal readonly DateTime ToDay;
        internal readonly long Group;
        /// <summary>
        /// Comma-separated numeric ids as normalised by IdList, or "-1" for no driver filter;
        /// Vehicles follows the same rule.
        /// </summary>
        internal readonly string Drivers;
        internal readonly string Vehicles;

        /// <summary>
        /// The constructor runs one batch that creates the table and its indexes and fills it, and
        /// it blocks until that batch ends.
        /// </summary>
        internal SqlSelector(string connectionString, Action<string> progress = null,
            DateTime fromDay = new DateTime(), DateTime toDay = new DateTime(), 
            long group = 0, string drivers="-1", string vehicles = "-1")
        {
            FromDay = fromDay;
            ToDay = toDay;

            Drivers = IdList(drivers);
            Vehicles = IdList(vehicles);

            Group = group;

            _connectionString = connectionString;
            _tableName = "tmp_export_merge_" + DateTime.Now.ToString("yyyyMMddHHmmssFFFF");

            using (SqlConnection sqlConn = new SqlConnection( _connectionString ))
            {
                sqlConn.Open();
                string selectAllBases;
                
                // Chooses between two schemas. In one, events sit in t_events_base and join the id
                // tables by numeric id; in the other, t_events joins them by identification text.
                // Both yield the same five columns.
                if (TableClasses.EventItem.IsVer210(sqlConn))
                {
                    selectAllBases = @"
                    select ai.actuator, ai.ix_identification as actuatorid, ei.eventsource, ei.ix_identification as eventsourceid,e.reference
                    from t_events_base e
                        inner join t_actuators_ids ai on ai.id = e.actuator_id
                        inner join t_evntsources_ids ei on ei.id = e.eventsource_id ";
                }
                else
                {
                    selectAllBases = @"
                    select ai.actuator, ai.ix_identification as actuatorid, ei.eventsource, ei.ix_identification as eventsourceid, e.reference
                    from t_events e
		                inner join t_actuators_ids ai on ai.ix_identification = e.actuatorid
		                inner join t_evntsources_ids ei on ei.ix_identification = e.eventsourceid ";
                
                }

                string selectAllGroup = @"
                    group by ai.actuator, ai.ix_identification, ei.eventsource, ei.ix_identification,e.reference ";

                SelectAll = true;
                // Each date condition is appended with a trailing "and", so the filter written
                // after whereRange completes the expression.
                string whereRange = @"
                    where ";
                if (FromDay != default(DateTime) && FromDay > new DateTime(2000, 1, 1))
                {
                    SelectAll = false;
                    whereRange += @"
                        edatetime >= N'" + FromDay.ToString("yyyyMMdd") + @"' and";
                }                
                // The end day counts in full: for a ToDay on day D the bound is edatetime < D+1 in
                // yyyyMMdd form. A ToDay at or after now adds no bound, just as a FromDay not
                // after 2000-01-01 adds none.
                if (ToDay != default(DateTime) && ToDay < DateTime.Now)
                {
                    SelectAll = false;
                    whereRange += @"
                        edatetime < N'" + ToDay.AddDays( 1 ).ToString("yyyyMMdd") + @"' and";
                }
                string subGroups = "";
                string selectAll = "";
                // For a group filter without explicit ids, drivers under the group are first
                // gathered into a session temp table by matching ",Group," inside parentlist,
                // skipping DUMMY entries. Example: Group 12 matches a parentlist containing ",12,"
                // but not one with only ",112,".
                if (Group > 0 && Drivers=="-1" && Vehicles=="-1")
                {
                    SelectAll = false;
                    subGroups += string.Format(@"
                    select ix_driver into  #{0}_drivers from v_drivers_tree where ix_user = 0 
                        and ix_driver not in (select actuator from t_actuators_ids where ix_identification = 'DUMMY')
                        and parentlist like '%,{1},%';", _tableName, Group);
                    selectAll += " \r\n                    " + selectAllBases + @"
                    " + whereRange + @"
    		            ai.actuator in (select ix_driver from #" + _tableName + @"_drivers)
                    " + selectAllGroup + " \r\n                    union";
                }
                // Same for vehicles, so a group selects events of its drivers united with events
                // of its vehicles.
                if (Group > 0 && Drivers == "-1" && Vehicles == "-1")
                {
                    SelectAll = false;
                    subGroups += string.Format(@"
                    select ix_vehicle into  #{0}_vehicles from v_vehicles_tree where ix_user = 0 
                        and ix_vehicle not in (select eventsource from t_evntsources_ids where ix_identification = 'DUMMY')
                        and parentlist like '%,{1},%';", _tableName, Group);
                    selectAll += " \r\n                    " + selectAllBases + @"
                    " + whereRange + @"
                         ei.eventsource in (select ix_vehicle from #" + _tableName + @"_vehicles)
                    " + selectAllGroup + " \r\n                    union";
                }
                // Explicit id lists replace the group filter; when drivers and vehicles are both
                // given, the two branches are joined by union.
                if (Drivers != "-1")
                {
                    SelectAll = false;
                    selectAll += " \r\n                    " + selectAllBases + @"
                    " + whereRange + @"
                        ai.actuator in (" + Drivers + @")
                    " + selectAllGroup + " \r\n                    union";
                }
                if (Vehicles != "-1")
                {
                    SelectAll = false;
                    selectAll += " \r\n                    " + selectAllBases + @"
                    " + whereRange + @"
                        ei.eventsource in (" + Vehicles + @")
                    " + selectAllGroup + " \r\n                    union";
                }

                // With no branch, the bare query is used: the trailing "and" is cut from
                // whereRange, or the where is dropped when no date condition was added.
                if (selectAll.Length == 0)
                {
                    selectAll = @"
                    " + selectAllBases + @"
                    " + (whereRange = whereRange.EndsWith(" and") ? whereRange.Remove(whereRange.Length - 3, 3) : "") + @"
                    " + selectAllGroup;
                }
                else
                {
                    // Removes the final "union" left by the last branch. UNION also drops rows
                    // repeated across branches, which would otherwise violate the five-column
                    // primary key.
                    selectAll = selectAll.Remove(selectAll.Length - 5, 5);
                }

                using (SqlCommand cmd = new SqlCommand(@"
					CREATE TABLE " + _tableName + @" (
						[actuator] [bigint] NOT NULL,
						[actuatorid] [varchar](30) NOT NULL,
						[eventsource] [bigint] NOT NULL,
						[eventsourceid] [varchar](30) NOT NULL,
						[reference] [bigint] NOT NULL,
						constraint pk_" + _tableName + @" primary key 
							([actuator],[actuatorid],[eventsource],[eventsourceid],[reference])
					)
                    create index ix_" + _tableName + @"_actuatorid on " + _tableName + @" (actuatorid)
                    create index ix_" + _tableName + @"_actuator on " + _tableName + @" (actuator)
                    create index ix_" + _tableName + @"_eventsourceid on " + _tableName + @" (eventsourceid)
                    create index ix_" + _tableName + @"_eventsource on " + _tableName + @" (eventsource)
                    " + subGroups + @"                    
	                insert into " + _tableName + @" (actuator, actuatorid, eventsource, eventsourceid, reference)
                    " + selectAll, sqlConn))
                {
                    cmd.CommandTimeout = 7200;
                    // The batch runs asynchronously so the loop can report progress once per
                    // second while waiting; the constructor continues only after the batch has
                    // ended.
                    IAsyncResult res = cmd.BeginExecuteNonQuery();

                    WaitHandle syncR = res.AsyncWaitHandle;
                    int cnt = 0;
                    while (!syncR.WaitOne(1000))
                    {
                        progress?.Invoke(" Export vorbereiten (kann je nach Datenbankgrösse bis zu einer Stunde dauern) " + (++cnt));
                    }
                    syncR.Close();

                    try
                    {
                        cmd.EndExecuteNonQuery(res);
                    }
                    catch
                    {
                        // The table may already exist although the batch failed; remove it.
                        try { Dispose(); } catch (SqlException) { }
                        throw;
                    }
                }
            }
    }

        /// <summary>
        /// Keeps only the parts that parse as long and rejoins them. Example: " 5, x ,7" gives
        /// "5,7"; empty input or no valid part gives "-1", and "-1" itself stays "-1", meaning no
        /// filter.
        /// </summary>
        static string IdList(string ids)
        {
            if (string.IsNullOrWhiteSpace(ids)) { return "-1"; }
            var valid = new List<string>();
            foreach (string part in ids.Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                {
                    valid.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return valid.Count == 0 ? "-1" : string.Join(",", valid);
        }

        /// <summary>
        /// Builds an extra union branch for AffectedDrivers that also takes drivers from
        /// t_driver_supplement, limited by the driver or group filter and the date bounds on
        /// date_d. It is empty under SelectAll, when a vehicle filter is set, or when no condition
        /// applies.
        /// </summary>
        string Supplements()
        {
            if (Vehicles != "-1" || SelectAll)
            {
                return "";
            }
            var whereList = new System.Text.StringBuilder("");
            if (Drivers != "-1")
            {
                whereList.AppendFormat(@"
                    ix_driver in ({0}) and", Drivers);
            }
            else if (Group > 0)
            {
                whereList.AppendFormat(@"
		            ix_driver in (select ix_driver from v_drivers_tree where parentlist like '%,{0},%') and", Group);
            }

            if (FromDay != default(DateTime) && FromDay > new DateTime(2000, 1, 1))
            {
                whereList.AppendFormat(@"
                    date_d >= N'{0}' and", FromDay.ToString("yyyyMMdd"));
            }
            if (ToDay != default(DateTime) && ToDay < DateTime.Now)
            {
                whereList.AppendFormat(@"
                    date_d < N'{0}' and", ToDay.AddDays(1).ToString("yyyyMMdd"));
            }
            if (whereList.Length == 0) { return ""; }
            // Cuts the last " and" (four characters) before the select prefix is inserted.
            whereList = whereList.Remove(whereList.Length - 4, 4);
            whereList.Insert(0, @"
                    union select distinct ix_driver from t_driver_supplement where ");


            return whereList.ToString();
        }

        /// <summary>
        /// Returns "" under SelectAll, so callers must read an empty fragment as no restriction.
        /// DUMMY actuators are excluded, and supplement drivers are added by union before append.
        /// </summary>
        internal string AffectedDrivers(string prepend = "", string append = "")
        {
            if (SelectAll) { return ""; }
            return string.Format(@"
                {0} select distinct actuator from {1} where actuatorid <> 'DUMMY' {2} {3}",
                prepend, _tableName, Supplements(), append);
        }

        internal string AffectedVehicles(string prepend = "", string append = "")
        {
            if (SelectAll) { return ""; }
            return string.Format(
            @"
                {0} select distinct eventsource from {1} where eventsourceid <> 'DUMMY'  {2}"
                , prepend, _tableName, append);
        }

        /// <summary>
        /// Returns the distinct actuator identification texts held in the work table.
        /// </summary>
        internal string AffectedActuators(long id,string prepend = "", string append = "")
        {
            if (SelectAll) { return ""; }
            return string.Format(
            @"
                {0} select distinct actuatorid from {1} {2}"
                , prepend, _tableName, append);
        }

        internal string AffectedEventsources(string prepend = "", string append = "")
        {
            if (SelectAll) { return ""; }
            return string.Format(
            @"
                {0} select distinct eventsourceid from {1} {2}"
                , prepend, _tableName, append);
        }

        internal string AffectedReferencesOfActuatorid(string prepend = "", string append = "")
        {
            return string.Format(
            @"
                {0} select distinct reference from {1} where actuatorid = @actuatorid {2}"
                , prepend, _tableName, append);
        }

        internal string AffectedReferencesOfEventsourceid(string prepend = "", string append = "")
        {
            return string.Format(
            @"
                {0} select distinct reference from {1} where eventsourceid = @eventsourceid {2}" 
                , prepend, _tableName, append);
        }

        /// <summary>
        /// Returns a condition with no where or and of its own; prepend supplies the connector. It
        /// limits events to identifications present in the work table and repeats the constructor's
        /// date bounds.
        /// </summary>
        internal string EventRangeCondition(string prepend = "", string append = "")
        {
            if (SelectAll) { return ""; }

            var whereR = new System.Text.StringBuilder();
            whereR.AppendFormat(@"
                {0} actuatorid in (select actuatorid from {1})
			        and eventsourceid in (select eventsourceid from {1})"
                , prepend, _tableName);
            
            if (FromDay != default(DateTime) && FromDay > new DateTime(2000, 1, 1))
            {
                whereR.AppendFormat(@"
                    and edatetime >= N'{0}' "
                        , FromDay.ToString("yyyyMMdd"));
            }
            if (ToDay != default(DateTime) && ToDay < DateTime.Now)
            {
                whereR.AppendFormat(@"
                    and edatetime < N'{0}' "
                        , ToDay.AddDays(1).ToString("yyyyMMdd"));
            }

            whereR.Append(append);
            return whereR.ToString();
        }

        /// <summary>
        /// Lists actuators that have no row in t_drivers: under SelectAll it searches all of
        /// t_actuators_ids, otherwise only the work table.
        /// </summary>
        internal string OrphanActuators( string prepend = "", string append = "")
        {

            if (SelectAll)
            {
                return string.Format(@"
                {0} select distinct actuator from t_actuators_ids a where not exists
                        (select 1 from t_drivers where ix_driver = a.actuator) {1}",
                    prepend, append);
            }
            return string.Format(@"
                {0} select distinct actuator from {1} a where not exists
                        (select 1 from t_drivers where ix_driver = a.actuator) {2}",
                prepend, _tableName, append);
        }

        /// <summary>
        /// Same check for event sources against t_vehicles; OrphanEvntsource.ReadOrphans runs this
        /// query.
        /// </summary>
        internal string OrphanEventsources(string prepend = "", string append = "")
        {
            if (SelectAll)
            {
                return string.Format(@"
                {0} select distinct eventsource from t_evntsources_ids a where not exists
                        (select 1 from t_vehicles where ix_vehicle = a.eventsource) {1}"
                    , prepend, append);
            }

            return string.Format(@"
                    {0} select distinct eventsource from {1} a where not exists
                            (select 1 from t_vehicles where ix_vehicle = a.eventsource) {2}"
                , prepend, _tableName, append);
        }

        

        /// <summary>
        /// Drops the work table over a fresh connection built from the stored connection string;
        /// the constructor also calls it when the fill batch fails.
        /// </summary>
        public void Dispose()
        {
            string cmdTxt = string.Format( "drop table {0};", _tableName);

            using (SqlConnection sqlConn = new SqlConnection(_connectionString))
            {
                sqlConn.Open();

                using (SqlCommand cmd = new SqlCommand(cmdTxt, sqlConn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

    }
}
