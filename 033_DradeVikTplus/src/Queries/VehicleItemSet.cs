/*
 * Loads vehicle data from the database with composed SQL and deletes vehicles together with their
 * dependent rows. The constructors each build a condition string (group, first letter, single id
 * or caller filter) and pass it to LoadVehicleSet. LoadVehicleSet fills a DataTable through GetSql
 * and converts each row to a VehicleItem in BuildList. GetSql is the shared select that
 * GetListVehicles, GetVehicleEntityFilter and GetFilter also use, so the same filters, refcount
 * and row numbering apply everywhere. Deletion chains from DeleteVehicleAndLinks to DeleteVehicle
 * and then DeleteVehicleData, which removes events first and then the dependent data.
 */
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;


namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// Holds the result of one vehicle query, both as the raw table and as VehicleItem objects;
    /// every public or internal constructor runs the query at once on the given connection.
    /// </summary>
    public class VehicleItemSet
    {
        /// <summary>
        /// Set by LoadVehicleSet to the first table of the filled DataSet; BuildList reads it
        /// through Rows right afterwards.
        /// </summary>
        private DataTable _tblVehicle;
        /// <summary>
        /// Falls back to the rows of a new empty table when no table is set, so callers can iterate
        /// without a null check.
        /// </summary>
        public DataRowCollection Rows => _tblVehicle != null ?
                                    _tblVehicle.Rows :
                                    new DataTable("empty").Rows;
        /// <summary>
        /// Filled by BuildList with one item per table row, in the label order the query returns;
        /// it is never cleared, so a second load would append.
        /// </summary>
        public List<VehicleItem> VehiclesItems { get; set; } = new List<VehicleItem>();

        /// <summary>
        /// Restricts the query to one group and then ANDs the caller's condition; a null userId
        /// leaves out the user filter in GetSql, and uniqueVehicle is false, so a vehicle visible
        /// through several links gives several rows.
        /// </summary>
        public VehicleItemSet(long groupid, bool includeInactive, FilterCondition condition, long? userId, SqlConnection conn)
        {
            // For example, groupid 7 yields "ix_group = 7".
            var groupCond = $"ix_group = {groupid}";
            // Group 0 stands for vehicles without a group, so both 0 and NULL in ix_group must
            // match.
            if (groupid == 0) groupCond = "(ix_group = 0 or ix_group is null)";

            // A null condition contributes an empty string, so only the group condition is passed
            // on.
            var cond = new FilterCondition(true)
            {
                SqlCondition =  StringUtils.DelimJoin(groupCond, condition?.SqlCondition ?? "", " AND ")
            };
            LoadVehicleSet(cond, includeInactive, userId, false, conn);
        }

        /// <summary>
        /// Restricts to labels whose first character matches firstchar (see AlfaConditon), ANDed
        /// with the caller's condition; userId is required here, so the user filter is always
        /// applied.
        /// </summary>
        public VehicleItemSet(string firstchar, bool includeInactive, FilterCondition condition, long userId, SqlConnection conn, bool uniqueVehicle = false)
        {
            var cond = new FilterCondition(true)
            {
                SqlCondition =  StringUtils.DelimJoin(AlfaConditon(firstchar), condition?.SqlCondition ?? "", " AND ")
            };
            LoadVehicleSet(cond, includeInactive, userId, uniqueVehicle, conn);
        }

        /// <summary>
        /// Passes the caller's condition through unchanged; GetSql still adds the user and active
        /// filters.
        /// </summary>
        public VehicleItemSet(bool includeInactive, FilterCondition cond, long userId, SqlConnection conn, bool uniqueVehicle = false)
        {
            LoadVehicleSet(cond, includeInactive, userId, uniqueVehicle, conn);
        }

        /// <summary>
        /// Loads one vehicle by id with inactive rows included; without uniqueVehicle, one row per
        /// link of that vehicle can come back.
        /// </summary>
        internal VehicleItemSet(long vehicleId, long userId, SqlConnection conn)
        {
            var cond = new FilterCondition(true)
            {
                SqlCondition =  " ix_vehicle = " + vehicleId.ToString()
            };
            LoadVehicleSet(cond, true, userId, false, conn);
        }
        
        /// <summary>
        /// Runs the same select as the other loaders but reads only ix_vehicle, then loads full
        /// Vehicle objects for those ids through VehicleLoader on the same connection and
        /// transaction. Without uniqueVehicle the id list can hold the same vehicle more than once.
        /// </summary>
        public static async System.Threading.Tasks.Task<List<Vehicle>> GetListVehicles(long userid,
            bool includeInactive, FilterCondition filterCondition, SqlConnection conn, SqlTransaction transaction, bool uniqueVehicle = false) 
        {
            string sql = GetSql(filterCondition?.SqlCondition, includeInactive, userid, uniqueVehicle);
            
            var listIds = new List<long>();
            
            using (SqlCommand sqlc = new SqlCommand(sql, conn, transaction)) 
            {
                // Caps this query at 60 seconds, unlike the 300 used by the DataTable load.
                sqlc.CommandTimeout = 60;
            
                // The reader is opened synchronously; only the row reads are awaited.
                using (var reader = sqlc.ExecuteReader())
                {
                    while (await reader.ReadAsync())
                    {
                        // The value read is the vehicle id, whatever the local variable is called.
                        long driverId = reader.GetFieldValue<long>("ix_vehicle");
                        listIds.Add(driverId);
                    }

                }
            }
            return await new Factories.VehicleLoader().GetByIdList(listIds, conn, transaction);
        }
        
        /// <summary>
        /// A null condition becomes an empty string before GetSql. SqlDataAdapter.Fill opens a
        /// closed connection itself and closes it again, so this path also works on a closed
        /// connection.
        /// </summary>
        private void LoadVehicleSet(FilterCondition cond, bool includeInactive, long? userId, bool uniqueVehicle, SqlConnection conn)
        {
            using (SqlDataAdapter da = new SqlDataAdapter())
            using (SqlCommand cmd = new SqlCommand(GetSql(cond?.SqlCondition ?? "", includeInactive, userId, uniqueVehicle), conn))
            {
                DataSet ds = new DataSet();
                da.SelectCommand = cmd;
                // 300 seconds, since the select joins the vehicle tree view with the event source
                // ids and aggregates over them.
                da.SelectCommand.CommandTimeout = 300;
                da.Fill(ds);
                // The select returns a single result set, so only table 0 is used.
                _tblVehicle = ds.Tables[0];
                // Runs after the table is assigned, because BuildList reads it through Rows.
                BuildList();
            }
        }
        
        /// <summary>
        /// Adds the user filter and the active filter to the condition, expands the refcount token,
        /// and wraps the fixed select in an outer query that keeps one row per vehicle when
        /// uniqueVehicle is set.
        /// </summary>
        private static string GetSql(string cond, bool includeInactive, long? userId, bool uniqueVehicle = false)
        {
            // userId 42 appends "ix_user = 42" with AND; a null userId leaves the rows of all
            // users.
            if (userId != null) cond = StringUtils.DelimJoin(cond, "ix_user = " + userId.Value, " AND ");
            // When inactive rows are excluded, a row still stays if its link_access is above -1,
            // so linked entries are kept even when is_activ is not 1.
            if (includeInactive == false) cond = StringUtils.DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " AND ");

            // refcount is only an alias in the select list and cannot be used in WHERE, so a
            // caller condition that mentions it gets this correlated subquery instead.
            string refcount = " coalesce((select SUM(hasref) from t_evntsources_ids where eventsource = ix_vehicle),0) ";
            // Replaces every occurrence of the text "refcount", for example "refcount > 0" becomes
            // "coalesce((select SUM(hasref) ...),0) > 0".
            cond = cond.Replace("refcount", refcount);

            System.Text.StringBuilder sa = new System.Text.StringBuilder();

            // With uniqueVehicle the grouped select becomes a derived table t, filtered below on
            // seqnum.
            if (uniqueVehicle)
                sa.AppendLine(" select t.*  from ( ");

            // The left join to t_evntsources_ids yields one row per source id. Grouping by every
            // plain column folds these back into one row per vehicle and link, with refcount
            // summing hasref and lastCollectionDateTime taking the latest value. Labels and plates
            // are cut to 80 characters. seqnum numbers the rows of each vehicle by ascending
            // link_access.
            sa.AppendLine(@"
				select	
					substring(label,1,80) as label
                    , stamp
                    , UniqueId
					, date_end
					, date_start
					, substring(id_plate,1,80) as id_plate
                    , coalesce(id_fleetnr,'') as id_fleetnr
					, ix_vehicle
					, is_activ
					, groupid 
					, groups.parent as GroupParentId
					, groups.name as GroupName
                    , fullpath
					, link_access
                    , coalesce(sum(ids.hasref), 0) as refcount
                    , max(ids.lastCollectionDateTime) as lastCollectionDateTime
	                , row_number() over (partition by ix_vehicle order by link_access) as seqnum
                    , country_establishment
				from v_vehicles_tree 
				left join (select name,parent,ix_group as g_ix_group from t_groups) groups on groups.g_ix_group = ix_group
				-- left join t_groups groups on groups.ix_group = groupid -- links to the source (not the linked) group, has duplicate column names
                left join t_evntsources_ids ids on ids.eventsource = ix_vehicle
                where " + cond + @"
				group by 
					substring(label,1,80)
					, date_end
					, date_start
					, substring(id_plate,1,80)
                    , coalesce(id_fleetnr,'')
					, ix_vehicle 
                    , link_access
					, is_activ
					, groupid
					, fullpath
					, groups.parent
					, groups.name
                    , country_establishment
                    , UniqueId
                    , stamp
				");

            // Keeping seqnum = 1 leaves the row with the lowest link_access per vehicle; a vehicle
            // with rows at link_access -1 and 2 keeps only the -1 row. Both forms sort by the
            // truncated label.
            if (uniqueVehicle)
                sa.AppendLine(" ) t where seqnum = 1 order by substring(t.label,1,80) ");
            else
                sa.AppendLine("order by substring(label,1,80)");

            return sa.ToString();
            
        }

        /// <summary>
        /// Builds filter entries for an explicit list of vehicle ids, with inactive vehicles
        /// included, no user filter and one entry per vehicle.
        /// </summary>
        public static List<GaltaFen.DataContract.EntityFilter> GetVehicleEntityFilter(
          IEnumerable<long> vehicleListIds, SqlConnection conn
          )
        {
            var listIdsString = string.Join(",", vehicleListIds);
            // An empty id sequence joins to an empty string, so the method returns an empty list
            // instead of running "in ()".
            if (string.IsNullOrEmpty(listIdsString)) 
                return new List<GaltaFen.DataContract.EntityFilter>();
            
            // For ids 3 and 8 this gives " ix_vehicle in (3,8)".
            string cond = " ix_vehicle in (" + listIdsString + ")";
            // No filter options, no search text and no time zone are passed, so the download date
            // is never added here.
            return GetVehicleEntityFilter(cond, true, null, true, GaltaFen.DataContract.EntityFilter.FilterOptions.None, null, conn, false, null);
        }

        /// <summary>
        /// Runs GetSql with the given condition and turns each row into an EntityFilter through
        /// CreateEntityFilter. The option flags decide whether rows without references are dropped
        /// and whether the last download time is appended. The connection must already be open,
        /// since ExecuteReader does not open it.
        /// </summary>
        public static List<GaltaFen.DataContract.EntityFilter> GetVehicleEntityFilter(
            string cond, bool includeInactive, long? userId, bool uniqueVehicle, GaltaFen.DataContract.EntityFilter.FilterOptions filterOptions, string searchQuery, SqlConnection conn
            , Boolean showUtc, TimeZoneInfo timeZoneInfo)
        {
            var skipMirrored = filterOptions.HasFlag(GaltaFen.DataContract.EntityFilter.FilterOptions.SkipMirrored);
            var includeDownloadDate = filterOptions.HasFlag(GaltaFen.DataContract.EntityFilter.FilterOptions.IncludeDownloadDate);
            
            var list = new List<GaltaFen.DataContract.EntityFilter>();

            // The search text becomes a contains match, for example "abc" becomes "%abc%", and it
            // is bound as a parameter rather than written into the SQL.
            if (searchQuery != null) {
                searchQuery = "%" + searchQuery + "%";
                // groups.name resolves against the groups alias that GetSql joins in. With
                // uniqueVehicle the search applies inside the derived table, before the seqnum
                // filter.
                cond = StringUtils.DelimJoin(cond, " (label like @searchQuery OR id_chassi like @searchQuery OR id_fleetnr like @searchQuery or groups.name like @searchQuery) ", " AND ");
            }

            string sql = GetSql(cond, includeInactive, userId, uniqueVehicle);

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                // The parameter is added only when the condition above references it.
                if (searchQuery != null) cmd.Parameters.AddWithValue("@searchQuery", searchQuery);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A null result means the row was skipped because of SkipMirrored.
                        var ef = CreateEntityFilter(reader, skipMirrored, includeDownloadDate, showUtc, timeZoneInfo);
                        if (ef != null) list.Add(ef);
                    }
                }
                // The reader is disposed before the list is returned; the list may be empty.
                return list;
            }
        }

        /// <summary>
        /// Makes one VehicleItem per row, using the fallback empty rows when no table is set.
        /// </summary>
        private void BuildList()
        {
            foreach (DataRow vehicle in this.Rows)
            {
                VehiclesItems.Add(new VehicleItem(vehicle));
            }
        }

        /// <summary>
        /// Reads one row of the GetSql select by column name; GetFieldValue throws
        /// InvalidCastException when a column's SQL type does not match the requested .NET type.
        /// </summary>
        private static GaltaFen.DataContract.EntityFilter CreateEntityFilter(SqlDataReader reader, bool skipMirrored, bool includeDownloadDate, Boolean showUtc, TimeZoneInfo timeZoneInfo)
        {
            int refCount = reader.GetFieldValue<int>("refcount");
            // With SkipMirrored, a vehicle whose summed hasref is 0 (refcount is never NULL
            // because of coalesce) produces no entry.
            if (skipMirrored && refCount < 1) return null;

            var vehicleId = reader.GetFieldValue<long>("ix_vehicle");
            string fullpath = reader.GetFieldValue<string>("fullpath");
            var groupId = reader.GetFieldValue<long>("groupid");
            var groupParentId = reader.GetFieldValue<long?>("GroupParentId");

            string label = reader.GetFieldValue<string>("label");
            string idFleetnr = reader.GetFieldValue<string>("id_fleetnr");
            // A NULL end date counts as no expiry and is passed on as DateTime.MaxValue.
            var expirydate = reader.GetFieldValue<DateTime?>("date_end") ?? DateTime.MaxValue;
            // The trailing whitespace is trimmed before the replacement step on the next line.
            string longName = VehicleItem.GetLongNameFromLabel(label, idFleetnr, expirydate, refCount).TrimEnd();
            longName = Vehicle.ReplaceVehicleNoRegFromCardWithVerboseString(longName);
            
            string lastdownloadDate = "";
            // Appends the latest collection time, converted by TimeUtils.ToDisplaytime, as three
            // spaces, "DL:", a space, then day.month.year and hours:minutes; it stays empty when
            // the flag is off or the value is NULL.
            if (includeDownloadDate){
                var dt = reader.GetFieldValue<DateTime?>("lastCollectionDateTime");
                if (dt.HasValue)
                    lastdownloadDate = string.Format("   DL:{0: dd.MM.yyyy HH:mm}", TimeUtils.ToDisplaytime(dt.Value, showUtc, timeZoneInfo));
            }

            // The display name and the optional download text travel in the entity, together with
            // the group id, the parent group and the full path.
            var entityFilter = new GaltaFen.DataContract.EntityFilter(vehicleId, groupId, groupParentId, longName, fullpath, additionalValue: lastdownloadDate, type: GaltaFen.DataContract.EntityType.Vehicle);
            entityFilter.GroupName = reader.GetFieldValue<string>("groupName");

            return entityFilter;
        }
        
        /// <summary>
        /// Builds the vehicle filter list for one user, always with one row per vehicle, optionally
        /// limited to given ids, and optionally led by an "all" entry.
        /// </summary>
        public static List<GaltaFen.DataContract.EntityFilter> GetFilter(long userId, string cond, string allName, GaltaFen.DataContract.EntityFilter.FilterOptions filterOptions, SqlConnection conn, VehiclesIdsAndDates vehicleFilter =null, string searchQuery = null, bool includeInactive = false)
        {            
            // A null condition becomes "1=1" so the id restriction can be appended with AND.
            cond = cond ?? "1=1";
            
            // When vehicleFilter is null the lifted comparison is false, so no id restriction is
            // added; an empty id list also adds nothing.
            if(vehicleFilter?.VehicleIds.Count > 0) 
                cond = cond + " AND ix_vehicle in (" + string.Join(",", vehicleFilter.VehicleIds) + ")";

            // showUtc is false and no time zone is given here.
            var list = GetVehicleEntityFilter(cond, includeInactive, userId, true, filterOptions, searchQuery, conn, false, null);
            
            // The "all" entry gets id 0 and is placed first, ahead of the label-sorted vehicles.
            if (!string.IsNullOrEmpty(allName)) 
                list.Insert(0, new GaltaFen.DataContract.EntityFilter(0, allName, GaltaFen.DataContract.EntityType.Vehicle));

            return list;
        }       
                        
        /// <summary>
        /// Returns the id of an active vehicle with the given chassis id, or -1 when none matches;
        /// a null chassis id is compared as an empty string.
        /// </summary>
        public static long ReadVehicleId(string chassisId, SqlConnection conn)
        {
            string sql = "SELECT distinct ix_vehicle FROM t_vehicles WHERE id_chassi = @chassisId AND is_activ=1";
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@chassisId", (object)chassisId ?? "");
                // When several vehicles match, ExecuteScalar returns the first row's id.
                object val = cmd.ExecuteScalar();
                if (val != null && val != DBNull.Value)
                {
                    // The unboxing cast needs the column to come back as bigint.
                    return (long)val;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the ids of the vehicles in the group itself and in the groups whose parent in
        /// v_groups_tree is that group; no is_activ filter applies.
        /// </summary>
        internal static List<long> GetAllVehiclesFromGroup(long groupId, SqlConnection conn)
        {
            // The union all puts the group id itself next to its child group ids in the IN list.
            string sql = @"  select ix_vehicle from t_vehicles v where v.groupid in 
                (select @groupId union all select ix_group from v_groups_tree gt where gt.parent = @groupId)
                ";

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@groupId", groupId);
                cmd.CommandTimeout = 300;

                using (SqlDataReader myReader = cmd.ExecuteReader())
                {
                    var vecIds = new List<long>();
                    while (myReader.Read())
                    {
                        vecIds.Add(myReader.GetFieldValue<long>("ix_vehicle"));
                    }
                    return vecIds;
                }
            }
        }

        /// <summary>
        /// columns is written in as the SET clause and vehicleIds as a comma-separated list, for
        /// example "is_activ = 0" and "3,8"; the result is the number of rows updated.
        /// </summary>
        public static int UpdateVehicles(string columns, string vehicleIds, SqlConnection conn)
        {
            string sql = "update t_vehicles"
                + " set " + columns + " where ix_vehicle in (" + vehicleIds + ")";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                return myCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Hands the comma-separated ids to EventLoader.BatchDeleteUpTo and returns its count.
        /// </summary>
        internal static int DeleteVehicleEvents(string vehicleIds, SqlInfoMessageEventHandler onMessage, SqlConnection conn)
        {
            return Factories.EventLoader.BatchDeleteUpTo(null, null, vehicleIds, conn, null, null);
        }
        /// <summary>
        /// Returns the driver of the vehicle's latest event before the fixed cutoff in the query,
        /// or -1. The vehicle id is formatted into both the outer query and the MAX subquery. TOP 1
        /// has no ORDER BY, so when several events share that latest time, which of their drivers
        /// is returned is not determined.
        /// </summary>
        public static long GetLastDriverId(long vehicleId, SqlConnection conn)
        {
            string sql = string.Format(@"SELECT TOP 1 t_drivers.ix_driver
	                            FROM t_events_base AS eb
	                                INNER JOIN t_evntsources_ids AS ei ON ei.id = eb.eventsource_id
	                                INNER JOIN t_vehicles AS vehicle ON ei.eventsource = vehicle.ix_vehicle
	                                INNER JOIN t_actuators_ids AS ai ON ai.id = eb.actuator_id
	                                LEFT OUTER JOIN t_drivers ON ai.actuator = t_drivers.ix_driver
	                            WHERE vehicle.ix_vehicle = {0}
	                            AND edatetime = (SELECT MAX(edatetime)
                                                    FROM t_events_base AS eb
                                                        INNER JOIN t_evntsources_ids AS ei ON ei.id = eb.eventsource_id
                                                        INNER JOIN t_vehicles AS vehicle ON ei.eventsource = vehicle.ix_vehicle
                                                        INNER JOIN t_actuators_ids AS ai ON ai.id = eb.actuator_id
                                                        LEFT OUTER JOIN t_drivers ON ai.actuator = t_drivers.ix_driver
                                                    WHERE vehicle.ix_vehicle = {1} AND edatetime < '21060101')", vehicleId, vehicleId);

            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                object driverId = cmd.ExecuteScalar();

                // A NULL driver from the left join or an empty result fails the type pattern and
                // gives -1.
                if (driverId != null && driverId is long value)
                {
                    return value;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Returns the time of the latest event of the listed subtypes for this vehicle before the
        /// fixed cutoff, or DateTime.MinValue when there is none; it can take part in the caller's
        /// transaction.
        /// </summary>
        internal static DateTime LastVehicleActivityTimeOfAllData(long vehicleId, SqlConnection conn, SqlTransaction tran = null)
        {
            DateTime result = DateTime.MinValue;

            var sql = @"
            SELECT TOP(1)
                   eb.edatetime
				FROM  t_events_base as eb  
                INNER JOIN t_evntsources_ids AS ei ON ei.id = eb.eventsource_id 
				INNER JOIN t_actuators_ids AS ai ON ai.id = eb.actuator_id 
				LEFT OUTER JOIN t_vehicles ON ai.actuator = t_vehicles.ix_vehicle";

            //driver activities
            sql += @" 
                WHERE eb.edatetime < '21051231' 
                AND ((eb.esubtype>=" + 1024.ToString() + " AND eb.esubtype<=" + 1279.ToString() + " ) OR eb.esubtype=" + 1281.ToString() + " OR eb.esubtype = " + 3.ToString() + " OR eb.esubtype = " + 4.ToString() + ")";
            // The vehicle id is matched against the event source of the event, not against the
            // left-joined t_vehicles row.
            sql += "AND ei.eventsource = " + vehicleId.ToString();
            sql += @"
                ORDER BY 1 DESC";

            using (SqlCommand myCommand = new SqlCommand(sql, conn, tran))
            {
                // 900 seconds, since the query scans the event base table for the vehicle.
                myCommand.CommandTimeout = 900;
                using (SqlDataReader myReader = myCommand.ExecuteReader(CommandBehavior.SingleResult))
                {
                    // ORDER BY 1 DESC with TOP(1) means at most one row, the newest time.
                    while (myReader.Read())
                    {
                        result = myReader.GetDateTime(0);
                    }

                    if (!myReader.IsClosed) myReader.Close();
                }
            }
            return result;
        } 
                    
        /// <summary>
        /// Counts all vehicle rows, active or not.
        /// </summary>
        public static int GetVehicleCount(SqlConnection conn)
        {
            return CountVehicles("", conn);
        }
        
        public static int GetActiveVehicleCount(SqlConnection conn)
        {
            return CountVehicles(" where is_activ = 1 ", conn);
        }
        
        /// <summary>
        /// where must hold its own WHERE keyword or be empty; count(*) comes back as int, so the
        /// cast holds.
        /// </summary>
        private static int CountVehicles(string where, SqlConnection conn)
        {
            string sql = "select count(*) as n from t_vehicles " + where;
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                return (int)myCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// Loads the vehicle's events from 30 days before today up to today through LoadEvents and
        /// counts those whose subtype falls in a fixed range.
        /// </summary>
        public static int GetVehicleMessagesForMonth(long vehicleId, DataStoreService dss)
        {
            LoadEvents load = dss.CreateLoadEvents();
            Entities.Collections.EventsCollection events = load.LoadVehicle(vehicleId, DateTime.Today.AddDays(-30), DateTime.Today, dss.GetSqlConnection(60), false, true);

            int nMessages = 0;
            for (int n = 0; n < events.Count; n++)
            {
                // Both bounds are exclusive: subtype 0x6001 counts, while 0x6000 and 0x7000 do
                // not.
                if ((ushort)events[n].EventSubType > 0x6000 && (ushort)events[n].EventSubType < 0x7000)
                {
                    nMessages++;
                }
            }
            return nMessages;
        }

        /// <summary>
        /// Only builds the SQL text, it does not run it. The statement clears hasref and
        /// lastCollectionDateTime for source ids that still have hasref above 0 but no matching
        /// event left in t_events. A null id list applies it to all source ids, and
        /// DeleteVehicleDependentData embeds it in its script.
        /// </summary>
        public static string GetSqlResetReferencesNumber(string vehicleIds = null)
        {
            var vehicleCond =  vehicleIds == null ? "" : " and eventsource in (" + vehicleIds + ") ";
            return @" update t_evntsources_ids 
                    set hasref = 0, lastCollectionDateTime = null 
                    from t_evntsources_ids ids
                    where ids.hasref > 0 " + vehicleCond + @" 
                    and not exists (select * from t_events WHERE ids.id = eventsource_id and edatetime < '20990101' and esubtype > 0 and etype in (2, 3)); ";
        }
        
        /// <summary>
        /// Deletes events first and dependent rows second, and returns the sum of both counts.
        /// </summary>
        internal static int DeleteVehicleData(string vehicleIds, SqlConnection conn, SqlInfoMessageEventHandler onMessage = null)
        {
            int n = DeleteVehicleEvents(vehicleIds, onMessage, conn);
            n += DeleteVehicleDependentData(vehicleIds, conn, onMessage);
            return n;
        }

        /// <summary>
        /// Deletes schedule items through ScheduleItemLoader and then runs one batch that removes
        /// or detaches every row tied to the listed vehicles before the vehicles themselves. The
        /// batch runs only if at least one listed vehicle exists. Day activities go before
        /// references, and detail links are set to NULL before the details are deleted. Any error
        /// in the final try block, such as remaining references, is swallowed, so the vehicle and
        /// event source rows can stay while the earlier deletions stand. The result is the row
        /// count that ExecuteNonQuery reports for the batch.
        /// </summary>
        internal static int DeleteVehicleDependentData(string vehicleIds, SqlConnection conn, SqlInfoMessageEventHandler onMessage = null)
        {
            Factories.ScheduleItemLoader.DeleteAllByVehicleIds(vehicleIds, conn);
            
            string sql = string.Format(@"
			if exists (select * from t_vehicles where ix_vehicle in ({0}))
            begin
                delete from t_driver_notes where vehicleid in ({0});

                delete from t_data_missing where eventsourceid_id in 
                    (select id from t_evntsources_ids where eventsource in ({0}));

                --remove reference to vehicle in infringements
		        update t_infri_store 
                set eventsource_id = NULL 
                where eventsource_id in (select id from t_evntsources_ids where eventsource in ({0}) ) ;                

                -- al052 remove vu_day_activities must be done before references delete
				delete from t_vu_day_activities where eventsourceid in		
						(select ix_identification from t_evntsources_ids where eventsource in ({0}) );


                update t_vu_day_activities set detail_id = null where detail_id in
				    (select id from t_vu_day_activity_details where eventsourceid in		
						(select ix_identification from t_evntsources_ids where eventsource in ({0}) ) 
                    );

                delete from t_vu_day_activity_details where eventsourceid in		
						(select ix_identification from t_evntsources_ids where eventsource in ({0}) );

                delete from t_references where source_id in		
					(select ix_identification from t_evntsources_ids where eventsource in ({0}) );
                
                -- al049 reset hasref
                {1}

				-- al032 remove obsolete manual event references
				delete from t_references 
					where reftype = 0 and (datalength(data) is null or datalength(data) = 0)
							and  not exists (select * from t_events where reference = ix_reference);

                -- mw034 delete fuel events
				delete from t_vehicle_supplement 
					where ix_vehicle in ({0});

                -- move vehicles referenced by drivers in other groups to these groups
                update v set v.groupid = d.groupid 
                --select d.groupid , v.groupid 
                from t_drivers d 
                inner join t_groups dg on dg.ix_group = d.groupid
                inner join t_actuators_ids ai on ai.actuator = d.ix_driver
                inner join t_events e on e.actuator_id = ai.id
                inner join t_evntsources_ids ei on ei.id = e.eventsource_id
                inner join t_vehicles v on v.ix_vehicle = ei.eventsource
                where v.groupid != d.groupid and v.ix_vehicle in ({0})

                begin try 
                    -- will not delete if there are still referenced events
                    DELETE FROM t_evntsources_ids where eventsource in ({0})

                    delete from t from t_vehicles t where not exists
                        (select 1 from t_evntsources_ids ai where eventsource = t.ix_vehicle)
                        and t.ix_vehicle in ({0});

                    DELETE FROM t_evntsources where ix_eventsource in ({0})
                    -- is allowed after evntsources, will be skipped if eventsources delete fails
                end try 
                begin catch 
                    --ignore exception
                end catch                
            end
			",
            vehicleIds, //0
            GetSqlResetReferencesNumber(vehicleIds) //1
        );

            // An hour is allowed, since the batch touches many tables for each vehicle.
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 3600;
                return myCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a cleanup that is not limited to given vehicles. It first deletes event source ids
        /// that no longer have events, references, day activities, notes or schedule items, except
        /// the one identified as 'DUMMY'. It then removes links, notes, schedule items, vehicles,
        /// event sources and supplements that no longer have any event source id. Notes and
        /// schedule items are handled while their vehicles still exist, because they are found
        /// through vehicles without ids. Junction rows are deleted before their schedule items.
        /// </summary>
        public static async System.Threading.Tasks.Task<int> DeleteEmptyVehicles(SqlConnection conn)
        {
            string sql = @"
				DELETE FROM t_evntsources_ids
					WHERE not exists (select * from t_events WHERE t_events.eventsource_id = t_evntsources_ids.id)
					AND not exists (select * from t_references WHERE t_references.source_id = t_evntsources_ids.ix_identification)
					AND not exists (select * from t_vu_day_activities WHERE t_vu_day_activities.eventsourceid = t_evntsources_ids.ix_identification)
					AND not exists (select * from t_vu_day_activity_details WHERE t_vu_day_activity_details.eventsourceid = t_evntsources_ids.ix_identification)
                    AND not exists (select * 
                                    from t_driver_notes notes 
                                    inner join t_evntsources_ids ids on ids.eventsource = notes.vehicleid
                                    where ids.id = t_evntsources_ids.id)
                                    
                    AND not exists (select * 
						from t_schedule_item_vehicles tschedule
						inner join t_evntsources_ids ids on ids.eventsource = tschedule.vehicle_id
						where ids.id = t_evntsources_ids.id)
                    --dont delete the dummy
                    AND ix_identification <> 'DUMMY';

				-- remove all linked vehicles with no evntsources_ids (there is no constraint for the evntsources_ids)
				DELETE FROM t_vehicle_group
					WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_vehicle_group.vehicleid);

                --this will delete the driver notes for vehicles that were deleted incorrectly in a previous tplus version, leaving the notes behind
                DELETE FROM t_driver_notes 
                FROM t_driver_notes notes 
                WHERE notes.vehicleid IN (SELECT ix_vehicle  
						                FROM t_vehicles veh
						                WHERE NOT EXISTS (SELECT * FROM t_evntsources_ids WHERE eventsource = veh.ix_vehicle)
						                )

                DECLARE @scheduleItemIds table(id int) 
                INSERT INTO @scheduleItemIds
                SELECT schedule_item_id 
                FROM t_schedule_item_vehicles 
                    WHERE NOT EXISTS (SELECT * FROM t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_schedule_item_vehicles.vehicle_id);

                DELETE FROM t_schedule_item_vehicles
                   WHERE schedule_item_id in (select id from @scheduleItemIds)

                DELETE FROM t_schedule_item
                   WHERE id in (select id from @scheduleItemIds)

				-- remove all vehicles with no evntsources_ids (there is no constraint for the evntsources_ids)
				DELETE FROM t_vehicles
					WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_vehicles.ix_vehicle);

				-- remove orphaned evntsources 
				DELETE FROM t_evntsources
					WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_evntsources.ix_eventsource); 
                -- remove fuel events
                delete from t_vehicle_supplement 
                    where not exists (select * from t_evntsources_ids where t_evntsources_ids.eventsource = t_vehicle_supplement.ix_vehicle);
			";

            using (SqlCommand comm = new SqlCommand(sql, conn)) 
            {
                comm.CommandTimeout = 3600; 
                return await comm.ExecuteNonQueryAsync();
            }
        }
        
        /// <summary>
        /// When the vehicle has links in t_vehicle_group, the highest link id wins: the vehicle
        /// moves into that link's group, the link row is removed and 1 is returned. For links 10
        /// and 12, link 12 is used. Only without any link are all of its data deleted, and the
        /// delete count is returned.
        /// </summary>
        public static int DeleteVehicle(long vehicleId, SqlConnection conn, SqlInfoMessageEventHandler onMessage = null)
        {
            int n;
            string sql = string.Format(@"
	            declare @link bigint;
	            set @link = (select max(ix_vehicle_group) from t_vehicle_group where vehicleid = {0})
	            if(@link is not null) -- has link
	            begin
		            update t_vehicles set groupid = (select groupid from t_vehicle_group where ix_vehicle_group =  @link) where ix_vehicle = {0}
		            delete from t_vehicle_group where ix_vehicle_group =  @link
		            select 1 -- moved to link
	            end
	            else
		            select 0 -- no links, delete vehicle
			",
                        vehicleId);

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 3600;
                // The script selects the literal 1 or 0, which comes back as int.
                n = (int)myCommand.ExecuteScalar();
            }

            // For a vehicle without links, n is replaced by the number of deleted rows.
            if (n == 0) n = DeleteVehicleData(vehicleId.ToString(), conn);
            return n;
        }
        public static int DeleteVehicleInImportLogTable(long vehicleid, SqlConnection conn)
        {
            int n;
            string sql = string.Format(@"IF	EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log_import_vehicles') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                   BEGIN
                   --delete from t_log_import_vehicles where id_local = {0} ;
                   truncate table t_log_import_vehicles;
                   END
                   SELECT @@ROWCOUNT;", vehicleid);

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                n = (int)myCommand.ExecuteScalar();
            }
            return n;
        }
        /// <summary>
        /// First removes this vehicle's links into groups that the user reaches through
        /// v_vehicles_tree, then counts how many tree rows still give the user this vehicle. Only
        /// when the user still sees it is it passed to DeleteVehicle, which may just move it to
        /// another link; otherwise 0 is returned.
        /// </summary>
        public static int DeleteVehicleAndLinks(long vehicleid, SqlConnection conn, long userid = 0, SqlInfoMessageEventHandler onMessage = null)
        {
            int n;
            string sql = string.Format(@"
                delete from dg from t_vehicle_group dg
	                inner join v_vehicles_tree d on d.ix_group = dg.groupid
                where d.ix_user = {0}  and dg.vehicleid = {1};
                select count(*) from v_vehicles_tree where ix_user = {0} and ix_vehicle = {1}
            ",
                        userid, vehicleid);
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                n = (int)myCommand.ExecuteScalar();
            }
            if (n > 0)
                return DeleteVehicle(vehicleid, conn, onMessage);
            else
                return 0;
        }

        /// <summary>
        /// Returns the latest event time up to maxDate across the given vehicles, or null when the
        /// list is empty or no event qualifies.
        /// </summary>
        public static DateTime? LastStoredActivity(List<long> vehicleIds, SqlConnection conn, DateTime? maxDate = null)
        {
            if (vehicleIds.Count == 0) 
                return null;
            
            string v = string.Join(",", vehicleIds);
            
            if (!maxDate.HasValue)
                maxDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddSeconds(-1);//sa063 last day of current month if none was specified, 

            // coalesce turns "no events" into the SqlDateTime minimum, which the check below maps
            // to null.
            string sql = $@"
				select coalesce(max(e.edatetime),'17530101') from t_events e 
					inner join t_evntsources_ids a on e.eventsource_id = a.id
					where e.edatetime <= @maxDate and a.eventsource in ({v})
			";
            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                myCommand.Parameters.AddWithValue("@maxDate", maxDate.Value);
                // The cast never sees DBNull, because coalesce always yields a value.
                DateTime? dt = (DateTime)myCommand.ExecuteScalar();
                if (dt.Value == SqlDateTime.MinValue)
                {
                    dt = null;
                }
                return dt;
            }
        }

        /// <summary>
        /// Returns the highest odometer value among the vehicle's qualifying events at the latest
        /// event time on or before the day of at. The NOT EXISTS clause keeps only events with no
        /// later qualifying event before that day. The result is null when nothing matches.
        /// </summary>
        public static int? GetLastOdo(long vehicleId, DateTime at, SqlConnection conn)
        {
            string sql = string.Format(@"
				select 
					-- max(edatetime),
					max(cast(cast(evalue as varchar(20)) as int)) as odo
				from t_events e
				where etype in (1,2,3) and esubtype in (0x5101,1,2,3,4,0x500,0x501) and e.edatetime <= N'{1}'
				and e.eventsource_id in (select ei.id from t_evntsources_ids ei where ei.eventsource = {0})
				and not exists (select * from t_events e2 where e2.etype in (1,2,3) and e2.esubtype in (0x5101,1,2,3,4,0x500,0x501)  and e2.edatetime < N'{1}' 
				and e2.eventsource_id in (select ei.id from t_evntsources_ids ei where ei.eventsource = {0})
				and e2.edatetime > e.edatetime)
			", vehicleId, at.ToString("yyyyMMdd"));

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                // MAX over no rows yields NULL; the as-cast turns DBNull into null instead of
                // throwing.
                return myCommand.ExecuteScalar() as int?;
            }
        }
        
        /// <summary>
        /// True when v_vehicles_tree has at least one row linking this user to this vehicle.
        /// </summary>
        public static bool CanAccess(long vehicleId, long userid, SqlConnection conn)
        {
            string sql = @"if exists(select 1 from v_vehicles_tree where ix_user = @user and ix_vehicle = @ix_vehicle) select 1; else select 0;";

            using (SqlCommand myCommand = new SqlCommand(sql, conn))
            {
                myCommand.CommandTimeout = 300;
                myCommand.Parameters.AddWithValue("@user", userid);
                myCommand.Parameters.AddWithValue("@ix_vehicle", vehicleId);
                return (int)myCommand.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Counts the user's vehicles per uppercase first letter of the label and returns entries
        /// such as "A (12)", sorted by letter. It uses the same user, active and refcount rules as
        /// GetSql, and the seqnum filter counts each vehicle once even when it appears through
        /// several links. The command keeps the default ADO.NET timeout of 30 seconds.
        /// </summary>
        public static string[] GetAtoZ(bool includeInactive, FilterCondition filterCondition, long userId, SqlConnection conn)
        {
            // Unlike GetSql, the user filter is always applied here.
            var cond = StringUtils.DelimJoin(filterCondition?.SqlCondition ?? "", "ix_user = " + userId, " AND ");
            if (includeInactive == false) cond = StringUtils.DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " AND ");

            string refcount = " coalesce((select SUM(hasref) from t_evntsources_ids where eventsource = ix_vehicle),0) ";
            cond = cond.Replace("refcount", refcount);

            var sql = string.Format(@"
                
                select t.atoz
                    , count(*) as cnt from (select upper(substring(label,1,1)) as atoz
                    , row_number() over (partition by ix_vehicle order by link_access) as seqnum
                from v_vehicles_tree 
                where {0} group by upper(substring(label,1,1)), ix_vehicle, link_access 
                ) t where t.seqnum = 1
                group by t.atoz
                order by atoz
                ",
                cond
            );

            var tmpAz = new List<string>();
            using (var myCommand = conn.CreateCommand())
            {
                myCommand.CommandText = sql;
                using (var myReader = myCommand.ExecuteReader())
                {
                    while (myReader.Read())
                        tmpAz.Add(string.Format("{0} ({1})", myReader.GetString(0), myReader.GetInt32(1)));
                }
            }
            return tmpAz.ToArray();
        }
        /// <summary>
        /// Doubling single quotes keeps firstchar inside the N'' literal; "B" gives
        /// "upper(substring(label,1,1)) = N'B' ". Only the label is uppercased, not the argument.
        /// </summary>
        public static string AlfaConditon(string firstchar)
        {
            return string.Format("upper(substring(label,1,1)) = N'{0}' ", firstchar.Replace("'", "''"));
        }
    }




}
