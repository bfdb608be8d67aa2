/*
 * Reads, upserts and deletes the single qualification summary row kept per driver in
 * t_driver_professional_driver_qualifications_header, and holds the DDL that creates and extends
 * that table. Each public operation comes in two forms: one opens its own connection from
 * ConnectionString, the other runs on a caller's open SqlConnection and optional SqlTransaction so
 * several loaders can share one unit of work. Reads go through Retrieve, which builds a SELECT
 * from a WHERE fragment and maps each row with Create; writes bind entity fields with AddValues.
 * CreateTable must run before AddCardExpirationToTable, and both before any read or write, because
 * every query names bkfq_card_expiration, a column only the second method adds.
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
    public class DriverProfessionalDriverQualificationsHeaderLoader
    {
        /// <summary>
        /// Within this class it is used only to build the FROM clause in Retrieve; the other
        /// queries spell the table name out literally, so renaming the table means editing every
        /// query string.
        /// </summary>
        public const string TableName = "t_driver_professional_driver_qualifications_header";
        public string ConnectionString { get; private set; }

        /// <summary>
        /// The connection string is stored as given; nothing is opened until a method that takes no
        /// connection is called.
        /// </summary>
        public DriverProfessionalDriverQualificationsHeaderLoader(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Opens a short-lived connection and runs without a transaction; returns null when the
        /// driver has no header row.
        /// </summary>
        public DriverProfessionalDriverQualificationsHeader GetByDriverId(long driverId)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                return GetByDriverId(driverId, conn, null);
            }
        }

        /// <summary>
        /// conn must already be open and tran, when given, must belong to it. driver_id is the
        /// table's primary key, so Retrieve yields at most one row and FirstOrDefault turns an
        /// empty result into null.
        /// </summary>
        public DriverProfessionalDriverQualificationsHeader GetByDriverId(long driverId, SqlConnection conn, SqlTransaction tran)
        {
            string condition = @"where driver_id = @driver_id";
            SqlParameter param1 = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverId };

            return this.Retrieve(conn, tran, condition, param1).FirstOrDefault();
        }

        /// <summary>
        /// Wraps the upsert in its own transaction and commits even when the inner Save returns
        /// false; for example, DriverId -1 gives false with nothing written. Any exception rolls
        /// the transaction back and is rethrown to the caller.
        /// </summary>
        public bool Save(DriverProfessionalDriverQualificationsHeader entity)
        {
            bool saved = false;
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    if (this.Save(entity, conn, tran))
                    {
                        saved = true;
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            return saved;
        }

        public bool Save(DriverProfessionalDriverQualificationsHeader entity, SqlConnection conn, SqlTransaction tran)
        {
            // A DriverId of -1 is treated as no driver: the method returns false before any SQL is
            // sent.
            if (entity.DriverId == -1) return false;

            // Upsert in one batch keyed on driver_id: inserts when no row exists for the driver,
            // otherwise overwrites every other column with the entity's values rather than merging
            // them.
            string query = @"
                    if (not exists(select 1 from t_driver_professional_driver_qualifications_header 
                        where driver_id =  @driver_id 
                        )) begin 

                        insert into t_driver_professional_driver_qualifications_header (  
                                    driver_id
                                  ,base_qualification_date
                                  ,last_qualification_date
                                  ,next_qualification_date
                                  ,required_modules_number 
                                  ,warning_months_before_next_registration 
                                  ,next_qualification_registration_date
                                  ,bkfq_card_expiration
                                ) 

                        values  (  @driver_id
                              ,@base_qualification_date
                              ,@last_qualification_date
                              ,@next_qualification_date
                              ,@required_modules_number 
                              ,@warning_months_before_next_registration 
                              ,@next_qualification_registration_date
                              ,@bkfq_card_expiration
                            )
                    end else begin
        
                        update t_driver_professional_driver_qualifications_header set 
  base_qualification_date                = @base_qualification_date
  ,last_qualification_date               = @last_qualification_date
  ,next_qualification_date               = @next_qualification_date
  ,required_modules_number               = @required_modules_number 
  ,warning_months_before_next_registration  = @warning_months_before_next_registration 
  ,next_qualification_registration_date   = @next_qualification_registration_date
  ,bkfq_card_expiration              = @bkfq_card_expiration
                        where   driver_id =  @driver_id

                    end;
                    ";

            using (SqlCommand cmd = new SqlCommand(query, conn, tran))
            {
                cmd.CommandTimeout = 300;
                AddValues(entity, cmd);
                // ExecuteNonQuery reports the rows touched by whichever branch ran, so a
                // successful insert or update gives 1 and the method returns true.
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// condition is pasted after FROM unchanged and must carry its own WHERE keyword; the
        /// parameters passed in must cover every placeholder that condition uses.
        /// </summary>
        private List<DriverProfessionalDriverQualificationsHeader> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string query = string.Format(@"
                SELECT 
                      driver_id
                      ,base_qualification_date
                      ,last_qualification_date
                      ,next_qualification_date
                      ,required_modules_number 
                      ,warning_months_before_next_registration 
                      ,next_qualification_registration_date
                      ,bkfq_card_expiration
                  FROM " + TableName + @" " + condition + @"
                ");

            
            List<DriverProfessionalDriverQualificationsHeader> entities = new List<DriverProfessionalDriverQualificationsHeader>();

            using (SqlCommand cmd = new SqlCommand(query, conn, tran))
            {
                cmd.CommandTimeout = 60;
                cmd.Parameters.AddRange(parameters);

                // The reader is closed before returning, which frees conn for the caller's next
                // command on the same connection.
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
        /// Uses its own connection with no transaction; returns true only when a row was removed.
        /// </summary>
        public bool DeleteByDriverId(long driverId)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                return DeleteByDriverId(driverId, conn, null);
            }
        }

        /// <summary>
        /// Returns false when the driver had no header row; callers can treat that as nothing to
        /// delete rather than as a failure.
        /// </summary>
        public bool DeleteByDriverId(long driverId, SqlConnection conn, SqlTransaction tran)
        {
            string query = @"delete from t_driver_professional_driver_qualifications_header where driver_id = @driver_id";

            using (SqlCommand cmd = new SqlCommand(query, conn, tran))
            {
                var p = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverId };
                cmd.Parameters.Add(p);
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Column names here must match the SELECT list in Retrieve. The non-nullable columns are
        /// read with a zero of the entity's type as the second argument (long for driver_id, short
        /// for the two smallint counts), while the dates are read as DateTime?.
        /// </summary>
        private DriverProfessionalDriverQualificationsHeader Create(SqlDataReader reader)
        {
            DriverProfessionalDriverQualificationsHeader entity = new DriverProfessionalDriverQualificationsHeader
            {
                DriverId = reader.GetFieldValue("driver_id", (long)0),
                BaseQualificationDate = reader.GetFieldValue<DateTime?>("base_qualification_date"),
                LastQualificationDate = reader.GetFieldValue<DateTime?>("last_qualification_date"),
                NextQualificationDate = reader.GetFieldValue<DateTime?>("next_qualification_date"),
                RequiredModulesNumber = reader.GetFieldValue("required_modules_number", (short)0),
                WarningMonthsUntilNextRegistration = reader.GetFieldValue("warning_months_before_next_registration", (short)0),
                NextQualificationRegistrationDate = reader.GetFieldValue<DateTime?>("next_qualification_registration_date"),
                BKFQCardExpirationDate = reader.GetFieldValue<DateTime?>("bkfq_card_expiration")
            };
            return entity;
        }

        /// <summary>
        /// Parameter names must match the placeholders in the upsert. DriverId and the two counts,
        /// whose columns are NOT NULL, go through AddWithValue; the four dates go through
        /// AddWithNullableValue.
        /// </summary>
        private void AddValues(DriverProfessionalDriverQualificationsHeader entity, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@driver_id", entity.DriverId);
            sqlc.Parameters.AddWithNullableValue("@base_qualification_date", entity.BaseQualificationDate);
            sqlc.Parameters.AddWithNullableValue("@last_qualification_date", entity.LastQualificationDate);
            sqlc.Parameters.AddWithNullableValue("@next_qualification_date", entity.NextQualificationDate);
            sqlc.Parameters.AddWithValue("@required_modules_number", entity.RequiredModulesNumber);
            sqlc.Parameters.AddWithValue("@warning_months_before_next_registration", entity.WarningMonthsUntilNextRegistration);
            sqlc.Parameters.AddWithNullableValue("@next_qualification_registration_date", entity.NextQualificationRegistrationDate);
            sqlc.Parameters.AddWithNullableValue("@bkfq_card_expiration", entity.BKFQCardExpirationDate);
        }

        /// <summary>
        /// Idempotent: the IF NOT EXISTS guard skips creation when the table already exists. The
        /// foreign key to t_drivers(ix_driver) means t_drivers must exist first, and sqlCmd must
        /// already have an open connection. The table created here has no bkfq_card_expiration
        /// column; AddCardExpirationToTable supplies it.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            string query = @"
IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_professional_driver_qualifications_header') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
    CREATE TABLE [t_driver_professional_driver_qualifications_header](
	    [driver_id] [bigint] NOT NULL,
	    base_qualification_date [datetime] NULL,
		last_qualification_date [datetime] NULL,
		next_qualification_date [datetime] NULL,
		required_modules_number smallint NOT NULL,
		warning_months_before_next_registration smallint NOT NULL,
		next_qualification_registration_date [datetime] NULL,
     CONSTRAINT PK_t_driver_professional_driver_qualifications_header PRIMARY KEY CLUSTERED 
    (
	    [driver_id] ASC
    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
    ) ON [PRIMARY] 
	;

	ALTER TABLE [t_driver_professional_driver_qualifications_header]  WITH CHECK ADD  CONSTRAINT [FK_t_driver_professional_driver_qualifications_header_t_drivers] 
	FOREIGN KEY([driver_id])
    REFERENCES [t_drivers] ([ix_driver]);
END
            ";

            sqlCmd.CommandText = query;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// COL_LENGTH returns NULL when the column is absent, so the ALTER runs at most once and
        /// repeated calls do nothing. The table from CreateTable must already exist.
        /// </summary>
        public static void AddCardExpirationToTable(SqlCommand sqlCmd)
        {
            string query = @"
IF COL_LENGTH(N't_driver_professional_driver_qualifications_header', 'bkfq_card_expiration') IS NULL
BEGIN
    ALTER TABLE [t_driver_professional_driver_qualifications_header]
    ADD bkfq_card_expiration [datetime] NULL
END
            ";

            sqlCmd.CommandText = query;
            sqlCmd.ExecuteNonQuery();
        }

    }
}
