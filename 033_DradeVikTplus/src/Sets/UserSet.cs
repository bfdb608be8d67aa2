using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Web;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using DradeVik.Data;
using DradeVik.Commons;

namespace DradeVik.Tplus.Sets
{
    /// <summary>
    /// Reprezinta setul de utilizatori, adica modelul relational al utilizatorilor.
    /// </summary>
	public class UserSet
    {
		private DataTable _tblUser = null;

		public DataRowCollection Rows
		{
			get
			{
				// Never null: with no loaded table an empty collection is returned, so Count is
				// zero.
				if (_tblUser != null)
					return _tblUser.Rows;
				return new DataTable("empty").Rows;
			}
		}

		#region Constructors


		/// <summary>
		/// Incarca toti utilizatorii inscrisi in baza de date.
		/// </summary>
		internal UserSet(SqlConnection conn)
		{
			LoadUserSet("", false, conn);
		}

        public UserSet(bool includeInactive, SqlConnection conn)
        {
            LoadUserSet("", includeInactive, conn);
        }

        /// <summary>
        /// Incarca toti utilizatorii dintr-un anumit grup.
        /// </summary>
        /// <param name="groupid">Codul grupului (0 = grupul neasociat altui grup)</param>
		public UserSet(long groupid, bool includeInactive, SqlConnection conn)
		{
			// Group 0 also matches a null groupid, so users with no group come back together with
			// those explicitly in group 0.
			if (groupid == 0)
                LoadUserSet("(groupid = 0 or groupid is null)", includeInactive, conn);
            else
                LoadUserSet(string.Format("groupid = {0}", groupid), includeInactive, conn);
		}

        /// <summary>
        /// Incarca toti utilizatorii care au prima litera a numelui data ca parametru.
        /// </summary>
        /// <param name="firstchar">Litera care sa corspunda primei litere a numelui de utilizator.</param>
        /// <param name="conn">The database connection to use.</param>
        public UserSet(string firstchar, bool includeInactive, SqlConnection conn)
        {
            // Single quotes are doubled so the letter stays inside the N'' literal; the comparison
            // is on the upper-cased first character.
            LoadUserSet(string.Format("upper(substring(name,1,1)) = N'{0}' ", firstchar.Replace("'", "''")), includeInactive, conn);
        }

        /// <summary>
        /// Incarca utilizatorul cu userId-ul dat.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="conn"></param>
        internal UserSet(long userId, SqlConnection conn)
        {
            // Inactive users are included here, so a lookup by id finds the user whatever their
            // is_activ flag.
            LoadUserSet(" ix_user = " + userId, true, conn);
        }

        /// <summary>
        /// Intoarce setul de nume de utilizatori, unic grupate dupa prima litera.
        /// </summary>
        /// <param name="conn">Obiectul conexiune deschisa.</param>
        /// <returns></returns>
        public static string[] GetAtoZ(bool includeInactive, SqlConnection conn)
		{
            string cond = "";
            if (!includeInactive)
                cond = " where is_activ = 1 ";

            // One line per distinct first letter, for example "A (12)" for twelve names starting
            // with a or A.
            string sSQL = string.Format(@"
                select 
                    upper(substring(name,1,1)) as atoz, 
                    count(*) as cnt 
                from t_users {0} 
                group by upper(substring(name,1,1)) 
                order by atoz", cond);

            List<string> out_strings = new List<string>();
            using(SqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sSQL;

                using(SqlDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                        out_strings.Add(string.Format("{0} ({1})", rdr.GetString(0), rdr.GetInt32(1)));
                }
            }
            return out_strings.ToArray();
		}

		#endregion

		#region Populate functions

        private int LoadUserSet(string cond, bool includeInactive, SqlConnection conn)
		{
            // The active filter is joined with " and " onto any given condition, or stands alone
            // when the condition is empty.
            if (!includeInactive)
                cond = StringUtils.DelimJoin(cond, "is_activ = 1", " and ");

            string s = "select name, ix_user, is_activ from t_users ";
            if (!string.IsNullOrEmpty(cond))
                s += " where " + cond;
            // Sorting is done in SQL, so Rows arrive ordered by name.
            s += " order by name";
            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.SelectCommand = new SqlCommand(s, conn);
                da.SelectCommand.CommandTimeout = 300;
				da.Fill(ds);
			}
			_tblUser = ds.Tables[0];
			return _tblUser.Rows.Count;
		}

		#endregion

        /// <summary>
        /// Intoarce lista de filtre pentru utilizatori pentru dropdownload-ul cu utilizatori din filtrul de grup.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="conn">Connection to be used</param>
        /// <returns></returns>
        public static List<EntityFilter> GetFilter(long userId, string allName, SqlConnection conn, string searchQuery = null, bool includeInactive = false)
        {
            string condition = " 1 = 1 ";
            if (!includeInactive) condition += " AND is_activ = 1 ";

            List<EntityFilter> list = GetEntityFilter(condition,searchQuery,conn );
            // The "all" entry is only added when at least one user matched, so an empty result
            // stays empty.
            if (list.Count == 0) return list;
            if (!string.IsNullOrEmpty(allName))
                list.Insert(0, new EntityFilter(0, allName, EntityType.User)); //ix==0 il facem null in model da 0 e toata lumea

            return list;
        }

        public static List<EntityFilter> GetUserEntityFilter(IEnumerable<long> userIds, SqlConnection conn)
        {
            // An empty userIds gives "in ()", which SQL Server rejects, so callers must pass at
            // least one id.
            string condition = " ix_user in (" + string.Join(",", userIds ) + ")";
            return GetEntityFilter(condition, null, conn);
        }

        public static List<EntityFilter> GetEntityFilter(string cond, string searchQuery, SqlConnection conn)
        {
            List<EntityFilter> list = new List<EntityFilter>();

            // A null searchQuery means no text filter; an empty string matches every row through
            // "%%".
            if (searchQuery != null)
            {
                // The wildcards go into the parameter value, not the SQL text, so a search for
                // "ion" becomes '%ion%' and matches login or name containing it.
                searchQuery = "%" + searchQuery + "%";
                cond = StringUtils.DelimJoin(cond, " (ulogin like @searchQuery OR name like @searchQuery) ", " AND ");
            }

            // The condition is concatenated into the SQL as is, so it must be a complete
            // predicate; GetFilter passes " 1 = 1 " so one exists even without extra filters.
            string s = "select ix_user, ulogin, name, is_activ, email from t_users where " + cond + " order by name";
            using (SqlCommand cmd = new SqlCommand(s, conn))
            {
                cmd.CommandTimeout = 300;

                if (searchQuery != null)
                    cmd.Parameters.AddWithValue("@searchQuery", searchQuery);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        EntityFilter val = CreateEntityFilter(reader);
                        if (val != null)
                            list.Add(val);
                    }
                }
            }
            return list;
        }

        private static EntityFilter CreateEntityFilter(SqlDataReader reader)
        {
            // GetFieldValue throws on DBNull, so null ulogin, name or email cause the read to fail
            // rather than be skipped.
            long ix = reader.GetFieldValue<long>("ix_user");
            string uLogin = reader.GetFieldValue<string>("ulogin");
            string name = reader.GetFieldValue<string>("name");

            EntityFilter entityFilter = new EntityFilter(ix, uLogin, EntityType.User);
            entityFilter.AdditionalValue = name;
            entityFilter.Email = reader.GetFieldValue<string>("email");

            return entityFilter;
        }
    }
}
