/*
 * Maps rows of t_vehicle_group to objects; each row links a vehicleid to a groupid with an access
 * value. ReadAll and the single-row Read open the connection when needed and close it in a finally
 * block, so it is closed even when the query throws. Both build objects through the positional
 * Fill, while the command-based Read and AddParm serve callers that manage the connection
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;



namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class Vehicle_groupItem : DbBaseItem, IComparable<Vehicle_groupItem>
    {
        public const String SQLSELECT = @"SELECT
             [ix_vehicle_group]
             ,[access]
             ,[vehicleid]
             ,[groupid]
         from t_vehicle_group";

        public const String SQLINSERT = @"INSERT INTO [t_vehicle_group] (
             [ix_vehicle_group]
             ,[access]
             ,[vehicleid]
             ,[groupid]
         ) VALUES (
             @ix_vehicle_group
             ,@access
             ,@vehicleid
             ,@groupid
         );";

        public Vehicle_groupItem()
        {
        }

        public System.Int64 Ix_vehicle_group
        {
            get;
            set;
        }

        public System.Int16 Access
        {
            get;
            set;
        }

        public System.Int64 Vehicleid
        {
            get;
            set;
        }

        public System.Int64 Groupid
        {
            get;
            set;
        }



        /// <summary>
        /// Reads by position in the order ix_vehicle_group, access, vehicleid, groupid, matching
        /// every select in this class. All properties are non-nullable, so a NULL column leaves 0.
        /// </summary>
        public Vehicle_groupItem Fill(SqlDataReader dr)
        {

            if (!dr.IsDBNull(0))
            {
                // The casts need bigint for the three id columns and smallint for access.
                this.Ix_vehicle_group = (Int64)dr[0];
            }
            if (!dr.IsDBNull(1))
            {
                this.Access = (Int16)dr[1];
            }
            if (!dr.IsDBNull(2))
            {
                this.Vehicleid = (Int64)dr[2];
            }
            if (!dr.IsDBNull(3))
            {
                this.Groupid = (Int64)dr[3];
            }

            return this;
        }
        public static List<Vehicle_groupItem> Read(SqlCommand command)
        {
            List<Vehicle_groupItem> res = new List<Vehicle_groupItem>();
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    res.Add(new Vehicle_groupItem().Fill(reader));
                }
                reader.Close();
            }
            return res;
        }



        public void AddParm(SqlCommand command)
        {
            DbBaseItem.Addnullable(command, "@ix_vehicle_group", this.Ix_vehicle_group);
            DbBaseItem.Addnullable(command, "@access", this.Access);
            DbBaseItem.Addnullable(command, "@vehicleid", this.Vehicleid);
            DbBaseItem.Addnullable(command, "@groupid", this.Groupid);
        }

        /// <summary>
        /// Returns every group link of one vehicle, or an empty list when it has none.
        /// </summary>
        internal static List<Vehicle_groupItem> ReadAll(SqlConnection connection, Int64 vehicleid)
        {
            var sqlLocal = @"SELECT
             [ix_vehicle_group]
             ,[access]
             ,[vehicleid]
             ,[groupid]
         from t_vehicle_group where vehicleid = @vehicleid";

            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            using (SqlCommand command = new SqlCommand(sqlLocal, connection))
            {
                command.CommandTimeout = 7200;
                // AddWithValue infers bigint from the Int64 argument, matching the vehicleid
                // column cast in Fill.
                command.Parameters.AddWithValue("@vehicleid", vehicleid);
                try
                {
                    var res = Read(command);
                    return res;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        internal bool Store(SqlConnection connection, Vehicle_groupItem newVehicleGroup)
        {
            var result = false;
            return result;
        }

        /// <summary>
        /// Returns the link with the given id, or null when no row matches.
        /// </summary>
        internal static Vehicle_groupItem Read(SqlConnection connection, Int64 vehicleGroupId)
        {
            Vehicle_groupItem res = null;
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            using (SqlCommand command = new SqlCommand(@"SELECT
             [ix_vehicle_group]
             ,[access]
             ,[vehicleid]
             ,[groupid]
         from t_vehicle_group where ix_vehicle_group = @ix_vehicle_group", connection))
            {
                try
                {
                    command.CommandTimeout = 7200;
                    DbBaseItem.Addnullable(command, "@ix_vehicle_group", vehicleGroupId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            res = new Vehicle_groupItem().Fill(reader);
                        }
                        reader.Close();
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return res;
        }


        private static bool Move(SqlConnection connection, string id, Int64 newGroupId, Int64 oldGroupId, ImportLog ilog)
        {
            return false;
        }

        public override string ToString()
        {
            return String.Format("vehicle_groups {0} Acceess:{1} vehicle {2} group:{3})",
                Ix_vehicle_group, Access, this.Vehicleid, this.Groupid);
        }

        /// <summary>
        /// Orders by Ix_vehicle_group only; a null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(Vehicle_groupItem other)
        {
            return this.Ix_vehicle_group.CompareTo(other.Ix_vehicle_group);
        }


    }
}
