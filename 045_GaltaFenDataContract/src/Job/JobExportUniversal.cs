/*
 * JobReport subtype that holds the settings for a delimited export: the separator character,
 * minute limits for rest, standby and pause, switches for headers and filtering, a time format
 * code and a column list.
 */
namespace GaltaFen.DataContract.Job
{
    using System;

    /// <summary>
    /// Last Visit daily or monthly universal export file to WebDav
    /// </summary>
    [Serializable]
    public class JobExportUniversal : JobReport
    {
        public char DelimitedChar { get; set; }

        public int MinDailyRestTimeInMinutes { get; set; }

        public int MaxStandbyTime1InMin { get; set; }

        public int MaxPauseAsWorkInMin { get; set; }

        public bool WithHeader { get; set; }

        public bool IgnoreDriverWithoutPersonalId { get; set; }

        public bool ExportDaysWithoutData { get; set; }

        /// <summary>
        /// A plain int here, not the TimeFormat enum that JobReportTPR uses.
        /// </summary>
        public int TimeFormat { get; set; }

        public bool ShiftTimeRelated { get; set; }

        public string ColumnsToExport { get; set; }

        public JobExportUniversal() : base() { }
    }
}
