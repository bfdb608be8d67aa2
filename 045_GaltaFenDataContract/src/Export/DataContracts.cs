using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Export
{
    /// <summary>
    /// Stored as a byte; SelectedPeriod is implicitly 2.
    /// </summary>
    public enum ExportConfigurationGroupBy : byte
    {
        NoGrouping = 0,
        Day = 1,
        SelectedPeriod

    }

    /// <summary>
    /// Serialized by name via EnumMember; members are implicitly numbered from 0.
    /// </summary>
    [DataContract]
    [Serializable]
    public enum SpecialColumnValue
    {
        [EnumMember]
        ExportCode,
        [EnumMember]
        TotalValueNumeric,
        [EnumMember]
        DayDate,
        [EnumMember]
        ColumnName,
        [EnumMember]
        HelperName
    }

    /// <summary>
    /// Tells whether a shift is dated by the day it starts or the day it ends, which matters for
    /// shifts crossing midnight.
    /// </summary>
    public enum ShiftDateType : byte
    {
        DateIsStartOfShift,
        DateIsEndOfShift
    }

    /// <summary>
    /// Stored as a byte and numbered implicitly from Undefined = 0; append new sources at the end.
    /// </summary>
    [DataContract]
    [Serializable]
    public enum AdvancedExportDataSourceType : byte
    {
        /// <summary>
        /// No data type selected.
        /// </summary>
        Undefined,

        /// <summary>
        /// Parameters of the export.
        /// </summary>
        Parameters,

        /// <summary>
        /// Driver related information - Not used because driver according to company card is preferred
        /// </summary>
        Driver,

        /// <summary>
        /// DriverTimeActivity
        /// </summary>
        DriverTimeActivities,

        /// <summary>
        /// Driver supplements (absence, work, expenses, etc.)
        /// </summary>
        DriverSupplement,

        /// <summary>
        /// Built-in special value
        /// </summary>
        SpecialValue,

        /// <summary>
        /// Built-in fixed value. For this data source value is specified within the column configuration.
        /// </summary>
        MultipleSources,

        /// <summary>
        /// Detailed Activity data for driver
        /// </summary>
        DriverDayActivityExtended,

        /// <summary>
        /// Vehicles driven by a driver during a specified date range.
        /// </summary>
        VehiclesDrivenByDriver,

        /// <summary>
        /// List of Events for Driver
        /// </summary>
        DriverEvents
    }
}
