using System;
using System.Data.SqlClient;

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
    }
}
