/*
 * Brings a documents database's schema up to LatestDbTplusDocumentsVersion by running numbered
 * upgrade steps in order and recording each one in t_db_version. The constructor reads the
 * database's current version once and stores it. DBUpgrade then passes that stored number to every
 * gate method (UpgradeToVersionWithConnectionString, UpgradeToVersion, UpgradeToVersionAsync). A
 * gate runs its step only when the stored version is below the step's number, and inserts the
 * version row right after the step succeeds. GetDbUpgradeStatus is a static check that works
 * without an instance: it compares a database's version with the latest one.
 */
using System;
using System.Data;
using DradeVik.Tplus;
using System.Data.SqlClient;
using TachoPlus.DbConfigLib;
using GaltaFen.DataContract;
using TachoPlus.Properties;
using TachoPlus.DbConfigLib.DbTdocuments;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract.DocumentManagement;

namespace TachoPlus.DbUpgrader
{
	/// <summary>
	/// Each instance is tied to one connection string. Its stored version is read once, at
	/// construction, and DBUpgrade never refreshes it, so calling DBUpgrade a second time on the
	/// same instance would gate every step against the original number.
	/// </summary>
	public class UpgradeDbTplusDocuments
	{
        /// <summary>
        /// Set only by Init. Because Init throws when the version cannot be read, any instance that
        /// finished construction holds a value here, and DBUpgrade reads it with .Value.
        /// </summary>
        public int? CurrentDbTplusDocumentsVersion { get; private set; }
		/// <summary>
		/// Connection string of the documents database given to the constructor. DBUpgrade, the
		/// step-1 commit connection and the DocumentLoader instances in steps 12 and 13 all reuse
		/// it.
		/// </summary>
		public string GetDataBaseConnectionString { get; private set; }
		/// <summary>
		/// Commands in steps 3, 4, 5, 7 and 8 start with this value, but each of them then sets
		/// CommandTimeout to 300 before executing.
		/// </summary>
		public const int DefaultTimeoutSeconds = 3600;
		/// <summary>
		/// The last step in DBUpgrade is registered under this constant. GetDbUpgradeStatus reports
		/// OK only once a database has reached it.
		/// </summary>
		public const int LatestDbTplusDocumentsVersion = 21; 
		/// <summary>
		/// Optional callback, left null when not set. It receives the target version just before
		/// each step that will run. For a database at version 18 it is called with 19, 20 and 21,
		/// in that order.
		/// </summary>
		public Action<int> OnUpgradeAction;

		/// <summary>
		/// Construction touches the database: it connects and reads the version, so it throws when
		/// the database cannot be reached or holds no readable version.
		/// </summary>
		public UpgradeDbTplusDocuments(string connectionStringForDocumentsDb)
		{
            GetDataBaseConnectionString = connectionStringForDocumentsDb;
            Init();
        }

        /// <summary>
        /// Reads the version on its own short-lived connection, which is disposed before the
        /// constructor returns. A missing version is turned into an ApplicationException so that no
        /// instance is left holding an unknown version.
        /// </summary>
        private void Init()
        {
            using (SqlConnectionWrapper connWrapper = new SqlConnectionWrapper(GetDataBaseConnectionString, IsolationLevel.Unspecified))
            {
                int? currentVersion = DbTdocumentsUtils.GetCurrentVersion(connWrapper.Connection, connWrapper.Transaction);
                if (!currentVersion.HasValue){
                    CurrentDbTplusDocumentsVersion = null;
                    throw new ApplicationException("Error getting DbDocuments version");
                } else
                {
                    CurrentDbTplusDocumentsVersion = currentVersion.Value;
                }
            }
        }

        /// <summary>
        /// Reports Inexisting when the database does not exist or its version cannot be read. It
        /// reports NeedsUpdate when the version is below the latest, and OK when it is at or above
        /// it, including a newer database. The caller's builder is changed: its InitialCatalog is
        /// left as "master" or as documentsDatabase.
        /// </summary>
        public static Tuple<DbAddonStatus, int?> GetDbUpgradeStatus(SqlConnectionStringBuilder connectionStringBuilder, string documentsDatabase)
        {
            // Stays Inexisting unless the database is found and its version can be read.
            DbAddonStatus status = DbAddonStatus.Inexisting;
            int? documentsDbVersion = null;

            string connectionString;
            // Presence is checked through master because the documents database itself may not
            // exist yet, and a connection that names it as its catalog could not be opened.
            connectionStringBuilder.InitialCatalog = "master";
            connectionString = connectionStringBuilder.ToString();
            if (DbAccessHelper.IsDatabaseAlreadyPresent(connectionString, documentsDatabase))
            {
                // Only after presence is confirmed is the builder switched to the documents
                // database, so the version query runs inside it.
                connectionStringBuilder.InitialCatalog = documentsDatabase;
                connectionString = connectionStringBuilder.ToString();
                using (SqlConnection connection = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
                {
                    // A null transaction is passed because this read-only check runs without one.
                    // For example, a version of 19 gives NeedsUpdate and 21 gives OK; both return
                    // with their version.
                    documentsDbVersion = DbTdocumentsUtils.GetCurrentVersion(connection, null);
                    
                    if (documentsDbVersion.HasValue)
                    {
                        if (documentsDbVersion.Value < LatestDbTplusDocumentsVersion)
                        {
                            status = DbAddonStatus.NeedsUpdate;
                        }
                        else
                        {
                            status = DbAddonStatus.OK;
                        }
                    }
                    else
                    {
                        // The database exists but has no readable version, so it is reported the
                        // same way as a missing database, and the returned version is null.
                        status = DbAddonStatus.Inexisting;
                    }
                }

            }

            return new Tuple<DbAddonStatus, int?>(status, documentsDbVersion);
        }

        /// <summary>
        /// Steps run strictly one after another, in ascending version order, because later steps
        /// alter tables and columns that earlier ones create. For example, with a stored version of
        /// 11, steps 1 to 11 are skipped and steps 12 to 21 run, adding ten rows to t_db_version.
        /// If a step throws, its version row is not inserted and no later step runs.
        /// </summary>
        public async Task DBUpgrade()
		{
            // Captured once, so every gate below compares against the version the database had
            // when this instance was built, not against the steps committed during this run.
            int currentVersion = CurrentDbTplusDocumentsVersion.Value;

            // This connection is shared by every step from 3 on. The database must already exist
            // to open it, and Init already confirmed that it does.
            using (SqlConnectionWrapper connWrapper = new SqlConnectionWrapper(GetDataBaseConnectionString, IsolationLevel.Unspecified))
            {
                // Step 1 gets a connection string rather than the shared connection, because
                // DbTdocumentsUtils.CreateTables takes a connection string. No step is registered
                // for version 2, so a database at version 1 or 2 continues with step 3.
                UpgradeToVersionWithConnectionString(currentVersion, 1, GetDataBaseConnectionString, DBUpdate_0);
                UpgradeToVersion(currentVersion, 3, connWrapper.Connection, DBUpdate_3);
                UpgradeToVersion(currentVersion, 4, connWrapper.Connection, DBUpdate_4);
                UpgradeToVersion(currentVersion, 5, connWrapper.Connection, DBUpdate_5);
                UpgradeToVersion(currentVersion, 6, connWrapper.Connection, DBUpdate_6);
                UpgradeToVersion(currentVersion, 7, connWrapper.Connection, DBUpdate_7);
                UpgradeToVersion(currentVersion, 8, connWrapper.Connection, DBUpdate_8);
                UpgradeToVersion(currentVersion, 9, connWrapper.Connection, DBUpdate_9);
                UpgradeToVersion(currentVersion, 10, connWrapper.Connection, DBUpdate_10);
                UpgradeToVersion(currentVersion, 11, connWrapper.Connection, DBUpdate_11);
                // From here on the steps are awaited. Each step's version row is inserted only
                // after its task completes, which keeps the recorded version from getting ahead of
                // the schema.
                await UpgradeToVersionAsync(currentVersion, 12, connWrapper.Connection, DBUpdate_12);
                await UpgradeToVersionAsync(currentVersion, 13, connWrapper.Connection, DBUpdate_13);
                await UpgradeToVersionAsync(currentVersion, 14, connWrapper.Connection, DBUpdate_14);
                await UpgradeToVersionAsync(currentVersion, 15, connWrapper.Connection, DBUpdate_15);
                await UpgradeToVersionAsync(currentVersion, 16, connWrapper.Connection, DBUpdate_16);
                await UpgradeToVersionAsync(currentVersion, 17, connWrapper.Connection, DBUpdate_17);
                await UpgradeToVersionAsync(currentVersion, 18, connWrapper.Connection, DBUpdate_18);
                await UpgradeToVersionAsync(currentVersion, 19, connWrapper.Connection, DBUpdate_19);
                await UpgradeToVersionAsync(currentVersion, 20, connWrapper.Connection, DBUpdate_20);
                // The last step is gated by the constant rather than a literal, so
                // GetDbUpgradeStatus reports OK exactly when this step has been recorded. Adding a
                // step means raising the constant and appending its call after this one.
                await UpgradeToVersionAsync(currentVersion, LatestDbTplusDocumentsVersion, connWrapper.Connection, DBUpdate_21);
            }
		}

        /// <summary>
        /// Creates the base tables via the shared utility. The database name comes from
        /// MainProperties, not from the connection string this step receives.
        /// </summary>
        private void DBUpdate_0(string connectionString)
        {
            DbTdocumentsUtils.CreateTables(connectionString, MainProperties.DocumentsDatabaseName);
        }

        private void DBUpdate_3(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandTimeout = DefaultTimeoutSeconds;
                string commandText = @"
                    ALTER TABLE t_document_groups 
                        ALTER COLUMN color NVARCHAR(9) NOT NULL
                ";
                command.CommandText = commandText;
                // This later assignment is the timeout in effect for this command: 300 seconds.
                command.CommandTimeout = 300;
                // No existence check guards this ALTER, so it relies on the version gate to run
                // only once.
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_4(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandTimeout = DefaultTimeoutSeconds;
                // The default constraint on is_folder has a generated name, so it is found by its
                // name prefix and dropped through dynamic SQL. SQL Server refuses to drop a column
                // while a default constraint is still bound to it, so this must happen first.
                // Because the three new flags are NOT NULL with a default of 1, existing groups
                // get 1 in each of them.
                string commandText = @"
                    DECLARE @constraintName NVARCHAR(500);
                    SELECT @constraintName =
                        (
                            SELECT c.name FROM sys.default_constraints c
                            JOIN sys.objects o ON o.object_id = c.parent_object_id
                            WHERE o.name = 't_document_groups'
                            AND c.name like 'DF__t_documen__is_fo%'
                        );
                    DECLARE @command NVARCHAR(1000);
                    SELECT @command = 'ALTER TABLE t_document_groups
                        DROP CONSTRAINT ' + (SELECT @constraintName);
                    EXECUTE(@command);
                    ALTER TABLE t_document_groups 
                        DROP COLUMN is_folder;
                    ALTER TABLE t_document_groups
                        ADD for_drivers BIT NOT NULL DEFAULT (1);
                    ALTER TABLE t_document_groups
                        ADD for_vehicles BIT NOT NULL DEFAULT (1);
                    ALTER TABLE t_document_groups
                        ADD for_groups BIT NOT NULL DEFAULT (1);
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_5(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandTimeout = DefaultTimeoutSeconds;
                // Existing files get 0 for is_previewable from the NOT NULL default. These
                // statements carry no existence checks either.
                string commandText = @"
                    ALTER TABLE t_files 
                        DROP COLUMN name;
                    ALTER TABLE t_files
                        ADD is_previewable BIT NOT NULL DEFAULT (0);
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_6(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                // The tables are created in dependency order (types, then properties, then values)
                // because each foreign key needs its referenced table to exist. Each block is
                // guarded, so tables already present are left untouched, and the new t_documents
                // column is nullable so existing documents need no type.
                string commandText = @"
                    IF NOT EXISTS (SELECT * FROM sys.tables WHERE NAME = 't_document_types')
                    BEGIN
                        CREATE TABLE [dbo].[t_document_types](
                            id UNIQUEIDENTIFIER DEFAULT NEWID() PRIMARY KEY,
                            name NVARCHAR(100)
                        ) ON [PRIMARY]
                    END;
                    IF NOT EXISTS (SELECT * FROM sys.tables WHERE NAME = 't_document_types_properties')
                    BEGIN
                        CREATE TABLE [dbo].[t_document_types_properties](
                            id UNIQUEIDENTIFIER DEFAULT NEWID() PRIMARY KEY,
                            name NVARCHAR(100),
                            type NVARCHAR(255),
                            document_type_id UNIQUEIDENTIFIER FOREIGN KEY REFERENCES [dbo].t_document_types(id)
                        ) ON [PRIMARY]
                    END;
                    IF NOT EXISTS (SELECT * FROM sys.tables WHERE NAME = 't_document_type_values')
                    BEGIN
                        CREATE TABLE [dbo].[t_document_type_values](
                            id UNIQUEIDENTIFIER DEFAULT NEWID() PRIMARY KEY,
                            document_type_property_id UNIQUEIDENTIFIER FOREIGN KEY REFERENCES [dbo].t_document_types_properties(id),
                            value NVARCHAR(MAX)
                        ) ON [PRIMARY]
                    END;
                    IF COL_LENGTH('t_documents', 'document_type_id') IS NULL
                    BEGIN
                        ALTER TABLE [dbo].[t_documents]
                            ADD document_type_id UNIQUEIDENTIFIER NULL FOREIGN KEY REFERENCES [dbo].t_document_types(id)
                    END;
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_7(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandTimeout = DefaultTimeoutSeconds;
                // COL_LENGTH returns NULL for a missing column, so each flag is added only if
                // absent. Existing types default to 1 for all three.
                string commandText = @"
                    IF COL_LENGTH('t_document_types', 'for_drivers') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types
                            ADD for_drivers BIT NOT NULL DEFAULT (1);
                    END
                    IF COL_LENGTH('t_document_types', 'for_vehicles') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types
                            ADD for_vehicles BIT NOT NULL DEFAULT (1);
                    END
                    IF COL_LENGTH('t_document_types', 'for_groups') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types
                            ADD for_groups BIT NOT NULL DEFAULT (1);
                    END
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_8(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandTimeout = DefaultTimeoutSeconds;
                // The column type is converted only while it is still nvarchar, so a rerun is a
                // no-op. SQL Server rejects the ALTER if any stored text cannot be converted to
                // INT.
                string commandText = @"
                    IF (SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 't_document_types_properties' AND COLUMN_NAME = 'type') = 'nvarchar'
                    BEGIN
                        ALTER TABLE t_document_types_properties
                            ALTER COLUMN type INT NOT NULL;
                    END
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_9(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                // Every foreign key here is nullable, so a translation row can point at a group, a
                // type, a property or none of them. The IDENTITY key numbers rows from 1.
                string commandText = @"
                    IF NOT EXISTS (SELECT * FROM sys.tables WHERE NAME = 't_document_translations')
                    BEGIN
                        CREATE TABLE [dbo].[t_document_translations](
                            id BIGINT IDENTITY(1,1) PRIMARY KEY,
                            lang NVARCHAR(6) NOT NULL,
                            value NVARCHAR(200) NOT NULL,
                            document_group_id BIGINT NULL FOREIGN KEY REFERENCES [dbo].t_document_groups(id),
                            document_type_id UNIQUEIDENTIFIER NULL FOREIGN KEY REFERENCES [dbo].t_document_types(id),
                            document_type_property_id UNIQUEIDENTIFIER NULL FOREIGN KEY REFERENCES [dbo].t_document_types_properties(id)
                        ) ON [PRIMARY]
                    END;
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_10(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                // Reshapes t_document_type_values so that its key is (document_id,
                // document_type_property_id) instead of a GUID id. The generated names of the
                // default on id and of the primary key are looked up by prefix, and each is
                // dropped only if it was found. Both must be gone before id can be dropped.
                // document_type_property_id is made NOT NULL first because primary key columns
                // cannot be nullable. Every block is guarded, so a partial earlier run can be
                // resumed.
                string commandText = @"
                    DECLARE @constraintName NVARCHAR(500);
                    SELECT @constraintName =
                    (
                        SELECT c.name FROM sys.default_constraints c
                        JOIN sys.objects o ON o.object_id = c.parent_object_id
                        WHERE o.name = 't_document_type_values'
                        AND c.name like 'DF__t_document_t__id__%'
                    );
                    DECLARE @primaryKeyName NVARCHAR(500);
                    SELECT @primaryKeyName =
                    (
                        SELECT c.name FROM sys.key_constraints c
                        JOIN sys.objects o ON o.object_id = c.parent_object_id
                        WHERE o.name = 't_document_type_values'
                        AND c.name like 'PK__t_docume__%'
                    );
                    DECLARE @command NVARCHAR(1000);
                    IF (SELECT @constraintName) IS NOT NULL
                    BEGIN
                        SELECT @command = 'ALTER TABLE t_document_type_values
                            DROP CONSTRAINT ' + (SELECT @constraintName);
                        EXECUTE(@command);
                    END
                    IF (SELECT @primaryKeyName) IS NOT NULL
                    BEGIN
                        SELECT @command = 'ALTER TABLE t_document_type_values
                            DROP CONSTRAINT ' + (SELECT @primaryKeyName);
                        EXECUTE(@command);
                    END 
                    IF COL_LENGTH('t_document_type_values', 'document_id') IS NULL
                    BEGIN
                        ALTER TABLE t_document_type_values
                            ALTER COLUMN document_type_property_id UNIQUEIDENTIFIER NOT NULL
                        ALTER TABLE t_document_type_values
                            ADD document_id UNIQUEIDENTIFIER NOT NULL FOREIGN KEY REFERENCES [dbo].t_documents(id)
                        ALTER TABLE t_document_type_values
                            ADD PRIMARY KEY (document_id, document_type_property_id)
                    END
                    IF COL_LENGTH('t_document_type_values', 'id') IS NOT NULL
                    BEGIN
                        ALTER TABLE t_document_type_values
                            DROP COLUMN id
                    END
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        private void DBUpdate_11(SqlConnection conn)
        {
            using (SqlCommand command = conn.CreateCommand())
            {
                // Adds a nullable document link to translations, so existing rows keep NULL there.
                string commandText = @"
                    IF COL_LENGTH('t_document_translations', 'document_id') IS NULL
                    BEGIN
                        ALTER TABLE t_document_translations
                            ADD document_id UNIQUEIDENTIFIER NULL FOREIGN KEY REFERENCES [dbo].t_documents(id)
                    END
                ";
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Hands the shared connection to the loader's RestoreDefaults with true as its second
        /// argument. The loader is built from the same connection string, with its other two
        /// constructor arguments left null.
        /// </summary>
        private async Task DBUpdate_12(SqlConnection conn)
        {
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(this.GetDataBaseConnectionString);
            DocumentLoader documentLoader = new DocumentLoader(GetDataBaseConnectionString, null, null);
            await documentLoader.RestoreDefaults(conn, true);
        }

        private async Task DBUpdate_13(SqlConnection conn)
        {
            // Splits the single value column into one typed column per property kind. All five are
            // nullable, so each row fills only the one that matches its property's type.
            string commandText = @"
                IF COL_LENGTH('t_document_type_values', 'bool_value') IS NULL
                BEGIN
                    ALTER TABLE t_document_type_values
                        ADD
                            bool_value BIT NULL,
                            string_value NVARCHAR(MAX) NULL,
                            int_value INTEGER NULL,
                            double_value FLOAT NULL,
                            datetime_value DATETIME NULL
                END
            ";

            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandText = commandText;
                command.CommandTimeout = 300;
                await command.ExecuteNonQueryAsync();
            }

            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(this.GetDataBaseConnectionString);
            // The loader reads types and existing values through the shared connection string. The
            // migration below then writes back through conn.
            DocumentLoader documentLoader = new DocumentLoader(GetDataBaseConnectionString, null, () => { return ""; });
            Dictionary<DocumentType, List<DocumentTypeProperty>> documentTypes = await documentLoader.LoadDocumentTypes(null, true);
            List<DocumentTypeValue> existingValues = await documentLoader.LoadDocumentTypesValues();
            foreach (DocumentTypeValue existingValue in existingValues)
            {
                // Searches every property of every type for the value's property, one linear scan
                // per value. Values whose property is not found are skipped, and their typed
                // columns stay NULL.
                DocumentTypeProperty currentProperty = documentTypes.Values.SelectMany(x => x).FirstOrDefault(x => x.Id == existingValue.DocumentTypePropertyId);
                if (currentProperty != null)
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.CommandTimeout = 300;
                        // Built in three parts: the SET prefix, the column chosen by the switch,
                        // and the WHERE suffix. For an Int property the finished text reads
                        // "UPDATE t_document_type_values SET int_value = @val WHERE document_id =
                        // @documentId AND document_type_property_id = @propertyId".
                        command.CommandText = String.Format("UPDATE t_document_type_values SET ");
                        switch (currentProperty.Type)
                        {
                            case DocumentPropertyType.Boolean:
                                command.CommandText += "bool_value";
                                command.Parameters.AddWithNullableValue("@val", existingValue.OBoolValue);
                                break;
                            case DocumentPropertyType.String:
                                command.CommandText += "string_value";
                                command.Parameters.AddWithNullableValue("@val", existingValue.OStringValue);
                                break;
                            case DocumentPropertyType.Int:
                                command.CommandText += "int_value";
                                command.Parameters.AddWithNullableValue("@val", existingValue.OIntValue);
                                break;
                            case DocumentPropertyType.Double:
                                command.CommandText += "double_value";
                                command.Parameters.AddWithNullableValue("@val", existingValue.ODoubleValue);
                                break;
                            // Date and DateTime properties share datetime_value. They differ only
                            // in which value property supplies @val.
                            case DocumentPropertyType.Date:
                                command.CommandText += "datetime_value";
                                command.Parameters.AddWithNullableValue("@val", existingValue.ODateValue);
                                break;
                            case DocumentPropertyType.DateTime:
                                command.CommandText += "datetime_value";
                                command.Parameters.AddWithNullableValue("@val", existingValue.ODateTimeValue);
                                break;
                        }
                        command.CommandText += String.Format(@" = @val WHERE {0} = @documentId AND {1} = @propertyId",
                            "document_id", "document_type_property_id");
                        command.Parameters.AddWithValue("@documentId", existingValue.DocumentId);
                        command.Parameters.AddWithValue("@propertyId", currentProperty.Id);
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }

            // The old value column is dropped only after every row above has been written, and
            // only if it still exists, so a rerun does not fail here.
            using (SqlCommand command = conn.CreateCommand())
            {
                command.CommandText = @"
                    IF COL_LENGTH('t_document_type_values', 'value') IS NOT NULL
                        BEGIN
                            ALTER TABLE t_document_type_values
                                DROP COLUMN value
                        END
                ";
                command.CommandTimeout = 300;
                await command.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_14(SqlConnection conn)
        {
            using(SqlCommand cmd = conn.CreateCommand())
            {
                // Enables snapshot isolation on whichever database conn is connected to. Any ] in
                // the name is doubled so the name stays one bracketed identifier. This step runs
                // its command synchronously.
                cmd.CommandText = @"
                    ALTER DATABASE [" + conn.Database.Replace("]", "]]") + @"] SET ALLOW_SNAPSHOT_ISOLATION ON;
                ";
                cmd.CommandTimeout = 300;
                cmd.ExecuteNonQuery();
            }
        }

        private async Task DBUpdate_15(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // One guard keyed on is_internal covers all three changes, so the ALTER that makes
                // document_group_id nullable runs only when is_internal is missing. Existing
                // documents get 0 in both new columns.
                cmd.CommandText = @"
                    IF COL_LENGTH('t_documents', 'is_internal') IS NULL
                    BEGIN
                        ALTER TABLE t_documents
                            ADD
                                is_internal BIT NOT NULL DEFAULT 0,
                                internal_type INTEGER NOT NULL DEFAULT 0
                        ALTER TABLE t_documents
                            ALTER COLUMN document_group_id BIGINT NULL
                    END 
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_16(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // The same pair of columns is added to types and to properties, each under its own
                // guard, so either table can be upgraded independently of the other.
                cmd.CommandText = @"
                    IF COL_LENGTH('t_document_types', 'is_internal') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types
                            ADD
                                is_internal BIT NOT NULL DEFAULT 0,
                                internal_type INTEGER NOT NULL DEFAULT 0
                    END
                    IF COL_LENGTH('t_document_types_properties', 'is_internal') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types_properties
                            ADD
                                is_internal BIT NOT NULL DEFAULT 0,
                                internal_type INTEGER NOT NULL DEFAULT 0
                    END
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_17(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // Existing properties default to not read-only (0).
                cmd.CommandText = @"
                    IF COL_LENGTH('t_document_types_properties', 'is_readonly') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types_properties
                            ADD
                                is_readonly BIT NOT NULL DEFAULT 0
                    END
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_18(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // The column is added only if absent, but the numbering below is not guarded, so
                // it rewrites every sorting value whenever this step runs.
                cmd.CommandText = @"
                    IF COL_LENGTH('t_document_types_properties', 'sorting') IS NULL
                    BEGIN
                        ALTER TABLE t_document_types_properties
                            ADD
                                sorting INT NOT NULL DEFAULT 0
                    END
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();

                // Numbers the properties within each document type from 0. A type with three
                // properties gets 0, 1 and 2, and rows with a NULL document_type_id form a
                // partition of their own. ORDER BY (SELECT NULL) imposes no order, so which
                // property receives which number within a type is up to the server.
                cmd.CommandText = @"
                    ;WITH OrderedRows AS (
                        SELECT id,
                            document_type_id,
                            ROW_NUMBER() OVER (PARTITION BY document_type_id ORDER BY (SELECT NULL)) AS row_num
                        FROM t_document_types_properties
                    )
                    UPDATE t_document_types_properties
                    SET sorting = OrderedRows.row_num - 1
                    FROM OrderedRows
                    WHERE t_document_types_properties.id
                        = OrderedRows.id
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_19(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // A nullable reference from a group to one document type. Existing groups keep
                // NULL.
                cmd.CommandText = @"
                    IF COL_LENGTH('t_document_groups', 'restrict_documents_type_id') IS NULL
                    BEGIN
                        ALTER TABLE t_document_groups
                            ADD
                                restrict_documents_type_id UNIQUEIDENTIFIER NULL FOREIGN KEY REFERENCES [dbo].t_document_types(id)
                    END
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_20(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // Existing groups get 0, so no group is restricted after the upgrade.
                cmd.CommandText = @"
                    IF COL_LENGTH('t_document_groups', 'restrict_documents_type') IS NULL
                    BEGIN
                        ALTER TABLE t_document_groups
                            ADD
                                restrict_documents_type BIT NOT NULL DEFAULT 0
                    END
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        private async Task DBUpdate_21(SqlConnection conn)
        {
            using (SqlCommand cmd = conn.CreateCommand())
            {
                // Existing groups get 0 for only_system_documents. This step's number is
                // LatestDbTplusDocumentsVersion.
                cmd.CommandText = @"
                    IF COL_LENGTH('t_document_groups', 'only_system_documents') IS NULL
                    BEGIN
                        ALTER TABLE t_document_groups
                            ADD
                                only_system_documents BIT NOT NULL DEFAULT 0
                    END
                ";
                cmd.CommandTimeout = 300;
                await cmd.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Records a completed step by appending a row that holds the version and the local time of
        /// the update. It runs on whatever connection it is given, so step 1 and the later steps
        /// can use different connections.
        /// </summary>
        private static void CommitDBUpdate(SqlConnection sqlConn, int versionNumber)
        {
            using (SqlCommand command = sqlConn.CreateCommand())
            {
                command.CommandText = String.Format(@"
					insert into t_db_version (db_version, updated) 
                    values (@dbversion, @dateUpdated)
				", new object[0]);
                command.CommandTimeout = 300;
                command.Parameters.AddWithValue("@dbversion", versionNumber);
                command.Parameters.AddWithValue("@dateUpdated", DateTime.Now);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Gate for step 1: the step receives the connection string, and its version row is written
        /// through a separate connection opened and disposed here, not through DBUpgrade's shared
        /// connection.
        /// </summary>
        void UpgradeToVersionWithConnectionString(int current_version, int version, string connectionString, Action<string> upgradeAction)
        {
            if (current_version < version)
            {
                if (OnUpgradeAction != null)
                {
                    OnUpgradeAction(version);
                }
                if (upgradeAction != null)
                {
                    upgradeAction(connectionString);
                }
                using (SqlConnectionWrapper sqlConnWrapper = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified))
                {
                    CommitDBUpdate(sqlConnWrapper.Connection, version);
                }
            }
        }

        /// <summary>
        /// Gate for synchronous steps. The order is callback, step, version row, so a throwing step
        /// leaves no row, while a throwing callback stops the step before it runs.
        /// </summary>
        void UpgradeToVersion(int current_version, int version, SqlConnection sqlConn, Action<SqlConnection> upgradeAction)
        {
            if (current_version < version)
            {
                if (OnUpgradeAction != null)
                {
                    OnUpgradeAction(version);
                }
                if (upgradeAction != null)
                {
                    upgradeAction(sqlConn);
                }
                CommitDBUpdate(sqlConn, version);
            }
        }

        /// <summary>
        /// Same gate as UpgradeToVersion, but it awaits the step so that the version row is written
        /// only after the step's task has completed.
        /// </summary>
        async Task UpgradeToVersionAsync(int current_version, int version, SqlConnection sqlConn, Func<SqlConnection, Task> upgradeAction)
        {
            if (current_version < version)
            {
                if (OnUpgradeAction != null)
                {
                    OnUpgradeAction(version);
                }
                if (upgradeAction != null)
                {
                    await upgradeAction(sqlConn);
                }
                CommitDBUpdate(sqlConn, version);
            }
        }
    }
}
