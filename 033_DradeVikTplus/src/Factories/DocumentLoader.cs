/*
 * Stores and queries documents, their files, document groups, document types, type properties,
 * property values and translations in a SQL Server database whose name is the configured catalog
 * with "_documents" appended. Instance methods work through a fresh SqlConnectionWrapper per
 * database call, switch it to that database with ChangeDatabase, run parameterized SQL and map
 * rows back through the Create* readers. The static cleanup methods instead take a caller's
 * connection and switch it the same way. File bytes are deflate-compressed on write and inflated
 * by LoadFileData; files are reused by hash and swept by the delete methods once no document
 * refers to them. Document and group reads filter by the current user's role as a bitmask and pick
 * names in the user's language, both fetched from getters on each call.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Credentials;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DocumentManagement;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// A document row refers to its file by id, so a new document needs AddFile first and the id it
    /// returns copied into document.File.Id before AddDocument, as SaveProfilePicture does.
    /// </summary>
    public class DocumentLoader
    {
        /// <summary>
        /// Connection string for every instance call; its Initial Catalog names the base database,
        /// and ChangeDatabase derives the documents database from it.
        /// </summary>
        public string ConnectionString { get; private set; }
        /// <summary>
        /// Calls the role getter on every access and casts the Role to long, so each query sees the
        /// role current at that moment; the value is used as a bitmask against min_access_mask.
        /// </summary>
        private long _tplusUserRole => (long) _tplusUserRoleGetter();

        /// <summary>
        /// Three groups that RestoreDefaults inserts when no group with the same name and color
        /// exists. None is for groups; the first is for drivers only, the other two for drivers and
        /// vehicles. Names come from TextResources.GetText when the static list is first built and
        /// are kept from then on.
        /// </summary>
        public static List<DocumentGroup> defaultDocumentGroups = new List<DocumentGroup>
        {
            new DocumentGroup
            {
                // ColorString together with Name is the key RestoreDefaults uses to detect an
                // existing default group, so changing either makes it insert another group on the
                // next run.
                ForDrivers = true,
                ForGroups = false,
                ForVehicles = false,
                Name = TextResources.GetText(8964, "Ausweise"),
                ColorString = "#C9EDD9FF"
            },
            new DocumentGroup
            {
                ForDrivers = true,
                ForGroups = false,
                ForVehicles = true,
                Name = TextResources.GetText(8965, "Verträge"),
                ColorString = "#ECEAFDFF"
            },
            new DocumentGroup
            {
                ForDrivers = true,
                ForGroups = false,
                ForVehicles = true,
                Name = TextResources.GetText(2639, "Spesen"),
                ColorString = "#FFFFD0FF"
            },
        };

        /// <summary>
        /// Four driver document types with fixed Ids; RestoreDefaults inserts a type only when its
        /// Id is absent, so these Ids must stay stable. ForVehicles and ForGroups keep
        /// DocumentType's defaults.
        /// </summary>
        public static List<DocumentType> defaultDocumentTypes = new List<DocumentType>
        {
            new DocumentType
            {
                // CompilationFlags.IsObrebex chooses between two text resources for the first two
                // names; the Id is the same either way, and since RestoreDefaults never rewrites
                // an existing type, the chosen name only matters when the row is first inserted.
                ForDrivers = true,
                Name = CompilationFlags.IsObrebex ? TextResources.GetText(8966, "Führerausweis") : TextResources.GetText(3779, "Führerschein"),
                Id = Guid.Parse("48e8c76e-cb4d-4abf-a3e0-2588d813842c")
            },
            new DocumentType
            {
                ForDrivers = true,
                Name = CompilationFlags.IsObrebex ? TextResources.GetText(8967, "Fähigkeitsausweis") : TextResources.GetText(8500, "Fahrerqualifizierungsnachweis"),
                Id = Guid.Parse("c7a0d64e-cc38-436c-8731-f96a0443a7fc")
            },
            new DocumentType
            {
                ForDrivers = true,
                Name = TextResources.GetText(3643, "Fahrerkarte"),
                Id = Guid.Parse("2f55c6cf-17bf-4a24-afac-5bc5ddc5be55")
            },
            new DocumentType
            {
                ForDrivers = true,
                Name = TextResources.GetText(8968, "ADR-Bescheinigung"),
                Id = Guid.Parse("981e5368-f88d-4ccd-9957-de0ed5cc637f")
            },
        };
        
        /// <summary>
        /// Thirteen properties for the four default types: four, three, four and two in list order.
        /// Each DocumentTypeId repeats the Id of one entry in defaultDocumentTypes, and Order
        /// restarts at 0 for each type and is stored as the sorting column LoadDocumentTypes orders
        /// by.
        /// </summary>
        public static List<DocumentTypeProperty> defaultDocumentTypeProperties =
            new List<DocumentTypeProperty>
            {
                new DocumentTypeProperty
                {
                    // Property Ids are fixed so RestoreDefaults can skip properties already
                    // present; several types reuse the same name resource, which is fine because
                    // the Id, not the name, identifies a property.
                    Id = Guid.Parse("ae25ac96-4319-4c9e-a2ff-2e0cb31e4695"),
                    Name = TextResources.GetText(8969, "Ausstelldatum"),
                    Type = DocumentPropertyType.Date,
                    DocumentTypeId = Guid.Parse("48e8c76e-cb4d-4abf-a3e0-2588d813842c"),
                    Order = 0,
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("320d05a6-7688-4c81-81b1-e315df705e86"),
                    Name = TextResources.GetText(8567, "Ablaufdatum"),
                    Type = DocumentPropertyType.Date,
                    DocumentTypeId = Guid.Parse("48e8c76e-cb4d-4abf-a3e0-2588d813842c"),
                    Order = 1
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("9c9f032b-5166-4da6-bb90-8722622d29d1"),
                    Name = TextResources.GetText(8970, "Ausstellbehörde"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("48e8c76e-cb4d-4abf-a3e0-2588d813842c"),
                    Order = 2
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("4df5407f-457b-40de-9a01-31e89bb3d24b"),
                    Name = TextResources.GetText(8971, "Nummer des Ausweises"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("48e8c76e-cb4d-4abf-a3e0-2588d813842c"),
                    Order = 3
                },

                new DocumentTypeProperty
                {
                    Id = Guid.Parse("3b5e5819-c5a2-4cf7-9ff1-f7a99c13673e"),
                    Name = TextResources.GetText(8969, "Ausstelldatum"),
                    Type = DocumentPropertyType.Date,
                    DocumentTypeId = Guid.Parse("c7a0d64e-cc38-436c-8731-f96a0443a7fc"),
                    Order = 0,
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("ed47d739-6aa5-4cf8-9824-903050f4bce8"),
                    Name = TextResources.GetText(8970, "Ausstellbehörde"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("c7a0d64e-cc38-436c-8731-f96a0443a7fc"),
                    Order = 1
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("a4bc3153-21d5-4348-8650-5f5e1d472747"),
                    Name = TextResources.GetText(8971, "Nummer des Ausweises"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("c7a0d64e-cc38-436c-8731-f96a0443a7fc"),
                    Order = 2
                },

                new DocumentTypeProperty
                {
                    Id = Guid.Parse("5cf249a0-7095-4b66-952d-cfb13fb2b314"),
                    Name = TextResources.GetText(8969, "Ausstelldatum"),
                    Type = DocumentPropertyType.Date,
                    DocumentTypeId = Guid.Parse("2f55c6cf-17bf-4a24-afac-5bc5ddc5be55"),
                    Order = 0,
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("47b884b7-6838-4bb5-bf90-2d3472c9a6c0"),
                    Name = TextResources.GetText(8567, "Ablaufdatum"),
                    Type = DocumentPropertyType.Date,
                    DocumentTypeId = Guid.Parse("2f55c6cf-17bf-4a24-afac-5bc5ddc5be55"),
                    Order = 1
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("79c2054b-67c1-4f3b-beac-74ea499ee16f"),
                    Name = TextResources.GetText(8970, "Ausstellbehörde"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("2f55c6cf-17bf-4a24-afac-5bc5ddc5be55"),
                    Order = 2
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("a3fd2bdc-f53e-4179-a4ae-75e308250a94"),
                    Name = TextResources.GetText(8971, "Nummer des Ausweises"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("2f55c6cf-17bf-4a24-afac-5bc5ddc5be55"),
                    Order = 3
                },

                new DocumentTypeProperty
                {
                    Id = Guid.Parse("fac97be2-0ccc-4730-8920-4b6b653fc9cf"),
                    Name = TextResources.GetText(8567, "Ablaufdatum"),
                    Type = DocumentPropertyType.Date,
                    DocumentTypeId = Guid.Parse("981e5368-f88d-4ccd-9957-de0ed5cc637f"),
                    Order = 0
                },
                new DocumentTypeProperty
                {
                    Id = Guid.Parse("8b035530-8a99-4a05-a897-2494f0edece7"),
                    Name = TextResources.GetText(8970, "Ausstellbehörde"),
                    Type = DocumentPropertyType.String,
                    DocumentTypeId = Guid.Parse("981e5368-f88d-4ccd-9957-de0ed5cc637f"),
                    Order = 1
                },
            };

        /// <summary>
        /// Names of the tables in the documents database that the statements below read and write.
        /// </summary>
        public const string TableName = "t_documents";
        public const string DocumentGroupsTableName = "t_document_groups";
        public const string DatabasesTableName = "t_databases";
        public const string FilesTableName = "t_files";
        public const string DocumentTypesTableName = "t_document_types";
        public const string DocumentTypePropertiesTableName = "t_document_types_properties";
        public const string DocumentTypeValuesTableName = "t_document_type_values";
        public const string DocumentTranslationsTableName = "t_document_translations";
        /// <summary>
        /// Appended by ChangeDatabase to the connection's Initial Catalog to reach the documents
        /// database, e.g. catalog "abc" becomes "abc_documents".
        /// </summary>
        public const string DocumentDbSuffix = "_documents";

        /// <summary>
        /// The getters are stored rather than their values, so a long-lived loader follows changes
        /// of the current user's role and language.
        /// </summary>
        private Func<Role> _tplusUserRoleGetter;
        private Func<string> _userLangGetter;

        /// <summary>
        /// Only stores the settings; no connection is opened until a method runs.
        /// </summary>
        public DocumentLoader(string connectionString, Func<Role> currentUserRoleGetter, Func<string> userLangGetter)
        {
            ConnectionString = connectionString;
            _tplusUserRoleGetter = currentUserRoleGetter;
            _userLangGetter = userLangGetter;
        }

        private string _userLang => _userLangGetter();

        /// <summary>
        /// Inserts a group and returns the identity assigned by the database, read through OUTPUT
        /// INSERTED.ID; the cast to long expects a 64-bit integer back, and group.Id itself is not
        /// set.
        /// </summary>
        public async Task<long> AddDocumentGroup(DocumentGroup group)
        {
            var sql = @"
                INSERT INTO t_document_groups (
                    name
                    , color
                    , for_drivers
                    , for_vehicles
                    , for_groups
                    , restrict_documents_type_id
                    , restrict_documents_type
                    , only_system_documents
                )
                OUTPUT INSERTED.ID
                VALUES (
                    @name
                    , @color
                    , @for_drivers
                    , @for_vehicles
                    , @for_groups
                    , @restrict_documents_type_id
                    , @restrict_documents_type
                    , @only_system_documents
                );
            ";

            // Every instance method follows this pattern: a new wrapper per call, then
            // ChangeDatabase before any command, because the connection string names the base
            // catalog rather than the documents database.
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@name", group.Name);
                    sqlc.Parameters.AddWithValue("@color", group.ColorString);
                    sqlc.Parameters.AddWithValue("@for_drivers", group.ForDrivers);
                    sqlc.Parameters.AddWithValue("@for_vehicles", group.ForVehicles);
                    sqlc.Parameters.AddWithValue("@for_groups", group.ForGroups);
                    sqlc.Parameters.AddWithNullableValue("@restrict_documents_type_id", group.OnlyAllowDocumentsWithTypeId);
                    sqlc.Parameters.AddWithValue("@restrict_documents_type", group.OnlyAllowDocumentsWithType);
                    sqlc.Parameters.AddWithValue("@only_system_documents", group.OnlyAllowSystemDocuments);

                    return (long)await sqlc.ExecuteScalarAsync();
                }
            }
        }

        /// <summary>
        /// Removes the document's translations and property values before its row, then sweeps
        /// t_files. The last statement deletes every file no document refers to, not only this
        /// document's file. Example: if documents A and B share file F, deleting A keeps F;
        /// deleting B afterwards removes F.
        /// </summary>
        public async Task DeleteDocument(Document document)
        {
            var sql = @"
                DELETE FROM t_document_translations WHERE document_id = @t_documents_id;
                DELETE FROM t_document_type_values WHERE document_id = @t_documents_id;
                DELETE FROM t_documents WHERE id = @t_documents_id;
                DELETE FROM t_files WHERE (SELECT COUNT(*) FROM t_documents WHERE t_documents.file_id = t_files.id) = 0;
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@t_documents_id", document.Id);
                    sqlc.Parameters.AddWithValue("@t_files_id", document.File.Id);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Deletes the group's translations, then the group row; documents whose document_group_id
        /// points at the group are not changed by these statements.
        /// </summary>
        public async Task DeleteDocumentGroup(DocumentGroup documentGroup)
        {
            var sql = @"
                DELETE FROM t_document_translations 
                WHERE document_group_id = @t_document_translations_document_group_id;
                DELETE FROM t_document_groups 
                WHERE id = @t_document_groups_id;";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@t_document_translations_document_group_id", documentGroup.Id);
                    sqlc.Parameters.AddWithValue("@t_document_groups_id", documentGroup.Id);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Stores file content once per hash value: if a row with the same hash exists its id is
        /// returned and nothing is written, otherwise the file is inserted under file.Id. Callers
        /// must use the returned id, since file.Id is not updated when an existing row is reused.
        /// </summary>
        public async Task<Guid> AddFile(DocumentFile file)
        {
            var sql = @"
                SELECT TOP 1 id FROM t_files WHERE hash = @hash;
            ";

            // Keeps its initial value unless the lookup finds a row, which decides between reuse
            // and insert below.
            var id = Guid.Empty;

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@hash", file.Sha256Hash);

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        // TOP 1 yields at most one row, so id is assigned at most once.
                        while (await reader.ReadAsync())
                        {
                            id = reader.GetFieldValue<Guid>(0);
                        }
                    }
                }
            }

            if (id != Guid.Empty)
            {
                return id;
            }


            // The INSERT lists no columns, so the parameters must follow the column order of
            // t_files exactly as written here.
            sql = @"
                INSERT INTO t_files
                VALUES
                (
                    @id
                    , @date_created
                    , @is_encrypted
                    , @hash
                    , @file_data
                    , @is_previewable
                )
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@id", file.Id);
                    // Stored as UTC; CreateDocument converts it back with ToLocalTime.
                    sqlc.Parameters.AddWithValue("@date_created", file.DateCreated.ToUniversalTime());
                    sqlc.Parameters.AddWithValue("@is_encrypted", file.IsEncrypted);
                    sqlc.Parameters.AddWithValue("@hash", file.Sha256Hash);
                    // Content is deflate-compressed before storage and inflated again by
                    // LoadFileData; the hash is bound as the caller supplied it and is not
                    // computed here.
                    sqlc.Parameters.AddWithValue("@file_data", Compress(file.FileData));
                    sqlc.Parameters.AddWithValue("@is_previewable", file.IsPreviewable);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }

            return file.Id;
        }

        /// <summary>
        /// Inserts the document row, then replaces its property values: existing values for
        /// document.Id are deleted and each entry of DocumentTypeValues is upserted on its own
        /// connection. A null DocumentTypeValues leaves the document without values. Each value is
        /// written with its own DocumentId, so callers set it to document.Id.
        /// </summary>
        public async Task AddDocument(Document document)
        {
            // Positional INSERT: the fifteen parameters must stay in the column order of
            // t_documents.
            var sql = @"
                INSERT INTO t_documents
                VALUES
                (
                    @id
                    , @file_id
                    , @document_group_id
                    , @name
                    , @ix_driver
                    , @ix_vehicle
                    , @ix_group
                    , @min_access_mask
                    , @uploaded_by
                    , @date_created
                    , @expiration_date
                    , @tags
                    , @document_type_id
                    , @is_internal
                    , @internal_type
                )
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@id", document.Id);
                    // Must be the id AddFile returned, which differs from the caller's file id
                    // when an existing file with the same hash was reused.
                    sqlc.Parameters.AddWithValue("@file_id", document.File.Id);
                    sqlc.Parameters.AddWithNullableValue("@document_group_id", document.DocumentGroupId);
                    sqlc.Parameters.AddWithValue("@name", document.Name);
                    sqlc.Parameters.AddWithNullableValue("@ix_driver", document.IxDriver);
                    sqlc.Parameters.AddWithNullableValue("@ix_vehicle", document.IxVehicle);
                    sqlc.Parameters.AddWithNullableValue("@ix_group", document.IxGroup);
                    // When the stored mask is NULL, LoadDocuments and LoadGroups let every role
                    // see the document.
                    sqlc.Parameters.AddWithNullableValue("@min_access_mask", document.AccessMask);
                    sqlc.Parameters.AddWithValue("@uploaded_by", document.UploadedBy);
                    sqlc.Parameters.AddWithValue("@date_created", document.DateCreated.ToUniversalTime());
                    // Dates go to the database as UTC; a null expiration stays null through the
                    // conditional access.
                    sqlc.Parameters.AddWithNullableValue("@expiration_date", document.ExpirationDate?.ToUniversalTime());
                    sqlc.Parameters.AddWithValue("@tags", document.Tags);
                    sqlc.Parameters.AddWithNullableValue("@document_type_id", document.DocumentTypeId);
                    sqlc.Parameters.AddWithValue("@is_internal", document.IsInternal);
                    sqlc.Parameters.AddWithValue("@internal_type", document.InternalType);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }

            // Deleting first makes the loop below a full replacement of the value set rather than
            // a merge.
            await DeleteDocumentPropertyValues(document);
            if(document.DocumentTypeValues != null)
            {
                foreach (var typeValue in document.DocumentTypeValues)
                {
                    await AddDocumentPropertyValue(typeValue);
                }
            }
        }

        /// <summary>
        /// Removes every property value row of the document; AddDocument and UpdateDocument call it
        /// before writing the current set.
        /// </summary>
        public async Task DeleteDocumentPropertyValues(Document document)
        {
            var sql = @"
                DELETE FROM t_document_type_values
                WHERE document_id = @document_id;
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@document_id", document.Id);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Upserts one property value keyed by document id and property id: when the pair exists
        /// only its value column is updated, otherwise a row is inserted. The value column and its
        /// parameter name both come from documentTypeValue.ColumnName, which is spliced into the
        /// SQL text, so it must name a column of t_document_type_values.
        /// </summary>
        public async Task AddDocumentPropertyValue(DocumentTypeValue documentTypeValue)
        {
            var sql = @"
                IF (SELECT document_type_property_id FROM t_document_type_values
                    WHERE document_type_property_id = @document_type_property_id
                        AND document_id = @document_id) IS NULL
                    BEGIN
                        INSERT INTO t_document_type_values
                        (
                            document_type_property_id
                            , " + documentTypeValue.ColumnName + @"
                            , document_id
                        )
                        VALUES
                        (
                            @document_type_property_id
                            , @" + documentTypeValue.ColumnName + @"
                            , @document_id
                        )
                    END
                ELSE
                    BEGIN
                        UPDATE t_document_type_values
                        SET " + documentTypeValue.ColumnName + @" = @" + documentTypeValue.ColumnName + @"
                        WHERE document_type_property_id = @document_type_property_id
                        AND document_id = @document_id
                    END
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@document_id", documentTypeValue.DocumentId);
                    sqlc.Parameters.AddWithValue("@document_type_property_id", documentTypeValue.DocumentTypePropertyId);

                    // Binds the value under @ColumnName from the member that matches Type. Date is
                    // cut to its date part with no time-zone conversion, while DateTime is
                    // converted to UTC; both read .Value, so a null date throws
                    // InvalidOperationException before the command runs.
                    switch (documentTypeValue.Type)
                    {
                        case DocumentPropertyType.Boolean:
                            sqlc.Parameters.AddWithValue("@" + documentTypeValue.ColumnName, documentTypeValue.BoolValue);
                            break;
                        case DocumentPropertyType.Int:
                            sqlc.Parameters.AddWithValue("@" + documentTypeValue.ColumnName, documentTypeValue.IntValue);
                            break;
                        case DocumentPropertyType.Date:
                            sqlc.Parameters.AddWithValue("@" + documentTypeValue.ColumnName, documentTypeValue.DateValue.Value.Date);
                            break;
                        case DocumentPropertyType.String:
                            sqlc.Parameters.AddWithValue("@" + documentTypeValue.ColumnName, documentTypeValue.StringValue);
                            break;
                        case DocumentPropertyType.DateTime:
                            sqlc.Parameters.AddWithValue("@" + documentTypeValue.ColumnName, documentTypeValue.DateTimeValue.Value.ToUniversalTime());
                            break;
                        case DocumentPropertyType.Double:
                            sqlc.Parameters.AddWithValue("@" + documentTypeValue.ColumnName, documentTypeValue.DoubleValue);
                            break;
                    }

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Changes only the access mask, expiration date, tags and document type of an existing
        /// document, leaving name, group, entity columns and file as stored, then replaces all its
        /// property values the same way AddDocument does.
        /// </summary>
        public async Task UpdateDocument(Document document)
        {
            var sql = @"
                UPDATE t_documents
                SET
                    min_access_mask = @min_access_mask
                    , expiration_date = @expiration_date
                    , tags = @tags
                    , document_type_id = @document_type_id
                WHERE id = @id;
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@id", document.Id);
                    sqlc.Parameters.AddWithNullableValue("@min_access_mask", document.AccessMask);
                    sqlc.Parameters.AddWithNullableValue("@expiration_date", document.ExpirationDate?.ToUniversalTime());
                    sqlc.Parameters.AddWithValue("@tags", document.Tags);
                    sqlc.Parameters.AddWithNullableValue("@document_type_id", document.DocumentTypeId);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
            // These value writes use separate connections after the update, so if one of them
            // fails the row update above has already been applied.
            await DeleteDocumentPropertyValues(document);
            if (document.DocumentTypeValues != null)
            {
                foreach (var typeValue in document.DocumentTypeValues)
                {
                    await AddDocumentPropertyValue(typeValue);
                }
            }
        }
        
        /// <summary>
        /// Overwrites every editable column of the group with the given id; an id that matches no
        /// row updates nothing and raises no error.
        /// </summary>
        public async Task UpdateDocumentGroup(DocumentGroup group)
        {
            var sql = @"
                UPDATE t_document_groups SET 
                    name = @name
                    , color = @color
                    , for_drivers = @for_drivers
                    , for_vehicles = @for_vehicles
                    , for_groups = @for_groups
                    , restrict_documents_type_id = @restrict_documents_type_id
                    , restrict_documents_type = @restrict_documents_type
                    , only_system_documents = @only_system_documents
                WHERE id = @id
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@name", group.Name);
                    sqlc.Parameters.AddWithValue("@color", group.ColorString);
                    sqlc.Parameters.AddWithValue("@for_drivers", group.ForDrivers);
                    sqlc.Parameters.AddWithValue("@for_vehicles", group.ForVehicles);
                    sqlc.Parameters.AddWithValue("@for_groups", group.ForGroups);
                    sqlc.Parameters.AddWithNullableValue("@restrict_documents_type_id", group.OnlyAllowDocumentsWithTypeId);
                    sqlc.Parameters.AddWithValue("@restrict_documents_type", group.OnlyAllowDocumentsWithType);
                    sqlc.Parameters.AddWithValue("@only_system_documents", group.OnlyAllowSystemDocuments);
                    sqlc.Parameters.AddWithValue("@id", group.Id);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Wraps a single internal type in a list for LoadDocumentsWithInternalTypes. With the
        /// default None the internal-type filter is skipped, so includeInternal alone returns
        /// internal documents of every internal type together with the ordinary ones.
        /// </summary>
        public async Task<List<Document>> LoadDocuments(
            EntityType? type
            , long entityKey
            , long documentGroupId = 0
            , bool withExpirationOnly = false
            , DocumentInternalType internalType = DocumentInternalType.None
            , bool includeInternal = false
            , bool excludeNonInternal = false)
        {
            return await LoadDocumentsWithInternalTypes(type, entityKey, documentGroupId, withExpirationOnly, new List<DocumentInternalType>
                {
                    internalType
                }, includeInternal, excludeNonInternal);
        }

        /// <summary>
        /// Returns the documents visible to the current role, optionally narrowed to a group, an
        /// entity, documents with an expiration date and certain internal types, each with its
        /// property values attached. Each argument adds one condition to the WHERE clause built
        /// below; internalTypes must be non-null when includeInternal is true, because Any is
        /// called on it.
        /// </summary>
        public async Task<List<Document>> LoadDocumentsWithInternalTypes(
            EntityType? type
            , long entityKey
            , long documentGroupId = 0
            , bool withExpirationOnly = false
            , List<DocumentInternalType> internalTypes = null
            , bool includeInternal = false
            , bool excludeNonInternal = false)
        {
            // The LEFT JOIN on t_document_type_values yields one row per property value, or one
            // row for a document without values; the read loop folds these rows back into one
            // Document each. The name is the translation in the user's language when one exists,
            // else the stored name.
            var sql = @"
                SELECT 
                    t_documents.id
                    , t_documents.file_id
                    , t_documents.document_group_id
                    , COALESCE(
                        (
                            SELECT value 
                            FROM t_document_translations 
                            WHERE lang = @lang
                            AND document_id = t_documents.id
                        ), name) as name
                    , t_documents.ix_driver
                    , t_documents.ix_vehicle
                    , t_documents.ix_group
                    , t_documents.min_access_mask
                    , t_documents.uploaded_by
                    , t_documents.date_created
                    , t_documents.expiration_date
                    , t_documents.tags
                    , t_documents.document_type_id
                    , t_documents.is_internal
                    , t_documents.internal_type
                    , t_files.date_created as t_files_date_created 
                    , t_files.is_encrypted as t_files_is_encrypted 
                    , t_files.hash as t_files_hash 
                    , t_files.is_previewable as t_files_is_previewable
                    , t_document_type_values.document_type_property_id as t_document_type_values_document_type_property_id
                    , t_document_type_values.bool_value as t_document_type_values_bool_value
                    , t_document_type_values.string_value as t_document_type_values_string_value
                    , t_document_type_values.int_value as t_document_type_values_int_value
                    , t_document_type_values.double_value as t_document_type_values_double_value
                    , t_document_type_values.datetime_value as t_document_type_values_datetime_value
                    , (SELECT type FROM t_document_types_properties t_document_types_properties 
                        WHERE t_document_types_properties.id = t_document_type_values.document_type_property_id)
                        AS t_document_types_properties_type
                FROM t_documents
                LEFT JOIN t_files t_files ON t_files.id = t_documents.file_id
                LEFT JOIN t_document_type_values t_document_type_values ON t_document_type_values.document_id = t_documents.id
                WHERE (min_access_mask IS NULL OR (@min_access_mask & min_access_mask) = min_access_mask)
            ";

            // A group id of 0 or less means any group; @document_group_id is bound below either
            // way.
            if (documentGroupId > 0)
                sql += " AND document_group_id = @document_group_id";

            // A positive entityKey returns the documents of that one entity; 0 with a type returns
            // every document attached to any entity of that type. Example: Vehicle with key 12
            // adds ix_vehicle = @ix_vehicle, Vehicle with key 0 adds ix_vehicle IS NOT NULL.
            if (entityKey > 0)
                sql += $" AND {EntityTypeToColumnName(type)} = @{EntityTypeToColumnName(type)}";
            else if (type != null)
                sql += $" AND {EntityTypeToColumnName(type)} IS NOT NULL";

            if(withExpirationOnly)
                sql += $" AND t_documents.expiration_date IS NOT NULL";

            // Without includeInternal only non-internal documents are returned and internalTypes
            // has no effect.
            if (!includeInternal)
                sql += $" AND t_documents.is_internal = 0";

            // With excludeNonInternal only the listed internal types remain; without it, documents
            // whose internal_type is 0 are kept as well. The list is spliced as the integer values
            // of the enum members, e.g. two types give internal_type in (x,y). A list holding only
            // None adds neither condition.
            if (includeInternal && internalTypes.Any(x => x != DocumentInternalType.None) && excludeNonInternal)
                sql += $" AND t_documents.internal_type in ({string.Join(",", internalTypes.Select(x => (int)x))})";

            if (includeInternal && internalTypes.Any(x => x != DocumentInternalType.None) && !excludeNonInternal)
                sql += $" AND (t_documents.internal_type in ({string.Join(",", internalTypes.Select(x => (int)x))}) OR t_documents.internal_type = 0)";

            var documents = new List<Document>();

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    // Timeout in seconds for this read, which returns one row per property value.
                    sqlc.CommandTimeout = 300;
                    sqlc.Parameters.AddWithValue("@lang", _userLang);
                    sqlc.Parameters.AddWithValue("@document_group_id", documentGroupId);
                    // The role acts as a bitmask: a document passes when its min_access_mask is
                    // NULL or every bit of that mask is set in the role. Example: mask 6 with role
                    // 7 gives 7 & 6 = 6 and passes; with role 5 it gives 4 and fails.
                    sqlc.Parameters.AddWithNullableValue("@min_access_mask", _tplusUserRole);
                    sqlc.Parameters.AddWithNullableValue($"@{EntityTypeToColumnName(type)}", entityKey);

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            Document doc;
                            var id = reader.GetFieldValue<Guid>("id");

                            // Rows of one document arrive once per property value, so only its
                            // first row builds the Document and later rows find it again in the
                            // list by id.
                            if (!documents.Any(x => x.Id == id))
                            {
                                doc = CreateDocument(reader);
                                documents.Add(doc);
                            }
                            else
                            {
                                doc = documents.FirstOrDefault(x => x.Id == id);
                            }

                            // A value is attached only when the document has a type, the joined
                            // value row exists and its property row supplies a type; a document
                            // without a type keeps DocumentTypeValues null even if value rows
                            // exist.
                            if (!reader.IsDBNull(reader.GetOrdinal("document_type_id")) &&
                                !reader.IsDBNull(reader.GetOrdinal("t_document_type_values_document_type_property_id")) &&
                                !reader.IsDBNull(reader.GetOrdinal("t_document_types_properties_type")))
                            {
                                if (doc.DocumentTypeValues == null)
                                    doc.DocumentTypeValues = new List<DocumentTypeValue>();

                                doc.DocumentTypeValues.Add(CreateDocumentTypeValue(reader));
                            }
                        }
                    }
                }
            }

            return documents;
        }

        /// <summary>
        /// Replaces an entity's profile picture: the previous one is deleted first, which also
        /// sweeps unreferenced files, then the file is stored or reused by hash and the document
        /// inserted. Example: uploading the same image again deletes the old document and its now
        /// unreferenced file, so AddFile finds no hash match and inserts the file anew.
        /// </summary>
        public async Task SaveProfilePicture(Document document)
        {
            var existing = await LoadProfilePicture(document.EntityType, document.EntityId);
            if (existing != null)
            {
                await DeleteDocument(existing);
            }

            var fileId = await AddFile(document.File);
            // AddFile may return the id of an existing file with the same hash, so the document
            // must point at that id.
            document.File.Id = fileId;

            await AddDocument(document);
        }

        /// <summary>
        /// Looks for internal ProfilePicture documents of the entity, excluding all non-internal
        /// documents, and returns the first or null. With entityId 0 the entity filter only
        /// requires the column to be set, so a picture of any entity of that type can be returned.
        /// </summary>
        public async Task<Document> LoadProfilePicture(EntityType entityType, long entityId)
        {
           var profilePictureDocuments = await LoadDocuments(entityType, entityId, 0, false, DocumentInternalType.ProfilePicture,
                true,
                true);

           if (profilePictureDocuments.Count == 0)
               return null;

           return profilePictureDocuments.First();
        }

        /// <summary>
        /// Collects tags from every document's tags column, which holds names separated by
        /// semicolons. Empty pieces are dropped and duplicates removed within each row only, so a
        /// tag used by several documents appears once per document. Example: rows "a;b;;a" and "b"
        /// give a, b, b.
        /// </summary>
        public async Task<List<string>> GetTags()
        {
            var sql = @"
                SELECT tags FROM t_documents
                WHERE tags IS NOT NULL
                AND tags != '';
            ";

            var tags = new List<string>();

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 300;

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            tags.AddRange(reader.GetString(0).Split(';').Where(x => !string.IsNullOrEmpty(x)).Distinct());
                        }
                    }
                }
            }

            return tags;
        }

        /// <summary>
        /// Returns groups with translated names and, per group, the number of documents visible to
        /// the current role that belong to the given entity. A positive entityKey also restricts
        /// the groups to those enabled for that entity type; with 0 every group is returned and
        /// Count compares the entity column with 0.
        /// </summary>
        public async Task<List<DocumentGroup>> LoadGroups(EntityType type, long entityKey)
        {
            var sql = @"
                SELECT
                    id
                    , COALESCE(
                        (
                            SELECT value 
                            FROM t_document_translations 
                            WHERE lang = @lang
                            AND document_group_id = t_document_groups.id
                        ), name) as name
                    , color
                    , for_drivers
                    , for_vehicles
                    , for_groups
                    , restrict_documents_type_id
                    , restrict_documents_type
                    , only_system_documents
                    , (
                    SELECT COUNT(*) FROM t_documents docs 
                    WHERE t_document_groups.id = docs.document_group_id
                    AND (min_access_mask IS NULL OR (@min_access_mask & min_access_mask) = min_access_mask)
                    AND " + $"{EntityTypeToColumnName(type)} = @{EntityTypeToColumnName(type)}" + @"
                ) as [Count]
                FROM t_document_groups
            ";
            // Only Driver, Vehicle and Group reach here, because EntityTypeToColumnName in the SQL
            // above already threw for any other value.
            if (type == EntityType.Driver && entityKey > 0)
                sql += $" WHERE for_drivers = 1";
            else if (type == EntityType.Vehicle && entityKey > 0)
                sql += $" WHERE for_vehicles = 1";
            else if (type == EntityType.Group && entityKey > 0)
                sql += $" WHERE for_groups = 1";

            var groups = new List<DocumentGroup>();

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 300;
                    sqlc.Parameters.AddWithValue("@lang", _userLang);
                    sqlc.Parameters.AddWithNullableValue("@min_access_mask", _tplusUserRole);
                    // Bound under the name the count subquery uses, e.g. @ix_driver for Driver.
                    sqlc.Parameters.Add(new SqlParameter($"@{EntityTypeToColumnName(type)}", entityKey));

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            groups.Add(CreateDocumentGroup(reader));
                        }
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Returns each document type mapped to its properties, limited to types enabled for the
        /// given entity type, or all types when type is null. oldDb selects neither the internal
        /// columns nor sorting and drops the ORDER BY; CreateDocumentType and
        /// CreateDocumentTypeProperty read those fields only when the columns are present, so one
        /// mapping serves both shapes.
        /// </summary>
        public async Task<Dictionary<DocumentType, List<DocumentTypeProperty>>> LoadDocumentTypes(EntityType? type, bool oldDb = false)
        {
            var documentTypesDict = new Dictionary<DocumentType, List<DocumentTypeProperty>>();

            // Type and property names are translated per user language through subqueries, with
            // the stored names used otherwise. The LEFT JOIN gives a type without properties one
            // row whose property columns are NULL.
            var sql = @"
                SELECT 
                    t_document_types.id as t_document_types_id
                    , COALESCE(
                        (
                            SELECT value 
                            FROM t_document_translations 
                            WHERE lang = @lang
                            AND document_type_id = t_document_types.id
                        ), t_document_types.name) as t_document_types_name
                    , t_document_types.for_drivers as t_document_types_for_drivers
                    , t_document_types.for_vehicles as t_document_types_for_vehicles
                    , t_document_types.for_groups as t_document_types_for_groups
                    " + (oldDb ? "" : @"
                    , t_document_types.is_internal as t_document_types_is_internal
                    , t_document_types.internal_type as t_document_types_internal_type
                    ") + @"
                    , t_document_types_properties.id as t_document_types_properties_id
                    , t_document_types_properties.document_type_id as t_document_types_properties_document_type_id
                    " + (oldDb ? "" : @"
                    , t_document_types_properties.is_internal as t_document_types_properties_is_internal
                    , t_document_types_properties.is_readonly as t_document_types_properties_is_readonly
                    , t_document_types_properties.internal_type as t_document_types_properties_internal_type
                    , t_document_types_properties.sorting as t_document_types_properties_sorting
                    ") + @"
                    , COALESCE(
                        (
                            SELECT value 
                            FROM t_document_translations 
                            WHERE lang = @lang
                            AND document_type_property_id = t_document_types_properties.id
                        ), t_document_types_properties.name) as t_document_types_properties_name
                    , t_document_types_properties.type as t_document_types_properties_type
                FROM t_document_types t_document_types
                LEFT JOIN t_document_types_properties t_document_types_properties ON t_document_types_properties.document_type_id = t_document_types.id
            ";

            if (type == EntityType.Driver)
                sql += $" WHERE for_drivers = 1";
            else if (type == EntityType.Vehicle)
                sql += $" WHERE for_vehicles = 1";
            else if (type == EntityType.Group)
                sql += $" WHERE for_groups = 1";

            // Orders by the property's type id and then sorting, so each property list comes out
            // in sorting order; rows of types without properties have a NULL key and sort first.
            if (!oldDb)
                sql += Environment.NewLine + "ORDER BY t_document_types_properties.document_type_id, t_document_types_properties.sorting";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 300;
                    sqlc.Parameters.AddWithValue("@lang", _userLang);

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            // Each row builds a new DocumentType; looking up an existing key with
                            // the same Id makes all rows of one type share one key object, so its
                            // properties gather in one list whatever equality DocumentType
                            // defines. Example: a type with properties p1 and p2 gives two rows,
                            // one key and the list [p1, p2].
                            var documentType = CreateDocumentType(reader);
                            documentType = documentTypesDict.Keys.FirstOrDefault(x => x.Id == documentType.Id) ?? documentType;
                            if (!documentTypesDict.ContainsKey(documentType))
                                documentTypesDict.Add(documentType, new List<DocumentTypeProperty>());

                            // Skips the NULL row of a type without properties, which keeps an
                            // empty list.
                            if(!reader.IsDBNull(reader.GetOrdinal("t_document_types_properties_name")))
                                documentTypesDict[documentType].Add(CreateDocumentTypeProperty(reader));
                        }
                    }
                }
            }

            return documentTypesDict;
        }

        /// <summary>
        /// Loads every stored property value of every document with its property's type; the
        /// unprefixed names from v.* and p.type select the first branch of CreateDocumentTypeValue.
        /// No role or language filter applies.
        /// </summary>
        public async Task<List<DocumentTypeValue>> LoadDocumentTypesValues()
        {
            var documentTypeValues = new List<DocumentTypeValue>();

            var sql = $@"
                SELECT v.*, p.type FROM t_document_type_values v
                JOIN t_document_types_properties p on v.document_type_property_id = p.id
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 300;

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            documentTypeValues.Add(CreateDocumentTypeValue(reader));
                        }
                    }
                }
            }

            return documentTypeValues;
        }

        /// <summary>
        /// Fills documentFile.FileData with the inflated content of the file row with its Id; if no
        /// row matches, FileData is left unchanged. CreateDocument leaves FileData unset, so this
        /// call is needed before the bytes of a loaded document are used.
        /// </summary>
        public async Task LoadFileData(DocumentFile documentFile)
        {
            var sql = string.Format(@"SELECT 
                    file_data
                FROM t_files WHERE id = @id");

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 3600;
                    sqlc.Parameters.AddWithValue("@id", documentFile.Id);

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (reader.Read())
                        {
                            // Content was compressed by AddFile, so it is inflated here; an
                            // encrypted file stays encrypted, since IsEncrypted is only a stored
                            // flag and DecryptFile is a separate method.
                            documentFile.FileData = Decompress(await reader.GetFieldValueAsync<byte[]>(reader.GetOrdinal("file_data")));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each public overload selects translations of one owner kind by passing only that id; the
        /// other ids are null and become IS NULL conditions.
        /// </summary>
        public async Task<List<DocumentTranslation>> LoadTranslations(DocumentGroup documentGroup)
        {
            return await LoadTranslations(documentGroup.Id, null, null, null);
        }

        public async Task<List<DocumentTranslation>> LoadTranslations(DocumentType documentType)
        {
            return await LoadTranslations(null, documentType.Id, null, null);
        }

        public async Task<List<DocumentTranslation>> LoadTranslations(DocumentTypeProperty documentTypeProperty)
        {
            return await LoadTranslations(null, null, documentTypeProperty.Id, null);
        }

        public async Task<List<DocumentTranslation>> LoadTranslations(Document document)
        {
            return await LoadTranslations(null, null, null, document.Id);
        }

        private async Task<List<DocumentTranslation>> LoadTranslations(
            long? documentGroupId
            , Guid? documentTypeId
            , Guid? documentTypePropertyId
            , Guid? documentId)
        {
            var result = new List<DocumentTranslation>();

            var sqlBuilder = new StringBuilder();
            sqlBuilder.AppendLine("SELECT * FROM t_document_translations");
            sqlBuilder.AppendLine("WHERE");

            if (documentGroupId != null)
                sqlBuilder.AppendLine("document_group_id = @document_group_id");
            else
                sqlBuilder.AppendLine("document_group_id IS NULL");

            if (documentTypeId != null)
                sqlBuilder.AppendLine("AND document_type_id = @document_type_id");
            else
                sqlBuilder.AppendLine("AND document_type_id IS NULL");

            if (documentTypePropertyId != null)
                sqlBuilder.AppendLine("AND document_type_property_id = @document_type_property_id");
            else
                sqlBuilder.AppendLine("AND document_type_property_id IS NULL");

            if (documentId != null)
                sqlBuilder.AppendLine("AND document_id = @document_id");
            else
                sqlBuilder.AppendLine("AND document_id IS NULL");

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sqlBuilder.ToString(), wrapper.Connection))
                {
                    sqlc.CommandTimeout = 3600;

                    // Parameters are added only for the ids that appear in the WHERE clause.
                    if (documentGroupId != null)
                        sqlc.Parameters.AddWithValue("@document_group_id", documentGroupId.Value);
                    if (documentTypeId != null)
                        sqlc.Parameters.AddWithValue("@document_type_id", documentTypeId.Value);
                    if (documentTypePropertyId != null)
                        sqlc.Parameters.AddWithValue("@document_type_property_id", documentTypePropertyId.Value);
                    if (documentId != null)
                        sqlc.Parameters.AddWithValue("@document_id", documentId.Value);

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (reader.Read())
                        {
                            result.Add(CreateDocumentTranslation(reader));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes all translations over one connection: an Id above 0 updates that row's value by
        /// id, any other Id goes to AddTranslation. Ids assigned by the database to new rows are
        /// not copied back to the objects.
        /// </summary>
        public async Task SaveTranslations(List<DocumentTranslation> documentTranslations)
        {
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                foreach (var translation in documentTranslations)
                {
                    if (translation.Id > 0)
                    {
                        await UpdateTranslation(wrapper.Connection, translation);
                    }
                    else
                    {
                        await AddTranslation(wrapper.Connection, translation);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the value when a row with the same language and document id exists, else inserts
        /// the translation with all four owner ids.
        /// </summary>
        private async Task AddTranslation(SqlConnection conn, DocumentTranslation translation)
        {
            var sql = @"
                IF (SELECT id FROM t_document_translations
                    WHERE lang = @lang AND document_id = @document_id) IS NULL
                    BEGIN
                        INSERT INTO t_document_translations
                        (
                            lang
                            , value
                            , document_group_id
                            , document_type_id
                            , document_type_property_id
                            , document_id
                        )
                        VALUES
                        (
                            @lang
                            , @value
                            , @document_group_id
                            , @document_type_id
                            , @document_type_property_id
                            , @document_id
                        )
                    END
                ELSE
                    BEGIN
                        UPDATE t_document_translations
                        SET value = @value
                        WHERE lang = @lang AND document_id = @document_id
                    END
            ";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                sqlc.Parameters.AddWithValue("@lang", translation.Lang);
                sqlc.Parameters.AddWithValue("@value", translation.Value);
                sqlc.Parameters.AddWithNullableValue("@document_group_id", translation.DocumentGroupId);
                sqlc.Parameters.AddWithNullableValue("@document_type_id", translation.DocumentTypeId);
                sqlc.Parameters.AddWithNullableValue("@document_type_property_id", translation.DocumentTypePropertyId);
                sqlc.Parameters.AddWithNullableValue("@document_id", translation.DocumentId);

                await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Changes only the text of an existing translation; language and owner ids stay as stored.
        /// </summary>
        private async Task UpdateTranslation(SqlConnection conn, DocumentTranslation translation)
        {
            var sql = @"
                UPDATE t_document_translations
                SET value = @value
                WHERE id = @id
            ";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                sqlc.Parameters.AddWithValue("@id", translation.Id);
                sqlc.Parameters.AddWithValue("@value", translation.Value);

                await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Reports whether another document of the same entity and group already has a translation
        /// in the user's language equal to name; documentId excludes the document being edited.
        /// Only t_document_translations is searched, so a name held only in t_documents.name is not
        /// counted.
        /// </summary>
        public async Task<bool> DocumentWithNameExists(Guid documentId, EntityType entityType, long ixEntitiy, string name, long ixGroup)
        {
            var res = false;
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                // The entity column is spliced from EntityTypeToColumnName, so entityType must be
                // Driver, Vehicle or Group; e.g. Group gives d.ix_group = @d_ix_group.
                var sql = @"
                    SELECT COUNT(*) as count FROM t_document_translations tr
                    INNER JOIN t_documents d on d.id = tr.document_id
                    WHERE tr.document_id <> @tr_document_id
                    AND tr.lang = @tr_lang
                    AND tr.value = @tr_value
                    AND d." + EntityTypeToColumnName(entityType) + @" = @d_" + EntityTypeToColumnName(entityType) + @"
                    AND d.document_group_id = @d_document_group_id
                ";

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 60;
                    sqlc.Parameters.AddWithValue("@tr_document_id", documentId);
                    sqlc.Parameters.AddWithValue("@tr_lang", _userLang);
                    sqlc.Parameters.AddWithValue("@tr_value", name);
                    sqlc.Parameters.AddWithValue("@name", name);
                    sqlc.Parameters.AddWithValue("@d_" + EntityTypeToColumnName(entityType), ixEntitiy);
                    sqlc.Parameters.AddWithValue("@d_document_group_id", ixGroup);

                    using (var reader = await sqlc.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            // COUNT(*) yields one row, so res is true exactly when at least one
                            // match exists.
                            res = reader.GetFieldValue<int>("count") > 0;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Inserts the type, then all its properties in one multi-row INSERT on the same
        /// connection. Each property row is written with documentType.Id as its type id, whatever
        /// the property's own DocumentTypeId holds, and an empty list skips the second statement.
        /// </summary>
        public async Task AddDocumentType(
            DocumentType documentType
            , List<DocumentTypeProperty> properties)
        {
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                // Positional INSERT with seven values in the column order of t_document_types.
                var insertDocumentTypeSql = @"
                INSERT INTO t_document_types
                VALUES (
                    @id
                    , @name
                    , @for_drivers
                    , @for_vehicles
                    , @for_groups
                    , @is_internal
                    , @internal_type
                    )
                ";

                using (var sqlc = new SqlCommand(insertDocumentTypeSql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 3600;

                    sqlc.Parameters.AddWithValue("@id", documentType.Id);
                    sqlc.Parameters.AddWithValue("@name", documentType.Name);
                    sqlc.Parameters.AddWithValue("@for_drivers", documentType.ForDrivers);
                    sqlc.Parameters.AddWithValue("@for_vehicles", documentType.ForVehicles);
                    sqlc.Parameters.AddWithValue("@for_groups", documentType.ForGroups);
                    sqlc.Parameters.AddWithValue("@is_internal", documentType.IsInternal);
                    sqlc.Parameters.AddWithValue("@internal_type", documentType.InternalType);

                    await sqlc.ExecuteNonQueryAsync();
                }

                if (properties.Count > 0)
                {
                    var insertPropertiesSql = new StringBuilder(@"
                    INSERT INTO t_document_types_properties
                    VALUES
                ");

                    using (var sqlc = new SqlCommand("", wrapper.Connection))
                    {
                        sqlc.CommandTimeout = 3600;

                        // Parameter names carry the row index so rows don't collide. Example: two
                        // properties give @Id_0 to @Order_0 and @Id_1 to @Order_1, and the text
                        // becomes two parenthesised rows separated by a comma. With eight
                        // parameters per row, SQL Server's limit of 2100 parameters per command
                        // allows at most 262 properties per call.
                        for (var i = 0; i < properties.Count; i++)
                        {
                            var property = properties[i];

                            sqlc.Parameters.AddWithValue($"@{nameof(property.Id)}_{i}", property.Id);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.Name)}_{i}", property.Name);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.Type)}_{i}", property.Type);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.DocumentTypeId)}_{i}", documentType.Id);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.IsInternal)}_{i}", property.IsInternal);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.IsReadOnly)}_{i}", property.IsReadOnly);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.InternalPropertyType)}_{i}", property.InternalPropertyType);
                            sqlc.Parameters.AddWithValue($"@{nameof(property.Order)}_{i}", property.Order);

                            if(i > 0)
                                insertPropertiesSql.AppendLine(",");

                            // Values follow the column order of t_document_types_properties, where
                            // InternalPropertyType comes before IsReadOnly; only this text order
                            // matters, as parameters are matched by name.
                            insertPropertiesSql.AppendLine($@"(
                            @{nameof(property.Id)}_{i}
                            , @{nameof(property.Name)}_{i}
                            , @{nameof(property.Type)}_{i}
                            , @{nameof(property.DocumentTypeId)}_{i}
                            , @{nameof(property.IsInternal)}_{i}
                            , @{nameof(property.InternalPropertyType)}_{i}
                            , @{nameof(property.IsReadOnly)}_{i}
                            , @{nameof(property.Order)}_{i}
                        )");
                        }

                        // The text is set only after the loop because it is built together with
                        // the parameters.
                        sqlc.CommandText = insertPropertiesSql.ToString();
                        await sqlc.ExecuteNonQueryAsync();
                    }

                }

            }
        }

        /// <summary>
        /// Updates only the three entity flags of the type; its name and internal fields stay as
        /// stored. Each given property is inserted when its Id is new, while for an existing one
        /// only sorting changes, so renames or type changes are not written. Properties missing
        /// from the list are kept; DeleteDocumentTypeProperty removes them.
        /// </summary>
        public async Task UpdateDocumentType(DocumentType documentType, List<DocumentTypeProperty> properties)
        {
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                var insertDocumentTypeSql = @"
                UPDATE t_document_types
                SET
                    for_drivers = @for_drivers
                    , for_vehicles = @for_vehicles
                    , for_groups = @for_groups
                WHERE id = @id
                ";

                using (var sqlc = new SqlCommand(insertDocumentTypeSql, wrapper.Connection))
                {
                    sqlc.CommandTimeout = 3600;

                    sqlc.Parameters.AddWithValue("@id", documentType.Id);
                    sqlc.Parameters.AddWithValue("@for_drivers", documentType.ForDrivers);
                    sqlc.Parameters.AddWithValue("@for_vehicles", documentType.ForVehicles);
                    sqlc.Parameters.AddWithValue("@for_groups", documentType.ForGroups);

                    await sqlc.ExecuteNonQueryAsync();
                }

                foreach (var property in properties)
                {
                    // Positional INSERT in the same column order as the values in AddDocumentType.
                    var sql = @"
                    IF (SELECT id FROM t_document_types_properties
                        WHERE id = @id) IS NULL
                        BEGIN
                            INSERT INTO t_document_types_properties
                            VALUES
                            (
                                @id
                                , @name
                                , @type
                                , @document_type_id
                                , @is_internal
                                , @internal_type
                                , @is_readonly
                                , @sorting
                            )
                        END
                    ELSE
                        BEGIN
                            UPDATE t_document_types_properties
                            SET sorting = @sorting
                            WHERE id = @id
                        END
                    ";

                    using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                    {
                        sqlc.CommandTimeout = 3600;

                        sqlc.Parameters.AddWithValue("@id", property.Id);
                        sqlc.Parameters.AddWithValue("@name", property.Name);
                        sqlc.Parameters.AddWithValue("@type", property.Type);
                        sqlc.Parameters.AddWithValue("@document_type_id", documentType.Id);
                        sqlc.Parameters.AddWithValue("@is_internal", property.IsInternal);
                        sqlc.Parameters.AddWithValue("@internal_type", property.InternalPropertyType);
                        sqlc.Parameters.AddWithValue("@is_readonly", property.IsReadOnly);
                        sqlc.Parameters.AddWithValue("@sorting", property.Order);

                        await sqlc.ExecuteNonQueryAsync();
                    }
                }

            }
        }

        /// <summary>
        /// Detaches documents from the type, which keeps them with document_type_id NULL, then
        /// removes the translations of the type and its properties, the property values, the
        /// properties and finally the type. Values and translations go before their properties and
        /// properties before the type, so no remaining row refers to a removed property or type.
        /// </summary>
        public async Task DeleteDocumentType(DocumentType documentType)
        {
            var sql = @"
                UPDATE t_documents
                SET document_type_id = NULL
                WHERE document_type_id = @document_type_id;

                DELETE FROM t_document_translations
                WHERE document_type_property_id IN
                (
                    SELECT id FROM t_document_types_properties
                    WHERE document_type_id = @document_type_id
                ) OR document_type_id = @document_type_id;

                DELETE FROM t_document_type_values WHERE document_type_property_id IN
                (
                    SELECT id FROM t_document_types_properties
                    WHERE document_type_id = @document_type_id
                );

                DELETE FROM t_document_types_properties WHERE document_type_id = @document_type_id;

                DELETE FROM t_document_types WHERE id = @document_type_id;
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@document_type_id", documentType.Id);

                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Removes the property's translations and stored values, then the property itself; the
        /// three statements run as one batch without separators.
        /// </summary>
        public async Task DeleteDocumentTypeProperty(DocumentTypeProperty documentTypeProperty)
        {
            var sql = @"
                DELETE FROM t_document_translations
                WHERE document_type_property_id = @document_type_property_id

                DELETE FROM t_document_type_values
                WHERE document_type_property_id = @document_type_property_id

                DELETE FROM t_document_types_properties WHERE id = @document_type_property_id
            ";

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    sqlc.Parameters.AddWithValue("@document_type_property_id", documentTypeProperty.Id);
                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Empties t_documents along with their translations and values, then all of t_files.
        /// Translations of groups, types and properties stay, because only those whose document id
        /// belongs to an existing document are removed.
        /// </summary>
        public async Task DeleteAllDocuments()
        {
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                ChangeDatabase(wrapper.Connection);

                // documents
                var sql = @"
                DELETE FROM t_document_translations WHERE document_id 
                    IN (SELECT id FROM t_documents);
                DELETE FROM t_document_type_values WHERE document_id
                    IN (SELECT id FROM t_documents);
                DELETE FROM t_documents";

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    await sqlc.ExecuteNonQueryAsync();
                }

                // files
                sql = @"DELETE FROM t_files";

                using (var sqlc = new SqlCommand(sql, wrapper.Connection))
                {
                    await sqlc.ExecuteNonQueryAsync();
                }
            }
        }

        /// <summary>
        /// Deletes documents whose expiration date is before Upto, with their translations and
        /// values, then removes unreferenced files, and returns the number of documents deleted. It
        /// runs on the caller's connection, which ChangeDatabase switches to the documents database
        /// and leaves switched afterwards. Documents without an expiration date are never removed.
        /// </summary>
        public static async Task<int> DeleteExpiredDocuments(DateTime Upto, SqlConnection conn)
        {
            int deletedDocuments = 0;

            ChangeDatabase(conn);

            var sql = @"
                DELETE FROM t_document_translations WHERE document_id 
                    IN (SELECT id FROM t_documents WHERE expiration_date IS NOT NULL AND expiration_date < @upTo);
                DELETE FROM t_document_type_values WHERE document_id
                    IN (SELECT id FROM t_documents WHERE expiration_date IS NOT NULL AND expiration_date < @upTo);
                DELETE FROM t_documents WHERE expiration_date IS NOT NULL AND expiration_date < @upTo;
                SELECT @@ROWCOUNT;";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                // Expiration dates are stored as UTC, so the bound is converted the same way
                // before the comparison.
                sqlc.Parameters.AddWithValue("@upTo", Upto.ToUniversalTime());

                // The final SELECT reports only the rows removed from t_documents, not those of
                // the translation and value statements.
                deletedDocuments = (int)await sqlc.ExecuteScalarAsync();
            }

            // Sweeps every unreferenced file, including files left by earlier operations, not only
            // those of the documents just deleted.
            sql = @"DELETE files FROM t_files as files WHERE (SELECT COUNT(*) FROM t_documents docs WHERE docs.file_id = files.id) = 0";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                await sqlc.ExecuteNonQueryAsync();
            }

            return deletedDocuments;
        }

        /// <summary>
        /// Same sequence as DeleteExpiredDocuments, but selects by date_created before Upto, so
        /// every document older than the bound goes whatever its expiration date; the returned
        /// count again covers only t_documents rows.
        /// </summary>
        public static async Task<int> DeleteOldDocuments(DateTime Upto, SqlConnection conn)
        {
            int deletedDocuments = 0;

            ChangeDatabase(conn);

            var sql = @"
                DELETE FROM t_document_translations WHERE document_id 
                    IN (SELECT id FROM t_documents WHERE date_created < @upTo);
                DELETE FROM t_document_type_values WHERE document_id
                    IN (SELECT id FROM t_documents WHERE date_created < @upTo);
                DELETE FROM t_documents WHERE date_created < @upTo;
                SELECT @@ROWCOUNT;";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                sqlc.Parameters.AddWithValue("@upTo", Upto.ToUniversalTime());

                deletedDocuments = (int)await sqlc.ExecuteScalarAsync();
            }

            sql = @"DELETE files FROM t_files as files WHERE (SELECT COUNT(*) FROM t_documents docs WHERE docs.file_id = files.id) = 0";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                await sqlc.ExecuteNonQueryAsync();
            }

            return deletedDocuments;
        }

        /// <summary>
        /// Removes every document attached to the driver by ix_driver, with translations and
        /// values, then sweeps unreferenced files; a document that also has a vehicle or group set
        /// is removed too. The caller's connection is left on the documents database.
        /// </summary>
        public static async Task DeleteDocumentsOfDriver(long driverId, SqlConnection conn)
        {
            ChangeDatabase(conn);

            var sql = @"
                DELETE FROM t_document_translations WHERE document_id 
                    IN (SELECT id FROM t_documents WHERE ix_driver = @driverId);
                DELETE FROM t_document_type_values WHERE document_id
                    IN (SELECT id FROM t_documents WHERE ix_driver = @driverId);
                DELETE FROM t_documents WHERE ix_driver = @driverId";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                sqlc.Parameters.AddWithValue("@driverId", driverId);

                await sqlc.ExecuteNonQueryAsync();
            }

            sql = @"DELETE files FROM t_files as files WHERE (SELECT COUNT(*) FROM t_documents docs WHERE docs.file_id = files.id) = 0";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Vehicle counterpart of DeleteDocumentsOfDriver, selecting on ix_vehicle.
        /// </summary>
        public static async Task DeleteDocumentsOfVehicle(long vehicleId, SqlConnection conn)
        {
            ChangeDatabase(conn);

            var sql = @"
                DELETE FROM t_document_translations WHERE document_id 
                    IN (SELECT id FROM t_documents WHERE ix_vehicle = @vehicleId);
                DELETE FROM t_document_type_values WHERE document_id
                    IN (SELECT id FROM t_documents WHERE ix_vehicle = @vehicleId);
                DELETE FROM t_documents WHERE ix_vehicle = @vehicleId";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                sqlc.Parameters.AddWithValue("@vehicleId", vehicleId);

                await sqlc.ExecuteNonQueryAsync();
            }

            sql = @"DELETE files FROM t_files as files WHERE (SELECT COUNT(*) FROM t_documents docs WHERE docs.file_id = files.id) = 0";

            using (var sqlc = new SqlCommand(sql, conn))
            {
                await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Inserts the default groups, types and properties that are missing and leaves existing
        /// rows untouched, so it can run repeatedly. A given connection is used instead of the
        /// wrapper's, though the wrapper is still created, and in both cases the connection is
        /// switched to the documents database. fromDbUprade leaves out the restriction columns of
        /// groups, the internal columns of types and the internal, read-only and sorting columns of
        /// properties.
        /// </summary>
        public async Task RestoreDefaults(SqlConnection connection = null, bool fromDbUprade = false)
        {
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                var conn = connection == null ? wrapper.Connection : connection;
                ChangeDatabase(conn);

                var sql = "";

                foreach (var group in defaultDocumentGroups)
                {
                    // Groups get database-assigned ids, so an existing default is recognised by
                    // name and color; a default group renamed in the database is inserted again on
                    // the next run.
                    sql = @"
                        IF (SELECT id FROM t_document_groups
                            WHERE name = @name
                                AND color = @color) IS NULL
                        BEGIN
                            INSERT INTO t_document_groups
                            (
                                name
                                , color
                                , for_drivers
                                , for_vehicles
                                , for_groups
                                " + (fromDbUprade ? "" : @"
                                , restrict_documents_type_id
                                , restrict_documents_type
                                , only_system_documents") + @"
                                
                            )
                            VALUES
                            (
                                @name
                                , @color
                                , @for_drivers
                                , @for_vehicles
                                , @for_groups
                                " + (fromDbUprade ? "" : @"
                                , @restrict_documents_type_id
                                , @restrict_documents_type
                                , @only_system_documents") + @"
                            )
                        END
                    ";

                    using (var sqlc = new SqlCommand(sql, conn))
                    {
                        sqlc.Parameters.AddWithValue("@name", group.Name);
                        sqlc.Parameters.AddWithValue("@color", group.ColorString);
                        sqlc.Parameters.AddWithValue("@for_drivers", group.ForDrivers);
                        sqlc.Parameters.AddWithValue("@for_vehicles", group.ForVehicles);
                        sqlc.Parameters.AddWithValue("@for_groups", group.ForGroups);
                        sqlc.Parameters.AddWithNullableValue("@restrict_documents_type_id", group.OnlyAllowDocumentsWithTypeId);
                        sqlc.Parameters.AddWithValue("@restrict_documents_type", group.OnlyAllowDocumentsWithType);
                        sqlc.Parameters.AddWithValue("@only_system_documents", group.OnlyAllowSystemDocuments);

                        await sqlc.ExecuteNonQueryAsync();
                    }
                }

                foreach (var documentType in defaultDocumentTypes)
                {
                    // Types are recognised by their fixed Id; the positional INSERT has five or
                    // seven values in the column order of t_document_types.
                    sql = @"
                        IF (SELECT id FROM t_document_types
                            WHERE id = @id) IS NULL
                        BEGIN
                            INSERT INTO t_document_types
                            VALUES
                            (
                                @id
                                , @name
                                , @for_drivers
                                , @for_vehicles
                                , @for_groups
                                " + (fromDbUprade ? "" : @"
                                , @is_internal
                                , @internal_type") + @"
                            )
                        END
                    ";

                    using (var sqlc = new SqlCommand(sql, conn))
                    {
                        sqlc.Parameters.AddWithValue("@id", documentType.Id);
                        sqlc.Parameters.AddWithValue("@name", documentType.Name);
                        sqlc.Parameters.AddWithValue("@for_drivers", documentType.ForDrivers);
                        sqlc.Parameters.AddWithValue("@for_vehicles", documentType.ForVehicles);
                        sqlc.Parameters.AddWithValue("@for_groups", documentType.ForGroups);
                        sqlc.Parameters.AddWithValue("@is_internal", documentType.IsInternal);
                        sqlc.Parameters.AddWithValue("@internal_type", documentType.InternalType);
                        await sqlc.ExecuteNonQueryAsync();
                    }
                }

                // Properties are recognised by fixed Id as well; they come after the types so each
                // property's DocumentTypeId already has its type row.
                foreach (var documentTypeProperty in defaultDocumentTypeProperties)
                {
                    sql = @"
                        IF (SELECT id FROM t_document_types_properties
                            WHERE id = @id) IS NULL
                        BEGIN
                            INSERT INTO t_document_types_properties
                            VALUES
                            (
                                @id
                                , @name
                                , @type
                                , @document_type_id
                                " + (fromDbUprade ? "" : @"
                                , @is_internal
                                , @is_readonly
                                , @internal_type
                                , @sorting") + @"
                            )
                        END
                    ";

                    using (var sqlc = new SqlCommand(sql, conn))
                    {
                        sqlc.Parameters.AddWithValue("@id", documentTypeProperty.Id);
                        sqlc.Parameters.AddWithValue("@name", documentTypeProperty.Name);
                        sqlc.Parameters.AddWithValue("@type", documentTypeProperty.Type);
                        sqlc.Parameters.AddWithValue("@document_type_id", documentTypeProperty.DocumentTypeId);
                        sqlc.Parameters.AddWithValue("@is_internal", documentTypeProperty.IsInternal);
                        sqlc.Parameters.AddWithValue("@is_readonly", documentTypeProperty.IsReadOnly);
                        sqlc.Parameters.AddWithValue("@internal_type", documentTypeProperty.InternalPropertyType);
                        sqlc.Parameters.AddWithValue("@sorting", documentTypeProperty.Order);

                        await sqlc.ExecuteNonQueryAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to a CryptIO built from the password; DecryptFile does the reverse with the
        /// same password. The storage methods here do not call either and write FileData as given.
        /// </summary>
        public static byte[] EncryptFile(byte[] file, string password)
        {
            var cryptIo = new CryptIO(password);
            return cryptIo.EncryptBytes(file);
        }

        public static byte[] DecryptFile(byte[] encryptedFile, string password)
        {
            var cryptIo = new CryptIO(password);
            return cryptIo.DecryptBytes(encryptedFile);
        }

        /// <summary>
        /// Raw deflate at the fastest level. ToArray is read after the DeflateStream is disposed,
        /// because disposal writes the final block; a MemoryStream still returns its contents after
        /// being closed.
        /// </summary>
        public static byte[] Compress(byte[] data)
        {
            var output = new MemoryStream();
            using (var dstream = new DeflateStream(output, CompressionLevel.Fastest))
            {
                dstream.Write(data, 0, data.Length);
            }

            return output.ToArray();
        }

        /// <summary>
        /// Inverse of Compress; the input must be raw deflate data as Compress writes it, otherwise
        /// DeflateStream throws InvalidDataException.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            var input = new MemoryStream(data);
            var output = new MemoryStream();
            using (var dstream = new DeflateStream(input, CompressionMode.Decompress))
            {
                dstream.CopyTo(output);
            }

            return output.ToArray();
        }

        #region Getting data from DB
        /// <summary>
        /// Builds a Document from a row of LoadDocumentsWithInternalTypes, including file metadata
        /// from the t_files_ aliases. Stored UTC dates come back as local time; FileData and
        /// DocumentTypeValues are left unset here.
        /// </summary>
        internal static Document CreateDocument(SqlDataReader reader)
        {
            return new Document
            {
                Id = reader.GetFieldValue<Guid>("id"),
                DocumentGroupId = reader.GetFieldValue<long?>("document_group_id"),
                Name = reader.GetFieldValue<string>("name"),
                IxDriver = reader.GetFieldValue<long?>("ix_driver"),
                IxVehicle = reader.GetFieldValue<long?>("ix_vehicle"),
                IxGroup = reader.GetFieldValue<long?>("ix_group"),
                AccessMask = reader.GetFieldValue<long?>("min_access_mask"),
                UploadedBy = reader.GetFieldValue<long>("uploaded_by"),
                DateCreated = reader.GetFieldValue<DateTime>("date_created").ToLocalTime(),
                ExpirationDate = reader.GetFieldValue<DateTime?>("expiration_date")?.ToLocalTime(),
                Tags = reader.GetFieldValue<string>("tags"),
                DocumentTypeId = reader.GetFieldValue<Guid?>("document_type_id"),
                File = new DocumentFile
                {
                    Id = reader.GetFieldValue<Guid>("file_id"),
                    DateCreated = reader.GetFieldValue<DateTime>("t_files_date_created").ToLocalTime(),
                    Sha256Hash = reader.GetFieldValue<string>("t_files_hash"),
                    IsPreviewable = reader.GetFieldValue<bool>("t_files_is_previewable"),
                    IsEncrypted = reader.GetFieldValue<bool>("t_files_is_encrypted"),
                },
                IsInternal = reader.GetFieldValue<bool>("is_internal"),
                InternalType = reader.GetFieldValue<DocumentInternalType>("internal_type")
            };
        }

        /// <summary>
        /// Reads a value row in either of two shapes, unprefixed columns from
        /// LoadDocumentTypesValues or t_document_type_values_ aliases from LoadDocuments, chosen by
        /// which int_value column exists. Both DateTimeValue and DateValue come from the single
        /// datetime_value column.
        /// </summary>
        internal static DocumentTypeValue CreateDocumentTypeValue(SqlDataReader reader)
        {
            var columns = reader.GetColumnList();
            var documentTypeValue = new DocumentTypeValue();

            if (columns.Contains("int_value"))
            {
                documentTypeValue.IntValue = reader.GetFieldValue<int?>("int_value");
                documentTypeValue.BoolValue = reader.GetFieldValue<bool?>("bool_value");
                documentTypeValue.StringValue = reader.GetFieldValue<string>("string_value");
                // DateTimeValue is converted to local time, while DateValue takes the stored date
                // part unconverted, matching AddDocumentPropertyValue, which writes DateTime as
                // UTC and Date without conversion.
                documentTypeValue.DateTimeValue = reader.GetFieldValue<DateTime?>("datetime_value")?.ToLocalTime();
                documentTypeValue.DateValue = reader.GetFieldValue<DateTime?>("datetime_value")?.Date;
                documentTypeValue.DoubleValue = reader.GetFieldValue<double?>("double_value");
            }
            else if (columns.Contains("t_document_type_values_int_value"))
            {
                documentTypeValue.IntValue = reader.GetFieldValue<int?>("t_document_type_values_int_value");
                documentTypeValue.BoolValue = reader.GetFieldValue<bool?>("t_document_type_values_bool_value");
                documentTypeValue.StringValue = reader.GetFieldValue<string>("t_document_type_values_string_value");
                documentTypeValue.DateTimeValue = reader.GetFieldValue<DateTime?>("t_document_type_values_datetime_value")?.ToLocalTime();
                documentTypeValue.DateValue = reader.GetFieldValue<DateTime?>("t_document_type_values_datetime_value")?.Date;
                documentTypeValue.DoubleValue = reader.GetFieldValue<double?>("t_document_type_values_double_value");
            }

            // SerializedValue is set only when a value column is present; the LoadDocuments query
            // selects none, so it stays unset there.
            if (columns.Contains("value"))
                documentTypeValue.SerializedValue = reader.GetFieldValue<string>("value");
            else if (columns.Contains("t_document_type_values_value"))
                documentTypeValue.SerializedValue = reader.GetFieldValue<string>("t_document_type_values_value");

            // In the LoadDocuments shape the document id is the row's id column, the document's
            // own key.
            if (columns.Contains("document_id"))
                documentTypeValue.DocumentId = reader.GetFieldValue<Guid>("document_id");
            else
                documentTypeValue.DocumentId = reader.GetFieldValue<Guid>("id");

            if (columns.Contains("document_type_property_id"))
                documentTypeValue.DocumentTypePropertyId = reader.GetFieldValue<Guid>("document_type_property_id");
            else
                documentTypeValue.DocumentTypePropertyId = reader.GetFieldValue<Guid>("t_document_type_values_document_type_property_id");

            // The property type comes from p.type in LoadDocumentTypesValues or from the subquery
            // alias in LoadDocuments.
            if (columns.Contains("type"))
                documentTypeValue.Type = (DocumentPropertyType)reader.GetFieldValue<int>("type");
            else
                documentTypeValue.Type = (DocumentPropertyType)reader.GetFieldValue<int>("t_document_types_properties_type");

            return documentTypeValue;
        }

        /// <summary>
        /// Count is the visible-document count from the subquery in LoadGroups, so only rows of
        /// that query fit this reader.
        /// </summary>
        internal static DocumentGroup CreateDocumentGroup(SqlDataReader reader)
        {
            return new DocumentGroup
            {
                Id = reader.GetFieldValue<long>("id"),
                Name = reader.GetFieldValue<string>("name"),
                ColorString = reader.GetFieldValue<string>("color"),
                ForDrivers = reader.GetFieldValue<bool>("for_drivers"),
                ForVehicles = reader.GetFieldValue<bool>("for_vehicles"),
                ForGroups = reader.GetFieldValue<bool>("for_groups"),
                OnlyAllowDocumentsWithTypeId = reader.GetFieldValue<Guid?>("restrict_documents_type_id"),
                OnlyAllowDocumentsWithType = reader.GetFieldValue<bool>("restrict_documents_type"),
                OnlyAllowSystemDocuments = reader.GetFieldValue<bool>("only_system_documents"),
                DocumentsCount = reader.GetFieldValue<int>("Count"),
            };
        }

        /// <summary>
        /// Internal fields are read only when their column exists, which is not the case for
        /// LoadDocumentTypes with oldDb.
        /// </summary>
        internal static DocumentType CreateDocumentType(SqlDataReader reader)
        {
            var type = new DocumentType
            {
                Id = reader.GetFieldValue<Guid>("t_document_types_id"),
                Name = reader.GetFieldValue<string>("t_document_types_name"),
                ForDrivers = reader.GetFieldValue<bool>("t_document_types_for_drivers"),
                ForVehicles = reader.GetFieldValue<bool>("t_document_types_for_vehicles"),
                ForGroups = reader.GetFieldValue<bool>("t_document_types_for_groups")
            };

            if (reader.GetColumnList().Contains("t_document_types_is_internal"))
            {
                type.IsInternal = reader.GetFieldValue<bool>("t_document_types_is_internal");
                type.InternalType = reader.GetFieldValue<DocumentInternalType>("t_document_types_internal_type");
            }

            return type;
        }

        /// <summary>
        /// Same column check for properties; in the oldDb shape Order, IsReadOnly and the internal
        /// fields keep their defaults.
        /// </summary>
        internal static DocumentTypeProperty CreateDocumentTypeProperty(SqlDataReader reader)
        {
            var type = new DocumentTypeProperty
            {
                Id = reader.GetFieldValue<Guid>("t_document_types_properties_id"),
                Name = reader.GetFieldValue<string>("t_document_types_properties_name"),
                Type = (DocumentPropertyType)reader.GetFieldValue<int>("t_document_types_properties_type"),
                DocumentTypeId = reader.GetFieldValue<Guid>("t_document_types_properties_document_type_id"),
            };

            var columnNames = reader.GetColumnList();
            if (columnNames.Contains("t_document_types_properties_is_internal"))
            {
                type.IsInternal = reader.GetFieldValue<bool>("t_document_types_properties_is_internal");
                type.IsReadOnly = reader.GetFieldValue<bool>("t_document_types_properties_is_readonly");
                type.InternalPropertyType = reader.GetFieldValue<DocumentInternalPropertyType>("t_document_types_properties_internal_type");
                type.Order = reader.GetFieldValue<int>("t_document_types_properties_sorting");
            }

            return type;
        }

        /// <summary>
        /// Maps a SELECT * row of t_document_translations; owner ids stay null where the row has
        /// none.
        /// </summary>
        internal static DocumentTranslation CreateDocumentTranslation(SqlDataReader reader)
        {
            return new DocumentTranslation
            {
                Id = reader.GetFieldValue<long>("id"),
                Lang = reader.GetFieldValue<string>("lang"),
                Value = reader.GetFieldValue<string>("value"),
                DocumentGroupId = reader.GetFieldValue<long?>("document_group_id"),
                DocumentTypeId = reader.GetFieldValue<Guid?>("document_type_id"),
                DocumentTypePropertyId = reader.GetFieldValue<Guid?>("document_type_property_id"),
                DocumentId = reader.GetFieldValue<Guid?>("document_id")
            };
        }
        #endregion

        /// <summary>
        /// Maps an entity type to its column in t_documents, used both as column name and, prefixed
        /// with @, as parameter name. null gives null, and any value other than Driver, Vehicle or
        /// Group throws ArgumentOutOfRangeException.
        /// </summary>
        private static string EntityTypeToColumnName(EntityType? type)
        {
            if (type == null)
                return null;

            switch (type)
            {
                case EntityType.Driver:
                    return "ix_driver";
                case EntityType.Vehicle:
                    return "ix_vehicle";
                case EntityType.Group:
                    return "ix_group";
            }

            throw new ArgumentOutOfRangeException(nameof(type));
        }

        /// <summary>
        /// Reads the Initial Catalog from the connection's own connection string and switches to
        /// the documents database derived from it. Example: "abc" becomes "abc_documents", while a
        /// catalog already ending in "_documents" is used unchanged. SqlConnection.ChangeDatabase
        /// requires the connection to be open.
        /// </summary>
        private static void ChangeDatabase(SqlConnection conn)
        {
            var builder = new SqlConnectionStringBuilder(conn.ConnectionString);
            var currentCatalog = builder.InitialCatalog;
            if (!currentCatalog.EndsWith(DocumentDbSuffix))
            {
                currentCatalog += DocumentDbSuffix;
            }

            conn.ChangeDatabase(currentCatalog);
        }
    }
}
