using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract.Export;
using DradeVik.Tplus.Entities.Org;
using GaltaFen.DataContract.TachoGroups;

namespace ExportCommons
{
    /// <summary>
    /// Shared state for one export run: configured columns, compiled expressions, and the data of
    /// the current driver and of the current period within that driver.
    /// </summary>
    public class ProcessHelper
    {
        public ProcessHelper()
        {
            // All collections start empty rather than null, so callers can add to them without
            // null checks; only the per-driver lists are nulled later.
            ResultTable = new DataTable();
            ProcessColumnList = new List<ExportConfigurationColumn>();
            ProcessRowList = new List<ExportConfigurationColumn>();
            PeriodDriverTimeActivitiesList = new List<DriverTimeActivities>();
            PeriodDriverSupplementList = new List<DriverSupplement>();
            PeriodDriverDayActivityExtendedList = new List<DriverDayActivityExtendedViewRow>();
            PeriodVehiclesDrivenByDriver = new List<DriverVehicleDay>();
            // No event row is attached until a period sets one; ResetPeriodLists sets it back to
            // null.
            RowEventExport = null;
            SkipRowFunc = null;
            ColumnPostSumExpressionsDict = new Dictionary<ExportConfigurationColumn, ExpressionHelper>();
            ColumnIsLineToBeProcessedExpressionsDict = new Dictionary<ExportConfigurationColumn, ExpressionHelper>();
            ColumnPostCalculationScriptDict = new Dictionary<ExportConfigurationColumn, Func<string, string>>();
            ListOfSupplementBaseTypeIdsToLoad = new List<int>();
            ListOfUsedDataSources = new List<AdvancedExportDataSourceType>();
        }

        /// <summary>
        /// Final processed data table, that we are to write into a file
        /// </summary>
        public DataTable ResultTable { get; set; }

        /// <summary>
        /// Starts empty; filled with supplement base type ids to load.
        /// </summary>
        public List<int> ListOfSupplementBaseTypeIdsToLoad { get; set; }

        /// <summary>
        /// Holds list of all different data sources, that are mentioned in used export configuration
        /// </summary>
        public List<AdvancedExportDataSourceType> ListOfUsedDataSources { get; set; }

        /// <summary>
        /// Adds unique data source that should be loaded, based on export configuration
        /// </summary>
        /// <param name="sourceType"></param>
        public void AddDataSourceToLoad(AdvancedExportDataSourceType sourceType)
        {
            // Keeps the list free of duplicates, so adding the same source from many columns
            // leaves only one entry.
            if (!ListOfUsedDataSources.Contains(sourceType))
            {
                ListOfUsedDataSources.Add(sourceType);
            }
        }

        /// <summary>
        /// Returns true if we have to load some data used by <paramref name="sourceType"/>
        /// Returns false if there is no such column, wich will then use this type
        /// </summary>
        /// <param name="sourceType"></param>
        public bool NeedsToLoadDataSource(AdvancedExportDataSourceType sourceType)
        {
            return ListOfUsedDataSources.Contains(sourceType);
        }

        /// <summary>
        /// The list of columns that we are about to process
        /// </summary>
        public List<ExportConfigurationColumn> ProcessColumnList { get; set; }

        /// <summary>
        /// The list of groups that we are about to process
        /// </summary>
        public List<ExportConfigurationColumn> ProcessRowList { get; set; }

        /// <summary>
        /// Progress information
        /// </summary>
        public IProgress<ProgressInfo> Progress { get; set; }

        /// <summary>
        /// Cancellation token
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Conditional funcion on current DataRow, that skips current iteration
        /// </summary>
        public Func<DataRow, bool> SkipRowFunc { get; set; }

        /// <summary>
        /// Post sum expressions for each column that has defined it
        /// </summary>
        public Dictionary<ExportConfigurationColumn, ExpressionHelper> ColumnPostSumExpressionsDict { get; set; }

        /// <summary>
        /// Post IsLineProceed function expressions for each column that has defined it
        /// </summary>
        public Dictionary<ExportConfigurationColumn, ExpressionHelper> ColumnIsLineToBeProcessedExpressionsDict { get; set; }

        /// <summary>
        /// Post calculation script expressions for each column that has defined it
        /// </summary>
        public Dictionary<ExportConfigurationColumn, Func<string, string>> ColumnPostCalculationScriptDict { get; set; }

        /// <summary>
        /// Current driver
        /// </summary>
        public Driver Driver { get; set; }

        /// <summary>
        /// Current driver complete tachograph activities list
        /// </summary>
        public List<DriverTimeActivities> DriverTimeActivitiesList { get; set; }

        /// <summary>
        /// Current driver complete tachograph supplements list
        /// </summary>
        public List<DriverSupplement> DriverSupplementList { get; set; }

        /// <summary>
        /// Current driver complete driver day extended list
        /// </summary>
        public List<DriverDayActivityExtendedViewRow> DriverDayActivityExtendedList { get; set; }

        /// <summary>
        /// Current driver complete vehicles driven by driver list
        /// </summary>
        public List<DriverVehicleDay> VehiclesDrivenByDriver { get; set; }

        /// <summary>
        /// Current driver events list
        /// </summary>
        public List<EventExport> DriverEvents { get; set; }

        /// <summary>
        /// Current driver period tachograph activities list
        /// </summary>
        public List<DriverTimeActivities> PeriodDriverTimeActivitiesList { get; set; }

        /// <summary>
        /// Current driver period tachograph supplements list
        /// </summary>
        public List<DriverSupplement> PeriodDriverSupplementList { get; set; }

        /// <summary>
        /// Current driver period driver day extended list
        /// </summary>
        public List<DriverDayActivityExtendedViewRow> PeriodDriverDayActivityExtendedList { get; set; }

        /// <summary>
        /// Current driver period vehicles driven by driver list
        /// </summary>
        public List<DriverVehicleDay> PeriodVehiclesDrivenByDriver { get; set; }

        /// <summary>
        /// Event for the row being built; it belongs to the current period and is cleared with the
        /// period lists.
        /// </summary>
        public EventExport RowEventExport { get; set; }

        /// <summary>
        /// Reset all values of period data at the beginning of a new period
        /// </summary>
        public void ResetPeriodLists()
        {
            // Null-conditional because the setters allow these lists to be replaced with null. The
            // lists are cleared in place, so a reference held elsewhere also sees them empty.
            PeriodDriverTimeActivitiesList?.Clear();
            PeriodDriverSupplementList?.Clear();
            PeriodDriverDayActivityExtendedList?.Clear();
            PeriodVehiclesDrivenByDriver?.Clear();
            RowEventExport = null;
        }

        /// <summary>
        /// Reset all values of driver data at the beginning of processing of a driver
        /// </summary>
        public void ResetDriverData()
        {
            // Nulled rather than cleared, so a driver whose data is not loaded shows null instead
            // of the previous driver's lists. The period lists are not touched here.
            Driver = null;
            DriverTimeActivitiesList = null;
            DriverSupplementList = null;
            DriverDayActivityExtendedList = null;
            VehiclesDrivenByDriver = null;
            DriverEvents = null;
        }
    }
}
