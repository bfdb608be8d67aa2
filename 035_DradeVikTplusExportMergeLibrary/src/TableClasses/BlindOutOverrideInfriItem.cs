/*
 * Reads, resets and writes per-row blind-out overrides on stored infringements, where an override
 * differs from the row's own blind_out value. Each public entry point except UncheckedUpdate first
 * calls BlindOutOverrideExists, so on a database without the override column ReadAll yields an
 * empty list and Clear yields 0 rather than failing. ReadAll runs the join of sets and store
 * through Read, which builds one item per row via Fill. Clear sets overrides back to the base
 * value for a driver and date range. UncheckedUpdate writes a single item's override back to its
 * matching row. Every method opens the connection if it is closed, but only ReadAll closes it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class BlindOutOverrideInfriItem : DbBaseItem
    {

        /// <summary>
        /// Returns only rows whose override differs from blind_out, so unchanged rows never become
        /// items.
        /// </summary>
        public const string SQLSELECT = @"SELECT
             s.[driver_id]
            ,s.[settings_hash]
            ,s.[infri_version]
            ,i.[set_id]
            ,i.[infri_type]
            ,i.[infri_start]
            ,i.[number]
            ,i.[values_hash]
            ,i.[blind_out_override]
         from t_infri_sets s inner join t_infri_store i on i.set_id = s.id
         where i.blind_out != i.blind_out_override
";

        /// <summary>
        /// Uses the same select as SQLSELECT and narrows it to one driver and a day range. The end
        /// bound is ToDay plus one day with a strict less-than, so the whole last day is included.
        /// For example, FromDay on the 1st and ToDay on the 3rd gives infri_start &gt;= the 1st and
        /// &lt; the 4th.
        /// </summary>
        internal static List<BlindOutOverrideInfriItem> ReadAll(SqlConnection connection, Int64 driverid, SqlSelector sel)
        {
            if(BlindOutOverrideExists(connection) == false)
            {
                return new List<BlindOutOverrideInfriItem>();
            }
            var querystring = @"SELECT
             s.[driver_id]
            ,s.[settings_hash]
            ,s.[infri_version]
            ,i.[set_id]
            ,i.[infri_type]
            ,i.[infri_start]
            ,i.[number]
            ,i.[values_hash]
            ,i.[blind_out_override]
         from t_infri_sets s inner join t_infri_store i on i.set_id = s.id
         where i.blind_out != i.blind_out_override
" +
         @" and driver_id = @driverid and infri_start >= @start and infri_start < @end";

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (var cmd = new SqlCommand(querystring, connection))
            {
                cmd.CommandTimeout = 7200;
                
                cmd.Parameters.AddWithValue("@driverid", driverid);
                cmd.Parameters.AddWithValue("@start", sel.FromDay);
                cmd.Parameters.AddWithValue("@end", sel.ToDay.AddDays(1));


                var response = Read(cmd);
                connection.Close();
                return response;
            }
        }

        /// <summary>
        /// Returns the number of rows changed. Both bounds are cut to their date part, and the end
        /// is moved one day on, so the full last day is covered. Rows that already equal blind_out
        /// are left untouched, so they are not counted.
        /// </summary>
        public static int Clear(SqlConnection connection, Int64 ix_driver, DateTime @from, DateTime to)
        {
            if(BlindOutOverrideExists(connection) == false)
            {
                return 0;
            }
            string querystring = @"
                update t_infri_store set blind_out_override = blind_out
                    where blind_out_override != blind_out
                    and set_id in (select id from t_infri_sets where driver_id = @driver_id)
                    and infri_start >= @from
                    and infri_start < @to
                ";
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (var cmd = new SqlCommand(querystring, connection))
            {
                cmd.CommandTimeout = 7200;

                cmd.Parameters.AddWithValue("@driver_id", ix_driver);
                cmd.Parameters.AddWithValue("@from", @from.Date);
                cmd.Parameters.AddWithValue("@to", to.Date.AddDays(1));

                return cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Matches the row by driver (through its sets), infringement type, start and number, and
        /// stores this item's override. It skips the column check, so the column must exist. It
        /// returns 0 when the stored value already equals the new one.
        /// </summary>
        public int  UncheckedUpdate(SqlConnection connection, Int64 ix_driver)
        {
            string querystring = @"
                update t_infri_store set blind_out_override = @blind_out_override
                    where blind_out_override != @blind_out_override 
                    and set_id in (select id from t_infri_sets where driver_id = @driver_id)
                    and infri_type = @infri_type
                    and infri_start = @infri_start
                    and number =  @number
               ";
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (var cmd = new SqlCommand(querystring, connection))
            {
                cmd.CommandTimeout = 7200;

                cmd.Parameters.AddWithValue("@driver_id", ix_driver);
                cmd.Parameters.AddWithValue("@infri_type", this.Infri_type);
                cmd.Parameters.AddWithValue("@number", this.Number);
                cmd.Parameters.AddWithValue("@infri_start", this.Infri_start);
                cmd.Parameters.AddWithValue("@blind_out_override", this.Blind_out_override);

                return cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Counts sys.columns entries for the override column on t_infri_store. Any count above
        /// zero means the column exists. The connection is left open afterwards.
        /// </summary>
        public static bool BlindOutOverrideExists(SqlConnection connection)
        {
            string checkcolumn = "SELECT count(*) FROM sys.columns WHERE  object_id = OBJECT_ID(N't_infri_store') AND name = 'blind_out_override'";

            if (connection.State == System.Data.ConnectionState.Closed)
            {
                connection.Open();
            }
            using (var cmd = new SqlCommand(checkcolumn, connection))
            {
                cmd.CommandTimeout = 7200;

                cmd.CommandText = checkcolumn;
                return ((int)cmd.ExecuteScalar()) > 0;
            }
        }

        public BlindOutOverrideInfriItem()
        {

        }
        public Int64 Driver_id { get; set; }

        public UInt64 Settings_hash { get; set; }

        public Int32 Infri_version { get; set; }

        public Int32 Set_Id { get; set; }

        public GaltaFen.DataContract.Infringements.InfringementType Infri_type { get; set; }

        public DateTime Infri_start { get; set; }

        public Int32 Number { get; set; }

        public UInt64 Values_hash { get; set; }

        public bool Blind_out_override { get; set; }

        /// <summary>
        /// Reads columns by position, so the order must match the select lists above. A NULL column
        /// keeps the property's default value. The two hash columns are read as Int64 and cast to
        /// UInt64, which in the default unchecked context keeps the bits, so a negative stored
        /// value becomes a large unsigned one.
        /// </summary>
        public BlindOutOverrideInfriItem Fill(SqlDataReader dr)
        {

            if (!dr.IsDBNull(0))
            {
                this.Driver_id = ((Int64)dr[0]);
            }
            if (!dr.IsDBNull(1))
            {
                this.Settings_hash = ((UInt64)(Int64)dr[1]);
            }
            if (!dr.IsDBNull(2))
            {
                this.Infri_version = ((int)dr[2]);
            }
            if (!dr.IsDBNull(3))
            {
                this.Set_Id = ((Int32)dr[3]);
            }
            if (!dr.IsDBNull(4))
            {
                this.Infri_type = (GaltaFen.DataContract.Infringements.InfringementType)dr[4];
            }
            if (!dr.IsDBNull(5))
            {
                this.Infri_start = ((DateTime)dr[5]);
            }
            if (!dr.IsDBNull(6))
            {
                this.Number = ((Int32)dr[6]);
            }
            if (!dr.IsDBNull(7))
            {
                this.Values_hash = ((UInt64)(Int64)dr[7]);
            }
            if (!dr.IsDBNull(8))
            {
                this.Blind_out_override = ((bool)dr[8]);
            }

            return this;
        }


        /// <summary>
        /// Reads every row of the command's result into a new item. An empty result gives an empty
        /// list.
        /// </summary>
        public static List<BlindOutOverrideInfriItem> Read(SqlCommand command)
        {
            var response = new List<BlindOutOverrideInfriItem>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {

                    response.Add(new BlindOutOverrideInfriItem().Fill(dr));
                }
                dr.Close();
            }
            return response;
        }





    }
}
