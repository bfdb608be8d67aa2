using System;
using System.Collections.Generic;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Export;

namespace ExportCommons
{
    /// <summary>
    /// Parameters of one export run: date range, filters, display time zone and output file
    /// location.
    /// </summary>
    public class AdvancedExportParameters
    {
        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public bool FilterDriversByEntryDates { get; set; }

        /// <summary>
        /// If not null, timezone value should be used to convert all date and time values from source values to given time zone
        /// </summary>
        public TimeZoneInfo DisplayTimeZoneInfo { get; set; }

        /// <summary>
        /// Supplement base types to include in the export.
        /// </summary>
        public List<SupplementTyp> SupplementBaseTypes { get; set; }

        /// <summary>
        /// Groups to export; DeepLoadGroups controls whether nested groups are included.
        /// </summary>
        public List<EntityFilter> GroupList { get; set; }

        public bool DeepLoadGroups { get; set; }

        public List<EntityFilter> DriverList { get; set; }

        public DriverTimeActivitiesListSettings DriverTimeListSettings { get; set; }
        public DriverTimeActivitiesList.ListMode DriverTimeListMode { get; set; }

        public string ExportFileName { get; set; }
        public string ExportPath { get; set; }
    }
}
