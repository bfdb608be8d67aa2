/*
 * Reads language rows (three-letter code, id and label) from t_langs and maps each to a Language
 * object, either the whole table or one row picked by id. Each method opens its own connection
 * from the stored connection string, sets a 300-second command timeout, and disposes the
 * connection, command and reader before returning.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Queries
{
    public class LanguageItems
    {
        public readonly string ConnectionString;
        /// <summary>
        /// Command timeout in seconds, applied to both queries.
        /// </summary>
        internal const int Timeout = 300;

        public LanguageItems(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Returns one Language per row, in the order the server sends them, or an empty list when
        /// the table has no rows. code3 and label must come back as strings and id as int, or
        /// GetFieldValue throws.
        /// </summary>
        public List<Language> GetLanguage()
        {
            string sql = "SELECT [code3], [id], [label] FROM [t_langs]";
            List<Language> langs = new List<Language>();
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandTimeout = Timeout;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Language lang = new Language()
                            {
                                LangCode = reader.GetFieldValue<string>("code3"),
                                LangId = reader.GetFieldValue<int>("id"),
                                LangLabel = reader.GetFieldValue<string>("label")
                            };
                            langs.Add(lang);
                        }
                    }
                }
            }
            return langs;
        }


        /// <summary>
        /// When no row matches, this returns a Language with default property values rather than
        /// null. If several rows matched, each read would overwrite the same object, so the last
        /// row would win.
        /// </summary>
        public Language GetLanguageById(long id)
        {
            // The long id is appended as its decimal text, so 7 yields "... where  id = 7".
            string sql = "SELECT [code3], [id], [label] FROM [t_langs] where  id = " + id;
            Language lang = new Language();
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandTimeout = Timeout;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            lang.LangCode = reader.GetFieldValue<string>("code3");
                            lang.LangId = reader.GetFieldValue<int>("id");
                            lang.LangLabel = reader.GetFieldValue<string>("label");
                        }
                    }
                }
            }
            return lang;
        }
    }
}
