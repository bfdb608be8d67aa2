/*
 * Holds a snapshot of one user's id, active flag and name. The values are copied from a DataRow
 * that is either passed in or loaded through UserSet for a given User.
 */
using System.Data;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities.Org;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Sets
{
    public class UserItem
    {
        private string name;
        private long ixUser;
        private bool isActive;

        public UserItem(DataRow row)
        {
            init(row);
        }

        public UserItem(User user, SqlConnection conn)
        {
            // Only the first row of the UserSet is used. If the set is empty, Rows[0] throws
            // IndexOutOfRangeException.
            init(new UserSet(user.IxUser, conn).Rows[0]);
        }

        private void init(DataRow row)
        {
            ixUser = (long)row["ix_user"];
            isActive = (bool)row["is_activ"];
            // The as cast turns DBNull into null, which is then replaced by "(null)", so name is
            // never null in the other members.
            name = row["name"] as string;
            if (name == null) name = "(null)";
        }

        public long IxUser
        {
            get { return ixUser; }
        }
        public string Name
        {
            get { return name; }
        }
        public bool IsActive
        {
            get { return isActive; }
        }
        /// <summary>
        /// first alphabetic character of name
        /// </summary>
        internal string Alpha
        {
            get
            {
                // Takes the name's first character, so "Anna" gives "A". Only an empty name yields
                // "?".
                if (name.Length > 0)
                    return name.Substring(0, 1);
                else
                    return "?";
            }
        }
        /// <summary>
        /// short name plus ix_user used for constructing drop down menus
        /// </summary>
        internal string LongName
        {
            get { return name + " (" + ixUser.ToString() + ")"; }
        }
    }
}
