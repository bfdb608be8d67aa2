/*
 * Reads and maintains a group hierarchy stored in SQL Server, scoped per user through the
 * v_groups_tree view. Each constructor runs one LoadGroupSet query and keeps the result in a
 * DataTable holding each group's id, name, parent, parent list and counts of the drivers and
 * vehicles below it. The static helpers work on an open connection supplied by the caller:
 * lookups, access checks, path building, filter lists for selection, and cleanup that relinks or
 * deletes driver, vehicle and group data. Subtree membership rests on parentlist strings, where a
 * descendant's list starts with its ancestor's list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;
using System.Threading.Tasks;
using DradeVik.Tplus.Factories;
using AsyncBridge;

namespace DradeVik.Tplus.Queries
{
	#region Group Items
	public class GroupItemSet
	{
		/// <summary>
		/// DeleteUnusedGroups only deletes ids above this value, so groups 0 and 1 are kept by it.
		/// </summary>
		public const long LAST_SYS_GROUP = 1;

		/// <summary>
		/// Never returns null: before a table is loaded it returns the rows of a new empty table,
		/// so callers can iterate without a null check.
		/// </summary>
		public DataRowCollection Rows
		{
			get { return _tblGroup == null ? new DataTable("empty").Rows : _tblGroup.Rows; }
		}
		internal DataTable Table { get { return _tblGroup; } }

		/// <summary>
		/// Indices follow the column order of the select in LoadGroupSet, so reordering that select
		/// breaks index-based access.
		/// </summary>
		public enum RowsColumns { ix_group = 0, name, parent, parentlist, driver_count , vehicle_count };

		private string _connectionString;
		
		private DataTable _tblGroup = null;

		public GroupItemSet(bool includeInactive, long userId, long[] userGroups, FilterCondition countCondition, string connectionString)
		{
			_connectionString = connectionString;
			// The list picks the root condition. For { 0 } the list is "0" and the top-level
			// groups (parent = 0) load. For an empty array, " 0 = 1 " loads no rows. For { 5, 12 }
			// the condition is ix_group in (5,12). A 0 mixed with other ids, as in "0,5", takes
			// the last branch.
			string groupIds = GetRootGroupsList(userGroups).Trim();
			if (groupIds == "0")
				LoadGroupSet(" parent = 0 ", includeInactive, countCondition, userId);
			else if (groupIds.Length == 0)
				LoadGroupSet(" 0 = 1 ", includeInactive, countCondition, userId);
			else
				LoadGroupSet(String.Format(" ix_group in ({0}) ", groupIds), includeInactive, countCondition, userId);
		}

		public GroupItemSet(long parent, bool includeInactive, long userId, FilterCondition countCondition, string connectionString)
		{
			_connectionString = connectionString;
			// Loads only the direct children of parent.
			LoadGroupSet(String.Format(" parent = {0} ", parent), includeInactive, countCondition, userId);
		}

		/// <summary>
		/// For special purposes, only! The condition has to have the correct "format".
		/// </summary>
		/// <param name="cond"></param>
		/// <param name="includeInactive"></param>
		/// <param name="userId"></param>
		public GroupItemSet(string cond, bool includeInactive, long userId, string connectionString)
		{
			_connectionString = connectionString;
			// cond is appended verbatim after the user and ix_group != parent terms of
			// LoadGroupSet's where clause, and no count filter is applied. A null or empty cond
			// becomes " 1 = 1 ", which loads all of the user's groups.
			LoadGroupSet(cond, includeInactive, null, userId);
		}

		private string GetRootGroupsList(long[] userGroups)
		{
			string delim = "";
			// For { 5, 12 } this yields "5,12"; an empty array yields an empty string, for which
			// the constructor loads no group.
			foreach (long groupId in userGroups) delim = StringUtils.DelimJoin(delim, groupId.ToString(), ",");
			return delim;
		}

		internal static long GetGroupIdOfChildHavingName(long parentGroupId, string groupName, SqlConnection conn)
		{
			// When several children share the name, top(1) returns one of them with no ordering.
			// The -1 passed to LoaderHelpers.Def is the fallback value for a missing row.
			string sqlString = "select top(1) ix_group from v_groups_tree where parent = @parentGroupId and name = @name";
			using (SqlCommand sqlc = new SqlCommand(sqlString, conn))
			{
				sqlc.Parameters.AddWithValue("@parentGroupId", parentGroupId);
				sqlc.Parameters.AddWithValue("@name", groupName);
				sqlc.CommandTimeout = 300;
				return LoaderHelpers.Def<long>(sqlc.ExecuteScalar(), -1);
			}
		}

		/// <summary>
		/// Returns true if a group is a child of a parent.
		/// </summary>
		/// <param name="childId"></param>
		/// <param name="parentId"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static bool IsGroupChildOfParent(long childId, long parentId, SqlConnection conn, SqlTransaction transaction)
		{

			// The recursive CTE walks upward. The anchor is the child's own row, and each step
			// adds the row whose ix_group equals the previous row's parent. For a chain where 9's
			// parent is 4 and 4's parent is 1, parentId 4 or 1 gives true and parentId 7 gives
			// false.
			string sqlString = @"
; WITH GroupParentCTE AS (
    SELECT ix_group, parent
    FROM t_groups
    WHERE ix_group = @childId 

    UNION ALL

    SELECT g.ix_group, g.parent
    FROM t_groups g
    INNER JOIN GroupParentCTE r ON g.ix_group = r.parent
)
SELECT CASE WHEN EXISTS (SELECT 1 FROM GroupParentCTE WHERE parent = @parentId) THEN 1 ELSE 0 END AS ParentExists;
";

			// The transaction is passed to the command because SqlClient requires commands on a
			// connection with a pending local transaction to be enlisted in it.
			using (SqlCommand sqlc = new SqlCommand(sqlString, conn, transaction))
			{
				sqlc.Parameters.AddWithValue("@childId", childId);
				sqlc.Parameters.AddWithValue("@parentId", parentId);
				var res = LoaderHelpers.Def<int>(sqlc.ExecuteScalar(), 0) == 1;
				return res;
			}

		}


		public static bool GroupExists(Group group, SqlConnection conn)
		{
			// Queries t_groups directly rather than the user-scoped view, so the result ignores
			// which user could see the group.
			string sqlString = string.Format(@"if exists(select * from t_groups where ix_group = {0})  
                                select 1;
                    else select 0;", group.IxGroup);

			var cmd = new SqlCommand(sqlString, conn);
			cmd.CommandTimeout = 300;
			return (int)cmd.ExecuteScalar() > 0;
		}


		internal static List<long> GetGroupIdsForUser(long userId, SqlConnection conn, string groupName = null)
		{
			// Rows whose ix_group equals their parent are excluded. The result is ordered by
			// parent ascending, and it is an empty list when the user sees no group.
			string sqlString = @"
                    select ix_group
                    from v_groups_tree g 
                    where ix_group != parent and ix_user = @ix_user";

			// The optional name filter is an exact match, and the parameter is added only under
			// the same condition, so the SQL text and the parameters stay in step.
			if (!string.IsNullOrEmpty(groupName))
				sqlString += " and name = @name";

			sqlString += " order by parent asc";

			List<long> groupIds = new List<long>();

			using (SqlCommand sqlc = new SqlCommand(sqlString, conn))
			{
				sqlc.Parameters.AddWithValue("@ix_user", userId);

				if (!string.IsNullOrEmpty(groupName))
					sqlc.Parameters.AddWithValue("@name", groupName);

				sqlc.CommandTimeout = 300;
				using (SqlDataReader reader = sqlc.ExecuteReader())
				{
					while (reader.Read())
					{
						groupIds.Add(reader.GetFieldValue("ix_group", 0L));
					}
				}
			}

			return groupIds;
		}

		/// <summary>
		/// Possible return values:
		/// >= 0: all unused groups were deleted
		/// &lt; 0: groups still found after 100 iterations, typically because of recent data (currently active drivers/vehicles), could also indicate a loop that prevents a sucessfull delete
		/// </summary>
		/// <param name="groupIds"></param>
		/// <param name="userId"></param>
		/// <param name="conn"></param>
		/// <returns></returns>
		public static int DeleteUnusedGroups(string groupIds, long userId, SqlConnection conn)
		{
			// ToIdList normalizes the input, so " 5, ,12" becomes "5,12". A non-numeric entry
			// throws FormatException before any SQL runs. An empty list yields "in ()", which SQL
			// Server rejects, so the call throws.
			groupIds = ToIdList(groupIds);
			// Selects the given groups the user can see that have no child group and are not
			// referenced by drivers, vehicles, their link tables, user links, users' new_group or
			// company cards.
			string unusedGroupCondition = string.Format(@"
					select ix_group from v_groups_tree gt where gt.ix_user = {0} and gt.ix_group in ({1})
						and not exists (select * from t_groups g where g.parent = gt.ix_group)
						and not exists (select * from t_drivers d where d.groupid = gt.ix_group)
						and not exists (select * from t_vehicles v where v.groupid = gt.ix_group)
						and not exists (select * from t_driver_group dg where dg.groupid = gt.ix_group)
						and not exists (select * from t_vehicle_group vg where vg.groupid = gt.ix_group)
						and not exists (select * from t_user_group ug where ug.groupid = gt.ix_group)
						and not exists (select * from t_users u where u.new_group = gt.ix_group)
						and not exists (select * from t_company_cards cc where cc.groupid = gt.ix_group)
			", userId, groupIds);

			// The delete returns no result set, so ExecuteScalar reads the count. That count
			// re-evaluates the condition after the delete, so it counts parents that have just
			// lost their last child and become deletable on the next pass.
			string sqlString =
				string.Format(@"
				delete from t_groups where ix_group > {0} and ix_group in ({1});
				select count(*) from t_groups where ix_group > {2} and ix_group in ({3});
             ", LAST_SYS_GROUP, unusedGroupCondition, LAST_SYS_GROUP, unusedGroupCondition);

			SqlCommand cmd = new SqlCommand(sqlString, conn);
			cmd.CommandTimeout = 3600;
			int received = 0;
			// Each pass removes one leaf layer. For an unused chain A→B→C, pass 1 deletes C and
			// counts B (1), pass 2 deletes B and counts A (1), and pass 3 deletes A and counts 0.
			// The method then returns the summed counts, which is 2 here. If the count is still
			// nonzero after 100 passes, it returns the negated sum.
			for(int i = 0; i < 100; ++i)
			{
				int groups = (int)cmd.ExecuteScalar();
				if (groups == 0)
					return received;
				received += groups;
			}
			return -received;
		}

		private static string ToIdList(string groupIds)
		{
			// Empty and whitespace entries are dropped, and each id is parsed as long, so the
			// string spliced into SQL holds only digits, minus signs and commas.
			return string.Join(",", (groupIds ?? "")
				.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(id => id.Trim())
				.Where(id => id.Length > 0)
				.Select(id => long.Parse(id)));
		}

		public static string GetUnrestrictedFullPath(long ixGroup, SqlConnection conn)
		{
			// A root of 0 makes BuildFullPath read the stored full path without re-rooting it at
			// one of the user's groups.
			return BuildFullPath(ixGroup, 0, conn);
		}

		public static string GetPathToChild(long descendant, long ancestor, SqlConnection conn)
		{
			return BuildFullPath(descendant, ancestor, conn);
		}

		public static string GetFullPath(long ixGroup, long[] userGroups, SqlConnection conn)
		{
			// Tries each user group as the root in array order and returns the first non-null
			// path. The result is null when the group lies under none of them or the array is
			// empty.
			foreach (long userGroup in userGroups)
			{
				string relPath = BuildFullPath(ixGroup, userGroup, conn);
				if (relPath != null) return relPath;
			}
			return null;
		}


		private int LoadGroupSet(string cond, bool includeInactive, FilterCondition filterCondition, long userId)
		{
			if (string.IsNullOrEmpty(cond)) cond = " 1 = 1 ";
			// The caller's SQL condition is wrapped in parentheses and followed by "and ", so the
			// filter can sit directly before the b.ix_user term in the subqueries.
			string inactiveFilter = filterCondition?.SqlCondition ?? "";

			if (!string.IsNullOrEmpty(inactiveFilter)) inactiveFilter = " (" + inactiveFilter + ") and ";

			// Without includeInactive, only drivers and vehicles that are active or have
			// link_access > -1 are counted.
			if (!includeInactive)
				inactiveFilter += " (b.is_activ = 1 or link_access > -1) and ";
			// The vehicle filter starts as a copy, so it is identical to the driver filter unless
			// REFCOUNT is found.
			string veh_inactiveFilter = inactiveFilter;
			// REFCOUNT acts as a placeholder. Its first case-insensitive occurrence is replaced by
			// "1", so "REFCOUNT > 0" becomes "1 > 0". The real reference check is then appended
			// separately for drivers and for vehicles, because each subquery needs its own exists
			// clause.
			int refPos = inactiveFilter.ToUpper().IndexOf("REFCOUNT");
			if (refPos >= 0)
			{
				inactiveFilter = inactiveFilter.Remove(refPos, 8);
				inactiveFilter = inactiveFilter.Insert(refPos, "1");
				veh_inactiveFilter = inactiveFilter;
				inactiveFilter += " (exists (SELECT * FROM t_actuators_ids inner join t_references ON ix_identification = source_id WHERE actuator = b.ix_driver AND reftype in (1,33))) and ";
				veh_inactiveFilter += " (exists (SELECT * FROM t_evntsources_ids WHERE eventsource = b.ix_vehicle AND hasref > 0)) and ";
			}


			// Opens a private connection from the stored connection string, unlike the static
			// helpers, which use the caller's connection.
			using (SqlConnection conn = new SqlConnection(_connectionString))
			{
				conn.Open();


				string vehicleFilter = DriverItemSet.GetVehicleFilterCondition(filterCondition, conn, "b.");
				// The vehicle filter from DriverItemSet is merged only into the driver-count
				// filter. The vehicle-count subquery uses veh_inactiveFilter without it.
				inactiveFilter = StringUtils.GetInclusiveCondition(vehicleFilter, inactiveFilter);

				// Each count covers distinct drivers or vehicles of the same user whose parentlist
				// starts with the group's parentlist, so a group's count includes all of its
				// descendants. Rows are sorted by the first 80 characters of the name.
				string sql = @"
                    select ix_group,name,parent,parentlist 
	                    ,(select COUNT(distinct ix_driver) from v_drivers_tree b where " + inactiveFilter + @" b.ix_user = g.ix_user and b.parentlist like g.parentlist + '%') as driver_count
	                    ,(select COUNT(distinct ix_vehicle) from v_vehicles_tree b where " + veh_inactiveFilter + @" b.ix_user = g.ix_user and b.parentlist like g.parentlist + '%') as vehicle_count
                    from v_groups_tree g 
                    where ix_user = @ixuser and ix_group != parent and " + cond +
					" order by substring(name,1,80)";

				DataSet ds = new DataSet();
				using (SqlCommand sqlc = new SqlCommand(sql, conn))
				{
					using (SqlDataAdapter da = new SqlDataAdapter(sqlc))
					{
						da.SelectCommand.CommandTimeout = 300;
						da.SelectCommand.Parameters.Add("@ixuser",SqlDbType.BigInt);
						da.SelectCommand.Parameters["@ixuser"].Value = userId;
						 da.Fill(ds);
					}
				}

				// Replaces any previously loaded table. The constructors ignore the returned row
				// count.
				_tblGroup = ds.Tables[0];
			}
			return _tblGroup.Rows.Count;
		}


		/// <summary>
		/// Returns a collection of EntityFilter describing the given groups.
		/// </summary>
		/// <param name="groupIds">Collection of group ids</param>
		/// <param name="userId">id of the current user</param>
		/// <param name="conn">SQL connection</param>
		/// <returns>a collection containing a filter for each of the given groups the user can access</returns>
		public static List<EntityFilter> GetGroupFilter(IEnumerable<long> groupIds, long userId, SqlConnection conn)
		{
			var joinedGroupsIdsStr = string.Join<long>(",", groupIds);
			// An empty id sequence returns an empty list, not the "-" placeholder that
			// GetGroupFilterAsync produces when no rows match.
			if (string.IsNullOrEmpty(joinedGroupsIdsStr))
				return new List<EntityFilter>();

			var condition = $" ix_group in ({joinedGroupsIdsStr})";

			List<EntityFilter> ret = null;
			// The async query runs through AsyncBridge's wait helper, and the callback passed to
			// Run stores the list before the using block ends.
			using (var wait = AsyncHelper.Wait)
				wait.Run(GetGroupFilterAsync(userId, null, conn, condition), result => ret = result);
			return ret;
		}

		public static List<EntityFilter> GetGroupFilter(long ixUser, string allName, SqlConnection conn, string searchQuery = null)
		{
			List<EntityFilter> ret = null;
			using (var wait = AsyncHelper.Wait)
				wait.Run(GetGroupFilterAsync(ixUser, allName, conn, searchQuery: searchQuery), result => ret = result);
			return ret;
		}

		public static async Task<List<EntityFilter>> GetGroupFilterAsync(long ixUser, string allName, SqlConnection conn, string condition = null, string searchQuery = null)
		{
			SqlParameter searchQueryParam = null;

			// A non-empty condition takes precedence, and searchQuery is then ignored. Otherwise
			// the search text is wrapped in % for a contains match and sent as a parameter.
			if (string.IsNullOrEmpty(condition))
			{
				condition = "";
				if (searchQuery != null)
				{
					searchQuery = "%" + searchQuery + "%";
					condition = " AND name like @searchQuery";
					searchQueryParam = new SqlParameter("@searchQuery", SqlDbType.NVarChar) { Value = searchQuery };
				}
			}
			else
				condition = " AND " + condition;

			string sql = @"
                SELECT [ix_group], [parent], [fullpath], [parentlist], [name] 
                FROM [v_groups_tree] 
                WHERE [ix_user] = @ix_user 
                " + condition
			+ @"
                ORDER BY [fullpath]

                ";

			SqlParameter useridParam = new SqlParameter("@ix_user", SqlDbType.BigInt) { Value = ixUser };

			List<EntityFilter> groups = new List<EntityFilter>();
			using (SqlCommand sqlc = new SqlCommand(sql, conn))
			{
				sqlc.CommandTimeout = 300;
				sqlc.Parameters.Add(useridParam);

				if (searchQueryParam != null)
					sqlc.Parameters.Add(searchQueryParam);

				using (SqlDataReader reader = await sqlc.ExecuteReaderAsync())
				{
					while (await reader.ReadAsync())
						groups.Add(CreateEntityFilter(reader));
				}
			}

			// allName applies only when at least one group was found. An existing row with key 0
			// just has its Value renamed. Otherwise an entry with condition " 1=1 " is inserted
			// first, so choosing it matches everything.
			if ((allName != null) && (groups.Count > 0))
			{
				EntityFilter baseGroup = groups.FirstOrDefault(x => x.Key == 0);
				if (baseGroup == null)
				{
					baseGroup = new EntityFilter(0, allName, " 1=1 ", EntityType.Group);
					baseGroup.SqlCondition = " 1=1 ";
					groups.Insert(0, baseGroup);
				}
				baseGroup.Value = allName;
			}

			// With no groups, the single "-" entry with condition "0=1" keeps the list non-empty
			// while matching nothing.
			if (groups.Count == 0)
			{
				var gf = new EntityFilter(0, "-", "0=1", EntityType.Group);
				groups.Add(gf);
			}

			return groups;
		}

		private static EntityFilter CreateEntityFilter(SqlDataReader reader)
		{
			string fullpath = reader.GetFieldValue("fullpath", (string)null);
			// Strips the first path segment, so "All.Sales.North" becomes "Sales.North". A path
			// with no dot is left whole, because IndexOf returns -1 and Remove(0, 0) removes
			// nothing.
			fullpath = fullpath?.Remove(0, fullpath.IndexOf('.') + 1);
			string parentList = reader.GetFieldValue("parentlist", (string)null);
			long ix_group = reader.GetFieldValue("ix_group", 0L);
			return new EntityFilter(
			   ix_group,
			   fullpath, // name
			   String.Format(" parentlist like N'{0}%' ", parentList), // condition
			   EntityType.Group
			   )
			{
				GroupParentId = reader.GetFieldValue("parent", 0L),
				GroupId = ix_group,
				GroupName = reader.GetFieldValue("name", (string)null)
			};
		}

		private static string BuildFullPath(long ixGroup, long root, SqlConnection conn)
		{
			// Negative ids yield null without querying.
			if (ixGroup < 0) return null;
			string sql;
			if (root == 0)
				sql = "select fullpath from t_base_tree where ix_group = " + ixGroup;
			else
				sql = "select stuff(a.fullpath, 1, len(b.fullpath), substring(b.name,1,50)) as fullpath from t_base_tree a inner join t_base_tree b on a.parentlist like b.parentlist + '%' " +
					String.Format("where a.ix_group = {0} and b.ix_group = {1}", ixGroup, root);
			string res;
			using (SqlCommand sqlc = new SqlCommand(sql, conn))
			{
				sqlc.CommandTimeout = 300;
				res = sqlc.ExecuteScalar() as string;
			}
			if (res != null)
				res = res.Remove(0, res.IndexOf('.') + 1);
			return res;
		}

		public static int DeleteDriversAndVehiclesDataInGroups(string groupIds, long userId, SqlConnection conn, SqlInfoMessageEventHandler onDriverMessage = null, SqlInfoMessageEventHandler onVehicleMessage = null)
		{
			// cnt sums the affected-row counts reported by each batch and by each helper call.
			int cnt = 0;
			string sqlString;
			groupIds = ToIdList(groupIds);

			// remove user links to group
			sqlString = string.Format(@"
            -- remove user links to group
            delete ug from t_user_group ug where ug.groupid in ({0})
            update u set u.new_group = 1 from t_users u where u.new_group > 1 and u.new_group in ({0})
			", groupIds);

			using (SqlCommand sqlc = new SqlCommand(sqlString, conn))
			{
				sqlc.CommandTimeout = 3600;
				cnt += sqlc.ExecuteNonQuery();

				// Drivers whose primary group is being removed move to the group of their newest
				// link (highest ix_driver_group). Links into the removed groups are then dropped,
				// followed by links that merely repeat a driver's primary group.
				sqlString = string.Format(@"
                    -- move linked drivers to last link
                    update d set d.groupid = gi.groupid from t_drivers d 
                    inner join t_driver_group gi on d.ix_driver = gi.driverid
	                    and not exists (select * from t_driver_group gi2 where d.ix_driver = gi2.driverid
	                    and gi.ix_driver_group < gi2.ix_driver_group)
                    where d.groupid in ({0})
                    --remove links from group
                    delete gi from t_driver_group gi where groupid in ({0})
                    --remove obsolete links
                    delete gi from t_driver_group gi 
	                    inner join t_drivers d on d.ix_driver = gi.driverid and d.groupid = gi.groupid
			    ", groupIds);
				sqlc.CommandText = sqlString;
				cnt += sqlc.ExecuteNonQuery();

				// The same relinking for vehicles as for drivers above.
				sqlString = string.Format(@"
                    -- move linked vehicles to last link
                    update v set v.groupid = gi.groupid from t_vehicles v 
                    inner join t_vehicle_group gi on v.ix_vehicle = gi.vehicleid
	                    and not exists (select * from t_vehicle_group gi2 where v.ix_vehicle = gi2.vehicleid
	                    and gi.ix_vehicle_group < gi2.ix_vehicle_group)
                    where v.groupid in ({0})
                    --remove links from group
                    delete gi from t_vehicle_group gi where groupid in ({0})
                    --remove obsolete links
                    delete gi from t_vehicle_group gi 
	                    inner join t_vehicles d on d.ix_vehicle = gi.vehicleid and d.groupid = gi.groupid
                ", groupIds);
				sqlc.CommandText = sqlString;
				cnt += sqlc.ExecuteNonQuery();

				// save drivers and vehicles in temporary tables
				sqlString = string.Format(@"
                CREATE table #drivers (ix_driver bigint primary key)
                insert into #drivers
                    select distinct ix_driver from v_drivers_tree where ix_user = {0} and ix_group in ({1})
    
                CREATE table #vehicles (ix_vehicle bigint primary key)
                insert into #vehicles
                    select distinct ix_vehicle from v_vehicles_tree where ix_user = {2} and ix_group in ({3})
			    ", userId, groupIds, userId, groupIds);
				sqlc.CommandText = sqlString;
				cnt += sqlc.ExecuteNonQuery();
			}

			string driversSelect = "select ix_driver from #drivers";
			string vehiclesSelect = "select ix_vehicle from #vehicles";
			// The select strings read the temp tables, so the event, driver, vehicle and
			// company-card deletes must run while the temp tables still exist on this connection.
			cnt += EventLoader.BatchDeleteUpTo(null, driversSelect, vehiclesSelect, conn, null);

			// remove data of the drivers and vehicles in the temp tables
			cnt += DriverItemSet.DeleteDriverDependentData(driversSelect, conn, onDriverMessage);

			cnt += VehicleItemSet.DeleteVehicleDependentData(vehiclesSelect, conn, onVehicleMessage);

			// remove company cards
			cnt += CompanyCardItemSet.DeleteCompanyCards(groupIds, conn);

			return cnt;
		}

		public static int DeleteVehicleDriversInImportLogTable(string groupKeyList, SqlConnection conn)
		{
			int cnt = 0;
			// Each import log table is truncated only if it exists as a user table, so a missing
			// table does not raise an error.
			string sqlString = @" IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log_import_drivers') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                truncate table t_log_import_drivers;
                END
                SELECT @@ROWCOUNT;";
			using (SqlCommand sqlc = new SqlCommand(sqlString, conn))
			{
				sqlc.CommandTimeout = 300;
				cnt += (int)sqlc.ExecuteScalar();
			}

			sqlString = @"IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_log_import_vehicles') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                truncate table t_log_import_vehicles;
                END
                SELECT @@ROWCOUNT;";
			using (SqlCommand sqlc = new SqlCommand(sqlString, conn))
			{
				sqlc.CommandTimeout = 300;
				cnt += (int)sqlc.ExecuteScalar();
			}
			return cnt;
		}

		public static bool CanAccess(long userId, long groupId, SqlConnection conn)
		{
			// Access means the user-scoped view has a row for this user and group.
			string sqlString = @"if exists(select 1 from v_groups_tree where ix_user = @ix_user and ix_group = @ix_group) select 1; else select 0;";
			using (SqlCommand sqlc = new SqlCommand(sqlString, conn))
			{
				sqlc.Parameters.AddWithValue("@ix_user", userId);
				sqlc.Parameters.AddWithValue("@ix_group", groupId);
				sqlc.CommandTimeout = 300;
				return (int)sqlc.ExecuteScalar() > 0;
			}
		}

		public static DataRow GetGroupFromView(long groupId, long userId, SqlConnection conn)
		{
			string sql = "SELECT * FROM [v_groups_tree] WHERE [ix_group] = @ix_group AND [ix_user] = @ix_user";

			DataSet ds = new DataSet();
			using (SqlCommand com = new SqlCommand(sql, conn))
			{
				com.Parameters.AddWithValue("@ix_group", groupId);
				com.Parameters.AddWithValue("@ix_user", userId);
				com.CommandTimeout = 300;

				using (SqlDataAdapter da = new SqlDataAdapter(com))
				{
					da.Fill(ds);
				}
			}

			// Returns the first matching row, or null when the user cannot see the group.
			return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
		}

	}//GroupItemSet
	#endregion // Group 
}
