/*
 * Builds a read-only view of one user-to-group link, taken either from a DataRow or from a
 * UserGroup entity. The group's display name is resolved through GroupItemSet.GetFullPath, using
 * the caller's group list and open connection. Both constructors fill the same fields, so the item
 * looks the same whichever source is used.
 */
using DradeVik.Tplus.Queries;
using DradeVik.Commons;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Credentials;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities.Org;
using System.Reflection;

namespace DradeVik.Tplus.Sets
{
    public class UserGroupItem
    {
        private long ixUserGroup;
        private long userid;
        private long groupid;
        private string name;

        /// <summary>
        /// These are looked up once per type. Util.GetColumnName then derives the row's column
        /// names from these properties instead of literal strings.
        /// </summary>
        private static PropertyInfo IxUserGroupProp = typeof(UserGroup).GetProperty("IxUserGroup");
        private static PropertyInfo UseridProp = typeof(UserGroup).GetProperty("Userid");
        private static PropertyInfo GroupidProp = typeof(UserGroup).GetProperty("Groupid");

        public UserGroupItem(DataRow row, long[] userGroups, SqlConnection conn)
        {
            ixUserGroup = (long)row[Util.GetColumnName(IxUserGroupProp)];
            userid = (long)row[Util.GetColumnName(UseridProp)];
            groupid = (long)row[Util.GetColumnName(GroupidProp)];
            name = GroupItemSet.GetFullPath(groupid, userGroups, conn);
            // A null path is stored as the text "(null)", so Name and LongName never yield null.
            if (name == null) name = "(null)";
        }

        internal UserGroupItem(UserGroup userGroup, long[] userGroups, SqlConnection conn)
        {
            ixUserGroup = userGroup.IxUserGroup;
            userid = userGroup.Userid;
            groupid = userGroup.Groupid;
            name = GroupItemSet.GetFullPath(groupid, userGroups, conn);
            if (name == null) name = "(null)";
        }

        public long IxUserGroup
        {
            get {return ixUserGroup;}
        }
        public long Userid
        {
            get { return userid; }
        }
        public long Groupid
        {
            get { return groupid; }
        }
        public string Name
        {
            get { return name; }
        }
        /// <summary>
        /// short name plus ix_user_group used for constructing drop down menus
        /// </summary>
        internal string LongName
        {
            // For example, name "Sales" and ixUserGroup 42 give "Sales (42)".
            get { return name + " (" + ixUserGroup.ToString() + ")"; }
        }
    }
}
