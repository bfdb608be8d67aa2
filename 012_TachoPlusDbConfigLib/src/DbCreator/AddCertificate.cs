/*
 * Registers the .cer files from a Keys folder with SQL Server as certificates, creates a login
 * from each one that is granted UNSAFE ASSEMBLY, and tests whether the installed assembly's
 * function can be called. AddCertificateIfNeeded asks HasAlreadyCertificates on the database
 * connection and only then calls AddCertificates. AddCertificates writes to master through the sa
 * connection and to the database through the other connection. Both walk the same file list from
 * GetListOfCertificatesToCheck. TestTplusAssembly is independent: it asks ClrAssemblies whether an
 * assembly is installed, then calls a database function and classifies the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using DradeVik.Tplus.Utils;
using Tplus.Server.DbMaintenance;

namespace TachoPlus.DbConfigLib.DbCreator
{
    public static class AddCertificate
    {
        /// <summary>
        /// Result of TestTplusAssembly. Error covers both a failing query that is not error 10314
        /// and a call that returns anything other than "1".
        /// </summary>
        public enum TestTplusAssemblyResult
        {
            Ok,
            NotExist,
            NotAllowed, //wenn weniger Rechte als in 'CREATE ASSEMBLY...WITH PERMISSION_SET = UNSAFE' gewünscht
            Error
        }

        /// <summary>
        /// Returns NotExist without querying when ClrAssemblies reports no installed version.
        /// Otherwise it returns Ok only when the scalar, cast to char(1), equals "1". Exceptions
        /// other than SqlException are not caught and reach the caller.
        /// </summary>
        public static TestTplusAssemblyResult TestTplusAssembly(SqlConnection dbConn)
        {
            const string tSql = "select cast(dbo.f_speed_decode('3;1;MQ==') as char(1))";
            if (!ClrAssemblies.GetCurrentInstalledTplusDllInSqlServer(dbConn).HasValue)
            {
                return TestTplusAssemblyResult.NotExist;
            }
            try
            {
                using (SqlCommand cmd = dbConn.CreateCommand())
                {
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = tSql;
                    var o = (string)cmd.ExecuteScalar();
                    if (o == "1")
                    {
                        return TestTplusAssemblyResult.Ok;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // Error 10314 is mapped to NotAllowed, matching the enum's note; every other SQL
                // error becomes Error.
                if (sqlException.Number == 10314)
                {
                    return TestTplusAssemblyResult.NotAllowed;
                }
                return TestTplusAssemblyResult.Error;
            }
            return TestTplusAssemblyResult.Error;

        }

        /// <summary>
        /// The check runs on the database connection, while AddCertificates also needs the sa
        /// connection for the master part. Ok and NotSupported both leave the server untouched.
        /// </summary>
        public static void AddCertificateIfNeeded(SqlConnection saSqlConnection, SqlConnection sqlConnection)
        {
            if (AddCertificate.HasAlreadyCertificates(sqlConnection) == AddCertificate.CertificateStatus.NotExist)
            {
                AddCertificate.AddCertificates(saSqlConnection, sqlConnection);
            }
        }

        public enum CertificateStatus
        {
            Ok,
            NotExist,
            NotSupported
        }

        /// <summary>
        /// Version gate first: a server older than ClrAssemblies.MINSQLSERVERSUPPORTEDCERTIFICATE
        /// reports NotSupported without any query.
        /// </summary>
        public static CertificateStatus HasAlreadyCertificates(SqlConnection dbConn)
        {
            if (new Version(dbConn.ServerVersion) < ClrAssemblies.MINSQLSERVERSUPPORTEDCERTIFICATE)
            {
                return CertificateStatus.NotSupported;
            }
            // Null means no file has been checked yet. The first certificate found sets Ok, but
            // one missing certificate sets NotExist, and later hits cannot undo it because Ok is
            // only written while status is null. Example: A found, B missing, C found gives Ok,
            // then NotExist, then NotExist.
            var status = null as CertificateStatus?;
            foreach (var cert in GetListOfCertificatesToCheck())
            {
                // The certificate name looked up in sys.certificates is the file name without its
                // .cer extension.
                string certName = Path.GetFileNameWithoutExtension(cert);
                string tSql = "SELECT count(*) FROM sys.certificates where name = @name ";
                using (SqlCommand cmd = dbConn.CreateCommand())
                {
                    cmd.CommandTimeout = 300;
                    cmd.CommandText = tSql;
                    cmd.Parameters.AddWithValue("@name", certName);
                    if ((int)cmd.ExecuteScalar() > 0)
                    {
                        if (status == null)
                        {
                            status = CertificateStatus.Ok;
                        }
                    }
                    else
                    {
                        status = CertificateStatus.NotExist;
                    }
                }
            }
            // No Keys folder or no .cer files leaves status null, which is reported as NotExist.
            if (status == null)
            {
                return CertificateStatus.NotExist;
            }
            return status ?? CertificateStatus.NotExist;
        }

        /// <summary>
        /// Returns how many batches reported a positive ExecuteNonQuery count, up to two per
        /// certificate file; it is not a count of objects created.
        /// </summary>
        public static int AddCertificates(SqlConnection saConn, SqlConnection dbConn)
        {
            //zunächst alte Zertifikate löschen
            string tSql = @"
                    USE [master]
                    if exists (select 1 from sys.server_principals where name = 'tplusAssemblyLoad')
	                    drop login tplusAssemblyLoad;
                    if exists (select 1 from sys.server_principals where name = 'tplus_clr_upload')
	                    drop login tplus_clr_upload;
                    if exists (select 1 from sys.certificates where name = 'DradeVik')
	                    drop certificate DradeVik
                ";
            // Removes the fixed-name logins and certificate in master before re-adding, on the sa
            // connection. The logins are dropped before the certificate.
            ExecuteSqlCmd(saConn, tSql);

            int retVal = 0;
            foreach (var cert in GetListOfCertificatesToCheck())
            {
                string certName = Path.GetFileNameWithoutExtension(cert);

                //now collect the binary content for one certificate
                FileStream fs = File.OpenRead(cert);
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();
                // BitConverter gives "01-AB"; stripping the dashes and prefixing 0x yields the
                // binary literal 0x01AB for CREATE CERTIFICATE.
                string hexString = "0x" + BitConverter.ToString(data).Replace("-", "");

                // In master each step is guarded, so a rerun skips what exists: the certificate,
                // then a login named <cert>_login made from it, then UNSAFE ASSEMBLY for that
                // login. The order matters because the login needs the certificate and the grant
                // needs the login.
                tSql = @"
                        USE [master]
                        if not exists (select 1 from sys.certificates where name = '" + QuoteString(certName) + @"')
                            CREATE CERTIFICATE [" + QuoteName(certName) + @"] from binary = " + hexString + @";

                        if not exists (select 1 from sys.syslogins where name = '" + QuoteString(certName) + @"_login')
	                            CREATE LOGIN [" + QuoteName(certName) + @"_login] FROM CERTIFICATE [" + QuoteName(certName) + @"]

                        if not exists (
		                        SELECT 1 FROM sys.server_principals pr 
		                        INNER JOIN sys.server_permissions pe ON pr.principal_id = pe.grantee_principal_id
		                        WHERE pe.permission_name = 'UNSAFE ASSEMBLY' AND name = '" + QuoteString(certName) + @"_login'
	                        )
                            GRANT UNSAFE ASSEMBLY TO [" + QuoteName(certName) + @"_login]
                ";
                retVal += ExecuteSqlCmd(saConn, tSql) > 0 ? 1 : 0;

                // The same certificate binary is also created inside the target database through
                // dbConn, again only if missing.
                tSql = @"
                        if not exists (select 1 from sys.certificates where name = '" + QuoteString(certName) + @"')
                        begin
                            CREATE CERTIFICATE [" + QuoteName(certName) + @"] from binary = " + hexString + @";
                        end
                    ";
                retVal += ExecuteSqlCmd(dbConn, tSql) > 0 ? 1 : 0;
            }
            return retVal;
        }

        /// <summary>
        /// Reads the .cer files in the Keys folder next to the entry assembly. Files whose names
        /// contain Dradevik_CLR, in any case, are skipped unless the flag is set.
        /// </summary>
        private static List<string> GetListOfCertificatesToCheck(bool includeDradevikCLRCertificate = false)
        {
            List<string> result = new List<string>();
            //check, ob ein Zertifikat vorliegt - zur Sicherheit nochmal außerhalb der Datenbank prüfen
            string keyFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Keys");
            if (Directory.Exists(keyFilePath))
            {
                foreach (var cert in Directory.GetFiles(keyFilePath, "*.cer"))
                {
                    string certName = Path.GetFileNameWithoutExtension(cert);
                    if (includeDradevikCLRCertificate
                        || !certName.Contains("Dradevik_CLR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        result.Add(cert);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Shared runner with a 300 s timeout. The caller picks master-level or database-level work
        /// by the connection it passes.
        /// </summary>
        private static int ExecuteSqlCmd(SqlConnection sqlc, string sql)
        {
            using (SqlCommand cmd = sqlc.CreateCommand())
            {
                cmd.CommandTimeout = 300;
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Escapes text for use inside [ ]: a]b becomes a]]b. Null stays null.
        /// </summary>
        private static string QuoteName(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Escapes text for use inside ' ': it's becomes it''s. Null stays null.
        /// </summary>
        private static string QuoteString(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
