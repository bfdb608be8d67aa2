/*
 * Reads and writes the older DAL.config XML layout kept alongside the dbConfig section.
 * ImportFromLegacyDal walks the XML to the instance named TplusMSDE, follows its connectionString
 * attribute to a parameter list and rebuilds a SQL connection string named "Local".
 * ExportToLegacyDal writes a fresh file with the same element names and instance link, so a
 * written file can be read back by the import. Both default to DAL.config beside the entry
 * assembly.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml;

namespace Dradevik.Tplus.CustomConfig
{
    internal static class LegacyDal
    {
        /// <summary>
        /// Uses the entry assembly's directory, or the app domain base directory when there is no
        /// entry assembly, matching CustomConfig.LoadConfig.
        /// </summary>
        private static string DefaultConfigPath(string fileName = "DAL.config")
        {
            var appPath = Path.Combine(Assembly.GetEntryAssembly() == null ? Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) : Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), fileName);
            return appPath;
        }

        internal static ConnectionStringSettings ImportFromLegacyDal(string path = null)
        {
            if (path == null)
            {
                path = DefaultConfigPath("DAL.config");
            }

            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                var doc = new XmlDocument();
                // With no resolver, external resources referenced by the file are not fetched
                // while loading.
                doc.XmlResolver = null;
                doc.Load(path);

                var namespaceManager = new XmlNamespaceManager(doc.NameTable);
                // The databaseSettings element and everything below it sit in this default
                // namespace, so XPath needs a prefix to match them; the two outer elements have no
                // namespace.
                namespaceManager.AddNamespace("em", "http://www.microsoft.com/practices/enterpriselibrary/08-31-2004/data");

                var target = doc.SelectSingleNode("dataConfiguration/xmlSerializerSection/em:enterpriseLibrary.databaseSettings", namespaceManager);

                if (target == null)
                {
                    return null;
                }

                var instance = target.SelectSingleNode("em:instances/em:instance[@name='TplusMSDE']", namespaceManager);

                if (instance == null || instance.Attributes == null)
                {
                    return null;
                }

                // A missing connectionString attribute throws here and ends in the catch,
                // returning null.
                var connectionStringName = instance.Attributes["connectionString"].Value;

                var parametersNode = target.SelectSingleNode("em:connectionStrings/em:connectionString[@name='" + connectionStringName + "']/em:parameters", namespaceManager);
                if (parametersNode == null)
                {
                    return null;
                }

                var importSb = new SqlConnectionStringBuilder();
                var parameterNodes = parametersNode.SelectNodes("em:parameter", namespaceManager);

                if (parameterNodes != null)
                {
                    foreach (XmlNode node in parameterNodes)
                    {
                        // Each parameter is added by keyword, so synonyms such as server,
                        // database, UID and PWD map onto builder properties; an unknown keyword
                        // throws and the whole import returns null.
                        importSb.Add(node.Attributes["name"].Value, node.Attributes["value"].Value);
                    }
                }

                if (importSb.MinPoolSize == 10)
                {
                    //min pool size 10 was a bad idea - so default this to 0
                    importSb.MinPoolSize = 0;
                }

                // The name is fixed, so merging into a config that already holds a different
                // "Local" produces a timestamped copy.
                return new ConnectionStringSettings("Local", importSb.ConnectionString, "System.Data.SqlClient");
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static void ExportToLegacyDal(SqlConnectionStringBuilder sb, string path = null)
        {
            if (path == null)
            {
                path = DefaultConfigPath("DAL.config");
            }

            // Creates the target folder if missing; the file itself is overwritten unconditionally
            // below.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            string securityString;

            // With integrated security no user or password is written; otherwise both are escaped
            // so characters such as & or < keep the XML well formed.
            if (sb.IntegratedSecurity)
            {
                securityString = @"
                            <parameter name=""Integrated Security"" value=""true"" isSensitive=""false"" />
                    ";
            }
            else
            {
                securityString = string.Format(@"
                            <parameter name=""Integrated Security"" value=""false"" isSensitive=""false"" />
                            <parameter name=""UID"" value=""{0}"" isSensitive=""false"" />
                            <parameter name=""PWD"" value=""{1}"" isSensitive=""false"" />
                    ", SecurityElement.Escape(sb.UserID), SecurityElement.Escape(sb.Password));
            }

            // Only server, database and credentials come from the builder; timeout, pool sizes and
            // pooling are fixed, so other settings of the connection string are not exported.
            string xmlContent = string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                <dataConfiguration>
                    <xmlSerializerSection type=""Microsoft.Practices.EnterpriseLibrary.Data.Configuration.DatabaseSettings, Microsoft.Practices.EnterpriseLibrary.Data, Version=1.1.0.0, Culture=neutral, PublicKeyToken=8a8ea7dbd08da787"">
                    <enterpriseLibrary.databaseSettings xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" defaultInstance=""TplusMSDE"" xmlns=""http://www.microsoft.com/practices/enterpriselibrary/08-31-2004/data"">
                        <databaseTypes>
                        <databaseType name=""Sql Server"" type=""Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase, Microsoft.Practices.EnterpriseLibrary.Data, Version=1.1.0.0, Culture=neutral, PublicKeyToken=8a8ea7dbd08da787"" />
                        </databaseTypes>
                        <instances>
                        <instance name=""TplusMSDE"" type=""Sql Server"" connectionString=""Tplus_MSDE"" />
                        </instances>
                        <connectionStrings>
                        <connectionString name=""Tplus_MSDE"">
                            <parameters>
                            <parameter name=""server"" value=""{0}"" isSensitive=""false"" />
                            <parameter name=""Connect Timeout"" value=""30"" isSensitive=""false"" />
                            <parameter name=""Max Pool Size"" value=""50"" isSensitive=""false"" />
                            <parameter name=""Min Pool Size"" value=""0"" isSensitive=""false"" />
                            <parameter name=""Pooling"" value=""true"" isSensitive=""false"" />
                            <parameter name=""database"" value=""{1}"" isSensitive=""false"" />
                            {2}
                            </parameters>
                        </connectionString>
                        </connectionStrings>
                    </enterpriseLibrary.databaseSettings>
                    </xmlSerializerSection>
                </dataConfiguration>
            ", SecurityElement.Escape(sb.DataSource), SecurityElement.Escape(sb.InitialCatalog), securityString);

            File.WriteAllText(path, xmlContent);
        }
    }
}
