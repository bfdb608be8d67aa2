using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    internal class DataRows
    {
        /// <summary>
        /// The row is added only when a VEHICLE_USAGE registration exists for schema 81 or 501–799
        /// and no DIRECT_EVENT_DATA row exists yet, so running this again adds nothing.
        /// </summary>
        private static readonly string[] sqlScripts = {
            @"INSERT INTO o2t_reg(schema_nb,tbl_name,fin_dt)
SELECT 81,N'DIRECT_EVENT_DATA',NULL
FROM o2t_reg
WHERE (schema_nb =81 OR (schema_nb BETWEEN 501 AND 799)) AND tbl_name=N'VEHICLE_USAGE' AND NOT EXISTS(SELECT schema_nb,tbl_name FROM o2t_reg WHERE schema_nb=81 AND tbl_name = N'DIRECT_EVENT_DATA')"
       };

        internal static void Insert(SqlConnection sqlConnection)
        {
            using (var cmd = sqlConnection.CreateCommand())
            {
                foreach (var script in sqlScripts)
                {
                    cmd.CommandText = script;
                    // If a script throws, Commit is skipped and disposal rolls that transaction
                    // back; earlier scripts stay committed.
                    using (cmd.Transaction = sqlConnection.BeginTransaction())
                    {
                        cmd.ExecuteNonQuery();
                        cmd.Transaction.Commit();
                    }
                }
            }
        }
    }
}
