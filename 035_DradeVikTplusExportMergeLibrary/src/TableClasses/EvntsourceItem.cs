/*
 * Reads and writes rows of t_evntsources, each an id with a type and a name. Fill copies the three
 * columns by position, and the command-based Read collects one item per row. AddParm binds the
 * values for SQLINSERT. The connection-based Read fetches a single row by id and opens and closes
 * the connection itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class EvntsourceItem : DbBaseItem
    {
        #region tables
        public const string SQLSELECT = @"SELECT
             [ix_eventsource]
             ,[etype]
             ,[ename]
         from t_evntsources";

        public const string SQLINSERT = @"INSERT INTO [t_evntsources] (
             [ix_eventsource]
             ,[etype]
             ,[ename]
         ) VALUES (
             @ix_eventsource
             ,@etype
             ,@ename
         );";

        public EvntsourceItem()
        { }

        #endregion

        #region properties

	    /// <summary>
	    /// This property is not nullable, so a NULL ix_eventsource leaves it at 0 after Fill.
	    /// </summary>
	    public long Ix_eventsource { get; set; }
	    public short? Etype { get; set; }
	    public String Ename { get; set; }


        #endregion

	    #region operations

        /// <summary>
        /// Column indexes follow SQLSELECT, and NULL columns are skipped. The unboxing casts need a
        /// bigint id, a smallint type and a string-typed name.
        /// </summary>
        public EvntsourceItem Fill(SqlDataReader dr)
        {
	        if (!dr.IsDBNull(0)) { Ix_eventsource= (long)dr[0]; }
	        if (!dr.IsDBNull(1)) { Etype= (short?)dr[1]; }
	        if (!dr.IsDBNull(2)) { Ename= (String)dr[2]; }
            return this;
        }

        public static List<EvntsourceItem> Read(SqlCommand command)
        {
            var result = new List<EvntsourceItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(new EvntsourceItem().Fill(dr));
                }
                dr.Close();
            }
            return result;
        }

        public void AddParm(SqlCommand command)
        {
	        Addnullable(command, "@ix_eventsource", Ix_eventsource);
	        Addnullable(command, "@etype", Etype);
	        Addnullable(command, "@ename", Ename);

        }

        /// <summary>
        /// Returns the row whose ix_eventsource equals id, or null when none matches. When several
        /// rows match, only the first is used. The id is formatted directly into the SQL text.
        /// </summary>
        internal static EvntsourceItem Read(SqlConnection connection, long id)
        {
            var result = default(EvntsourceItem);

            var sql = @"SELECT
             [ix_eventsource]
             ,[etype]
             ,[ename]
         from t_evntsources where ix_eventsource = " + id.ToString();

            // The connection is opened if closed and always closed in the finally block, even when
            // the caller had opened it. Callers must not rely on it staying open.
            if (connection.State == System.Data.ConnectionState.Closed) { connection.Open(); }
            try
            {
            using (var command = new SqlCommand(sql, connection))
            {
                // 7200 seconds, which is two hours.
                command.CommandTimeout = 7200;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    if(dr.Read()) { result = new EvntsourceItem().Fill(dr); }
                    dr.Close();
                }
            }
            }
            finally { connection.Close(); }
            return result;
        }
        #endregion
    }
}
