/*
 * Deep object comparison for tests, built on KellermanSoftware CompareNetObjects. GetTplusConfig
 * builds the shared settings, DeepCompare and DeepDiff run CompareLogic with them, and
 * VerboseResult renders the differences as an indented tree of property paths. Depending on
 * LogMode, that report can be written to a file and opened. DeepDiff returns how many differences
 * were found, capped by MaxDifferences.
 */
using KellermanSoftware.CompareNetObjects;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.IO;
// NET Framework v4.6 is required

namespace DradeVik.Tplus.Utils.KellermannCompareNetObjects
{
    /// <summary>
    /// Members carrying this marker are skipped by comparison because GetTplusConfig registers it
    /// in AttributesToIgnore.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class CompareIgnoreAttribute : Attribute
    {
        public CompareIgnoreAttribute()
        {

        }
    }

    public class CompareNetObjects
    {
        internal static KellermanSoftware.CompareNetObjects.ComparisonConfig GetTplusConfig()
        {
            ComparisonConfig cmpCfg = new ComparisonConfig();
            // Nested structs are followed at most five levels deep.
            cmpCfg.MaxStructDepth = 5;
            // Ignore collection order on everything
            cmpCfg.IgnoreCollectionOrder = true;
            
            // Match collection items on spec
            cmpCfg.CollectionMatchingSpec = new Dictionary<Type, IEnumerable<string>>();
            // Collection items of types implementing IPrimaryKeyString are paired by their
            // PrimaryKeyString value rather than by position, which goes together with
            // IgnoreCollectionOrder.
            cmpCfg.CollectionMatchingSpec.Add(typeof(IPrimaryKeyString), new[] { "PrimaryKeyString" });

            cmpCfg.AttributesToIgnore.Add(typeof(CompareIgnoreAttribute));
            cmpCfg.MembersToIgnore.Add("Actuator.CurrentIdentification");
            cmpCfg.MembersToIgnore.Add("EventsCollection.Index");
            return cmpCfg;
        }

       /// <summary>
       /// The values are bits that combine; Both is 3. VerboseResult also sets ShowAlways
       /// internally when ShowIfDiffs meets a comparison with differences.
       /// </summary>
       [Flags]
        public enum LogMode
        {
            None = 0,
            LogAppend = 1,
            ShowIfDiffs = 2,
            ShowAlways = 4,
            // Appended to the log file and shown when there are differences (015's reference round-trip checks).
            Both = LogAppend | ShowIfDiffs
        }

        /// <summary>
        /// Each path is split at "]." so every indexed step becomes a level. A level is printed
        /// only where it differs from the previous difference's path, and once one level differs,
        /// all deeper levels are printed too. After "A[1].B[2].C", the path "A[1].B[3].C" skips
        /// "A[1", prints "B[3" at one tab and "C" at two tabs, and puts the value line at three
        /// tabs.
        /// </summary>
        internal static string VerboseResult(KellermanSoftware.CompareNetObjects.ComparisonResult result, string header = null)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("*** CompareNetObjects {0} Compare start ***", DateTime.Now) );
            if (!string.IsNullOrWhiteSpace(header)) sb.AppendLine(header);

            sb.AppendLine(string.Format("\t {0} Differences found", result.Differences.Count));
            List<string> lastPath = new List<string>(10);
            foreach (Difference diff in result.Differences)
            {
                // An empty property name means the compared objects themselves differ, and it is
                // shown as "root".
                var path = (String.IsNullOrWhiteSpace(diff.PropertyName)?"root":diff.PropertyName).Split(new string[] { "]." }, StringSplitOptions.None);
                string tabs ="" ;
                bool hasChanged = false;
                StringBuilder sbPath = new StringBuilder();

                for (int i = 0; i < path.Length; i++)
                {
                    string elm = path[i];
                    string lastElm =  i < lastPath.Count ? lastPath[i] : "";
                    if (hasChanged || lastElm != elm)
                    {
                        hasChanged = true;
                        sbPath.Append(tabs);
                        sbPath.Append(elm);
                        sbPath.AppendLine();
                    }
                    tabs += "\t";
                }

                lastPath.Clear();
                lastPath.AddRange(path);
                sbPath.AppendLine(string.Format("{0}{1} {2} != {3} {4}", tabs, diff.ExpectedName, diff.Object1 ?? "null", diff.ActualName, diff.Object2 ?? "null"));
                sb.Append(sbPath);
            };

            // ExceededDifferences means the comparison stopped at MaxDifferences, so the report
            // ends with "..." to show it is cut short.
            if (result.ExceededDifferences)
            {
                sb.AppendLine("...");
            }

            sb.AppendLine("*** CompareNetObjects Compare end ***");
            sb.AppendLine();
            return sb.ToString();
        }
        /// <summary>
        /// LogAppend is cleared from show first. ShowAlways is then added when ShowIfDiffs is set
        /// and the objects differ, so Both with differences writes logPath plus ".txt" and opens
        /// it. The report string is returned in every case.
        /// </summary>
        internal static string VerboseResult(KellermanSoftware.CompareNetObjects.ComparisonResult result, string logPath, string header = null, LogMode show = LogMode.ShowIfDiffs)
        {
            var sb = VerboseResult(result, header);


            show = show & ~LogMode.LogAppend;
            if ((show & LogMode.ShowIfDiffs) == LogMode.ShowIfDiffs && !result.AreEqual) show = show | LogMode.ShowAlways;
            if (show != LogMode.None)
            {
                // Path.GetTempFileName creates an empty file; the report goes to that name with an
                // extension appended, not into the temp file itself.
                if (logPath == null) logPath = Path.GetTempFileName();
                if ((show & LogMode.LogAppend) == LogMode.LogAppend)
                {
                    File.AppendAllText(logPath+ ".log", sb.ToString());
                }
                if ((show & LogMode.ShowAlways) == LogMode.ShowAlways)
                {
                    File.WriteAllText(logPath + ".txt", sb.ToString());
                    // Opens the written report with whatever program is associated with .txt
                    // files.
                    System.Diagnostics.Process.Start(logPath + ".txt");
                }

            }
            return sb;
        }

        /// <param name="config">If <config>null</config>, GetTplusConfig() will be used as config</param>
        internal static ComparisonResult DeepCompare<T>(T expected, T actual, ComparisonConfig config = null)
        {
            // A null config falls back to the shared settings, which leave MaxDifferences at the
            // library default.
            if (config == null) config = GetTplusConfig();
            
            var CMPLOGIC_1 = new CompareLogic(config);
            return CMPLOGIC_1.Compare(expected, actual);
        }

        /// <summary>
        /// Applies maxDifferences (default 20) to the shared config, so at most that many
        /// differences are counted and reported; the return value is that count, 0 when nothing
        /// differs.
        /// </summary>
        public static int DeepDiff<T>(T expected, T actual, string diffFilePath = null, string header = null, LogMode logMode = LogMode.ShowIfDiffs, int maxDifferences = 20)
        {
            var cfg = GetTplusConfig();
            cfg.MaxDifferences = maxDifferences;
            return DeepDiff<T>(expected, actual, cfg,diffFilePath,header,logMode);
            
        }

        /// <param name="config">If <config>null</config>, GetTplusConfig() will be used as config</param>
        internal static int DeepDiff<T>(T expected, T actual, ComparisonConfig config, string diffFilePath = null, string header = null, LogMode logMode = LogMode.ShowIfDiffs)
        {
            if (config == null) config = GetTplusConfig();

            var CMPLOGIC_1 = new CompareLogic(config);
            ComparisonResult RESULT = CMPLOGIC_1.Compare(expected, actual);

            // The default header embeds the ToString text of both objects, or "null".
            if (header == null)
                header = "\t Comparing actual: " + ((object)actual ?? "null") + " to expected:" + ((object)expected ?? "null");

            // Output verbose information about where the difference was
            VerboseResult(RESULT, diffFilePath, header, logMode);
            return RESULT.Differences.Count;
        }


    }
}
