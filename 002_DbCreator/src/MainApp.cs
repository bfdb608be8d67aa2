/*
 * Command-line entry point that either prints help, installs an add-on, checks and grants the
 * UNSAFE ASSEMBLY permission, or creates and prepares a database. Main first builds the user
 * connection from -conn, -init_db_name and -integrated, then derives an administrator connection
 * from it; both builders are passed to every later step. Database preparation always runs in this
 * order: optional CreateDb (only with -init), the certificate check, then DbObjectCreator. Results
 * leave the program through Environment.ExitCode, which Main returns. Any exception from the
 * non-help, non-addon branch is written to stderr and turns into exit code 1.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using TachoPlus.DbConfigLib;
using TachoPlus.DbConfigLib.DbTmaps;
using TachoPlus.DbConfigLib.DbCreator;
using TachoPlus.DbConfigLib.DbCreator.Version2._9._10;
using DradeVik.Tplus.Application;
using DradeVik.Tplus;
using Tplus.Server.DbMaintenance;
using Dradevik.Tplus.CustomConfig;

public class MainApp
{
    public MainApp()
    {
    }

    /// <summary>
    /// Each branch reports through Environment.ExitCode, and Main returns that value. Branches that
    /// never set it, such as help or a successful database run, exit with its default of 0.
    /// </summary>
    [STAThread]
    public static int Main(string[] args)
	{
        Arguments cmdArgs = new Arguments(args);
        // Help wins over every other argument, so nothing else runs when -help is present.
        if (cmdArgs["help"] != null)
        {
            PrintHelp();
        }
        else if (TachoPlus.DbConfigLib.DbTmaps.InstallAddon.IsInstallAddonArgumentPresent(cmdArgs))
        {
            // Special case , installing module from the -src parameter
            Environment.ExitCode = TachoPlus.DbConfigLib.DbTmaps.InstallAddon.Install(cmdArgs);
        }
        else
        {

            try
            {
                string connectionString = cmdArgs["conn"];
                // A bare -conn flag arrives as "true" and counts the same as an absent one, so
                // both use the configured default connection string.
                if ((connectionString == null) ||
                    (connectionString == "true"))
                {
                    connectionString = CustomConfig.DefaultDbConnectionString;
                }
                SqlConnectionStringBuilder connStringBuilder = new SqlConnectionStringBuilder(connectionString);

                string dbName = cmdArgs["init_db_name"];
                // The catalog is only overridden when -init_db_name carries a value; a bare flag
                // leaves the catalog from the connection string.
                if ((dbName != null) &&
                    (dbName != "true"))
                {
                    connStringBuilder.InitialCatalog = dbName;
                }

                string integratedLogin = cmdArgs["integrated"];
                if (integratedLogin != null)
                {
                    if (integratedLogin == "true")
                    {
                        integratedLogin = Environment.UserDomainName + "\\" + Environment.UserName;
                    }
                    connStringBuilder.IntegratedSecurity = true;
                    // UserID is kept even under integrated security, because
                    // CheckAndAddUnsafeAssemblyIfNeeded reads it to name the login whose
                    // permission is checked.
                    connStringBuilder.UserID = integratedLogin;
                    connStringBuilder.Remove("Password");
                }

                // Built only after the user builder is final, so it receives the catalog and login
                // changes made above.
                SqlConnectionStringBuilder saConnectionStringBuilder = BuildSaConnection(connStringBuilder, cmdArgs);

                if (cmdArgs["checkAndFixUnsafeAssembly"] != null)
                {
                    // A quick open of the user connection. Any nonzero code becomes the exit code,
                    // and the permission step is skipped.
                    int testResult = TestConnectionString(connStringBuilder.ConnectionString, true);//quick simple test
                    if (testResult != 0)
                    {
                        Environment.ExitCode = testResult;
                        return Environment.ExitCode; //test failed
                    }
                    // Exit codes here: 0 means nothing was needed or the grant path ran, 101 means
                    // the admin login failed, and 100, 1000 or 1 are other failures.
                    Environment.ExitCode = CheckAndAddUnsafeAssemblyIfNeeded(connStringBuilder, saConnectionStringBuilder);
                }
                else
                {
                    DatabaseCreationAndObjects(connStringBuilder, saConnectionStringBuilder, cmdArgs);
                }
            }
            catch (Exception ex)
            {
                Console.Error.Write(ex.Message + Environment.NewLine);
                Console.Error.Write(ex.StackTrace);
                Console.Error.Flush();

                // Error occurred.
                Environment.ExitCode = 1;
            }
        }

        return Environment.ExitCode;
	}

    /// <summary>
    /// Returns 0 when Open succeeds. A SqlException maps to 100 for a negative error number, 110
    /// for 18456 and 1000 for anything else; any other exception gives 1. The connection is
    /// disposed immediately, so this only proves it can be opened.
    /// </summary>
    private static int TestConnectionString(String connectionString, bool outputErrorToConsole)
    {
        int errorInTest = 0;
        try
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                 connection.Open();
            }
        }catch(SqlException sqlEx)
        {
            if (sqlEx.Number < 0) { errorInTest = 100; }
            else if (sqlEx.Number == 18456) { errorInTest = 110; }
            else { errorInTest = 1000; }

            if (outputErrorToConsole) { Console.WriteLine(String.Format("SqlError nr: {0}, {1} \n {2}", sqlEx.Number, sqlEx.Message, sqlEx.StackTrace)); }
        }
        catch (Exception ex)
        {
            errorInTest = 1;
            if (outputErrorToConsole) { Console.WriteLine(ex.Message + " \n " + ex.StackTrace); }
        }
        return errorInTest;
    }

    /// <summary>
    /// Returns 0 when the permission is already present, not required, or the grant was attempted
    /// after a successful admin test. Admin test codes are passed through, except 110, which
    /// becomes 101. A SqlException anywhere gives 1000, and any other exception gives 1.
    /// </summary>
    private static int CheckAndAddUnsafeAssemblyIfNeeded(SqlConnectionStringBuilder connectionStringbuilder, SqlConnectionStringBuilder saConnectionStringBuilder) {

        int  result = 0;
        SqlException newUnsafeAssemblyPermissionEx = null;
        try
        {
            bool requiredUnsafeAssembly;
            // The first user connection asks the server which version of the server-side assembly
            // it supports, and whether that version needs the unsafe permission.
            using (SqlConnection connection = new SqlConnection(connectionStringbuilder.ConnectionString))
            {
                connection.Open();
                var verTplusDll = ClrAssemblies.GetTplusServerDllVersionSupportedInSqlServer(connection);
                requiredUnsafeAssembly = ClrAssemblies.DoesAssemblyRequiredUnsafePermission(verTplusDll);
            }
            if (requiredUnsafeAssembly)
            {
                SqlConnectionStringBuilder connectionStringBuilderInUse = new SqlConnectionStringBuilder(connectionStringbuilder.ConnectionString);
                string usernameOfConnectionStringPassedOrDefault = connectionStringBuilderInUse.UserID; //original userID to check assembly permission
                
                //Check assembly permissions
                bool hasUnsafeAssemblyPermission;
                using (SqlConnection connection = new SqlConnection(connectionStringbuilder.ConnectionString))
                {
                    connection.Open();
                    hasUnsafeAssemblyPermission = ClrAssemblies.UserHasUnsafeAssemblyPermission(usernameOfConnectionStringPassedOrDefault, connection);
                }
                if (hasUnsafeAssemblyPermission)
                {
                    Console.WriteLine("User " + usernameOfConnectionStringPassedOrDefault + " already has 'UNSAFE ASSEMBLY' permission");
                    
                    //nothing to do;
                }
                else {
                    Console.WriteLine("Permission 'UNSAFE ASSEMBLY' for user: " + usernameOfConnectionStringPassedOrDefault + " is missing, will be given now:");
                    
                    Console.Write("testing admin connection string for UserID " + saConnectionStringBuilder.UserID + " ...");
                    // The admin connection is tested before it is used, so a bad admin login
                    // produces an exit code rather than an exception.
                    int testAdminConnectionResult = TestConnectionString(saConnectionStringBuilder.ConnectionString, true);
                    if (testAdminConnectionResult == 0)
                    {
                        Console.WriteLine("Success");
                        using (SqlConnection connection = new SqlConnection(saConnectionStringBuilder.ConnectionString))
                        {
                            connection.Open();
                            if (ClrAssemblies.GiveUserUnsafeAssemblyPermission(usernameOfConnectionStringPassedOrDefault, connection, out newUnsafeAssemblyPermissionEx))
                            {
                                Console.WriteLine("Permission 'UNSAFE ASSEMBLY' given successfully");
                                //success
                            }
                            else {
                                Console.WriteLine("Error giving permission 'UNSAFE ASSEMBLY' . Error : " + newUnsafeAssemblyPermissionEx.Message + ", \n " + newUnsafeAssemblyPermissionEx.StackTrace);
                                 //fail!
                            }
                        }

                    }
                    else if (testAdminConnectionResult == 110)
                    {
                        result = 101;
                    }
                    else {
                        result = testAdminConnectionResult;
                    }
                }
            }
            else {
                Console.WriteLine("Permission 'UNSAFE ASSEMBLY' not required for the current SQL SERVER ");
                //nothing to do
            }
        }
        catch (SqlException sqlEx)
        {
            result = 1000;
            Console.WriteLine(String.Format("SqlError nr: {0}, {1} \n {2}", sqlEx.Number, sqlEx.Message, sqlEx.StackTrace));
        }
        catch (Exception ex)
        {
            result = 1;
            Console.WriteLine(ex.Message + " " + ex.StackTrace);
        }
        return result;
    }

    /// <summary>
    /// Runs with the user connection first and the admin connection only where needed. Exceptions
    /// are not caught here and reach Main's catch, giving exit code 1.
    /// </summary>
    public static void DatabaseCreationAndObjects(SqlConnectionStringBuilder connectionStringbuilder, SqlConnectionStringBuilder saConnectionStringBuilder, Arguments cmdArgs)
    {
        Console.WriteLine("Create database at " + connectionStringbuilder.DataSource);
        Console.WriteLine("Database name " + connectionStringbuilder.InitialCatalog);

        if (cmdArgs["init"] != null)
        {
            CreateDb(connectionStringbuilder, saConnectionStringBuilder, cmdArgs);
        }


        // This runs even without -init, so an existing database also gets certificates when they
        // are reported missing.
        CheckAndAddCertificateIfNeeded(connectionStringbuilder, saConnectionStringBuilder);

        DbObjectCreator objCreator = new DbObjectCreator(connectionStringbuilder.ConnectionString, saConnectionStringBuilder.ConnectionString);
        objCreator.CreateDbOjects();
    }

    /// <summary>
    /// The admin connection is opened only when HasAlreadyCertificates reports NotExist. The user
    /// connection stays open while AddCertificates uses both connections.
    /// </summary>
    public static void CheckAndAddCertificateIfNeeded(SqlConnectionStringBuilder connStringBuilder, SqlConnectionStringBuilder saConnectionStringBuilder)
    {
        using (SqlConnection connection = new SqlConnection(connStringBuilder.ConnectionString))
        {
            connection.Open();
            if (AddCertificate.HasAlreadyCertificates(connection) == AddCertificate.CertificateStatus.NotExist)
            {
                using (SqlConnection saconnection = new SqlConnection(saConnectionStringBuilder.ConnectionString))
                {
                    saconnection.Open();
                    AddCertificate.AddCertificates(saconnection, connection);
                }
            }
        }
    }


    /// <summary>
    /// With -sa_integrated, the uid and password arguments are ignored and null is passed for both.
    /// Bare -sa_uid or -sa_pwd flags also pass null, leaving the defaults to DbAccessHelper.
    /// </summary>
    static private SqlConnectionStringBuilder BuildSaConnection(SqlConnectionStringBuilder connStringBuilder, Arguments cmdArgs) 
    {
        string  s, saUid = null, saPassword = null;
        
        // Read again from cmdArgs when calling DbAccessHelper; both reads give the same value.
        bool saIntegratedSecurity = cmdArgs["sa_integrated"] != null ;

        if (saIntegratedSecurity == false)
        {
            s = cmdArgs["sa_uid"];
            if ((s != null) &&
                (s != "true"))
            {
                saUid = s;
            }

            s = cmdArgs["sa_pwd"];
            if ((s != null) &&
                (s != "true"))
            {
                saPassword = s;
            }
        }
        return  DbAccessHelper.BuildSaConnection(connStringBuilder.ConnectionString, 
            (cmdArgs["sa_integrated"] != null),
            saUid, 
            saPassword);

    }
    
    static private void CreateDb(SqlConnectionStringBuilder connStringBuilder, SqlConnectionStringBuilder saConnStringBuilder, Arguments cmdArgs)
    {
        int dbSize = 0;
        string s = cmdArgs["init_size"];
        // For example, -init_size:2000 gives 2000. An absent flag, a bare flag or -init_size:abc
        // gives 500. A failed TryParse leaves 0 in dbSize, which is overwritten here.
        if ((s == null) ||
            (s == "true") ||
            (Int32.TryParse(s, out dbSize) == false))
        {
            dbSize = 500;
        }


        string workdir;

        // Directory precedence is: a valued -init_dir, then -use_sqlserver_dir (null workdir),
        // then a Data folder under the application base directory.
        if ((cmdArgs["init_dir"] != null) &&
            (cmdArgs["init_dir"] != "true"))
        {
            workdir = cmdArgs["init_dir"];
        }
        else {
            if (cmdArgs["use_sqlserver_dir"] != null)
            {
                workdir = null;
            }
            else {
                workdir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            }

        }

        using (SqlConnection saConnection = new SqlConnection(saConnStringBuilder.ConnectionString))
        {
            saConnection.Open();

            DatabaseCreator creator = new DatabaseCreator(saConnection, connStringBuilder, saConnStringBuilder.ConnectionString);

            creator.CreateBlankDatabase(workdir, dbSize);
            creator.CreateUser("dbo");

            // After the blank database and user are created, certificates are added through this
            // path. The later CheckAndAddCertificateIfNeeded in DatabaseCreationAndObjects acts
            // only if they are still reported missing.
            using (SqlConnection connection = new SqlConnection(connStringBuilder.ConnectionString))
            {
                connection.Open();
                AddCertificate.AddCertificateIfNeeded(saConnection, connection);
            }
        }
    }

    static private void PrintHelp()
    {
        // The add-on installer's own help text is appended, so both command sets appear in one
        // listing.
        Console.WriteLine(@"  - Prepare Database for Use with TachoPlus
                - Addon installer for TachoPlus.
                - Check db user for unsafe assembly
 arguments:
        Common database connection arguments
 [-conn:sss]  sss = Database connection string, default from CustomConfig()
 [-integrated:sss] sss = domainName\\login_name, create integrated login for window user
 [-sa_integrated] integrated login for admin (takes precedence over sauid/sapwd)
 [-sa_uid:sss] sss = admin user id, default = sa
 [-sa_pwd:sss] sss = admin password default = <default admin password>

 [-checkAndFixUnsafeAssembly]    = Check and add UNSAFE ASSEMBLY permission to db user (if sa_uid and sa_pwd not given will use default) 

        For database creation 
 [-init] also create database
 [-init_db_name] override dbName from DAL
 [-init_size[:nnn]] nnn = new db initial size in MB, default 500Mb
 [-init_dir:ppp] path to the database mdf and ldf files 
 [-use_sqlserver_dir]  will use default sqlserver data and log paths (init_dir as preference)
 
" + TachoPlus.DbConfigLib.DbTmaps.InstallAddon.GetHelpText() + @"
");


    }

}
