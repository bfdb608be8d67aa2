/*
 * Reads and writes a driver's licence-card categories in t_driver_licencecard_driver_categories,
 * and holds the schema steps for that table. Reads go through Retrieve, which joins the category
 * table for ordering and maps each row with Create. Writes go through
 * SaveCardDriverCategoriesForDriver, which can first clear the driver's rows with DeleteByDriverId
 * and then calls Insert, all in one transaction; Insert takes its parameters from AddValues.
 * Methods that take only ids open their own connection, while the overloads taking a connection
 * and transaction let a caller share both. The two table changes do nothing until
 * CreateTable_2_15_22 has made the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;

using DradeVik.Data;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Holds only the connection string, so one instance can serve any number of calls; each call
    /// opens and disposes its own command.
    /// </summary>
    public class DriverLicencecardDriverCategoriesLoader
    {
        public const string TableName = "t_driver_licencecard_driver_categories";

        public string ConnectionString { get; private set; }

        public DriverLicencecardDriverCategoriesLoader(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Opens a connection without a transaction; an unknown driver id yields an empty list, not
        /// null.
        /// </summary>
        public List<DriverLicencecardDriverCategories> GetByDriverId(long driverId)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                return GetByDriverId(driverId, conn, null);
            }
        }
        /// <summary>
        /// Joins the caller's transaction when tran is given, so the read sees rows inserted
        /// earlier in that transaction. The filter text is fixed and the id travels in a parameter.
        /// </summary>
        public List<DriverLicencecardDriverCategories> GetByDriverId(long driverid, SqlConnection conn, SqlTransaction tran)
        {
            string condition = "where driver_id = @driver_id";
            SqlParameter param = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverid };

            return Retrieve(conn, tran, condition, param);
        }

        /// <summary>
        /// Replaces or adds to a driver's categories as one unit: the delete and every insert share
        /// one transaction, so any failure rolls all of it back and rethrows. Each entity's
        /// DriverId is overwritten with driverid, which changes the caller's objects. Returns the
        /// number of rows inserted; an empty list with deleteExistingFirst true clears the driver
        /// and returns 0. With deleteExistingFirst false, a category name already stored for the
        /// driver violates the primary key on (driver_id, category name), and the whole save rolls
        /// back.
        /// </summary>
        public int SaveCardDriverCategoriesForDriver(long driverid, List<DriverLicencecardDriverCategories> entities, bool deleteExistingFirst = true)
        {
            int count = 0;

            using (SqlConnection conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                // Begun before the try, so the catch can always roll it back.
                SqlTransaction tran = conn.BeginTransaction();

                try
                {
                    if(deleteExistingFirst)
                        DeleteByDriverId(driverid, conn, tran);

                    foreach (DriverLicencecardDriverCategories entity in entities)
                    {
                        entity.DriverId = driverid;
                        if (Insert(entity, conn, tran))
                            count++;
                    }

                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }

            return count;
        }

        /// <summary>
        /// Runs inside the caller's transaction. AddValues may null out dates outside the SQL
        /// datetime range before binding. Returns true when SQL Server reports a row written; a
        /// constraint violation throws instead.
        /// </summary>
        private bool Insert(DriverLicencecardDriverCategories entity, SqlConnection conn, SqlTransaction tran)
        {
            string sql = @"
                        insert into t_driver_licencecard_driver_categories (driver_id
                                , licencecard_driver_category_name
                                , issue_date
                                , expiring_date
                                , restrictions
                                , Comment
                                ) 

                        values  (@driver_id
                            , @licencecard_driver_category_name
                            , @issue_date
                            , @expiring_date
                            , @restrictions
                            , @Comment
                            )
                        ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                // Five minutes, against the 60 seconds given to reads.
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Deletes outside any transaction; false only means the driver had no rows, which is not
        /// an error.
        /// </summary>
        public bool DeleteByDriverId(long driverid)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                return DeleteByDriverId(driverid, conn, null);
            }
        }

        /// <summary>
        /// SaveCardDriverCategoriesForDriver uses this overload to clear rows inside its own
        /// transaction before inserting.
        /// </summary>
        public bool DeleteByDriverId(long driverid, SqlConnection conn, SqlTransaction tran)
        {
            string sql = "delete from t_driver_licencecard_driver_categories where driver_id = @driver_id";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                SqlParameter parameter = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverid };
                sqlc.Parameters.Add(parameter);

                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        private List<DriverLicencecardDriverCategories> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string sql = string.Format(@"
                SELECT driver_id
                      ,licencecard_driver_category_name
                      ,issue_date
                      ,expiring_date
                      ,restrictions
                      ,Comment
                  FROM t_driver_licencecard_driver_categories 
                inner join t_licencecard_driver_category cat on cat.name 
                                        = t_driver_licencecard_driver_categories.licencecard_driver_category_name 
                    {0}
                  order by driver_id , cat.sort_index asc 
                ", condition);

            List<DriverLicencecardDriverCategories> entities = new List<DriverLicencecardDriverCategories>();

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                // A SqlParameter can belong to only one command's collection, so callers build new
                // parameters for each call.
                sqlc.Parameters.AddRange(parameters);

                using (SqlDataReader reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                        entities.Add(Create(reader));
                }
            }

            return entities;
        }

        /// <summary>
        /// Maps one row by column name, so column order in the SELECT does not matter. Both dates
        /// are read as nullable: TableChange_2_15_24 makes issue_date nullable, and expiring_date
        /// was created nullable.
        /// </summary>
        private DriverLicencecardDriverCategories Create(SqlDataReader reader)
        {
            DriverLicencecardDriverCategories entity = new DriverLicencecardDriverCategories();

            entity.DriverId = reader.GetFieldValue<long>("driver_id");
            entity.LicencecardDriverCategoryName = reader.GetFieldValue<string>("licencecard_driver_category_name");
            entity.IssueDate = reader.GetFieldValue<DateTime?>("issue_date");
            entity.ExpiringDate = reader.GetFieldValue<DateTime?>("expiring_date");
            entity.Restrictions = reader.GetFieldValue<string>("restrictions");
            entity.Comment = reader.GetFieldValue<string>("Comment");

            return entity;
        }

        /// <summary>
        /// Binds the six insert parameters and may rewrite the entity's dates in place.
        /// </summary>
        private void AddValues(DriverLicencecardDriverCategories driversLicence, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@driver_id", driversLicence.DriverId);

            sqlc.Parameters.AddWithNullableValue("@licencecard_driver_category_name", driversLicence.LicencecardDriverCategoryName);

            // SQL datetime only holds 1753-01-01 through 9999-12-31, so a date outside that range,
            // such as DateTime.MinValue (year 1), is stored as null instead of failing the insert.
            // That null is accepted only after TableChange_2_15_24 has made issue_date nullable.
            if (driversLicence.IssueDate != null && (driversLicence.IssueDate.Value < SqlDateTime.MinValue.Value || driversLicence.IssueDate.Value > SqlDateTime.MaxValue.Value))
            {
                driversLicence.IssueDate = null;
            }

            sqlc.Parameters.AddWithNullableValue("@issue_date", driversLicence.IssueDate);

            // Same range rule for the expiry date; expiring_date was nullable from creation.
            if (driversLicence.ExpiringDate != null && (driversLicence.ExpiringDate.Value < SqlDateTime.MinValue.Value || driversLicence.ExpiringDate.Value > SqlDateTime.MaxValue.Value))
            {
                driversLicence.ExpiringDate = null;
            }

            sqlc.Parameters.AddWithNullableValue("@expiring_date", driversLicence.ExpiringDate);

            sqlc.Parameters.AddWithNullableValue("@restrictions", driversLicence.Restrictions);

            sqlc.Parameters.AddWithNullableValue("@Comment", driversLicence.Comment);
        }

        /// <summary>
        /// Adds the nullable restrictions column only when the table exists and lacks that column,
        /// so a second run does nothing. Insert, Retrieve and Create all name restrictions and fail
        /// until this has run.
        /// </summary>
        public static void TableChange_3_1_1(SqlCommand sqlCmd)
        {
            string sql = @"

                IF EXISTS(SELECT * FROM sysobjects 
                        WHERE id = OBJECT_ID(N't_driver_licencecard_driver_categories') 
                        AND OBJECTPROPERTY(id, N'IsUserTable') = 1 )
					    AND NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.Columns 
                                        where TABLE_NAME = N't_driver_licencecard_driver_categories' 
                                                AND COLUMN_NAME= N'restrictions')  begin
                    ALTER TABLE [t_driver_licencecard_driver_categories] add restrictions varchar(150) null
                end;
                ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Makes issue_date nullable whenever the table exists; repeating the ALTER on a column
        /// that is already nullable changes nothing.
        /// </summary>
        public static void TableChange_2_15_24(SqlCommand sqlCmd)
        {
            string sql = @"
                IF EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_licencecard_driver_categories') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                    ALTER TABLE [t_driver_licencecard_driver_categories] alter column issue_date datetime null
                end;
                ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

        }
        /// <summary>
        /// Creates the table only when it is absent, keyed on (driver_id, category name) so a
        /// driver holds each category at most once. Both foreign keys need t_drivers and
        /// t_licencecard_driver_category to exist first; WITH CHECK and then CHECK CONSTRAINT leave
        /// them enforced, so inserting an unknown driver or category name fails. issue_date starts
        /// as NOT NULL and there is no restrictions column; the two TableChange methods add those
        /// later.
        /// </summary>
        public static void CreateTable_2_15_22(SqlCommand sqlCmd)
        {
            string sql = @"
        IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_licencecard_driver_categories') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
            CREATE TABLE [t_driver_licencecard_driver_categories](
	            [driver_id] [bigint] NOT NULL,
	            [licencecard_driver_category_name] [varchar](50) NOT NULL,
	            [issue_date] [datetime] NOT NULL,
	            [expiring_date] [datetime] NULL,
	            [comment] [varchar](max) NULL,
             CONSTRAINT [PK_t_driver_licencecard_driver_categories] PRIMARY KEY CLUSTERED 
            (
	            [driver_id] ASC,
	            [licencecard_driver_category_name] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY] ;


            ALTER TABLE [t_driver_licencecard_driver_categories]  WITH CHECK ADD  CONSTRAINT [FK_t_driver_licencecard_driver_categories_t_drivers] FOREIGN KEY([driver_id])
            REFERENCES [t_drivers] ([ix_driver]);

            ALTER TABLE [t_driver_licencecard_driver_categories] CHECK CONSTRAINT [FK_t_driver_licencecard_driver_categories_t_drivers];

            ALTER TABLE [t_driver_licencecard_driver_categories]  
            WITH CHECK ADD  CONSTRAINT [FK_t_driver_licencecard_driver_categories_t_licencecard_driver_category] 
            FOREIGN KEY([licencecard_driver_category_name])
            REFERENCES [t_licencecard_driver_category] ([name]);

            ALTER TABLE [t_driver_licencecard_driver_categories] CHECK CONSTRAINT [FK_t_driver_licencecard_driver_categories_t_licencecard_driver_category];
                    
        end
                    ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

        }
    }
}
