/*
 * Shape of InstallConfig.json as read and written with JavaScriptSerializer: an optional restore
 * of one backup and an ordered list of statement groups.
 */
namespace TachoPlus.DbConfigLib.DbTmaps
{
    public class InstallConfig
    {
        public string Name { get; set; }

        public int Version { get; set; }

        public RestoreDatabase RestoreDatabase { get; set; }

        public RunSql[] RunSqlStatements { get; set; }
    }


    public class RestoreDatabase
    {
        public int MinSqlServerMajorVersion { get; set; }
        public string DatabaseName { get; set; }
        public string FileName { get; set; }

        public bool DropIfDatabaseExists { get; set; }
    }

    public class RunSql
    {
        /// <summary>
        /// Default used when the JSON omits it; it is passed as the command timeout, in seconds.
        /// </summary>
        public int QueryTimeout { get; set; } = 180;
        public int MinSqlServerMajorVersion { get; set; }
        public string DestinationDatabaseName { get; set; }
        public string[] Sql { get; set; }
        public string[] SqlScriptFile { get; set; }
        public string[] BcpCommand { get; set; }
    }
}
