/*
 * Reads and changes drivers in the database with SQL text, run on the caller's SqlConnection
 * except in LoadHeader, which takes its own connection from the DataStoreService. GetSql builds
 * the drivers-tree query that both the constructors and GetDriverEntityFilter run. GetFilter and
 * the id-list overload pass their conditions into GetDriverEntityFilter, which can narrow the
 * drivers to those of a vehicle filter through GetVehicleFilterCondition. DeleteDriverAndLinks
 * removes group links first and, for a driver left without links, deletes its events through
 * EventLoader and then its dependent rows through DeleteDriverDependentData. The other methods
 * each run one query for card, personal-id, reference, event or vehicle-use lookups, or for bulk
 * updates and clean-ups.
 */
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.TachoGroups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;


namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// The driver counterpart of VehicleItemSet: lookups and updates on t_drivers and the
    /// drivers' tree (v_drivers_tree): the lookups and updates the callers use so far (the
    /// instance side is in DriverItemSet.Rows.cs).
    /// </summary>
    public partial class DriverItemSet
    {
        /// <summary>
        /// The columns DriverItem and the entity filters read; with uniqueDriver a driver linked into several groups
        /// comes once, from its own group (the lowest link_access).
        /// </summary>
        private static string GetSql(string cond, bool includeInactive, long? userId, bool uniqueDriver = false)
        {
            // The user restriction is joined to the caller's condition with AND, so the tree rows
            // of that user are the ones read.
            if (userId != null) cond = StringUtils.DelimJoin(cond, "ix_user = " + userId.Value, " AND ");
            // Without includeInactive, a driver must be active or have a link_access above -1, so
            // an inactive driver still appears through such a link.
            if (includeInactive == false) cond = StringUtils.DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " AND ");

            // The condition cannot use the refcount alias of the grouped select, so each
            // occurrence of refcount in the condition text becomes this per-driver subquery. For
            // example, "refcount > 0" turns into "coalesce((select SUM(refcount) ...),0) > 0".
            string refcount = " coalesce((select SUM(refcount) from t_actuators_ids where actuator = ix_driver),0) ";
            cond = cond.Replace("refcount", refcount);

            System.Text.StringBuilder sa = new System.Text.StringBuilder();

            // row_number cannot be filtered in the WHERE clause of the same select, so with
            // uniqueDriver the grouped query becomes a derived table named t and its seqnum is
            // filtered outside.
            if (uniqueDriver)
                sa.AppendLine(" select t.*  from ( ");

            // Grouping on all driver and group columns sums refcount and disccount, and takes the
            // latest collection time, over all of the driver's t_actuators_ids rows. The result
            // has one row per driver and tree link. seqnum numbers a driver's rows by ascending
            // link_access, so links with link_access -1 and 2 get seqnum 1 and 2.
            sa.AppendLine(@"
				select	
					surname
					, fname
					, ix_driver
					, UniqueId
					, v_drivers_tree.stamp as StampByte
					, is_activ
					, id_personal
					, date_end
					, date_b
					, groupid 
					, groups.parent as GroupParentId
					, groups.name as GroupName
					, fullpath
					, link_access
					, email
					, mobile
					, id_card
					, coalesce(sum(ids.refcount), 0) as refcount
					, coalesce(sum(ids.disccount), 0) as disccount
					, max(ids.lastCollectionDateTime) as lastCollectionDateTime
					, row_number() over (partition by ix_driver order by link_access) as seqnum
				from v_drivers_tree 
				left join (select name,parent,ix_group as g_ix_group from t_groups) groups on groups.g_ix_group = ix_group
				left join t_actuators_ids ids on ids.actuator = ix_driver
				where " + cond + @"
				group by 
					surname
					, fname
					, ix_driver
					, UniqueId
					, v_drivers_tree.stamp
					, is_activ
					, id_personal
					, date_end
					, date_b
					, groupid
					, groups.parent
					, groups.name
					, fullpath
					, link_access
					, email
					, mobile
					, id_card
				");

            // Keeping seqnum 1 keeps each driver's row with the lowest link_access. The ordering
            // stays outside the derived table, and both branches sort by surname and first name.
            if (uniqueDriver)
                sa.AppendLine(" ) t where seqnum = 1 order by t.surname, t.fname ");
            else
                sa.AppendLine("order by surname, fname");

            return sa.ToString();
        }

        public static List<GaltaFen.DataContract.EntityFilter> GetDriverEntityFilter(IEnumerable<long> driverListIds, SqlConnection conn)
        {
            // An empty id list is answered without a query, since "ix_driver in ()" is not valid
            // SQL. Without a user, the lookup covers every user's tree rows, and uniqueDriver
            // reduces them to one per driver.
            var listIdsString = string.Join(",", driverListIds);
            if (string.IsNullOrEmpty(listIdsString))
                return new List<GaltaFen.DataContract.EntityFilter>();

            string cond = " ix_driver in (" + listIdsString + ")";
            return GetDriverEntityFilter(cond, true, null, true, GaltaFen.DataContract.EntityFilter.FilterOptions.None, null, null, conn);
        }

        /// <summary>
        /// The drivers as entity filters; the vehicles of filterCondition (if any) keep only the
        /// drivers who drove them (see GetVehicleFilterCondition).
        /// </summary>
        public static List<GaltaFen.DataContract.EntityFilter> GetDriverEntityFilter(
            string cond, bool includeInactive, long? userId, bool uniqueDriver, GaltaFen.DataContract.EntityFilter.FilterOptions filterOptions, string searchQuery,
            FilterCondition filterCondition, SqlConnection conn)
        {
            var skipMirrored = filterOptions.HasFlag(GaltaFen.DataContract.EntityFilter.FilterOptions.SkipMirrored);
            var includeDownloadDate = filterOptions.HasFlag(GaltaFen.DataContract.EntityFilter.FilterOptions.IncludeDownloadDate);

            var list = new List<GaltaFen.DataContract.EntityFilter>();

            // The vehicle condition is "" without vehicles and " 1 = 0 " when nobody drove them,
            // so in that case the list comes back empty.
            cond = StringUtils.DelimJoin(cond ?? "", GetVehicleFilterCondition(filterCondition, conn, ""), " AND ");
            if (searchQuery != null)
            {
                // The percent signs make LIKE match the text anywhere in the column. "ann" becomes
                // "%ann%" and is passed as the @searchQuery parameter, not spliced into the SQL.
                searchQuery = "%" + searchQuery + "%";
                // groups.name is the alias GetSql gives to the t_groups derived table, so the
                // search also matches group names.
                cond = StringUtils.DelimJoin(cond, " (surname like @searchQuery OR fname like @searchQuery OR id_personal like @searchQuery or groups.name like @searchQuery) ", " AND ");
            }

            string sql = GetSql(cond, includeInactive, userId, uniqueDriver);

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                if (searchQuery != null) cmd.Parameters.AddWithValue("@searchQuery", searchQuery);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // refcount is the summed reference count from GetSql. With SkipMirrored,
                        // drivers whose count is below 1 are dropped before any name is built.
                        int refCount = (int)reader["refcount"];
                        if (skipMirrored && refCount < 1) continue;

                        var driverId = (long)reader["ix_driver"];
                        var groupId = (long)reader["groupid"];
                        var groupParentId = reader["GroupParentId"] as long?;

                        // Named as DriverItem.LongName names drivers.
                        string longName = Convert.ToString(reader["surname"]) + " " + Convert.ToString(reader["fname"]);
                        string personalId = reader["id_personal"] as string;
                        if (!string.IsNullOrEmpty(personalId))
                            longName += " [" + personalId + "]";
                        // A missing end date becomes DateTime.MaxValue, which lies past the
                        // cutoff, so only a real earlier end date is appended, after two spaces
                        // and a dash.
                        var endDate = reader["date_end"] as DateTime? ?? DateTime.MaxValue;
                        if (endDate < new DateTime(2199, 12, 31))
                            longName += "  - " + endDate.ToShortDateString();
                        if (driverId > 0 && refCount == 0)
                            longName += " ***";

                        string lastdownloadDate = "";
                        // The download time is converted by TimeUtils.ToDisplaytime and shown
                        // after "   DL:". Without the option, or with no collection time, the
                        // additional value stays empty.
                        if (includeDownloadDate)
                        {
                            var dt = reader["lastCollectionDateTime"] as DateTime?;
                            if (dt.HasValue)
                                lastdownloadDate = string.Format("   DL:{0: dd.MM.yyyy HH:mm}", TimeUtils.ToDisplaytime(dt.Value, false, null));
                        }

                        var entityFilter = new GaltaFen.DataContract.EntityFilter(driverId, groupId, groupParentId, longName, (string)reader["fullpath"], additionalValue: lastdownloadDate, type: GaltaFen.DataContract.EntityType.Driver);
                        entityFilter.GroupName = reader["GroupName"] as string;
                        list.Add(entityFilter);
                    }
                }
            }
            return list;
        }

        public static List<GaltaFen.DataContract.EntityFilter> GetFilter(long userId, string cond, string allName, GaltaFen.DataContract.EntityFilter.FilterOptions filterOptions, SqlConnection conn, string searchColumn = null, bool includeInactive = false)
        {
            // A null condition becomes "1=1", so GetSql still has a valid WHERE clause.
            // searchColumn is used as the search text, and each driver comes once.
            var list = GetDriverEntityFilter(cond ?? "1=1", includeInactive, userId, true, filterOptions, searchColumn, null, conn);

            // The optional "all" entry has id 0 and goes first, ahead of the drivers sorted by
            // name.
            if (!string.IsNullOrEmpty(allName))
                list.Insert(0, new GaltaFen.DataContract.EntityFilter(0, allName, GaltaFen.DataContract.EntityType.Driver));

            return list;
        }

        /// <summary>
        /// The condition on ix_driver (columns named with prefix) that keeps the drivers who drove
        /// the filter's vehicles, within its From/To when given; empty when the filter has no
        /// vehicles. The drivers are read here, so the condition holds their ids only.
        /// </summary>
        public static string GetVehicleFilterCondition(FilterCondition filterCondition, SqlConnection conn, string prefix)
        {
            var vehicles = filterCondition?.VehiclesIds;
            // Nothing is queried without vehicle ids, and the caller's condition stays unchanged
            // because "" is returned.
            if (vehicles?.VehicleIds == null || vehicles.VehicleIds.Count == 0)
                return "";

            // A null From or To makes its @from or @to check always true, so that side is open. To
            // is exclusive and From inclusive.
            string sql = $@"
				select distinct a.actuator from t_events e
					inner join t_actuators_ids a on a.id = e.actuator_id
					inner join t_evntsources_ids ei on ei.id = e.eventsource_id
				where ei.eventsource in ({string.Join(",", vehicles.VehicleIds)})
					and (@from is null or e.edatetime >= @from) and (@to is null or e.edatetime < @to)";

            var driverIds = new List<long>();
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                // The casts to object let a null bound become DBNull, which SQL Server needs for
                // the "is null" tests.
                cmd.Parameters.Add("@from", System.Data.SqlDbType.DateTime).Value = (object)vehicles.From ?? DBNull.Value;
                cmd.Parameters.Add("@to", System.Data.SqlDbType.DateTime).Value = (object)vehicles.To ?? DBNull.Value;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        driverIds.Add(reader.GetInt64(0));
                }
            }

            // prefix qualifies the column. Drivers 4 and 9 with prefix "d." give " d.ix_driver in
            // (4,9) ". With no drivers, " 1 = 0 " keeps a vehicle filter from matching everyone.
            return driverIds.Count == 0 ? " 1 = 0 " : $" {prefix}ix_driver in ({string.Join(",", driverIds)}) ";
        }

        /// <summary>
        /// Per driver, the latest data time (lastdtime) and collection time of the driver's card
        /// and disc references (types 1 and 33, as t_actuators_ids.lastCollectionDateTime counts
        /// them); drivers without references are not in the result.
        /// </summary>
        public static Dictionary<long, DriverReferenceSummary> GetLatestReferencesV2(IEnumerable<long> driverIds, SqlConnection conn)
        {
            var result = new Dictionary<long, DriverReferenceSummary>();
            // No ids means no query and an empty dictionary, so "in ()" never reaches the server.
            var ids = string.Join(",", driverIds);
            if (string.IsNullOrEmpty(ids))
                return result;

            string sql = $@"
				select a.actuator, max(r.lastdtime) as lastdtime, max(r.collection_dtime) as collection_dtime
				from t_references r
					inner join t_actuators_ids a on r.source_id = a.ix_identification
				where r.reftype in (1, 33) and a.actuator in ({ids})
				group by a.actuator";

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        result[(long)reader["actuator"]] = new DriverReferenceSummary(reader["lastdtime"] as DateTime?, reader["collection_dtime"] as DateTime?);
                }
            }
            return result;
        }

        /// <summary>
        /// The other drivers (t_drivers rows) with the driver's personal id; null when the driver
        /// has no personal id.
        /// </summary>
        public static System.Data.DataTable FindDuplicatePersonalId(Driver driver, SqlConnection conn)
        {
            // A blank or whitespace personal id counts as none. The id is trimmed before the
            // comparison, and the driver's own row is excluded by its ix_driver.
            if (string.IsNullOrWhiteSpace(driver.PersonalID))
                return null;

            string sql = "select * from t_drivers where id_personal = @id_personal and ix_driver <> @ix_driver";
            using (SqlDataAdapter da = new SqlDataAdapter())
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@id_personal", driver.PersonalID.Trim());
                cmd.Parameters.AddWithValue("@ix_driver", driver.IxDriver);
                da.SelectCommand = cmd;
                var tbl = new System.Data.DataTable("t_drivers");
                da.Fill(tbl);
                return tbl;
            }
        }

        /// <summary>
        /// The active driver with the card number (as the driver card shows it, or raw with the
        /// nation code first as t_drivers keeps it); -1 when there is none.
        /// </summary>
        public static long ReadDriverId(string cardId, SqlConnection conn)
        {
            // SQL substring is 1-based, so starting at 2 drops the stored first character. A
            // stored "A123" matches "A123" or "123". Among several active matches, the lowest
            // ix_driver wins.
            string sql = "SELECT top 1 ix_driver FROM t_drivers WHERE (id_card = @cardId OR substring(id_card, 2, 30) = @cardId) AND is_activ=1 order by ix_driver";
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                // A null card id is sent as "", so the parameter always has a value.
                cmd.Parameters.AddWithValue("@cardId", (object)cardId ?? "");
                object val = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row matches, and the check also covers DBNull,
                // so both end in -1.
                if (val != null && val != DBNull.Value)
                {
                    return (long)val;
                }
            }
            return -1;
        }

        /// <summary>
        /// The latest collection time of the driver's card downloads (references of type 1 of any
        /// of the driver's identifications); DateTime.MinValue when the card was never downloaded.
        /// </summary>
        public static DateTime GetLastDriverCardCollection(long driverId, SqlConnection conn)
        {
            string sql = @"
                select max(r.collection_dtime) from t_references r
                    inner join t_actuators_ids a on r.source_id = a.ix_identification
                    where r.reftype = 1 and a.actuator = @ix_driver";
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@ix_driver", driverId);
                object val = cmd.ExecuteScalar();
                // MAX over no rows returns one NULL, which arrives as DBNull and fails the
                // pattern, so DateTime.MinValue is returned.
                return val is DateTime dt ? dt : DateTime.MinValue;
            }
        }

        /// <summary>
        /// The driver's header for printouts, with the values inherited through the group tree.
        /// A salary below 0 and flags of 0 or less fall back to the defaults of milog (base salary
        /// to 0, as LoadVehicle.LoadHeader does). Returns null when the driver has no row.
        /// </summary>
        public static DriverHeaderValues LoadHeader(DataStoreService dss, long driverId, Milog milog)
        {
            // Inherited numbers are coalesced to -1 so that unset values can be told apart below.
            // propv0 to propv4 hold the names of the values of properties 1 to 5, or "". The row
            // read is the one with ix_user 0 and a link_access below 0.
            string sql = @"
                select  coalesce([fname],'') as [fname]
                        ,coalesce([surname],'') as [surname]
                        ,coalesce([id_personal],'') as [id_personal]
                        ,coalesce([email],'') as [email]
                        ,coalesce([address1],'') as [address1]
                        ,coalesce([countrycode],'') as [countrycode]
                        ,coalesce([postalcode],'') as [postalcode]
                        ,coalesce([locality],'') as [locality]
                        ,coalesce([selfDriver],0) as [selfDriver]
                        ,[date_b] as [date_b]
                        ,[date_start] as [date_start]
                        ,[date_end] as [date_end]
                        ,coalesce([inh_milog_base_salary_cent],-1) as [inh_milog_base_salary_cent]
                        ,coalesce([inh_milog_min_salary_cent],-1) as [inh_milog_min_salary_cent]
                        ,coalesce([inh_milog_flags],-1) as [inh_milog_flags]
                        ,coalesce([inh_lang],-1) as [inh_lang]
                        ,coalesce([inh_law],-1) as [inh_law]
                        ,fullpath
                        ,coalesce((select name from t_prop_values pv where pv.prop = 1 and pv.ix_prop_value = d.inh_prop0),'') as propv0
                        ,coalesce((select name from t_prop_values pv where pv.prop = 2 and pv.ix_prop_value = d.inh_prop1),'') as propv1
                        ,coalesce((select name from t_prop_values pv where pv.prop = 3 and pv.ix_prop_value = d.inh_prop2),'') as propv2
                        ,coalesce((select name from t_prop_values pv where pv.prop = 4 and pv.ix_prop_value = d.inh_prop3),'') as propv3
                        ,coalesce((select name from t_prop_values pv where pv.prop = 5 and pv.ix_prop_value = d.inh_prop4),'') as propv4
                        from v_drivers_tree d WHERE ix_user = 0 and link_access < 0 and ix_driver = @ix_driver";
            // The connection comes from dss and is disposed with the command when the method
            // returns.
            using (SqlConnection conn = dss.GetSqlConnection())
            using (SqlCommand command = new SqlCommand(sql, conn))
            {
                command.CommandTimeout = 300;
                command.Parameters.AddWithValue("@ix_driver", driverId);
                using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                {
                    // Only the first row is used. When there is no row, control falls through to
                    // the null return.
                    if (reader.Read())
                    {
                        // Unset values become -1 in the query. Base salary -1 becomes 0, min
                        // salary -1 becomes the milog default, and flags -1 or 0 become the milog
                        // default, so 0 is a valid salary but not a valid flag set.
                        int milogBaseSalary = (int)reader["inh_milog_base_salary_cent"];
                        if (milogBaseSalary < 0)
                            milogBaseSalary = 0;
                        int milogMinSalary = (int)reader["inh_milog_min_salary_cent"];
                        if (milogMinSalary < 0)
                            milogMinSalary = milog.MilogMinSalaryCentDefault;
                        int milogFlags = (int)reader["inh_milog_flags"];
                        if (milogFlags <= 0)
                            milogFlags = milog.MilogFlagsDefault;

                        return new DriverHeaderValues(driverId,
                            (string)reader["fname"],
                            (string)reader["surname"],
                            (string)reader["id_personal"],
                            (string)reader["email"],
                            (string)reader["address1"],
                            (string)reader["countrycode"],
                            (string)reader["postalcode"],
                            (string)reader["locality"],
                            Convert.ToBoolean(reader["selfDriver"]),
                            reader["date_b"] as DateTime?,
                            reader["date_start"] as DateTime?,
                            reader["date_end"] as DateTime?,
                            milogBaseSalary,
                            milogMinSalary,
                            milogFlags,
                            (long)reader["inh_lang"],
                            (long)reader["inh_law"],
                            (string)reader["fullpath"],
                            new[] { (string)reader["propv0"], (string)reader["propv1"], (string)reader["propv2"], (string)reader["propv3"], (string)reader["propv4"] });
                    }
                }
            }
            return null;
        }

        public static bool CanAccess(long userid, long driverId, SqlConnection conn)
        {
            string sql = @"if exists(select 1 from v_drivers_tree where ix_user = @user and ix_driver = @ix_driver) select 1; else select 0;";

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                myCommand.Parameters.AddWithValue("@user", userid);
                myCommand.Parameters.AddWithValue("@ix_driver", driverId);
                // The IF EXISTS batch returns 1 or 0, so the cast never meets null. Any tree row
                // of the user for the driver grants access.
                return (int)myCommand.ExecuteScalar() > 0;
            }
        }

        public static int UpdateDrivers(string columns, string driverIds, SqlConnection conn)
        {
            // columns and driverIds are SQL fragments placed into the statement as they are;
            // "is_activ = 0" with "3,4" updates drivers 3 and 4. The return value is the number of
            // rows affected.
            string sql = "update t_drivers"
                + " set " + columns + " where ix_driver in (" + driverIds + ")";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                return myCommand.ExecuteNonQuery();
            }
        }

        public static int ActiveDriverCount(SqlConnection conn)
        {
            string sql = "select count(*) as n from t_drivers where is_activ = 1";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                return (int)myCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// The driver side of VehicleItemSet.DeleteVehicleDependentData (driverIds: a list of ids or a select of
        /// ix_driver, as GroupItemSet's group delete passes it; their events are deleted before): the drivers' tasks,
        /// notes, supplements, attestations, licence checks and cards, day and week tables, Tima exceptions, log
        /// entries, group links, card references and card ids, and then the drivers themselves.
        /// </summary>
        internal static int DeleteDriverDependentData(string driverIds, SqlConnection conn, SqlInfoMessageEventHandler onMessage = null)
        {
            // Schedule items go first, through their own loader and in a call separate from the
            // batch below.
            Factories.ScheduleItemLoader.DeleteAllByDriverIds(driverIds, conn);

            // {0} is repeated in each statement, so driverIds can be an id list or a select of
            // ix_driver. Nothing runs when none of the drivers exists. References go before the
            // card ids they point to, and card ids before drivers and actuators. An error in the
            // try block is swallowed, which leaves those rows in place. Drivers that still have
            // card ids are kept.
            string sql = string.Format(@"
            if exists (select * from t_drivers where ix_driver in ({0}))
            begin
                delete from t_driver_notes where driverid in ({0});
                delete from t_driver_supplement where ix_driver in ({0});
                delete from t_attestations where ix_driver in ({0});
                delete from t_driving_licenses_checks where ix_driver in ({0});
                delete from t_driving_licenses_RFID where ix_driver in ({0});
                delete from t_timadayexceptions where id_driver in ({0});
                delete from t_timarouleexceptions where id_driver in ({0});
                delete from t_driver_day_messages where id_driver in ({0});
                delete from t_driver_day_activity_status where id_driver in ({0});
                delete from t_driver_day_activity_details where id_driver in ({0});
                delete from t_driver_day_activities where driverid in ({0});
                delete from t_driver_week_activities where driverid in ({0});
                delete from t_driver_speeds_loaded where actuator in ({0});
                delete from t_drivers_to_update where ix_driver in ({0});
                delete from t_log where driverid in ({0});
                update t_vehicle_supplement set ix_driver = null where ix_driver in ({0});
                delete from t_driver_group where driverid in ({0});

                delete from t_references where source_id in
                    (select ix_identification from t_actuators_ids where actuator in ({0}) );

                begin try
                    -- will not delete if there are still referenced events
                    DELETE FROM t_actuators_ids where actuator in ({0})

                    delete from t from t_drivers t where not exists
                        (select 1 from t_actuators_ids ai where actuator = t.ix_driver)
                        and t.ix_driver in ({0});

                    DELETE FROM t_actuators where ix_actuator in ({0})
                end try
                begin catch
                    --ignore exception
                end catch
            end
            ", driverIds);

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                // Deleting many tables for many drivers can run long, hence the one-hour timeout.
                myCommand.CommandTimeout = 3600;
                return myCommand.ExecuteNonQuery();
            }
        }

        public static int DeleteDriversInImportLogTable(long driverId, SqlConnection conn)
        {
            // The whole import-log table is emptied when it exists as a user table, whatever
            // driver is passed. The batch returns the @@ROWCOUNT value left after it runs.
            string sql = @"IF	EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log_import_drivers') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                   BEGIN
                   truncate table t_log_import_drivers;
                   END
                   SELECT @@ROWCOUNT;";

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                return (int)myCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// The driver side of VehicleItemSet.DeleteVehicleAndLinks: removes the driver's links into the groups the
        /// user sees; a driver the user still sees then moves to its latest remaining link (a link outside the
        /// user's groups), or, without one, is deleted with its events and dependent data. Returns 0 when the user
        /// no longer sees the driver.
        /// </summary>
        public static int DeleteDriverAndLinks(long driverId, SqlConnection conn, long userid = 0, SqlInfoMessageEventHandler onMessage = null)
        {
            int n;
            // The delete removes the driver's links into every group in the user's tree. It
            // returns no result set, so ExecuteScalar reads the count of the user's remaining tree
            // rows for the driver.
            string sql = @"
                delete from dg from t_driver_group dg
                    inner join v_drivers_tree d on d.ix_group = dg.groupid
                where d.ix_user = @user and dg.driverid = @driver;
                select count(*) from v_drivers_tree where ix_user = @user and ix_driver = @driver;
            ";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                myCommand.Parameters.AddWithValue("@user", userid);
                myCommand.Parameters.AddWithValue("@driver", driverId);
                n = (int)myCommand.ExecuteScalar();
            }
            // A count of 0 means the user no longer sees the driver, and nothing else is changed.
            if (n == 0)
                return 0;

            // The highest ix_driver_group is taken as the latest link. Its group becomes the
            // driver's own group, and the link is removed, since it would now duplicate that
            // group.
            sql = @"
                declare @link bigint;
                set @link = (select max(ix_driver_group) from t_driver_group where driverid = @driver)
                if(@link is not null) -- has link
                begin
                    update t_drivers set groupid = (select groupid from t_driver_group where ix_driver_group = @link) where ix_driver = @driver
                    delete from t_driver_group where ix_driver_group = @link
                    select 1 -- moved to link
                end
                else
                    select 0 -- no links, delete driver
            ";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 3600;
                myCommand.Parameters.AddWithValue("@driver", driverId);
                n = (int)myCommand.ExecuteScalar();
            }
            // Without a link, the events are deleted first, then the dependent data, and n adds
            // both counts. A moved driver returns 1.
            if (n == 0)
            {
                n = Factories.EventLoader.BatchDeleteUpTo(null, driverId.ToString(), null, conn, null);
                n += DeleteDriverDependentData(driverId.ToString(), conn, onMessage);
            }
            return n;
        }

        /// <summary>
        /// The driver side of VehicleItemSet.DeleteEmptyVehicles: card ids with no events, references or
        /// supplements of their driver go, then the day activities, group links, drivers and actuators left
        /// without any card id (as the database reorganisation of drivers without data does).
        /// </summary>
        public static async System.Threading.Tasks.Task<int> DeleteEmptyDrivers(SqlConnection conn)
        {
            // Order matters: card ids without events, references or supplements go first, so the
            // later statements find the drivers left without card ids. A driver supplement keeps a
            // driver and its rows in every step.
            string sql = @"
                DELETE FROM t_actuators_ids
                    WHERE not exists (select * from t_events WHERE t_events.actuator_id = t_actuators_ids.id)
                    AND not exists (select * from t_references WHERE t_references.source_id = t_actuators_ids.ix_identification)
                    AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_actuators_ids.actuator);
                DELETE FROM t_driver_day_activities
                    WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_driver_day_activities.driverid)
                    AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_driver_day_activities.driverid);
                DELETE FROM t_driver_group
                    WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_driver_group.driverid)
                    AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_driver_group.driverid);
                DELETE FROM t_drivers
                    WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_drivers.ix_driver)
                    AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_drivers.ix_driver);
                DELETE FROM t_actuators
                    WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_actuators.ix_actuator)
                    AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_actuators.ix_actuator);
            ";

            using (SqlCommand comm = new SqlCommand(sql, conn))
            {
                comm.CommandTimeout = 3600;
                // The returned number is the affected-row count that ExecuteNonQueryAsync reports
                // for the whole batch.
                return await comm.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// The time of the drivers' latest stored event up to maxDate (default: the end of the
        /// current month); null for no drivers or no events.
        /// </summary>
        public static DateTime? LastStoredActivity(List<long> driverIds, SqlConnection conn, DateTime? maxDate = null)
        {
            // An empty list returns null without a query, avoiding "in ()".
            if (driverIds.Count == 0)
                return null;

            // The default is the last second of the current local month: the first of next month
            // minus one second, for example 23:59:59 on day 30 of a 30-day month.
            if (!maxDate.HasValue)
                maxDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddSeconds(-1);

            string sql = $@"
				select max(e.edatetime) from t_events e 
					inner join t_actuators_ids a on e.actuator_id = a.id
					where e.edatetime <= @maxDate and a.actuator in ({string.Join(",", driverIds)})
			";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                myCommand.Parameters.AddWithValue("@maxDate", maxDate.Value);
                // MAX over no events returns DBNull, and the "as" cast turns it into null.
                return myCommand.ExecuteScalar() as DateTime?;
            }
        }

        /// <summary>
        /// The driver as an entity filter without group information, named as the driver lists
        /// name drivers (surname, first name, personal id in brackets).
        /// </summary>
        public static GaltaFen.DataContract.EntityFilter GetDriverEntityFilterNoGroupInfo(Driver driver)
        {
            // Unlike GetDriverEntityFilter, no end date or "***" marker is added, and no database
            // is read.
            string longName = driver.SurName + " " + driver.FirstName;
            if (!string.IsNullOrEmpty(driver.PersonalID))
                longName += " [" + driver.PersonalID + "]";

            return new GaltaFen.DataContract.EntityFilter(driver.IxDriver, longName, GaltaFen.DataContract.EntityType.Driver);
        }

        // The drivers' activity events (the same selection as VehicleItemSet.LastVehicleActivityTimeOfAllData),
        // on a vehicle known by its identification (the dummy vehicle left out).
        const string DriverActivitiesOnVehiclesSql = @"
				from t_events e
					inner join t_actuators_ids a on a.id = e.actuator_id
					inner join t_evntsources_ids ei on ei.id = e.eventsource_id
					inner join t_vehicles v on v.ix_vehicle = ei.eventsource
				where e.edatetime >= @from and e.edatetime <= @to
					and ((e.esubtype >= 1024 and e.esubtype <= 1279) or e.esubtype = 1281 or e.esubtype = 3 or e.esubtype = 4)
					and ei.ix_identification <> 'DUMMY'";

        /// <summary>
        /// The vehicles the drivers used between from and to (UTC), each with the number of days
        /// it was used.
        /// </summary>
        public static List<VehicleUsage> GetNbOfUsedVehiclesbyDriversGroup(List<long> driverIds, DateTime from, DateTime to, SqlConnection conn)
        {
            var list = new List<VehicleUsage>();
            // An empty list returns an empty result without building "in ()".
            if (driverIds.Count == 0)
                return list;

            // The shared text begins with "from", so it follows the select list, and the extra
            // "and" extends its where clause. Both bounds are inclusive. Events on one vehicle at
            // two times on one date and once on the next date count as 2 days.
            string sql = @"
				select v.ix_vehicle, coalesce(v.label,'') as label, count(distinct cast(e.edatetime as date)) as days"
                + DriverActivitiesOnVehiclesSql + $@"
					and a.actuator in ({string.Join(",", driverIds)})
				group by v.ix_vehicle, v.label";

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@from", from);
                cmd.Parameters.AddWithValue("@to", to);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        list.Add(new VehicleUsage { VehicleID = (long)reader["ix_vehicle"], Label = (string)reader["label"], NumberOfDaysUsed = (int)reader["days"] });
                }
            }
            return list;
        }

        /// <summary>
        /// Per driver and day, the vehicles the drivers used between from and to, with the lowest
        /// and highest odometer value of the day's card insertions and withdrawals (the odometer
        /// events GetLastOdo reads) as start and end kilometres.
        /// t_vehicles keeps the registration in label, so it is the licence plate as well.
        /// </summary>
        public static List<DriverVehicleDay> GetVehicleUsedByDriversPerDay(List<long> driverIds, DateTime from, DateTime to, SqlConnection conn)
        {
            var list = new List<DriverVehicleDay>();
            // An empty list returns an empty result without querying.
            if (driverIds.Count == 0)
                return list;

            // km_start and km_end take the lowest and highest evalue of events of etype 1, 2 or 3
            // with subtype 3 or 4, read as text and then as int. Both are NULL on days without
            // such events. Each row is one driver, card id, vehicle, vehicle identification and
            // date.
            string sql = @"
				select a.actuator, a.id as actuator_id, v.ix_vehicle, ei.id as eventsource_id, cast(e.edatetime as date) as day
					, min(case when e.etype in (1,2,3) and e.esubtype in (3,4) then cast(cast(e.evalue as varchar(20)) as int) end) as km_start
					, max(case when e.etype in (1,2,3) and e.esubtype in (3,4) then cast(cast(e.evalue as varchar(20)) as int) end) as km_end
					, v.id_fleetnr, v.label, v.id_chassi"
                + DriverActivitiesOnVehiclesSql + $@"
					and a.actuator in ({string.Join(",", driverIds)})
				group by a.actuator, a.id, v.ix_vehicle, ei.id, cast(e.edatetime as date), v.id_fleetnr, v.label, v.id_chassi
				order by a.actuator, day";

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@from", from);
                cmd.Parameters.AddWithValue("@to", to);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new DriverVehicleDay
                        {
                            DriverId = (long)reader["actuator"],
                            ActuatorId = Convert.ToInt64(reader["actuator_id"]),
                            VehicleId = (long)reader["ix_vehicle"],
                            EventSourceId = Convert.ToInt64(reader["eventsource_id"]),
                            Day = (DateTime)reader["day"],
                            KmStart = reader["km_start"] as int?,
                            KmEnd = reader["km_end"] as int?,
                            FleetNr = reader["id_fleetnr"] as string,
                            LicencePlate = reader["label"] as string,
                            Label = reader["label"] as string,
                            ChassiNr = reader["id_chassi"] as string,
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Per day (display time) from to to, the country of the driver's first place entry that day (the begin and end
        /// of day entries of its cards: subtypes 0x600 to 0x605), as the exports show where the driver worked.
        /// </summary>
        public static SortedDictionary<DateTime, string> GetListOfDriverPlaceOfEntriesPerDay(long driverId, DateTime from, DateTime to, SqlConnection conn, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            // Keys are display-time dates; SortedDictionary keeps them in ascending order.
            var days = new SortedDictionary<DateTime, string>();
            string sql = @"
				select e.etype, e.edatetime, cast(e.evalue as nvarchar(200)) as evalue from t_events e
					inner join t_actuators_ids a on a.id = e.actuator_id
				where a.actuator = @ix_driver and e.esubtype between 1536 and 1541
					and e.edatetime >= @from and e.edatetime <= @to
				order by e.edatetime";
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@ix_driver", driverId);
                // The display-time bounds are converted to UTC for the query, and each event time
                // is converted back to display time before its date is taken.
                cmd.Parameters.AddWithValue("@from", from.ToUtctime(showUtc, timeZoneInfo));
                cmd.Parameters.AddWithValue("@to", to.ToUtctime(showUtc, timeZoneInfo));
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DateTime day = ((DateTime)reader["edatetime"]).ToDisplaytime(showUtc, timeZoneInfo).Date;
                        string country = EventBase.GetCountryCodeFromEventValue(reader["evalue"] as string, (DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes)Convert.ToUInt16(reader["etype"]));
                        // Events arrive in time order and a date already present is skipped, so
                        // the earliest entry with a country wins. An entry without a country
                        // leaves the day open: a 07:00 entry without one and an 08:00 entry with
                        // one on the same date give the 08:00 country.
                        if (!string.IsNullOrEmpty(country) && !days.ContainsKey(day))
                            days.Add(day, country);
                    }
                }
            }
            return days;
        }
    }
}
