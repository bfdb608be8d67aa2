/*
 * Copies driver notes from one database to another. ReadAll selects one driver's notes that
 * overlap a day range, and it does nothing if the notes table does not exist. Store writes notes
 * into the target inside one transaction. It can first delete a date range, then inserts each note
 * that ImportLog has not yet recorded, and writes the new local id back into the log. Fill, Read
 * and AddParm move single rows between the reader, the properties and the command parameters. Id
 * is generated on insert, so SQLINSERT leaves out id and stamp.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses {
	[Serializable]
	public class Driver_noteItem : DbBaseItem, IComparable<Driver_noteItem> {
		/// <summary>
		/// Column order must match the ordinals 0 to 9 that Fill reads.
		/// </summary>
		public const string SQLSELECT = @"SELECT
             [id]
             ,[driverid]
             ,[ntype]
             ,[startdate]
             ,[enddate]
             ,[text]
             ,[userid]
             ,[creation_date]
             ,[change_date]
             ,[stamp]
         from t_driver_notes";

		public const string SQLINSERT = @"INSERT INTO [t_driver_notes] (
             --[id]
             [driverid]
             ,[ntype]
             ,[startdate]
             ,[enddate]
             ,[text]
             ,[userid]
             ,[creation_date]
             ,[change_date]
             --,[stamp]
         ) VALUES (
             --@id
             @driverid
             ,@ntype
             ,@startdate
             ,@enddate
             ,@text
             ,@userid
             ,@creation_date
             ,@change_date
             --,@stamp
         );";




		public Driver_noteItem() {
		}

		public int Id { get; set; } 


		public long? Driverid { get; set; } 


		public short? Ntype { get; set; } 


		public DateTime? Startdate { get; set; } 


		public DateTime? Enddate { get; set; } 


		public string Text { get; set; } 


		public long? Userid { get; set; } 


		public DateTime? Creation_date { get; set; } 


		public DateTime? Change_date { get; set; } 


		public byte[] Stamp { get; set; } 


		/// <summary>
		/// Fills this instance with data. 
        /// The order of the columns is:	id,	driverid,	ntype,	startdate,	enddate,	text,	userid,	creation_date,	change_date,	stamp
		/// </summary>
		/// <param name="dr">SqlDataReader returned from Select command.</param>
		public Driver_noteItem Fill(SqlDataReader dr)
		{
			// NULL columns leave the property unchanged: null for the nullable fields and 0 for
			// Id. Unboxing a boxed long into long? works, but the column types must match exactly.
			if (!dr.IsDBNull(0))
			Id = (int)dr[0];
			if (!dr.IsDBNull(1))
			Driverid = (long?)dr[1];
			if (!dr.IsDBNull(2))
			Ntype = (short?)dr[2];
			if (!dr.IsDBNull(3))
			Startdate = (DateTime?)dr[3];
			if (!dr.IsDBNull(4))
			Enddate = (DateTime?)dr[4];
			if (!dr.IsDBNull(5))
			Text = (string)dr[5];
			if (!dr.IsDBNull(6))
			Userid = (long?)dr[6];
			if (!dr.IsDBNull(7))
			Creation_date = (DateTime?)dr[7];
			if (!dr.IsDBNull(8))
			Change_date = (DateTime?)dr[8];
			if (!dr.IsDBNull(9))
			Stamp = (byte[])dr[9];
            return this;
        }

			
			
		/// <summary>
		/// Reads from the database and gives a List with the content.
		/// </summary>
		/// <param name="command">command can be any sort of select (SELECT*, specific, parameterized, ord by etc)</param>
		public static List<Driver_noteItem> Read(SqlCommand command) {
            var list = new List<Driver_noteItem>();
            using (var dr = command.ExecuteReader()) {
                while (dr.Read()) {
                    list.Add(new Driver_noteItem().Fill(dr));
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
            // @id and @stamp are not bound, which matches the columns SQLINSERT leaves out.
            // Parameters are matched by name.
            Addnullable(command,"@driverid",Driverid);
            Addnullable(command,"@ntype",Ntype);
            Addnullable(command,"@startdate",Startdate);
            Addnullable(command,"@enddate",Enddate);
            Addnullable(command,"@text",Text);
            Addnullable(command,"@userid",Userid);
            Addnullable(command,"@creation_date",Creation_date);
            Addnullable(command,"@change_date",Change_date);
        }

        internal static List<Driver_noteItem> ReadAll(SqlConnection connection, long ix_driver, SqlSelector sel) {
            List<Driver_noteItem> list = new List<Driver_noteItem>();
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            // If the table is missing, the IF EXISTS guard skips the select, no rows come back,
            // and the result is an empty list.
            using (var command = new SqlCommand(@"IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_driver_notes') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)" + SQLSELECT + @" where driverid = @ix_driver and enddate >= @start and startdate < @end", connection)) {
                command.CommandTimeout = 7200;
                Addnullable(command,"@ix_driver",ix_driver);
                Addnullable(command,"@start",sel.FromDay);
                Addnullable(command,"@end",sel.ToDay.AddDays(1));
                list = Read(command);
            }
            connection.Close();
            return list;
        }

        /// <summary>
        /// Returns how many notes were inserted. Notes that the import log already treats as stored
        /// are skipped and are not counted.
        /// </summary>
        internal static int Store(SqlConnection connection, List<Driver_noteItem> driverNoteItems, int sourceId, long ixDriver, bool overwiteLocalMetadata, ExportInfo deleteInfo) {
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            int retval = 0;
            // All deletes, inserts and log updates commit together. If an exception is thrown
            // before Commit, disposing the transaction rolls it all back.
            using (var tran = connection.BeginTransaction()) {
                if (deleteInfo != null) {
                    // Uses the same overlap rule as ReadAll. The end day is made exclusive by
                    // adding one day to EndDate.Date.
                    string sqlInset = "delete from t_driver_notes where driverid = @driverid and startdate < @delete_to and enddate >= @delete_from";
                    if (deleteInfo != null) {
                        using (var command = new SqlCommand(sqlInset, connection, tran)) {
                            Addnullable(command, "@driverid", ixDriver);
                            Addnullable(command, "@delete_from", deleteInfo.StartDate.Date);
                            Addnullable(command, "@delete_to", deleteInfo.EndDate.Date.AddDays(1));
                            command.ExecuteNonQuery();
                            command.Dispose();
                        }
                    }
                }
                if (driverNoteItems.Count > 0) {
                    string sql = "";
                    // Prepended to each insert: removes local notes overlapping that item's own
                    // dates before inserting it, but not those this source has imported. Requires
                    // Startdate and Enddate to be set, else .Value throws.
                    if (overwiteLocalMetadata) {
                        sql = @"
                        delete from t_driver_notes where driverid = @driverid and startdate < @delete_to and enddate >= @delete_from
                            and id not in (select id_local from t_log_import_drivers_notes where id_source_db = @id_source_db);
                    ";
                    }

                    foreach (var item in driverNoteItems) {
                        // The log entry is allocated per source database and source note id,
                        // inside the same transaction.
                        ImportLog il = ImportLog.AllocateDriverNote(connection, sourceId, item.Id, tran);
                        if (il.Stored < 0) {
                            // Overwrites the caller's item: the note is bound to the target driver
                            // and its user id is forced to 1.
                            item.Driverid = ixDriver;
                            item.Userid = 1;
                            // The optional delete, the insert and the identity query run as one
                            // batch. ExecuteScalar returns the identity as a decimal, hence the
                            // double cast below.
                            var command = new SqlCommand(sql + SQLINSERT + " select @@IDENTITY", connection, tran);
                            item.AddParm(command);
                            if (overwiteLocalMetadata) {
                                Addnullable(command, "@delete_from", item.Startdate.Value.Date);
                                Addnullable(command, "@delete_to", item.Enddate.Value.AddDays(1).Date);
                                Addnullable(command, "@id_source_db", sourceId);
                            }

                            // After Store, each inserted item carries its new target-database id
                            // instead of the source id.
                            item.Id = (int)(decimal)command.ExecuteScalar();
                            command.Dispose();
                            // Records the local id in the log so that a later run sees the note as
                            // stored and skips it.
                            il.Id_local = item.Id;
                            il.Confirm(connection, 100, tran);
                            retval++;
                        }                        
                    }
                }
                tran.Commit();
            }
            // Closes the connection whatever its state was before the call.
            connection.Close();
            return retval;
        }

        /// <summary>
        /// Orders by Id only. Passing a null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(Driver_noteItem other) {
            return this.Id.CompareTo(other.Id);
        }

        public override string ToString() {
            return string.Format("Driver_noteItem {0} - {1} {2} (Driver {3} Id {4}) ", Startdate,Enddate,Text,Driverid,Id);
        }
    }
}
