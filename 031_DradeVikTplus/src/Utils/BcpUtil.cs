/*
 * Runs the bcp.exe command-line tool as a child process and reports on its progress. ExecuteBcp
 * gets the executable from GetBcpExecutionPath. That method prefers a copy in the "modules" folder
 * beside the application. Otherwise it tries to launch bcp.exe by its bare name, to test whether
 * the system can find it. A failed launch becomes an exception with a German message.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DradeVik.Tplus.Utils
{
    public static class BcpUtil
    {
        private const string BcpFileName = "bcp.exe";
        private const string RelativeLocalBcpPath = "modules";

        /// <summary>
        /// Polls the process every two seconds, reporting a rising counter and checking the token.
        /// Cancellation throws out of the loop, so durationMilis and the exit code are only
        /// produced when bcp finishes.
        /// </summary>
        public static int ExecuteBcp(string arguments, Action<string> progress, CancellationToken ctoken, out long durationMilis)
        {
            var sw = new Stopwatch();
            sw.Start();
            var pro = new Process();
            pro.StartInfo.FileName = GetBcpExecutionPath();
            pro.StartInfo.Arguments = arguments;
            pro.StartInfo.CreateNoWindow = true;
            pro.StartInfo.UseShellExecute = false;
            pro.Start();
            int count = 1;
            while(!pro.HasExited)
            {
                // The wait is capped at 2000 ms, so a run of about five seconds reports "bcp : 1"
                // through "bcp : 3" before the exit message.
                pro.WaitForExit(2000);
                progress("bcp : " + count++);

                ctoken.ThrowIfCancellationRequested();
            }
            progress("bcp exit: " + pro.ExitCode);
            sw.Stop();
            durationMilis = sw.ElapsedMilliseconds;
            progress("bcp duration: " + sw.ElapsedMilliseconds);
            return pro.ExitCode;
        }
        public static string GetBcpExecutionPath()
        {
            string retVal;
            try
            {
                string localBcpPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RelativeLocalBcpPath, BcpFileName);
                if (File.Exists(localBcpPath))
                    retVal = localBcpPath;
                else
                {
                    // This process exists only to test whether Start succeeds for the bare name.
                    // When Windows cannot find bcp.exe, Start throws Win32Exception, and the catch
                    // below turns it into the German error.
                    var pro = new Process
                    {
                        StartInfo =
                        {
                            FileName = BcpFileName,
                            CreateNoWindow = true,
                            UseShellExecute = false
                        }
                    };
                    pro.Start();
                    retVal = BcpFileName;
                }
            }
            catch (Win32Exception)
            {
                throw new Exception("Auf diesem PC wurde das Programm BCP.exe nicht gefunden. BCP.exe wird zusammen mit der SQL Server-Installation oder mit dem neusten TachoPlus-Installationspaket mit installiert.");
            }
            return retVal;
        }
    }
}
