/*
 * Keeps the list of professional qualifications recorded for each driver, one row per
 * qualification in t_driver_professional_driver_qualifications keyed by an identity Id. Reads go
 * through Retrieve and Create; writes go through the private Save, which inserts when Id is zero
 * or negative and updates by Id otherwise, with AddValues binding the matching parameters.
 * SaveProfessionalQualificationsForDriver replaces a driver's whole set by deleting every row for
 * the driver and inserting the given list afresh, while Save(list) inserts or updates rows one by
 * one without deleting. Methods without a connection argument open their own; the others run on
 * the caller's open connection and transaction.
 */
using DradeVik.Commons;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    public class DriverProfessionalDriverQualificationsLoader
    {
        /// <summary>
        /// Within this class only Retrieve uses it; the other queries name the table literally.
        /// </summary>
        public const string TableName = "t_driver_professional_driver_qualifications";
        public string ConnectionString { get; private set; }

        public DriverProfessionalDriverQualificationsLoader(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Opens its own connection; returns an empty list, never null, when the driver has no
        /// rows.
        /// </summary>
        public List<DriverProfessionalDriverQualifications> GetByDriverId(long driverId)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                return GetByDriverId(driverId, conn, null);
            }
        }

        /// <summary>
        /// conn must be open and tran, if not null, must belong to it. Rows come back in whatever
        /// order SQL Server chooses, since the SELECT has no ORDER BY.
        /// </summary>
        public List<DriverProfessionalDriverQualifications> GetByDriverId(long driverId, SqlConnection conn, SqlTransaction tran)
        {
            string condition = @"where driver_id = @driver_id";
            SqlParameter param1 = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverId };
            

            return this.Retrieve(conn, tran, condition, param1);
        }

        /// <summary>
        /// Runs the replace inside one transaction, so the delete and all inserts commit together
        /// or, on any exception, roll back together and the exception is rethrown.
        /// </summary>
        public int SaveProfessionalQualificationsForDriver(long driverId, List<DriverProfessionalDriverQualifications> entities)
        {
            int I = 0;
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    I = this.SaveProfessionalQualificationsForDriver(driverId, entities, conn, tran);
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            return I;
        }

        /// <summary>
        /// Deletes every existing row for driverId, then inserts each entity: Id is forced to 0 so
        /// Save takes the insert path, and DriverId is overwritten with driverId. The caller's
        /// objects are changed in place, and Id stays 0 afterwards because the generated identity
        /// is not read back. Example: for driver 12 with entities Id 5, Id 7 and Id 0, all of
        /// driver 12's rows are removed, three rows are inserted and 3 is returned. An empty list
        /// just clears the driver and returns 0.
        /// </summary>
        public int SaveProfessionalQualificationsForDriver(long driverId, List<DriverProfessionalDriverQualifications> entities, SqlConnection conn, SqlTransaction tran)
        {
            int I = 0;
            // The delete's result is ignored, so a driver with no earlier rows goes straight on to
            // the inserts.
            this.DeleteByDriverId(driverId, conn, tran);
            foreach (var entity in entities)
            {
                entity.Id = 0;
                entity.DriverId = driverId;
                if (this.Save(entity, conn, tran))
                {
                    I++;
                }
            }

            return I;
        }

        /// <summary>
        /// Unlike SaveProfessionalQualificationsForDriver, nothing is deleted and DriverId is kept
        /// as set on each entity. The return counts only statements that touched a row, so an
        /// update whose Id no longer exists adds nothing.
        /// </summary>
        public int Save(List<DriverProfessionalDriverQualifications> entities)
        {
            int I = 0;
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (var entity in entities)
                    {
                        if (this.Save(entity, conn, tran))
                        {
                            I++;
                        }
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            return I;
        }

        /// <summary>
        /// Chooses the statement from Id: zero or negative inserts and lets the identity column
        /// assign Id, while any positive value updates that row.
        /// </summary>
        private bool Save(DriverProfessionalDriverQualifications entity, SqlConnection conn, SqlTransaction tran)
        {
            string query;
            
            bool isInsert = false;
            if (entity.Id <= 0)
            {
                query = @"
                        insert into t_driver_professional_driver_qualifications (driver_id
                                , professional_driver_qualification_id
                                , issue_date
                                , comment
                                ) 

                        values  (@driver_id
                            , @professional_driver_qualification_id
                            , @issue_date
                            , @comment
                            )
                        ";
                isInsert = true;
            }
            else
            {
                // The update rewrites driver_id too, so an entity whose DriverId was changed moves
                // the row to that driver.
                query = @"update t_driver_professional_driver_qualifications set 
                        driver_id = @driver_id
                        ,professional_driver_qualification_id = @professional_driver_qualification_id
                        ,issue_date = @issue_date
                        ,comment = @comment
                        where Id =  @Id";
            }

            using (SqlCommand cmd = new SqlCommand(query, conn, tran))
            {
                cmd.CommandTimeout = 300;
                // isInsert tells AddValues whether to bind @Id, which only the update text uses.
                AddValues(entity, cmd, isInsert);
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Removes one qualification only when both Id and driver_id match, so an Id belonging to
        /// another driver deletes nothing and returns false. It opens its own connection and never
        /// joins a caller's transaction.
        /// </summary>
        public bool DeleteByDriverId(long driverId, long qualificationId)
        {
            using (var con = new SqlConnection(this.ConnectionString))
            {
                con.Open();
                var query = @"delete from t_driver_professional_driver_qualifications
where driver_id = @driver_id
and Id = @Id";
                using (SqlCommand cmd = new SqlCommand(query, con))
                {
                    cmd.Parameters.Add(new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverId });
                    cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.BigInt) { Value = qualificationId });

                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        public bool DeleteByDriverId(long driverId)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                return DeleteByDriverId(driverId, conn, null);
            }
        }

        /// <summary>
        /// Removes all of the driver's rows; returns false when there were none.
        /// </summary>
        public bool DeleteByDriverId(long driverId, SqlConnection conn, SqlTransaction tran)
        {
            string query = @"delete from t_driver_professional_driver_qualifications where driver_id = @driver_id";

            using (SqlCommand cmd = new SqlCommand(query, conn, tran))
            {
                var p = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverId };
                cmd.Parameters.Add(p);
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// condition is appended after FROM verbatim and must include WHERE; the parameters passed
        /// must cover every placeholder it uses.
        /// </summary>
        private List<DriverProfessionalDriverQualifications> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string query = string.Format(@"
                SELECT 
                       Id
                      ,driver_id
                      ,professional_driver_qualification_id
                      ,issue_date
                      ,comment
                  FROM " + TableName + @" " + condition + @"
                ");

            
            List<DriverProfessionalDriverQualifications> entities = new List<DriverProfessionalDriverQualifications>();

            using (SqlCommand cmd = new SqlCommand(query, conn, tran))
            {
                cmd.CommandTimeout = 60;
                cmd.Parameters.AddRange(parameters);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        entities.Add(this.Create(reader));
                    }
                }
            }
                return entities;
            
        }

        /// <summary>
        /// Column names must match the SELECT list in Retrieve; IssueDate and Comment are read as
        /// nullable types, while the ids take a zero of their type as the second argument.
        /// </summary>
        private DriverProfessionalDriverQualifications Create(SqlDataReader reader)
        {
            DriverProfessionalDriverQualifications entity = new DriverProfessionalDriverQualifications
            {
                Id = reader.GetFieldValue("Id", (long)0),
                DriverId = reader.GetFieldValue("driver_id", (long)0),
                ProfessionalDriverQualificationId = reader.GetFieldValue("professional_driver_qualification_id", 0),
                IssueDate = reader.GetFieldValue<DateTime?>("issue_date"),
                Comment = reader.GetFieldValue<string>("comment")
            };
            return entity;
        }

        /// <summary>
        /// Binds parameters by name, so each name must match a placeholder in the statement chosen
        /// by Save.
        /// </summary>
        private void AddValues(DriverProfessionalDriverQualifications entity, 
            SqlCommand sqlc,
            bool isInsert)
        {
            if (!isInsert)
            {
                
                sqlc.Parameters.AddWithValue("@Id", entity.Id);
            }
            sqlc.Parameters.AddWithValue("@driver_id", entity.DriverId);
            sqlc.Parameters.AddWithValue("@professional_driver_qualification_id", entity.ProfessionalDriverQualificationId);
            sqlc.Parameters.AddWithNullableValue("@issue_date", entity.IssueDate);
            sqlc.Parameters.AddWithNullableValue("@comment", entity.Comment);
        }

        /// <summary>
        /// Idempotent through the IF NOT EXISTS guard. The two foreign keys need t_drivers and
        /// t_professional_driver_qualification to exist first, and the CHECK CONSTRAINT statements
        /// leave both enabled. id is IDENTITY(1,1), which is why the insert in Save leaves it out.
        /// </summary>
        public static void CreateTable_2_15_22(SqlCommand sqlCmd)
        {
            string query = @"
IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_professional_driver_qualifications') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
    CREATE TABLE [t_driver_professional_driver_qualifications](
	    [id] [bigint] IDENTITY(1,1) NOT NULL,
	    [driver_id] [bigint] NOT NULL,
	    [professional_driver_qualification_id] [int] NOT NULL,
	    [issue_date] [datetime] NULL,
	    [comment] [varchar](max) NULL,
     CONSTRAINT [PK_t_driver_professional_driver_qualifications] PRIMARY KEY CLUSTERED 
    (
	    [id] ASC
    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
    ) ON [PRIMARY] ;

    ALTER TABLE [t_driver_professional_driver_qualifications]  WITH CHECK ADD  CONSTRAINT [FK_t_driver_professional_driver_qualifications_t_drivers] FOREIGN KEY([driver_id])
    REFERENCES [t_drivers] ([ix_driver]);

    ALTER TABLE [t_driver_professional_driver_qualifications] CHECK CONSTRAINT [FK_t_driver_professional_driver_qualifications_t_drivers];

    ALTER TABLE [t_driver_professional_driver_qualifications]  WITH CHECK ADD  CONSTRAINT [FK_t_driver_professional_driver_qualifications_t_professional_driver_qualification] FOREIGN KEY([professional_driver_qualification_id])
    REFERENCES [t_professional_driver_qualification] ([id]);

    ALTER TABLE [t_driver_professional_driver_qualifications] CHECK CONSTRAINT [FK_t_driver_professional_driver_qualifications_t_professional_driver_qualification];

END
            ";

            sqlCmd.CommandText = query;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
