/*
 * Static helpers that read, check, update and delete company card rows on a connection the caller
 * supplies, which none of them opens. Each method builds one SQL command, gives it a timeout and
 * runs it at once, and no state is kept between calls. Reads and the access check go through the
 * v_company_cards_tree view filtered by user, while updates and deletes work on t_company_cards
 * directly. Deleting by group also removes the linked reference rows in the same batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// Obsolete.
    /// </summary>
    [Obsolete("UseCompanyCardLoader instead")]
    public class CompanyCardItemSet
    {
        /// <summary>
        /// Returns 0 without touching the database when no group id parses; otherwise it returns
        /// what ExecuteNonQuery reports for the whole batch.
        /// </summary>
        public static int DeleteCompanyCards(string groupIds, SqlConnection conn)
		{
            List<long> ids = new List<long>();
            // A null argument becomes an empty string, and parts that do not parse are dropped,
            // e.g. " 5, x,12" gives [5, 12].
            foreach (string part in (groupIds ?? "").Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                    ids.Add(id);
            }
            if (ids.Count == 0)
                return 0;
            // The joined text holds only parsed longs, so [5, 12] becomes "5,12", which is placed
            // directly inside each IN list.
            string safeGroupIds = string.Join(",", ids);

			// The t_references rows (reftype 4) are deleted first because their subquery needs the
			// card rows that the second delete removes.
			string sSQL = string.Format(
				@"
			    if exists (select * from t_company_cards where groupid in ({0}))
                begin
				    delete from t_references where reftype = 4 and source_id in
                        (select ix_identification from t_company_cards where groupid in ({0}));
                    delete from t_company_cards where groupid  in ({0});
                end
			", safeGroupIds);
            using(SqlCommand cmd = new SqlCommand(sSQL, conn))
		    {
                // Allows up to an hour, compared with the 300 seconds used elsewhere, since one
                // call can cover many groups.
                cmd.CommandTimeout = 3600;
                return cmd.ExecuteNonQuery();
		    }
		}

#region IDataStoreQuery Members
        /// <summary>
        /// Removes the card whose ix_identification matches, bound as VarChar(30), and returns true
        /// when at least one row was deleted.
        /// </summary>
        public static bool Delete(CompanyCardItem card, SqlConnection conn)
		{
            SqlCommand com = conn.CreateCommand();
            com.CommandTimeout = 300;
            com.CommandText = "delete from t_company_cards where ix_identification = @id";
            com.Parameters.Add("id", System.Data.SqlDbType.VarChar, 30).Value = card.IxIdentification;
            return com.ExecuteNonQuery() > 0;
		}

        #endregion

        /// <summary>
        /// Filtering on both user and id means a card the user cannot see in the view gives no row,
        /// and Rows[0] then throws instead of returning null.
        /// </summary>
        public static CompanyCardItem GetCompanyCardItem(string id, long userId, SqlConnection connection)
        {
            string sSQL = @"
SELECT 
	[ix_identification]
	,[groupid]
	,[label]
	,[name]
	,[number]
	,[is_activ]
FROM
	[v_company_cards_tree]
WHERE 
	[ix_user] = @ix_user AND [ix_identification] = @ix_identification";

            SqlDataAdapter da = new SqlDataAdapter();
			DataSet ds = new DataSet();
            using (SqlCommand com = new SqlCommand(sSQL, connection))
            {
                com.Parameters.Add("@ix_user", System.Data.SqlDbType.BigInt).Value = userId;
                com.Parameters.Add("@ix_identification", System.Data.SqlDbType.VarChar, 30).Value = id;
				da.SelectCommand = com;
                da.SelectCommand.CommandTimeout = 300;
                da.Fill(ds);
			}
            return new CompanyCardItem(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Uses the same view and filter as GetCompanyCardItem, so it is true exactly when that
        /// method would find a row; the if/else always selects an int, which keeps the cast valid.
        /// </summary>
        public static bool CanAccess(long userId, string id, SqlConnection conn)
        {
            string  sSQL = @"if exists(select 1 from v_company_cards_tree where ix_user = @ix_user and ix_identification = @ix_identification)  
                                select 1;
                        else select 0;";
	        using(SqlCommand cmd = new SqlCommand(sSQL, conn))
	        {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@ix_user", userId);
                cmd.Parameters.AddWithValue("@ix_identification", id);
		        return (int)cmd.ExecuteScalar() > 0;
		    }
        }

        /// <summary>
        /// Each parameter provides its SET fragment and its bound value, so its ParamName must
        /// match the name inside its UpdateSetLine, and at least one parameter is needed for a SET
        /// list; returns the updated row count.
        /// </summary>
        public static int UpdateCompanyCard(string id, List<DradeVik.Tplus.Data.SqlCommandCustomParameter> parameters, SqlConnection conn)
        {
            var sSQL = "update t_company_cards set " + string.Join(",", parameters.Select(x => x.UpdateSetLine)) + " where ix_identification = @ix_identification";
            using (SqlCommand com = new SqlCommand(sSQL, conn))
            {
                com.CommandTimeout = 300;
                com.Parameters.AddWithValue("@ix_identification", id);
                foreach (var param in parameters)
                {
                    com.Parameters.AddWithValue(param.ParamName, param.ParamValue);
                }
                return com.ExecuteNonQuery();
            }
        }
	}
}
