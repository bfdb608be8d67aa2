/*
 * Wraps one Configuration and exposes its dbConfig section as named SQL Server connection strings,
 * one marked current, plus a geo-support database name. Every property reads through
 * CustomConfig.DbConfig, so edits stay in the in-memory Configuration until Save writes them; Save
 * without a path also rewrites the legacy DAL.config from the current connection. Adds go through
 * the two MergeConnection overloads, which keep names unique and decide when the current name
 * moves.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace Dradevik.Tplus.CustomConfig
{
    public class DbConfig
    {
        private const string DbProviderName = "System.Data.SqlClient";
        private const string DefaultConnectionName = "default";
        /// <summary>
        /// Fallback used only when neither the file nor the legacy import supplies any connection.
        /// </summary>
        private const string DefaultConnectionString = "Data " +
                                                       "Source=(local)" + @"\" +
                                                       "TPLUS;" +
                                                       "Initial Catalog=db_tplus;" +
                                                       "Integrated Security=False;" +
                                                       "Persist Security Info=True;" +
                                                       "User ID=tplus;" +
                                                       "Password=<password>;" +
                                                       "Connect Timeout=30";

        public const string DefaultGeoSupportDatabaseName = "db_tplus_maps";

        private readonly Configuration _config = null;

        internal DbConfig(Configuration config)
        {
            _config = config;
        }

        /// <summary>
        /// Seeding runs only when the section holds no connections: the legacy DAL.config first if
        /// requested, then the built-in default if still empty. Both go through the
        /// CurrentConnection setter, so the added entry becomes current, and the final Save() also
        /// exports to DAL.config.
        /// </summary>
        internal DbConfig(Configuration config, bool initFromLegacyDal)
            : this(config)
        {
            if (Connections.Count < 1)
            {
                if (initFromLegacyDal)
                {
                    CurrentConnection = LegacyDal.ImportFromLegacyDal();
                }

                if (Connections.Count < 1)
                {
                    //check itself has any connection at all
                    CurrentConnection = new ConnectionStringSettings(DefaultConnectionName, DefaultConnectionString, DbProviderName);
                }

                GeoSupportDatabaseName = DefaultGeoSupportDatabaseName;

                Save();
            }
        }

        public ConnectionStringSettings CurrentConnection
        {
            get
            {
                ConnectionStringSettings result = null;
                // Null when no current name is stored or the stored name is no longer in the
                // collection, since the collection indexer yields null for an unknown name.
                var currentConnectionStringName = CustomConfig.DbConfig(_config).CurrentConnectionStringName;

                if (!string.IsNullOrWhiteSpace(currentConnectionStringName))
                {
                    result = Connections[currentConnectionStringName];
                }

                return result;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Adds the value, renamed on a clash, and always makes it current.
                MergeConnection(value, true);
            }
        }

        public ConnectionStringSettingsCollection Connections
        {
            get { return CustomConfig.DbConfig(_config).Connections; }
        }

        public string GeoSupportDatabaseName
        {
            get
            {
                // An empty stored name is replaced by the default in memory, so the getter never
                // returns empty; it persists only on a later Save.
                if (string.IsNullOrEmpty(CustomConfig.DbConfig(_config).GeoSupportDatabaseName))
                {
                    CustomConfig.DbConfig(_config).GeoSupportDatabaseName = DefaultGeoSupportDatabaseName;
                }
                return CustomConfig.DbConfig(_config).GeoSupportDatabaseName;
            }
            set { CustomConfig.DbConfig(_config).GeoSupportDatabaseName = value; }
        }

        /// <summary>
        /// Adds the connection setting.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>Connection Key</returns>
        public string AddCurrentConnection(string name, string connectionString)
        {
            return MergeConnection(new ConnectionStringSettings(name, connectionString, DbProviderName), true);
        }

        /// <summary>
        /// Remove the current connection and sets to the first one
        /// </summary>
        /// <returns>Returns false if no other connections where available</returns>
        public bool DeleteCurrentConnection()
        {
            // With zero or one connection nothing is removed, so this method never empties the
            // collection.
            if (Connections.Count <= 1)
            {
                return false;
            }

            var current = CurrentConnection == null ? null : Connections[CurrentConnection.Name];

            if (current != null)
            {
                Connections.Remove(current);
                // The first remaining entry matches itself exactly in MergeConnection, so only the
                // current name changes. Nothing is saved here.
                CurrentConnection = Connections[0];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Merges the database configuration from the specified file into this one.
        /// </summary>
        /// <param name="path">The path (either DbConfig or DAL.config).</param>
        /// <returns></returns>
        public bool Import(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            // The comparison is exact and case-sensitive. A legacy connection becomes current only
            // if no current name is set, and true is returned even when parsing yields nothing.
            if (Path.GetFileName(path) == "DAL.config")
            {
                var legacyConnection = LegacyDal.ImportFromLegacyDal(path);
                if (legacyConnection != null)
                {
                    MergeConnection(legacyConnection);
                }
            }
            else
            {
                // Each imported connection is merged without moving the current name.
                MergeConnections(CustomConfig.LoadDbConfig(path));
            }

            return true;
        }

        public void Save(string path)
        {
            Save(ConfigurationSaveMode.Full, path);
        }

        public void Save(ConfigurationSaveMode saveMode = ConfigurationSaveMode.Minimal, string path = null)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                _config.Save(saveMode);
            }
            else
            {
                _config.SaveAs(path, saveMode);
            }

            // Only a null path exports to DAL.config; an empty or whitespace path saves in place
            // without exporting. The export reads CurrentConnection, so one must exist.
            if (path == null)
            {
                LegacyDal.ExportToLegacyDal(new SqlConnectionStringBuilder(CurrentConnection.ConnectionString));
            }
        }

        private void MergeConnections(DbConfig importDbConfig)
        {
            foreach (ConnectionStringSettings st in importDbConfig.Connections)
            {
                MergeConnection(Connections, st);
            }
        }

        private string MergeConnection(ConnectionStringSettings importConnection, bool setDefault = false)
        {
            var key = MergeConnection(Connections, importConnection);

            // importConnection.Name may have been renamed by the inner merge, so the stored
            // current name points at the entry actually in the collection.
            if (setDefault || string.IsNullOrWhiteSpace(CustomConfig.DbConfig(_config).CurrentConnectionStringName))
            {
                CustomConfig.DbConfig(_config).CurrentConnectionStringName = importConnection.Name;
            }

            return key;
        }

        private string MergeConnection(ConnectionStringSettingsCollection connections, ConnectionStringSettings importConnection)
        {
            // Example: importing "default" with the same string and provider as the stored
            // "default" adds nothing and returns "default"; with a different string, the passed
            // object is renamed to "default_" plus a sortable local timestamp and added alongside.
            var existing = connections[importConnection.Name];

            if (existing != null)
            {
                //something with the same name exists
                if (existing.ConnectionString == importConnection.ConnectionString
                    && existing.ProviderName == importConnection.ProviderName)
                {
                    //perfect match, nothing too do
                    return importConnection.Name;
                }

                //not a perfect match, we need a new key
                importConnection.Name = importConnection.Name + "_" + DateTime.Now.ToString("s");
            }

            connections.Add(importConnection);

            return importConnection.Name;
        }
    }
}
