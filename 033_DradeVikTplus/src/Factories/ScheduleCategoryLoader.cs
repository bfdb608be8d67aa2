/*
 * Reads, writes and deletes rows of the t_schedule_categories SQL Server table, and holds static
 * schema steps that create and extend that table and seed its system categories. The instance
 * methods that take no connection each open one through SqlConnectionWrapper and hand it, without
 * a transaction, to the overloads that take a connection and transaction; every read goes through
 * Retrieve, which maps each row with Create. The static methods reuse a caller's SqlCommand and
 * overwrite its CommandText, so they run on whatever connection and transaction the caller set.
 * CreateTable makes only id and name, UpdateTableAddColor_2_15_16 adds colorasrgb and
 * UpdateTable_2_15_22 adds is_system and type, so these must run before CreateSystemCategories and
 * before any Save or read, which all use those columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    public class ScheduleCategoryLoader
    {
        /// <summary>
        /// Only the insert statements in Save and CreateSystemCategories use this constant; the
        /// update, delete, select and schema statements spell the table name out, so a rename has
        /// to touch both.
        /// </summary>
        public const string TableName = "t_schedule_categories";

        public string ConnectionString { get; private set; }

        public ScheduleCategoryLoader(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// A non-positive id returns a fresh empty entity without querying; a positive id with no
        /// matching row returns null from FirstOrDefault. For example, GetById(0) gives a new
        /// ScheduleCategory, while GetById(42) on a table without row 42 gives null.
        /// </summary>
        public ScheduleCategory GetById(int id)
        {
            if (id <= 0)
                return new ScheduleCategory();

            var condition = "WHERE Id = @Id";

            SqlParameter param = new SqlParameter("@Id", SqlDbType.Int) { Value = id };

            // Retrieve has already filled the list and closed its reader when the wrapper is
            // disposed, so the returned entity does not depend on the open connection.
            using (var conn = new SqlConnectionWrapper(ConnectionString))
            {
                return Retrieve(conn.Connection, null, condition, param).FirstOrDefault();
            }
        }

        /// <summary>
        /// No condition is passed, so every row comes back in whatever order the server returns; an
        /// empty table gives an empty list.
        /// </summary>
        public List<ScheduleCategory> GetAll()
        {
            using (var conn = new SqlConnectionWrapper(ConnectionString))
            {
                return Retrieve(conn.Connection, null);
            }
        }

        /// <summary>
        /// Each entity is saved on its own connection with no shared transaction, so an exception
        /// part-way leaves the earlier rows written and the count is lost; entities whose Save
        /// returns false are just not counted.
        /// </summary>
        public int Save(List<ScheduleCategory> entities)
        {
            var count = 0;
            foreach (var kvp in entities)
            {
                if (Save(kvp))
                    count++;
            }
            return count;
        }

        public bool Save(ScheduleCategory entity)
        {
            using (var conn = new SqlConnectionWrapper(ConnectionString))
            {
                return Save(entity, conn.Connection, null);
            }
        }

        /// <summary>
        /// Id &lt;= 0 selects an insert, anything else an update by Id. The update writes only Name
        /// and colorasrgb, leaving type and is_system unchanged, and it has no is_system filter, so
        /// system rows can be renamed and recoloured. It returns true only when a row matched.
        /// </summary>
        public bool Save(ScheduleCategory entity, SqlConnection conn, SqlTransaction tran)
        {
            string sqlCmd;
            var isInsert = false;
            // New rows always get type UserCreatedType, written into the SQL as a literal number; the @type
            // parameter added in AddValues is not used by either statement.
            if (entity.Id <= 0)
            {
                // In this format, {1} and {4} are Name, {2} and {5} colorasrgb and {3} type; {6}
                // has no @ prefix, so it becomes a number in the SQL text. is_system is not
                // listed, so the insert relies on the column default added in UpdateTable_2_15_22.
                sqlCmd = string.Format(@"insert into {0} ({1}, {2}, {3}) output INSERTED.id
                        values  (@{4}, @{5}, {6})", TableName, nameof(entity.Name), "colorasrgb", "type", nameof(entity.Name), "colorasrgb", (int)TaskCategoryType.UserCreatedType);
                isInsert = true;
            }
            else
                sqlCmd = @"update t_schedule_categories set Name = @Name,
                        colorasrgb = @colorasrgb
                        where Id =  @Id";
            using (SqlCommand sqlc = new SqlCommand(sqlCmd, conn, tran))
            {
                // The write timeout is 300 seconds, while Retrieve uses 60.
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc, isInsert);
                if (isInsert)
                {
                    // If no row comes back, ExecuteScalar yields null, which Convert.ToInt32 turns
                    // into 0, so the entity keeps Id 0 and the method returns false.
                    entity.Id = Convert.ToInt32(sqlc.ExecuteScalar());
                    return entity.Id > 0;
                }

                entity.IsNew = false;
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        public bool Delete(ScheduleCategory item)
        {
            using (var conn = new SqlConnectionWrapper(ConnectionString))
            {
                return Delete(item, conn.Connection, null);
            }
        }

        /// <summary>
        /// The is_system = 0 filter means a system row is never removed: for it, or for an Id with
        /// no row, IsDeleted is set to false and false is returned.
        /// </summary>
        public bool Delete(ScheduleCategory item, SqlConnection conn, SqlTransaction tran)
        {
            string sqlCmd = @"delete from t_schedule_categories where Id = @Id and is_system = 0";
            using (SqlCommand sqlc = new SqlCommand(sqlCmd, conn, tran))
            {
                var pId = new SqlParameter("@Id", SqlDbType.Int) { Value = item.Id };
                sqlc.Parameters.Add(pId);
                item.IsDeleted = sqlc.ExecuteNonQuery() > 0;
                return item.IsDeleted;
            }
        }

        #region private

        /// <summary>
        /// The condition is concatenated into the SQL text, so it must hold only fixed text, with
        /// values passed as parameters. Because the whole text then goes through string.Format with
        /// no arguments, a brace in the condition would be read as a placeholder and throw
        /// FormatException.
        /// </summary>
        private List<ScheduleCategory> Retrieve(SqlConnection conn, SqlTransaction tran,
            string condition = "", params SqlParameter[] parameters)
        {
            var selectCmd = string.Format(@"
                SELECT Id
                      ,Name
                        ,colorasrgb
                    ,is_system
                    ,type
                  FROM t_schedule_categories  " + condition + @"
                ");

            var retValue = new List<ScheduleCategory>();

            using (SqlCommand sqlc = new SqlCommand(selectCmd, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);

                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                        retValue.Add(Create(reader));
                }
            }

            return retValue;
        }

        /// <summary>
        /// The prefix lets callers map rows whose columns carry a prefix, for example "c_" reads
        /// c_Id and c_Name. Only colorasrgb is read as nullable; a NULL in any other column throws.
        /// Create is public, unlike Retrieve.
        /// </summary>
        public ScheduleCategory Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            var newEntity = new ScheduleCategory();
            newEntity.Id = reader.GetFieldValue<int>(columnNamePrefix + nameof(newEntity.Id));
            newEntity.Name = reader.GetFieldValue<string>(columnNamePrefix + nameof(newEntity.Name));
            newEntity.ColorAsRgb = reader.GetFieldValue<int?>(columnNamePrefix + "colorasrgb");
            newEntity.IsSystem = reader.GetFieldValue<bool>(columnNamePrefix + "is_system");
            newEntity.Type = reader.GetFieldValue<TaskCategoryType>(columnNamePrefix + "type");
            newEntity.IsNew = false;
            return newEntity;
        }

        private void AddValues(ScheduleCategory entity, SqlCommand sqlc, bool isInsert)
        {
            // Only the update text has an @Id placeholder, so the insert path leaves that
            // parameter out.
            if (!isInsert)
                sqlc.Parameters.AddWithValue("@Id", entity.Id);
            sqlc.Parameters.AddWithNullableValue($"@{nameof(entity.Name)}", entity.Name);
            sqlc.Parameters.AddWithNullableValue("@colorasrgb", entity.ColorAsRgb);
            sqlc.Parameters.AddWithNullableValue("@type", entity.Type);
        }

        /// <summary>
        /// Builds ten system categories, one for each TaskCategoryType shown here. Each is inserted
        /// only if no row with that type exists, so a rerun adds only missing types and never
        /// renames or recolours existing rows. isObrebexVersion only switches which text entry
        /// names the driver qualification warning.
        /// </summary>
        public static void CreateSystemCategories(SqlCommand sqlCmd, bool isObrebexVersion)
        {
            var header = new List<ScheduleCategory>();

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(1979, "Standard"),
                IsSystem = true,
                Type = TaskCategoryType.Default,
                ColorAsRgb = -855310,
            });

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7378, "Fahrer Archivierungslücke"),
                IsSystem = true,
                Type = TaskCategoryType.DriverDataGap,
                ColorAsRgb = -5126699,
            });

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7379, "Ablauf Fahrerkarte"),
                IsSystem = true,
                Type = TaskCategoryType.DriverCardExpiring,
                ColorAsRgb = -3348762,
            });



            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7380, "Fahrzeug Archivierungslücke"),
                IsSystem = true,
                Type = TaskCategoryType.VehicleDataGap,
                ColorAsRgb = -5126699,
            });

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7381, "Ablauf Fahrzeugkalibrierung"),
                IsSystem = true,
                Type = TaskCategoryType.VehicleCalibrationExpired,
                ColorAsRgb = -2303802,
            });

            header.Add(new ScheduleCategory()
            {
                Name = isObrebexVersion ? DradeVik.Resources.TextResources.GetText(7515, "CZV-Warnung") : DradeVik.Resources.TextResources.GetText(7382, "BKFQ-Warnung"),
                IsSystem = true,
                Type = TaskCategoryType.DriverQualificationWarning,
                ColorAsRgb = -1183524,
            });


            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7383, "Ablauf Unternehmenskarte"),
                IsSystem = true,
                Type = TaskCategoryType.CompanyCardExpired,
                ColorAsRgb = -3348762,
            });

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7384, "Fahrerkarten Archivierung"),
                IsSystem = true,
                Type = TaskCategoryType.DriverNextCollection,
                ColorAsRgb = -72292,
            });

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(7385, "Fahrzeugdaten Archivierung"),
                IsSystem = true,
                Type = TaskCategoryType.VehicleNextCollection,
                ColorAsRgb = -72292,
            });

            header.Add(new ScheduleCategory()
            {
                Name = DradeVik.Resources.TextResources.GetText(5950, "Ablauf Führerschein"),
                IsSystem = true,
                Type = TaskCategoryType.DriverLicenceCardExpiring,
                ColorAsRgb = -3348762,
            });


            // Clearing removes any parameters the caller left on the command. The single @name
            // parameter is then reused, with only its Value changed per item. Type and colour are
            // int values from code and are written into the SQL as literals, so only the name
            // travels as a parameter.
            SqlParameter pName = new SqlParameter("@name", SqlDbType.NVarChar);
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.Add(pName);
            foreach (var item in header)
            {
                var template = $@"
                    if not exists(select 1 from {TableName}  where type = {(int)item.Type} ) begin
                        insert into {TableName} ({nameof(item.Name)}, colorasrgb, type, is_system) 
                         values(@name, {item.ColorAsRgb}, {(int)item.Type}, 1)
                    end
                    ";

                pName.Value = item.Name;
                sqlCmd.CommandText = template;
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds is_system and type only when is_system is missing. The second batch always sets
        /// every row to type UserCreatedType and not system, which also resets seeded system categories if it
        /// runs after CreateSystemCategories.
        /// </summary>
        public static void UpdateTable_2_15_22(SqlCommand sqlCmd)
        {
            // The outer check skips everything when the table is missing. The inner check treats
            // is_system as a marker for both columns, so a table that already has is_system but
            // lacks type does not get type. Rows that already exist get NULL in both new columns,
            // because the defaults only fill later inserts that omit them.
            var cmd = @"
                IF EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_schedule_categories') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                    IF NOT EXISTS (SELECT 1 FROM sysobjects O 
                            INNER JOIN syscolumns C ON O.ID=C.ID 
			                WHERE ObjectProperty(O.ID,'IsUserTable')=1 
                            AND O.Name = 't_schedule_categories' AND C.Name = 'is_system') begin
                        Alter table t_schedule_categories ADD [is_system] [bit] NULL;
                        Alter table t_schedule_categories ADD [type] [int] NULL;

                        ALTER TABLE t_schedule_categories ADD  CONSTRAINT [DF_t_schedule_categories_type]  DEFAULT ((" + ((int)TaskCategoryType.UserCreatedType) + @")) FOR [type];
                        ALTER TABLE [t_schedule_categories] ADD  CONSTRAINT [DF_t_schedule_categories_is_system]  DEFAULT ((0)) FOR [is_system];
                    end
                end
            ";

            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();

            // This runs as a separate batch because SQL Server rejects, at compile time,
            // statements that name a column not yet added in the same batch. The update clears the
            // NULLs first, so the ALTER COLUMN ... NOT NULL statements that follow can succeed.
            cmd = @" 
                update t_schedule_categories set [type] = " + ((int)TaskCategoryType.UserCreatedType) + @", is_system = 0;                
                 
                ALTER TABLE t_schedule_categories ALTER COLUMN [is_system] bit NOT NULL;
                ALTER TABLE t_schedule_categories ALTER COLUMN [type] INTEGER NOT NULL;
            ";
            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds a nullable colorasrgb column only when the table exists and lacks it, so a rerun
        /// does nothing. Existing rows get NULL, which Create reads as a null ColorAsRgb.
        /// </summary>
        public static void UpdateTableAddColor_2_15_16(SqlCommand sqlCmd)
        {
            var cmd = @"
        IF EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_schedule_categories') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
            IF NOT EXISTS (SELECT 1 FROM sysobjects O 
                    INNER JOIN syscolumns C ON O.ID=C.ID 
			        WHERE ObjectProperty(O.ID,'IsUserTable')=1 
                    AND O.Name = 't_schedule_categories' AND C.Name = 'colorasrgb') begin
                alter table [t_schedule_categories] ADD colorasrgb int null;
            end
        end
                    ";

            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates only the identity id and a varchar(max) name NOT NULL, so saving a category with
        /// a null Name fails. If the table already exists, nothing runs and its columns are not
        /// compared.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            var cmd = @"IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_schedule_categories') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                        CREATE TABLE [t_schedule_categories](
	                        [id] [int] IDENTITY(1,1) NOT NULL,
	                        [name] [varchar](max) NOT NULL,
                         CONSTRAINT [PK_t_schedule_categories] PRIMARY KEY CLUSTERED 
                        (
	                        [id] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY] ;

                        end
                    ";

            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();
        }

        #endregion
    }
}
