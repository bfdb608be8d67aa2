/*
 * Maps rows of the t_actuators table to objects and back. The static Read overloads run a SELECT
 * built from SQLSELECT and turn each row into an item through Fill. Fill reads columns by
 * position, so the column order in SQLSELECT must stay in step with it. AddParm binds the
 * properties to the parameter names that SQLINSERT uses.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using TachoPlus.Parser;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class ActuatorItem : DbBaseItem
    {
        public const string SQLSELECT = @"SELECT
             [ix_actuator]
             ,[atype]
         from t_actuators";
        public const string SQLINSERT = @"INSERT INTO [t_actuators] (
             [ix_actuator]
             ,[atype]
         ) VALUES (
             @ix_actuator
             ,@atype
         );";

        public ActuatorItem()
        {
        }

        public long Ix_actuator { get; set; }
        public Int16? Atype { get; set; }

        public ActuatorItem Fill(SqlDataReader dr)
        {
            // A NULL column is skipped and the property keeps its default, so Ix_actuator stays 0
            // and Atype stays null.
            if (!dr.IsDBNull(0)) Ix_actuator = (long)dr[0];
            if (!dr.IsDBNull(1)) Atype = (Int16?)dr[1];
            return this;
        }
        /// <summary>
        /// Runs the given command and turns every returned row into an item; a query with no rows
        /// gives an empty list, not null.
        /// </summary>
        public static List<ActuatorItem> Read(SqlCommand command)
        {
            List<ActuatorItem> res = new List<ActuatorItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    res.Add(new ActuatorItem().Fill(dr));
                }
                dr.Close();
            }
            return res;
        }
        public void AddParm(SqlCommand command)
        {
            Addnullable(command, "@ix_actuator", Ix_actuator);
            Addnullable(command, "@atype", Atype);
        }

        /// <summary>
        /// Looks up one actuator by key and returns null when no row matches. The connection is
        /// opened here if it is closed, and the finally block closes it even when it was already
        /// open on entry.
        /// </summary>
        static internal ActuatorItem Read(SqlConnection connection, long id)
        {
            ActuatorItem item = null;
            string cmd = SQLSELECT + @" where ix_actuator = " + id.ToString();
            if (connection.State == System.Data.ConnectionState.Closed)
                connection.Open();
            try
            {
                using (SqlCommand command = new SqlCommand(cmd, connection))
                {
                    command.CommandTimeout = 7200;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            item = new ActuatorItem().Fill(dr);
                        }
                        dr.Close();
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return item;
        }

    }
}
