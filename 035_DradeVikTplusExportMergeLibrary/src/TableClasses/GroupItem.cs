/*
 * Loads, copies and stores nodes of a group tree kept in t_groups and read through v_base_tree.
 * ReadAll loads a whole tree or one subtree and sorts it so that parents come before their
 * children. AssignToNewGroup then re-parents that list under a destination group, rewrites each
 * full path and stores each group. StoreIfNotExist inserts a group only when no group with the
 * same full path exists, and it updates Ix_group in place. While AssignToNewGroup runs,
 * Ix_groupOri and ParentOri keep the loaded ids, so children can still find their parents after
 * those parents get new ids. The static _root and _originOutsideOfTree fields are shared between
 * AssignToNewGroup and GetForOriginOutsideOfTree, so the first must run before the second builds
 * its placeholder group.
 */
using DradeVik.Tplus.Factories;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class GroupItem : DbBaseItem, IComparable<GroupItem>
    {
        public const string SQLSELECT = @"SELECT
             [ix_group]
             ,[parent]
             ,[name]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[stamp]
             ,[id_timamodel]
             ,[fullpath]
             ,[parentlist]
         from v_base_tree";


        public const string SQLINSERT = @"INSERT INTO [t_groups] (
             [ix_group]
             ,[parent]
             ,[name]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_timamodel]
         ) VALUES (
             @ix_group
             ,@parent
             ,@name
             ,@lang
             ,@law
             ,@prop0
             ,@prop1
             ,@prop2
             ,@prop3
             ,@prop4
             ,@tariffmodel
             ,@id_timamodel
         )";


        public GroupItem()
        {

        }
        public Int64 Ix_group { get; set; }

        public Int64 Parent { get; set; }

        public string Name { get; set; }

        public Int64? Lang { get; set; }

        public Int64? Law { get; set; }

        public Int64? Prop0 { get; set; }

        public Int64? Prop1 { get; set; }

        public Int64? Prop2 { get; set; }

        public Int64? Prop3 { get; set; }

        public Int64? Prop4 { get; set; }

        public int Tariffmodel { get; set; }

        public byte[] Stamp { get; set; }

        public Int64 Id_timamodel { get; set; }

        public string Fullpath { get; set; }

        public string Parentlist { get; set; }

        /// <summary>
        /// Ix_groupOri and ParentOri are set by Fill and keep the ids as loaded, while Ix_group and
        /// Parent are rewritten during AssignToNewGroup.
        /// </summary>
        public Int64 Ix_groupOri { get; set; }
        public Int64 ParentOri { get; set; }



        /// <summary>
        /// Reads columns by position in the order of SQLSELECT. A NULL column keeps the property's
        /// default value. At the end it copies the loaded ids into the Ori properties.
        /// </summary>
        public GroupItem Fill(SqlDataReader dr)
        {

            if (!dr.IsDBNull(0))
            {
                this.Ix_group = ((Int64)dr[0]);
            }
            if (!dr.IsDBNull(1))
            {
                this.Parent = ((Int64)dr[1]);
            }
            if (!dr.IsDBNull(2))
            {
                this.Name = ((string)dr[2]);
            }
            if (!dr.IsDBNull(3))
            {
                this.Lang = ((Int64?)dr[3]);
            }
            if (!dr.IsDBNull(4))
            {
                this.Law = ((Int64?)dr[4]);
            }
            if (!dr.IsDBNull(5))
            {
                this.Prop0 = ((Int64?)dr[5]);
            }
            if (!dr.IsDBNull(6))
            {
                this.Prop1 = ((Int64?)dr[6]);
            }
            if (!dr.IsDBNull(7))
            {
                this.Prop2 = ((Int64?)dr[7]);
            }
            if (!dr.IsDBNull(8))
            {
                this.Prop3 = ((Int64?)dr[8]);
            }
            if (!dr.IsDBNull(9))
            {
                this.Prop4 = ((Int64?)dr[9]);
            }
            if (!dr.IsDBNull(10))
            {
                this.Tariffmodel = ((int)dr[10]);
            }
            if (!dr.IsDBNull(11))
            {
                this.Stamp = ((byte[])dr[11]);
            }
            if (!dr.IsDBNull(12))
            {
                this.Id_timamodel = ((Int64)dr[12]);
            }
            if (!dr.IsDBNull(13))
            {
                this.Fullpath = ((string)dr[13]);
            }
            if (!dr.IsDBNull(14))
            {
                this.Parentlist = ((string)dr[14]);
            }
            this.Ix_groupOri = Ix_group;
            this.ParentOri = Parent;
            return this;
        }


        private static List<GroupItem> Read(SqlCommand command)
        {
            var response = new List<GroupItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {

                    response.Add(new GroupItem().Fill(dr));
                }
                dr.Close();
            }
            return response;
        }

        public void AddParm(SqlCommand command)
        {
            Addnullable(command, "@ix_group", Ix_group);
            Addnullable(command, "@parent", Parent);
            Addnullable(command, "@name", this.Name);
            Addnullable(command, "@lang", Lang);
            Addnullable(command, "@law", Law);
            Addnullable(command, "@prop0", Prop0);
            Addnullable(command, "@prop1", Prop1);
            Addnullable(command, "@prop2", Prop2);
            Addnullable(command, "@prop3", Prop3);
            Addnullable(command, "@prop4", Prop4);
            Addnullable(command, "@tariffmodel", Tariffmodel);
            Addnullable(command, "@id_timamodel", Id_timamodel);
            Addnullable(command, "@fullpath", this.Fullpath);
            Addnullable(command, "@parentlist", this.Parentlist);
        }

        /// <summary>
        /// A rootGroup of 0 loads every group. Any other value loads only groups whose parentlist
        /// contains that id between commas. Sort uses CompareTo, so the order set in the SQL is
        /// replaced by the CompareTo order. The connection is closed before returning.
        /// </summary>
        internal static List<GroupItem> ReadAll(SqlConnection connection, Int64 rootGroup)
        {
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            SqlCommand getGroupsComd;
            var querystring = 
                @"SELECT
             [ix_group]
             ,[parent]
             ,[name]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[stamp]
             ,[id_timamodel]
             ,[fullpath]
             ,[parentlist]
         from v_base_tree";

            if (rootGroup == 0)
            {

                getGroupsComd = new SqlCommand(
                     querystring + " order by ix_group",
                     connection);
            }
            else
            {

                getGroupsComd = new SqlCommand(
                     querystring + " where parentlist like ('%," + rootGroup.ToString() + ",%') order by ix_group",
                     connection);
            }
            getGroupsComd.CommandTimeout = 7200;
            var response = Read(getGroupsComd);
            response.Sort();
            connection.Close();
            return response;
        }


        static GroupItem _root;

        static GroupItem _originOutsideOfTree;
        /// <summary>
        /// A groupId of 0 or more loads that group and caches it; if no such group exists, null is
        /// cached and returned. A negative groupId builds a placeholder group once, as a child of
        /// _root, and stores it. This needs _root to have been set by AssignToNewGroup first. Later
        /// negative calls return the cached group until AssignToNewGroup clears the cache.
        /// </summary>
        internal static GroupItem GetForOriginOutsideOfTree(SqlConnection connection, Int64 groupId)
        {
            if (groupId > -1)
            {
                var parentData = Read(connection, groupId);
                _originOutsideOfTree = parentData;
            }
            else if (_originOutsideOfTree == null)
            {
                _originOutsideOfTree = new GroupItem()
                {
                    Parent = _root.Ix_group,
                    Name = "ImportoriginOutsideOfTree",
                    Lang = 0,
                    Law = 0,
                    Prop0 = 0,
                    Prop1 = 0,
                    Prop2 = 0,
                    Prop3 = 0,
                    Prop4 = 0,
                    Tariffmodel = 0,
                    Id_timamodel = 0,

                };
                _originOutsideOfTree.Fullpath = _root.Fullpath + "." + _originOutsideOfTree.Name;
                _originOutsideOfTree.StoreIfNotExist(connection);
            }
            return _originOutsideOfTree;
        }

        /// <summary>
        /// Replaces prefix by replacement when path starts with it, otherwise every occurrence of
        /// prefix in path.
        /// </summary>
        internal static string ReplacePathPrefix(string path, string prefix, string replacement)
        {
            // For example, "A.B.C.D" with prefix "A.B." and replacement "X.Y." gives "X.Y.C.D".
            return path.StartsWith(prefix) ? replacement + path.Substring(prefix.Length) : path.Replace(prefix, replacement);
        }

        /// <summary>
        /// Expects the subtree's root first and each parent before its children, as ReadAll's sort
        /// gives. Each parent must be stored before its children look it up, because a child takes
        /// the parent's current Ix_group. Find returns null when a group's original parent is not
        /// in the list, so that case throws. Returns the prefix that was replaced.
        /// </summary>
        internal static string AssignToNewGroup(SqlConnection connection, List<GroupItem> groups, GroupItem destGroup)
        {
            var first = true;
            string rplStr = "";
            foreach (var group in groups)
            {
                if (first)
                {
                    group.Parent = destGroup.Ix_group;
                    // Takes the root's full path minus its own name as the prefix to swap. For
                    // example, "A.B.C" with name "C" gives "A.B.".
                    rplStr = group.Fullpath.EndsWith(group.Name)
                        ? group.Fullpath.Substring(0, group.Fullpath.Length - group.Name.Length)
                        : group.Fullpath.Replace(group.Name, "");
                    _root = group;
                    _originOutsideOfTree = null;
                }
                else
                {
                    var newparent = groups.Find(x => x.Ix_groupOri == group.ParentOri);
                    group.Parent = newparent.Ix_group;
                }
                // An empty prefix means the root sits at the top of its tree, so the destination
                // path is put in front instead. For example, "C" under "X.Y" becomes "X.Y.C".
                if (string.IsNullOrWhiteSpace(rplStr))
                {
                    group.Fullpath = destGroup.Fullpath + "." + group.Fullpath;
                }
                else
                {
                    // With prefix "A.B." and a destination of "X.Y", the path "A.B.C.D" becomes
                    // "X.Y.C.D".
                    group.Fullpath = ReplacePathPrefix(group.Fullpath, rplStr, destGroup.Fullpath + ".");
                }
                group.StoreIfNotExist(connection);
                first = false;
            }
            return rplStr;
        }

        /// <summary>
        /// A new id is taken from the allocator before the lookup, so an id is used up even when
        /// the group already exists. The SQL returns the existing group's id, or -1 after an
        /// insert. So -1 means a new row was written under the allocated id, and any other value
        /// replaces Ix_group with the existing id. The connection is closed in every case.
        /// </summary>
        internal Int64 StoreIfNotExist(SqlConnection connection)
        {
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            this.Ix_group = LoaderHelpers.AllocateIds(AllocateIdTable.TGroups
                , 1
                , connection, null);
            string command =
            @"
                declare @id bigint;
                set @id = coalesce((select top 1 ix_group from v_base_tree where fullpath = @fullpath),-1);
                if @id < 0 -- not found
                    begin
                    INSERT INTO [t_groups] (
             [ix_group]
             ,[parent]
             ,[name]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[id_timamodel]
         ) VALUES (
             @ix_group
             ,@parent
             ,@name
             ,@lang
             ,@law
             ,@prop0
             ,@prop1
             ,@prop2
             ,@prop3
             ,@prop4
             ,@tariffmodel
             ,@id_timamodel
         )
                    end
                select @id ";
            // These fields are normalised before AddParm runs, so the stored row holds the
            // normalised values: Prop0 to Prop4 become 0, and Tariffmodel or Id_timamodel values
            // above 1 become 0.
            this.Prop0 = 0;
            this.Prop1 = 0;
            this.Prop2 = 0;
            this.Prop3 = 0;
            this.Prop4 = 0;
            this.Tariffmodel = this.Tariffmodel > 1 ? 0 : this.Tariffmodel;
            this.Id_timamodel = this.Id_timamodel > 1 ? 0 : this.Id_timamodel;
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            Int64 id;
            try
            {
                using (SqlTransaction tra = connection.BeginTransaction())
                using (SqlCommand cmd = new SqlCommand(command, connection, tra))
                {
                    this.AddParm(cmd);
                    id = (Int64)cmd.ExecuteScalar();
                    tra.Commit();
                }
            }
            finally
            {
                connection.Close();
            }
            if (id >= 0) 
            { 
                Ix_group = id; 
            }
            // The suffix is added only when id is above 0, which marks a group that already
            // existed.
            Lg.Info($" Gruppe {Fullpath} Id: {Ix_group}" + (id > 0 ? " bereits vorhanden" : ""));
            return id;

        }

        public GroupItem ParentItem { get; set; }

        public List<GroupItem> ChildItems { get; set; }

        /// <summary>
        /// Returns null when no group has this id. The connection is closed afterwards.
        /// </summary>
        internal static GroupItem Read(SqlConnection connection, Int64 id)
        {

            GroupItem response = null;

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (SqlCommand command = new SqlCommand(
                 @"SELECT
             [ix_group]
             ,[parent]
             ,[name]
             ,[lang]
             ,[law]
             ,[prop0]
             ,[prop1]
             ,[prop2]
             ,[prop3]
             ,[prop4]
             ,[tariffmodel]
             ,[stamp]
             ,[id_timamodel]
             ,[fullpath]
             ,[parentlist]
         from v_base_tree where ix_group = " + id.ToString(), connection))
            {
                command.CommandTimeout = 7200;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        response = new GroupItem().Fill(dr);
                        dr.Close();
                    }
                }
            }
            connection.Close();
            return response;
        }

        public override string ToString()
        {
            return $"Group {this.Name} id:{this.Ix_group} parentId {this.Parent.ToString()}";
        }

        /// <summary>
        /// Strips leading and trailing digits from each Parentlist (null counts as empty) and
        /// compares the remaining lengths, with ties ordered by Ix_group. For example, "7,12,40"
        /// becomes ",12," with length 4 and "7" becomes an empty string with length 0, so "7" sorts
        /// first.
        /// </summary>
        public int CompareTo(GroupItem other)
        {
            var ownLen = Parentlist == null ? "" : Parentlist;
            var otherLen = other.Parentlist == null ? "" : other.Parentlist;
            var result = ownLen.Trim('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').Length.CompareTo(otherLen.Trim('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').Length);
            if (result == 0)
            {
                result = Ix_group.CompareTo(other.Ix_group);
            }
            return result;
        }
    }
}
