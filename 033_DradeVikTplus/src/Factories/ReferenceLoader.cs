using System;
using System.Data.SqlClient;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Reads of t_references (the stored downloads) by their source.
    /// </summary>
    public static class ReferenceLoader
    {
        /// <summary>
        /// The latest collection time of the downloads already stored for the source (a vehicle's
        /// plate, the references' source_id), leaving out the reference ixReference (the one being
        /// stored); null when there is none.
        /// </summary>
        public static DateTime? GetLastestReferenceCollectionDateTime(byte[] sourceId, long ixReference, SqlConnection connection, SqlTransaction transaction)
        {
            const string sql = @"select max(collection_dtime) from t_references
                                 where source_id = @sourceId and ix_reference <> @ixReference";

            using (var cmd = new SqlCommand(sql, connection, transaction))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@sourceId", sourceId);
                cmd.Parameters.AddWithValue("@ixReference", ixReference);
                return LoaderHelpers.Def<DateTime?>(cmd.ExecuteScalar(), null);
            }
        }
    


        /// <summary>
        /// Upgrader step: whether parts of the download were left out on import (ReferenceData.HasIgnoredData).
        /// </summary>
        public static void UpdateTable1(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'{ReferenceData.HasIgnoredDataColumn}' AND Object_ID = Object_ID(N't_references'))
                    ALTER TABLE t_references ADD {ReferenceData.HasIgnoredDataColumn} bit NOT NULL CONSTRAINT DF_t_references_has_ignored_data DEFAULT (0);
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step: which parts were left out (ReferenceIgnoredData: a node, a day, or the whole
        /// file when both are null, and why); the rows go with their download.
        /// </summary>
        public static void UpdateTable2(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_references_ignored_data') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [t_references_ignored_data](
                        [id] [bigint] IDENTITY(1,1) NOT NULL,
                        [{ReferenceIgnoredData.ReferenceIdColumn}] [bigint] NOT NULL,
                        [{ReferenceIgnoredData.NodeIdColumn}] [int] NULL,
                        [{ReferenceIgnoredData.DayColumn}] [datetime] NULL,
                        [{ReferenceIgnoredData.ErrorTypeColumn}] [int] NOT NULL,
                     CONSTRAINT [PK_t_references_ignored_data] PRIMARY KEY CLUSTERED ([id] ASC)
                    ) ON [PRIMARY];

                    ALTER TABLE [t_references_ignored_data] WITH CHECK ADD CONSTRAINT [FK_t_references_ignored_data_t_references] FOREIGN KEY([{ReferenceIgnoredData.ReferenceIdColumn}])
                    REFERENCES [t_references] ([ix_reference]) ON DELETE CASCADE;
                END;
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step: where the download came from (GaltaFen.DataContract ImportSource, as
        /// t_references_import_info keeps it); null for downloads stored before.
        /// </summary>
        public static void UpdateTableAddImportSource(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'import_source' AND Object_ID = Object_ID(N't_references'))
                    ALTER TABLE t_references ADD import_source int NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step: the card's previous download time (ReferenceData.PreviousDownloadDateTime).
        /// </summary>
        public static void UpdateTable3(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'{ReferenceData.PreviousDownloadDateTimeColumn}' AND Object_ID = Object_ID(N't_references'))
                    ALTER TABLE t_references ADD {ReferenceData.PreviousDownloadDateTimeColumn} datetime NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step: an index for the reads by source (GetLastestReferenceCollectionDateTime and the
        /// source joins of the tree and missing-data queries).
        /// </summary>
        public static void UpdateTable4(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = @"
                IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'ix_t_references_source_id' AND object_id = OBJECT_ID('t_references'))
                    CREATE NONCLUSTERED INDEX [ix_t_references_source_id] ON [t_references] ([source_id]) INCLUDE ([reftype], [collection_dtime]);
            ";
            sqlCmd.ExecuteNonQuery();
        }
}
}
