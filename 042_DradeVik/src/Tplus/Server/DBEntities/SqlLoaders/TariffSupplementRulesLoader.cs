/*
 * Reads and writes rows of a table that links tariff IDs to supplement rule IDs, one pair per row.
 * Save inserts a pair only when it is missing, Delete removes one pair, and DeleteTariffId removes
 * every pair of a tariff. GetList appends a caller-supplied condition to a fixed select and maps
 * each row to a TariffSupplementRules, and GetAll is GetList with no condition. The write methods
 * take the caller's transaction, so committing or rolling back is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using GaltaFen.DataContract.TachoGroups;

namespace Tplus.Server.DBEntities.SqlLoaders
{
    public class TariffSupplementRulesLoader
    {
        public const string TableName = "t_tariff_supplement_rules";


        /// <summary>
        /// Passes no transaction and an empty condition, so the query returns the whole table
        /// unfiltered.
        /// </summary>
        public List<TariffSupplementRules> GetAll(SqlConnection connection)
        {
            return GetList(connection, null, string.Empty);
        }
        /// <summary>
        /// Counts the pairs for one tariff by casting ExecuteScalar's boxed count straight to int;
        /// a tariff with no rows gives 0.
        /// </summary>
        public int GetCount(int tariffId, SqlConnection conn)
        {
            string strSql = String.Format(@"
                SELECT count(*)
                  FROM t_tariff_supplement_rules  

                where tariff_id = @tariff_id
                ");
            using (SqlCommand cmd = new SqlCommand(strSql, conn))
            {
                cmd.CommandTimeout = 60;

                cmd.Parameters.AddWithValue("@tariff_id", tariffId);
                return (int)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The existence check and the insert run as one batch, so a pair that is already stored is
        /// left alone rather than duplicated. When the pair exists nothing is inserted,
        /// ExecuteNonQuery reports no affected rows and the method returns false; a new pair
        /// returns true.
        /// </summary>
        public bool Save(TariffSupplementRules item, SqlConnection conn, SqlTransaction tran)
        {
            string strSql = @"
                if not exists (select * from t_tariff_supplement_rules 
                    where supplement_rules_id = @supplement_rules_id 
                    and tariff_id = @tariff_id) 
                begin 
                    insert into t_tariff_supplement_rules (
                        supplement_rules_id
                        ,tariff_id
                         ) 
                    values  (
                        @supplement_rules_id
                        ,@tariff_id
                       )
                end
            ";
            bool result = false;
            using (SqlCommand cmd = new SqlCommand(strSql, conn, tran))
            {
                cmd.CommandTimeout = 60;

                cmd.Parameters.AddWithValue("@supplement_rules_id", item.SupplementRulesId);
                cmd.Parameters.AddWithValue("@tariff_id", item.TariffId);
                result = cmd.ExecuteNonQuery() > 0;
            }
            return result;
        }

        /// <summary>
        /// Matches on both keys, so only that single pair is removed; returns false when no such
        /// pair existed.
        /// </summary>
        public bool Delete(TariffSupplementRules item, SqlConnection conn, SqlTransaction tran)
        {
            string strSql = @"
                delete from t_tariff_supplement_rules 
                where 
                tariff_id = @tariff_id
                AND supplement_rules_id = @supplement_rules_id
                ";
            using (SqlCommand cmd = new SqlCommand(strSql, conn, tran))
            {
                cmd.Parameters.AddWithValue("tariff_id", item.TariffId);
                cmd.Parameters.AddWithValue("supplement_rules_id", item.SupplementRulesId);
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Removes every rule of a tariff in one statement: true when at least one row was deleted,
        /// false for a tariff that had none.
        /// </summary>
        public bool DeleteTariffId(int tariffId, SqlConnection conn, SqlTransaction tran)
        {
            string strSql = @"
                delete from t_tariff_supplement_rules 
                where 
                tariff_id = @tariff_id
                ";
            using (SqlCommand cmd = new SqlCommand(strSql, conn, tran))
            {
                cmd.Parameters.AddWithValue("tariff_id", tariffId);
                return cmd.ExecuteNonQuery() > 0;
            }
        }
        public List<TariffSupplementRules> GetList(SqlConnection conn , SqlTransaction tran , string condition, params SqlParameter[] parameters)
        {
            string strSql = String.Format(@"
                SELECT 
                    tariff_id
                    ,supplement_rules_id

                  FROM t_tariff_supplement_rules  

                 " + condition + @"
                ");
            List<TariffSupplementRules> list = new List<TariffSupplementRules>();
            using (SqlCommand cmd = new SqlCommand(strSql, conn, tran))
            {
                cmd.CommandTimeout = 60;

                // When the caller passes no parameters the array is empty and nothing is added.
                cmd.Parameters.AddRange(parameters);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        TariffSupplementRules item = new TariffSupplementRules();

                        // Columns are looked up by name, so the order of the select list does not
                        // affect this mapping.
                        item.TariffId = SqlReaderUtils.GetFieldValue<Int32>(reader, "tariff_id", reader.GetInt32, 0);
                        item.SupplementRulesId = SqlReaderUtils.GetFieldValue<Int32>(reader, "supplement_rules_id", reader.GetInt32, 0);
                        list.Add(item);
                    }
                    reader.Close();
                }
            }
            return list;

        }

    }
}
