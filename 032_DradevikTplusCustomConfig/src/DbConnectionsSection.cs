/*
 * Configuration section stored under "dbConfig" holding a connection string collection, the
 * current connection's name and the geo-support database name, each bound by its
 * ConfigurationProperty key.
 */
using System.Configuration;

namespace Dradevik.Tplus.CustomConfig
{
    internal class DbConnectionsSection : ConfigurationSection
    {
        [ConfigurationProperty("ConnectionStrings")]
        private ConnectionStringSettingsCollection ConnectionStringsLocal
        {
            get { return (ConnectionStringSettingsCollection)this["ConnectionStrings"]; }

            set { this["ConnectionStrings"] = value; }
        }

        [ConfigurationProperty("CurrentConnectionStringName")]
        internal string CurrentConnectionStringName
        {
            get { return (string)this["CurrentConnectionStringName"]; }

            set { this["CurrentConnectionStringName"] = value; }
        }

        [ConfigurationProperty("GeoSupportDatabaseName")]
        internal string GeoSupportDatabaseName
        {
            get { return (string)this["GeoSupportDatabaseName"]; }

            set { this["GeoSupportDatabaseName"] = value; }
        }

        /// <summary>
        /// If the stored collection reads null, an empty one is created and stored back, so callers
        /// always get a usable object.
        /// </summary>
        internal ConnectionStringSettingsCollection Connections
        {
            get
            {
                var con = ConnectionStringsLocal;
                if (con == null)
                {
                    con = new ConnectionStringSettingsCollection();
                    ConnectionStringsLocal = con;
                }
                return con;
            }
        }
    }
}
