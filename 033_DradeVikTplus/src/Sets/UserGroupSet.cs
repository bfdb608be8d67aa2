using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Web;

using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Sets
{
    /// <summary>
    /// Reprezinta setul de relatii cont-grup, adica modelul relational al unui grup de utilizatori.
    /// </summary>
    public class UserGroupSet
    {
        /// <summary>
        /// Never null: when nothing has been loaded, an empty collection from a fresh table is
        /// returned, so callers can test Count without a null check.
        /// </summary>
        public DataRowCollection Rows
        {
            get
            {
                if (_tblUserGroup != null)
                    return _tblUserGroup.Rows;
                return new DataTable("empty").Rows;
            }
        }

        private DataTable _tblUserGroup = null;

        #region Constructors

        /// <summary>
        /// Incarca toate relatiile existente in tabela de relatii.
        /// </summary>
        public UserGroupSet(SqlConnection conn)
        {
            LoadUserGroupSet("", conn);
        }


        /// <summary>
        /// Incarca relatiile cont-grup pentru un anumit utilizator.
        /// </summary>
        public UserGroupSet(long userid, SqlConnection conn)
        {
            LoadUserGroupSet(string.Format("userid = {0}", userid), conn);
        }

        /// <summary>
        /// Incarca relatiile cont-grup in functie de un anumit utilizator si un anumit grup.
        /// </summary>
        public UserGroupSet(long userid, long groupid, SqlConnection conn)
        {
            LoadUserGroupSet(string.Format("userid = {0} and groupid = {1}", userid, groupid), conn);
        }

        /// <summary>
        /// The condition is inserted as a raw SQL where clause; an empty string loads every
        /// relation.
        /// </summary>
        internal UserGroupSet(string cond, SqlConnection conn)
        {
            LoadUserGroupSet(cond, conn);
        }

        /// <summary>
        /// Verifica cate conturi fac referire la un anumit grup de utilizatori.
        /// </summary>
        public static int ReferencedUsers(long groupid, SqlConnection conn)
        {
			// Count of relations in t_user_group naming this group, one per linked account.
			string sSQL = "select count(*) from t_user_group where groupid = " + groupid.ToString();
            using(SqlCommand cmd = new SqlCommand(sSQL, conn))
            {
                cmd.CommandTimeout = 300;
                return (int)cmd.ExecuteScalar();
            }
        }

        public static int ReferencedUsersDefaultNew(long groupid, SqlConnection conn)
        {
            // Counts accounts in t_users whose new_group points to this group, separate from the
            // t_user_group relations.
            string sSQL = "select count(*) from t_users where new_group = " + groupid.ToString();
            using (SqlCommand cmd = new SqlCommand(sSQL, conn))
            {
                return (int)cmd.ExecuteScalar();
            }
        }

        #endregion

        #region Populate functions

        /// <summary>
        /// Replaces the loaded table on each call and returns its row count, zero when no relation
        /// matches.
        /// </summary>
        private int LoadUserGroupSet(string cond, SqlConnection conn)
        {
            SqlDataAdapter da = new SqlDataAdapter();
            DataSet ds = new DataSet();
            string s = "select * from t_user_group ";
            if (!string.IsNullOrEmpty(cond))
                s += " where " + cond;
            using (SqlCommand com = new SqlCommand(s, conn))
            {
                com.CommandTimeout = 300;
                da.SelectCommand = com;
                // The adapter opens and closes the connection itself when it is closed, and leaves
                // an already open one open.
                da.Fill(ds);
                _tblUserGroup = ds.Tables[0];
                return _tblUserGroup.Rows.Count;
            }
        }

        #endregion
    }
}
