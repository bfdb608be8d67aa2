/*
 * Runs the bcp tool through BcpUtil to copy one table to or from a file, building the command line
 * from the ServerAdapter's connection string. Export and Import follow the same path: resolve the
 * three-part table name and the default file name, report progress, build the arguments, run, and
 * keep the measured duration in LastDurationMs.
 */
using System;
using DradeVik.Resources;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading;
using DradeVik.Tplus.Utils;

namespace TachoPlus.DbConfigLib.DbCreator
{
    internal class BcpImportExport
    {
        private readonly Action<string> _progress;
        private readonly ServerAdapter _sa;
        /// <summary>
        /// Handed to every BcpUtil.ExecuteBcp call.
        /// </summary>
        private CancellationToken _ct;

        /// <summary>
        /// -1 until a transfer has run; afterwards it holds the duration BcpUtil reported for the
        /// latest Export or Import.
        /// </summary>
        internal long LastDurationMs { get; set; }

        internal BcpImportExport(ServerAdapter sa, Action<string> progress, CancellationToken ct)
        {
            _sa = sa;
            // Checked up front because BcpArgs parses this string for the server name and
            // credentials.
            if (string.IsNullOrEmpty(_sa.ConnectionString))
            {
                throw new Exception(string.Format("ServerAdapter.ConnectionString needs to be initialized"));
            }
            _progress = progress;
            _ct = ct;
            LastDurationMs = -1;
        }

        internal int Export(string table, string file = null, string formatFile = null)
        {
            string fullTableName = FullTableName(table);
            string fullFileName = FullFileName(file, table);
            _progress(TextResources.GetText(6723, "BCP export aus {0} in File {1}", new object[] { fullTableName, Path.GetFullPath(fullFileName) }));
            long durationMs;
            // The return code from BcpUtil is passed back unchanged.
            int returnCode = BcpUtil.ExecuteBcp(BcpArgs(true, fullTableName, fullFileName, formatFile), _progress, _ct, out durationMs);
            LastDurationMs = durationMs;
            return returnCode;
        }

        internal int Import(string table, string file = null, string formatFile = null)
        {
            string fullTableName = FullTableName(table);
            string fullFileName = FullFileName(file, table);
            _progress(TextResources.GetText(6724, "BCP import aus file {0} in {1}", new object[]{ Path.GetFullPath(fullFileName), fullTableName }));
            long durationMs;
            int returnCode = BcpUtil.ExecuteBcp(BcpArgs(false, fullTableName, fullFileName, formatFile), _progress, _ct, out durationMs);
            LastDurationMs = durationMs;
            return returnCode;
        }

        private void p_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            _progress("bcp: " + e.Data);
        }

        private string FullTableName(string table)
        {
            // Builds database.schema.table, e.g. Tp.dbo.t_x, with the schema taken from
            // SchemaNameOf.
            return string.Format("{0}.{1}.{2}", _sa.Connection.Database, _sa.SchemaNameOf(table), table);
        }

        private string FullFileName(string file, string table)
        {
            if (file != null)
            {
                return file;
            }
            // The default file is <server>_<database>_<table>.bcp, relative to the current
            // directory, as GetFullPath in the progress message shows.
            return string.Format("{0}_{1}_{2}.bcp", _sa.Servername, _sa.Connection.Database, table);
        }


        private string BcpArgs(bool export, string fullTableName, string fullFileName, string formatFile)
        {
            string f = "";
            if (formatFile != null)
            {
                // A missing format file throws before bcp is started.
                if (!File.Exists(formatFile))
                {
                    throw new Exception(string.Format("Necessary format file {0} does not exist", formatFile));
                }
                f = string.Format(" -f \"{0}\"", formatFile);
            }

            SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(_sa.ConnectionString);
            string s = string.Format("-S \"{0}\"", scsb.DataSource);
            if (scsb.IntegratedSecurity)
            {
                s += " -T";
            }
            else
            {
                s += string.Format(" -U {0} -P {1} ", QuoteArgument(scsb.UserID), QuoteArgument(scsb.Password));
            }

            // Example: an export of Tp.dbo.t_x with integrated security gives "Tp.dbo.t_x" out
            // "srv_Tp_t_x.bcp"  -S "srv" -T -b 10000 -h "TABLOCK". That means batches of 10000
            // rows with a table lock hint.
            return string.Format("\"{0}\" {1} \"{2}\" {3} {4} -b 10000 -h \"TABLOCK\"",
                fullTableName,
                export ? "out" : "in",
                fullFileName,
                f,
                s);
        }

        /// <summary>
        /// Quotes by the Windows command-line rules. Backslashes are doubled only before a quote or
        /// the closing quote, and an inner quote gets one extra backslash. Example: a\"b becomes
        /// "a\\\"b", x\ becomes "x\\", and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                sb.Append(c);
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2).Append('"');
            return sb.ToString();
        }
    }
}
