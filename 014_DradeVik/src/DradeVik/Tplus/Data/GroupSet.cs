/*
 * Loads t_groups rows into a DataTable for one of three selections: the current user's root
 * groups, the children of one parent, or a caller's SQL condition. Static helpers read, save and
 * delete groups through DataStoreService, and Credential role checks gate saving and deleting.
 * Other helpers build group path strings from v_base_tree and lists of EntityFilter entries from
 * v_groups_tree. The last such list is cached in static fields keyed by user id and the two
 * labels, and can be bound to WinForms list controls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;

using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Data
{
	public class GroupSet
	{
		public GroupSet()
		{
            // The user's group ids are joined with commas. "0" alone selects top-level groups, an
            // empty list uses an always-false condition so no rows load, and any other list
            // selects those ids.
            string groups = getRootGroupsList().Trim();

            if(groups == "0")
                LoadGroupSet
                    (" parent = 0 ") ;
            else if(groups.Length == 0)
                LoadGroupSet
                    (" 0 = 1 ") ;
            else
    			LoadGroupSet
                    (String.Format(" ix_group in ({0}) ", groups ));
		}
		
		/// <summary>
		/// For example, 5 becomes " parent = 5 ".
		/// </summary>
		public GroupSet(long parent)
		{
			LoadGroupSet
                (String.Format(" parent = {0} ", parent ));
		}
		
		/// <summary>
		/// cond is placed as-is after "and" in the WHERE clause; null or empty selects every row.
		/// </summary>
		public GroupSet(string cond)
		{
			LoadGroupSet(cond);			
		}
		
        public DataRowCollection Rows
        {
            get
            {
                // When _tblGroup is null, the rows of a new empty table are returned, so callers
                // can always iterate.
                if(this._tblGroup != null)
                    return _tblGroup.Rows ;
                return new DataTable("empty").Rows ;
            }
        }
		public static Group ReadGroup(long ixGroup)
		{
			return DataStoreService.GetInstance().RetrieveGroupByPK(ixGroup);
		}
		public static Group SaveGroup(Group group)
		{
			// Without the GroupWrite role, nothing is stored and a new Group is returned instead
			// of the stored one.
			if(!Credential.CheckMsg(Credential.Role.GroupWrite))
				return new Group();
            DataStoreService svc = DataStoreService.GetInstance();
			return (Group) svc.StoreGroup(group, null);
		}
		public static void DeleteGroup(Group group)
		{
			if(!Credential.CheckMsg(Credential.Role.GroupWrite))
				return;
			// Negative ids and ids 0 and 1 (up to LAST_SYS_GROUP) are never deleted.
			if(group.IxGroup <= LAST_SYS_GROUP)
				return;
            DataStoreService db = DataStoreService.GetInstance() ;
			db.DeleteGroup(group);
		}
        public const long LAST_SYS_GROUP = 1;
        public static string GetFullPath(long ixGroup)
        {
            string result ;
            // Each of the user's groups is tried in turn as the root, and the first non-null path
            // wins. The path is therefore relative to the first user group that is an ancestor of
            // ixGroup; the result is null when none is.
            foreach(long ancestor in Credential.UserGroups)
            {
                result = BuildFullPath(ixGroup, ancestor, 255);
                if(result != null)
                    return result ;
            }
            return null ;
        }
        public static string GetUnrestrictedFullPath(long ixGroup)
        {
            // Root 0 reads the group's full stored path with no user group as the starting point.
            string result = BuildFullPath(ixGroup, 0, 255);
            if(result != null)
                return result ;
            return null ;
        }
        public static string GetPathToChild(long descendant, long ancestor)
        {
            return BuildFullPath(descendant, ancestor, 255) ;
        }
        
        /// <summary>
        /// Cache for the short overloads: the last list and the user id and labels it was built
        /// for. The cache is rebuilt when any of these changes.
        /// </summary>
        static private ArrayList _currentGroupFilter = null ;
        static private long _currentUserId = Credential.UserId ;
        static private string _currentAllName = null ;
        static private string _currentNotInGroupName = null ;

        public static ArrayList GetGroupFilter(string allName, string notInGroupName)
        {
            return GetGroupFilter(allName, notInGroupName, false) ;
        }
        public static ArrayList GetGroupFilter(string allName, string notInGroupName, bool reload)
        {
            // With reload set, a fresh list is built and returned, but the cached fields are left
            // unchanged, so later non-reload calls still return the old list.
            if(reload)
                return GetGroupFilter
                    (Credential.UserId, allName, notInGroupName) ;
                
            if( _currentGroupFilter == null
                || Credential.UserId != _currentUserId
                || _currentAllName != allName
                || _currentNotInGroupName != notInGroupName)
            {
                _currentGroupFilter =
                    GetGroupFilter
                    (Credential.UserId, allName, notInGroupName) ;
                _currentUserId = Credential.UserId ;
                _currentAllName = allName ;
                _currentNotInGroupName = notInGroupName ;
            }
            return _currentGroupFilter;
        }
        public static void BindGroupFilter
            (ListControl lc, string allName, string notInGroupName, bool reload)
        {
            // Each entry's Value is displayed and its Key is the selected value.
            lc.DataSource =
                GetGroupFilter(allName, notInGroupName, reload) ;
            lc.DisplayMember = "Value" ;
            lc.ValueMember = "Key" ;
        }
        public static void BindGroupFilter
            (long ixUser, ListControl lc, string allName, string notInGroupName)
        {
            lc.DataSource =
                GetGroupFilter(ixUser, allName, notInGroupName) ;
            lc.DisplayMember = "Value" ;
            lc.ValueMember = "Key" ;
        }

        private int LoadGroupSet(string cond)
        {
            if(cond == null || cond.Length == 0)
                cond = " 1 = 1 ";
        
			SqlDataAdapter sda = new SqlDataAdapter() ;
			DataSet ds = new DataSet() ;
            // Rows whose ix_group equals their parent are always excluded, and the order uses only
            // the first 80 characters of the name.
            sda.SelectCommand =
                new SqlCommand("select * from t_groups where ix_group != parent and " +
                cond + " order by " +
					" substring(name,1,80)",
					DataStoreService.GetInstance().getSqlConnection()) ;
			sda.Fill(ds);
            _tblGroup = ds.Tables[0];
            return _tblGroup.Rows.Count;
        }

        private static ArrayList GetGroupFilter
            (long ixUser, string allName, string notInGroupName)
        {
			SqlDataAdapter sda = new SqlDataAdapter() ;
			DataSet ds = new DataSet() ;
            sda.SelectCommand =
                new SqlCommand("select ix_group, fullpath, parentlist from v_groups_tree where ix_user = " +
                    ixUser + " order by " +
					" fullpath",
					DataStoreService.GetInstance().getSqlConnection()) ;
			sda.Fill(ds);

            ArrayList groups = new ArrayList();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Everything up to and including the first '.' is dropped, so "a.b.c" becomes
                // "b.c". With no '.', IndexOf returns -1 and nothing is removed.
                String path = ((string)row["fullpath"]).Remove(0, ((string)row["fullpath"]).IndexOf('.') + 1);
                // The condition matches rows whose parentlist starts with this group's parentlist,
                // so it also covers every row under the group.
                EntityFilter ef = new EntityFilter((long)row["ix_group"], 
                    path,
                    String.Format(" parentlist like '{0}%' ", (string)row["parentlist"]));
                groups.Add(ef);
            }

            // With an "all" label and at least one row, a leading Key-0 entry is replaced by an
            // entry whose condition matches every row. When the query returned no rows, no "all"
            // entry is added.
            if(allName != null && groups.Count > 0)
            {
                if(((EntityFilter)groups[0]).Key == 0)
                    groups.RemoveAt(0) ;
                groups.Insert
                    (0, new EntityFilter
                        (0, allName, " 1=1 ") );
            }
            // The not-in-group entry also has Key 0, goes last, and matches rows with a null
            // groupid.
            if(notInGroupName != null)
            {
                EntityFilter ef = new EntityFilter
                    (0, notInGroupName, " groupid is null ");
                groups.Add(ef);
            }
            // The list is never empty: with no rows and no extra entries, a single "-" entry that
            // matches nothing is returned.
            if(groups.Count == 0)
            {
                EntityFilter ef = new EntityFilter
                    (0, "-", "0=1");
                groups.Add(ef);
            }
            return groups ;
        }

        private static string BuildFullPath(long ixGroup, long root, int maxloop)
        {
            if(ixGroup < 0)
                return null ;
                
            string command ;
            // Root 0 reads the group's own fullpath. Otherwise row a (the group) joins row b (the
            // root) only when a's parentlist starts with b's. The first len(b.fullpath) characters
            // of a's path are then replaced by b's name, cut to 50 characters.
            if(root == 0)
                command = "select fullpath from v_base_tree where " +
                    "ix_group = " + ixGroup ;
            else
                command =
                "select stuff(a.fullpath, 1, len(b.fullpath), substring(b.name,1,50)) as fullpath from v_base_tree a " +
                "inner join v_base_tree b on a.parentlist like b.parentlist + '%' " +
                String.Format("where a.ix_group = {0} and b.ix_group = {1}",ixGroup, root) ;

            SqlCommand cmd = new SqlCommand
                (command, DataStoreService.GetInstance().getSqlConnection());
            // ExecuteScalar gives null for no row and DBNull for a null value; `as String` turns
            // both into null, for example when root is not an ancestor.
            string fullpath = cmd.ExecuteScalar() as String ;
            if(fullpath != null)
                fullpath = fullpath.Remove(0, fullpath.IndexOf('.') + 1);
            return fullpath ;
        }

        private string getRootGroupsList()
        {
            string result = "";
            foreach(long gr in Credential.UserGroups)
                result = DelimJoin(result, gr.ToString(), ",");
            return result ;
        }
        private static string DelimJoin(string a, string b, string delim)
        {
            // Null counts as empty, and the delimiter goes only between two non-empty parts.
            // ("1,2","3",",") gives "1,2,3", and ("","3",",") gives "3".
            if(a == null) a = "";
            if(b == null) b = "";

			if(a.Length > 0 && b.Length > 0)
				return a + delim + b ;
			return a + b ;
		}
		
		/// <summary>
		/// Assigned by LoadGroupSet, which every constructor calls.
		/// </summary>
		private DataTable _tblGroup ;
	}
}
