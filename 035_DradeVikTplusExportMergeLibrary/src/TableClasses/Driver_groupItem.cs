/*
 * Maps rows of t_driver_group to objects and back. Fill copies one reader row into the properties
 * by column position, and Read(SqlCommand) runs any query and builds one item per row through
 * Fill. ReadAll (by driver) and Read(connection, id) (by key) build filtered selects, open the
 * connection if it is closed, and close it again before returning. AddParm binds the four
 * properties to the parameter names that SQLINSERT uses. Items sort by Ix_driver_group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses {
	[Serializable]
	public class Driver_groupItem :  DbBaseItem, IComparable<Driver_groupItem> {
		/// <summary>
		/// Column order here must match the ordinals 0 to 3 that Fill reads, or Fill's casts will
		/// fail or assign the wrong fields.
		/// </summary>
		public const string SQLSELECT = @"SELECT
             [ix_driver_group]
             ,[access]
             ,[driverid]
             ,[groupid]
         from t_driver_group";

		/// <summary>
		/// The key column is written explicitly, so the value comes from Ix_driver_group through
		/// AddParm and is not generated by the table.
		/// </summary>
		public const string SQLINSERT = @"INSERT INTO [t_driver_group] (
             [ix_driver_group]
             ,[access]
             ,[driverid]
             ,[groupid]
         ) VALUES (
             @ix_driver_group
             ,@access
             ,@driverid
             ,@groupid
         );";




		public Driver_groupItem() {
		}

		public long Ix_driver_group { get; set; } 


		public short Access { get; set; } 


		public long Driverid { get; set; } 


		public long Groupid { get; set; } 


		/// <summary>
		/// Fills this instance with data. 
        /// The order of the columns is:	ix_driver_group,	access,	driverid,	groupid
		/// </summary>
		/// <param name="dr">SqlDataReader returned from Select command.</param>
		public Driver_groupItem Fill(SqlDataReader dr)
		{
			// A NULL column leaves the property at its default of 0, so NULL and 0 look the same
			// afterwards. The casts unbox, so the columns must really be bigint and smallint or an
			// InvalidCastException is thrown.
			if (!dr.IsDBNull(0))
			Ix_driver_group = (long)dr[0];
			if (!dr.IsDBNull(1))
			Access = (short)dr[1];
			if (!dr.IsDBNull(2))
			Driverid = (long)dr[2];
			if (!dr.IsDBNull(3))
			Groupid = (long)dr[3];
            return this;
        }

			
			
		/// <summary>
		/// Reads from the database and gives a List with the content.
		/// </summary>
		/// <param name="command">command can be any sort of select (SELECT*, specific, parameterized, ord by etc)</param>
		public static List<Driver_groupItem> Read(SqlCommand command) {
            var list = new List<Driver_groupItem>();
            // The using block disposes the reader, but the command and the connection stay open
            // for the caller to handle.
            using (var dr = command.ExecuteReader()) {
                while (dr.Read()) {
                    list.Add(new Driver_groupItem().Fill(dr));
                }
                dr.Close();
            }
            return list;
        }

			
		/// <summary>
		/// Add's all the obejcts parmeters to a sql command.By calling AddParm
		/// </summary>
		/// <param name="command">command that the parameters are added to</param>
		public void AddParm(SqlCommand command) {
            Addnullable(command,"@ix_driver_group",Ix_driver_group);
            Addnullable(command,"@access",Access);
            Addnullable(command,"@driverid",Driverid);
            Addnullable(command,"@groupid",Groupid);
        }

        /// <summary>
        /// Returns every group row for one driver, or an empty list when there are none.
        /// </summary>
        internal static List<Driver_groupItem> ReadAll(SqlConnection connection, long driverid) {
            string sqlSelect = @"SELECT
             [ix_driver_group]
             ,[access]
             ,[driverid]
             ,[groupid]
         from t_driver_group where driverid = @driverid";
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            using (var command = new SqlCommand(sqlSelect, connection)) {
                // 7200 seconds is a two-hour limit for the query.
                command.CommandTimeout = 7200;
                command.Parameters.AddWithValue("@driverid", driverid);
                var list = Read(command);
                // Closes the connection even if the caller opened it, so the caller must reopen it
                // before using it again.
                connection.Close();
                return list;
            }
        }

        internal bool Store(SqlConnection connection, Driver_groupItem newDriverGroup) {
            return false;
        }

        /// <summary>
        /// Returns null when no row has that key. Only the first row read is used.
        /// </summary>
        internal static Driver_groupItem Read(SqlConnection connection, long driverGroupId) {
            Driver_groupItem driverSupplementItem = null;
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            var command = new SqlCommand(@"SELECT
             [ix_driver_group]
             ,[access]
             ,[driverid]
             ,[groupid]
         from t_driver_group where ix_driver_group = @ix_driver_group", connection){
            CommandTimeout = 7200
            };
            Addnullable(command, "@ix_driver_group", driverGroupId);
            using (var dr = command.ExecuteReader()) {
                if (dr.Read()) {
                    driverSupplementItem = new Driver_groupItem().Fill(dr);
                }
                dr.Close();
            }
            connection.Close();
            return driverSupplementItem;
        }

        static bool Move(SqlConnection connection, string id, long newGroupId, long oldGroupId, ImportLog ilog) {
            return false;
        }

        public override string ToString() {
            // Example: key 5, access 1, driver 7, group 3 gives "driver_groups 5 Acceess:1 driver
            // 7 group:3)".
            return string.Format("driver_groups {0} Acceess:{1} driver {2} group:{3})", Ix_driver_group,Access,Driverid,Groupid);
        }


        /// <summary>
        /// Orders by key only. Passing a null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(Driver_groupItem other) {
            return this.Ix_driver_group.CompareTo(other.Ix_driver_group);
        }
    }
}
