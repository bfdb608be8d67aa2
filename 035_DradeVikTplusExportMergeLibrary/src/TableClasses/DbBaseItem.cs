/*
 * Base class for table row types. It gives each row a logger that is created on first use, and
 * helpers that add SqlCommand parameters, turning null into DBNull.Value so that NULL reaches the
 * database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Logger;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class DbBaseItem
    {
        /// <summary>
        /// The logger is left out of serialization and rebuilt on first access through Lg, so a
        /// deserialized item gets a new one.
        /// </summary>
        [NonSerialized]
        Log log;

        protected Log Lg
        {
            get
            {
                if (log == null)
                    log = new Log(this);
                return log;
            }
        }

        /// <summary>
        /// A null value is added with an explicit VarBinary type. A non-null value lets
        /// AddWithValue infer the type from T.
        /// </summary>
        protected static void AddBin<T>(SqlCommand command, string parameter, T val)
        {
            if (val == null)
            {
                command.Parameters.Add(parameter, SqlDbType.VarBinary).Value = DBNull.Value;
            }
            else
                command.Parameters.AddWithValue(parameter, val);
        }
        protected static void Addnullable(SqlCommand command, string parameter, Object val)
        {
            if (val == null)
                command.Parameters.AddWithValue(parameter, DBNull.Value);
            else
                command.Parameters.AddWithValue(parameter, val);
        }

    }
}
