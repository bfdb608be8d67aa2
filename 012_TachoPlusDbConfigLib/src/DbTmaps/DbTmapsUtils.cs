/*
 * Reads the highest db_version stored in t_db_version over the caller's connection and optional
 * transaction, and gives null when no version is recorded.
 */
using DradeVik.Tplus;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace TachoPlus.DbConfigLib.DbTmaps
{
    public class DbTmapsUtils
    {
        public static int? GetCurrentVersion(SqlConnection conn, SqlTransaction tran = null)
        {
            string queryStr = "select max(db_version) from t_db_version ";
            int? v;
            using (var cmd = new SqlCommandWrapper(queryStr, conn, tran))
            {
                cmd.Command.CommandTimeout = 10;
                var o = cmd.Command.ExecuteScalar();
                // MAX over an empty table still returns one row whose value is NULL, which ADO.NET
                // hands back as DBNull.
                if (o is DBNull || o == null)
                {
                    v = null;
                }
                else
                {
                    v = (int)o;
                }
            }
            return v;
        }
    }
}
