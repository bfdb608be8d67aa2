/*
 * Reads and writes rows of the t_licencecard_driver_category table, keyed by name, and holds the
 * schema steps that create and extend that table. Public methods that take only the stored
 * connection string open a connection and pass it to an overload that takes a connection and an
 * optional transaction, so the same SQL serves standalone and in-transaction use. Every read goes
 * through Retrieve, which orders rows by sort_index and maps them with Create, and every upsert
 * binds its values through AddValues. CreateTable_2_15_22 must run before TableChange_3_1_1, and
 * both before any read or write, because every query here names sort_index and only the later step
 * adds that column.
 */
namespace DradeVik.Tplus.Factories
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using DradeVik.Tplus.Resources;
    using DradeVik.Tplus.StoredProcedures;
    using DradeVik.Tplus.Utils;
    using GaltaFen.DataContract;

    /// <summary>
    /// Licence card driver category loader
    /// </summary>
    public class LicencecardDriverCategoryLoader
    {
        /// <summary>
        /// Table name
        /// </summary>
        public const string TableName = "t_licencecard_driver_category";

        /// <summary>
        /// Connection string
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="connectionString">Connection string value.</param>
        public LicencecardDriverCategoryLoader(string connectionString)
        {
            // The string is read only by the overloads that open their own connection and is not
            // checked here, so a null value works for callers that always pass a connection, as
            // CreateDefaultCategories does.
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Get all.
        /// </summary>
        public List<LicencecardDriverCategory> GetAll()
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                // A null transaction and an empty condition leave the WHERE clause out, so every
                // row comes back, ordered by sort_index.
                return this.Retrieve(conn, null, string.Empty);
            }
        }

        /// <summary>
        /// Returns the row whose name matches, or null when none does; name is the primary key, so
        /// at most one row can match.
        /// </summary>
        public LicencecardDriverCategory GetByName(string name)
        {
            // This text is placed into Retrieve's query between FROM and ORDER BY, while the name
            // itself travels as a bound parameter.
            var condition = "where name = @name";
            var paramName = new SqlParameter("@name", SqlDbType.VarChar) { Value = name };
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                return this.Retrieve(conn, null, condition,paramName).FirstOrDefault();
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        public int Save(List<LicencecardDriverCategory> entities)
        {
            int ret = 0;
            // Each entity is saved on its own connection with no shared transaction, so an
            // exception from one entity stops the loop while earlier saves stay in the table.
            foreach (var entity in entities)
            {
                if (this.Save(entity)) ret++;
            }

            // Counts the entities whose save reported an affected row; for example, three entities
            // that all save give 3.
            return ret;
        }

        /// <summary>
        /// Save
        /// </summary>
        public bool Save(LicencecardDriverCategory entity)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                // A fresh connection is opened for each call and no transaction is passed.
                return this.Save(entity, conn, null);
            }
        }

        /// <summary>
        /// Upserts by name: an existing row gets description, icon and sort_index overwritten,
        /// while is_system is written only by the insert branch, so saving can never change the
        /// system flag of an existing row. The connection must already be open, and tran may be
        /// null.
        /// </summary>
        public bool Save(LicencecardDriverCategory entity, SqlConnection conn, SqlTransaction tran)
        {
            string stm = @"
                        if exists ( select 1 from t_licencecard_driver_category where name = @name) begin 
                            update t_licencecard_driver_category set 
                                description = @description
                                , icon = @icon
                                , sort_index = @sort_index
                            where name =  @name

                        end else begin 
                            insert into t_licencecard_driver_category (name
                                , description
                                , is_system
                                , icon
                                , sort_index) 
                            values  (@name
                            , @description
                            , @is_system
                            , @icon
                            , @sort_index)

                        end 
                    ";
            using (var sqlc = new SqlCommand(stm, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                this.AddValues(entity, sqlc);
                // True when the update or insert reports at least one affected row.
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        public bool SaveForWeb(LicencecardDriverCategory entity)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                string stm = @"
                        if exists ( select 1 from t_licencecard_driver_category where name = @name) begin 
                            update t_licencecard_driver_category set 
                                description = @description
                                , sort_index = @sort_index
                            where name =  @name

                        end else begin 
                            insert into t_licencecard_driver_category (name
                                , description
                                , is_system
                                , sort_index) 
                            values  (@name
                            , @description
                            , @is_system
                            , @sort_index)

                        end 
                    ";
                using (var sqlc = new SqlCommand(stm, conn, null))
                {
                    sqlc.CommandTimeout = 300;
                    this.AddValues(entity, sqlc);
                    return sqlc.ExecuteNonQuery() > 0;
                }
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        public bool Delete(string name)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                return this.Delete(name, conn, null);
            }
        }

        /// <summary>
        /// Only rows with is_system = 0 are removed, so deleting a system category, or a name that
        /// does not exist, affects no row and returns false.
        /// </summary>
        public bool Delete(string name, SqlConnection conn, SqlTransaction tran)
        {
            string stm = @"delete from t_licencecard_driver_category 
                         where name = @name
                         and is_system = 0 ";
            using (var sqlc = new SqlCommand(stm, conn, tran))
            {
                var paramName = new SqlParameter("@name", SqlDbType.VarChar) { Value = name };
                sqlc.Parameters.Add(paramName);
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Builds the SELECT with condition spliced in verbatim, so condition must be empty or a
        /// complete WHERE clause whose values arrive through parameters. Rows always come back in
        /// ascending sort_index order.
        /// </summary>
        private List<LicencecardDriverCategory> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            var stmFormat = string.Format(@"
                SELECT name
                        ,description
                        ,is_system
                        ,icon
                        ,sort_index
                  FROM t_licencecard_driver_category {0}
 
                  order by sort_index asc   
                ", condition);

            var ret = new List<LicencecardDriverCategory>();
            using (var sqlc = new SqlCommand(stmFormat, conn, tran))
            {
                // Reads use a 60-second timeout, shorter than the 300 seconds used by the writes.
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ret.Add(Create(reader));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps the current reader row to a new entity; sort_index is read as short to match the
        /// smallint column added by TableChange_3_1_1.
        /// </summary>
        private LicencecardDriverCategory Create(SqlDataReader reader)
        {
            LicencecardDriverCategory ret = new LicencecardDriverCategory();
            ret.Name = reader.GetFieldValue<string>("name", null);
            ret.Description = reader.GetFieldValue<string>("description", null);
            ret.IsSystem = reader.GetFieldValue("is_system", false);
            ret.Icon = reader.GetFieldValue<byte[]>("icon", null);
            ret.SortIndex = reader.GetFieldValue<short>("sort_index", 0);

            return ret;
        }

        /// <summary>
        /// Binds the five parameters used by the upsert statements. Icon and sort_index get
        /// explicit VarBinary and SmallInt types that match the table columns, and is_system is
        /// bound even though only the insert branch uses it.
        /// </summary>
        private void AddValues(LicencecardDriverCategory a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@name", a.Name);
            sqlc.Parameters.AddWithNullableValue("@description", a.Description);
            sqlc.Parameters.AddWithNullableValue("@is_system", a.IsSystem);
            sqlc.Parameters.AddWithNullableValue("@icon", a.Icon, SqlDbType.VarBinary);
            sqlc.Parameters.AddWithNullableValue("@sort_index", a.SortIndex, SqlDbType.SmallInt);
        }

        /// <summary>
        /// Default categories
        /// </summary>
        public static List<LicencecardDriverCategory> GetDefaultCategoriesList()
        {
            // Builds eighteen system categories with empty descriptions, sort indexes 1 to 17 in
            // list order and 30 for the last entry, each icon being an embedded image turned into
            // bytes.
            var ret = new List<LicencecardDriverCategory>();
            ret.Add(new LicencecardDriverCategory { Name = "AM", Description = "", IsSystem = true, SortIndex = 1, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_am) });
            ret.Add(new LicencecardDriverCategory { Name = "A1", Description = "", IsSystem = true, SortIndex = 2, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_a1) });
            ret.Add(new LicencecardDriverCategory { Name = "A2", Description = "", IsSystem = true, SortIndex = 3, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_a2) });
            ret.Add(new LicencecardDriverCategory { Name = "A", Description = "", IsSystem = true, SortIndex = 4, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_a) });
            ret.Add(new LicencecardDriverCategory { Name = "B1", Description = "", IsSystem = true, SortIndex = 5, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_B1) });
            ret.Add(new LicencecardDriverCategory { Name = "B", Description = "", IsSystem = true, SortIndex = 6, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_b) });
            ret.Add(new LicencecardDriverCategory { Name = "C1", Description = "", IsSystem = true, SortIndex = 7, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_c1) });
            ret.Add(new LicencecardDriverCategory { Name = "C", Description = "", IsSystem = true, SortIndex = 8, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_c) });
            ret.Add(new LicencecardDriverCategory { Name = "D1", Description = "", IsSystem = true, SortIndex = 9, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_d1) });
            ret.Add(new LicencecardDriverCategory { Name = "D", Description = "", IsSystem = true, SortIndex = 10, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_d) });
            ret.Add(new LicencecardDriverCategory { Name = "BE", Description = "", IsSystem = true, SortIndex = 11, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_be) });
            ret.Add(new LicencecardDriverCategory { Name = "C1E", Description = "", IsSystem = true, SortIndex = 12, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_c1e) });
            ret.Add(new LicencecardDriverCategory { Name = "CE", Description = "", IsSystem = true, SortIndex = 13, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_ce) });
            ret.Add(new LicencecardDriverCategory { Name = "D1E", Description = "", IsSystem = true, SortIndex = 14, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_d1e) });
            ret.Add(new LicencecardDriverCategory { Name = "DE", Description = "", IsSystem = true, SortIndex = 15, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_de) });
            ret.Add(new LicencecardDriverCategory { Name = "L", Description = "", IsSystem = true, SortIndex = 16, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_l) });
            ret.Add(new LicencecardDriverCategory { Name = "T", Description = "", IsSystem = true, SortIndex = 17, Icon = GraphicsUtils.ImageToBytes(Images.DriverCardCategory_t) });
            // No Icon is set for this entry, so its icon column is written as null when it is
            // saved.
            ret.Add(new LicencecardDriverCategory { Name = "12", Description = "", IsSystem = true, SortIndex = 30 });
            return ret;
        }

        /// <summary>
        /// Saves the given categories using the command's connection and transaction.
        /// </summary>
        public static void CreateDefaultCategories(List<LicencecardDriverCategory> list, SqlCommand sqlCmd)
        {
            // The loader's connection string is never read on this path, because the Save overload
            // used below takes the command's own connection and transaction.
            var loader = new LicencecardDriverCategoryLoader(null);
            foreach (var entity in list)
            {
                // Return values are ignored; an exception from any entity propagates and leaves
                // the caller's transaction to decide what is kept.
                loader.Save(entity, sqlCmd.Connection, sqlCmd.Transaction);
            }
        }

        /// <summary>
        /// Adds sort_index only when the table exists and lacks the column, so running it again, or
        /// before the table exists, does nothing. Existing rows receive the default value 1.
        /// </summary>
        public static void TableChange_3_1_1(SqlCommand sqlCmd)
        {
            string stm = @"
                IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.Columns 
                            where TABLE_NAME = N't_licencecard_driver_category' AND COLUMN_NAME= N'sort_index')
                    AND EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_licencecard_driver_category') ) begin
                    alter table t_licencecard_driver_category add sort_index smallint not null default(1);
                end;

            ";
            // The passed command is reused: its text is replaced and it runs on whatever
            // connection and transaction it already carries.
            sqlCmd.CommandText = stm;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the table only when no user table of that name exists, so repeated calls do
        /// nothing. This layout has no sort_index column; TableChange_3_1_1 adds it.
        /// </summary>
        public static void CreateTable_2_15_22(SqlCommand sqlCmd)
        {
            string stm = @"
        IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_licencecard_driver_category') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
            CREATE TABLE [t_licencecard_driver_category](
	            [name] [varchar](50) NOT NULL,
	            [description] [varchar](1000) NULL,
	            [is_system] [bit] NOT NULL,
	            [icon] [varbinary](max) NULL,
             CONSTRAINT [PK_licencecard_driver_category_1] PRIMARY KEY CLUSTERED 
            (
	            [name] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY];

            ALTER TABLE [t_licencecard_driver_category] ADD  CONSTRAINT [DF_licencecard_driver_category_is_system]  DEFAULT ((0)) FOR [is_system];

        end
            ";
            sqlCmd.CommandText = stm;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
