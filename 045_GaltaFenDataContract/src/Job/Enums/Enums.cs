/*
 * Enumerations for planned jobs: how often a job repeats, what kind of action or API task it
 * performs, how its result is reported and formatted, and on which weekdays and months it may run.
 * The last two are bit flags, so one value can name several days or months at once.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GaltaFen.DataContract.Job.Enums
{
    #region Enums

    /// <summary>
    /// Stored as Int16; the values run from 0 (Once) to 5 (Every3Weeks).
    /// </summary>
    public enum IntervalType : Int16
    {
        Once = 0,						
        Daily = 1,						
        Weekly = 2,					
        Monthly = 3,					
        TwoWeekly = 4,				
        Every3Weeks = 5	

    }

    public enum TimeFormat
    {
        HoursMin = 0,
        Decimal = 1
    }

    public enum ActionType
    {
        Report = 0,
        Export = 1,
        ApiTask = 2
    }

    /// <summary>
    /// ActionType and JobType also have a member named ApiTask, with the values 2 and 21, so the
    /// name alone does not tell which number is meant.
    /// </summary>
    public enum ApiTask
    {
        Unknown = 0,
        VerifyDriverLimitExceeded = 1,
        VerifyBaseProductPaid = 2,
        VerifyBaseProductExpiration = 3,
        UpgradeDatabase = 4,
        ReparseReferences = 5,
        CustomerDataDelete = 6,
        SendAutoReportSummary = 7
    }

    /// <summary>
    /// Values start at 200, not 0, so default(ActionResultStatus) matches no named member.
    /// </summary>
    public enum ActionResultStatus
    {
        [Description("Report created")]
        Created = 200,

        [Description("Report generated")]
        Generated = 201,

        [Description("Report failed")] // CreateJobReport() in ReportBase.cs returns ActionResultStatus.
        Failed = 204,       // Report failed to generate with non recovering error e.g. that database access was denies

        // A name the tree uses that has no counterpart above: a member of its own (044's JobWrapper: a job with
        // no result after its status-checking time, or one that can't be read).
        STATUS_NO_DOWNLOAD_NO_FAIL = 205
    }

    /// <summary>
    /// Except UrlDownload = 1, the values are spaced in steps of ten, leaving gaps between them.
    /// </summary>
    public enum JobType
    {
        AdHocReport = 0,
        UrlDownload = 1,
        ScheduledReport = 11,
        ApiTask = 21,
        AutoImportReport = 31,
        SimpleFileReport = 41
    }

    public enum Language
    {
        SystemLanguage = 0,
        DriverLanguage = 1
    }

    public enum Grouping
    {
        DrivernameVehiclename = 0,
        Groupname = 1
    }

    public enum Partner
    {
        LordeLor = 0,
        Jallaro = 1
    }
    #endregion

    #region DataContract Enums

    [DataContract]
    [Serializable]
    public enum TriggerType
    {
        [EnumMember]
        timly = 0,
    }

    /// <summary>
    /// Each day owns one bit, from Mo = 1 to So = 64; the combined members are sums of these, e.g.
    /// Weekend = Sa + So = 32 + 64 = 96, Workdays = 1 + 2 + 4 + 8 + 16 = 31 and All = 127.
    /// </summary>
    [Serializable]
    [DataContract]
    [Flags]
    public enum WeekDays
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Mo = 1,

        [EnumMember]
        Di = 2,

        [EnumMember]
        Mi = 4,

        [EnumMember]
        Do = 8,

        [EnumMember]
        Fr = 16,

        [EnumMember]
        Sa = 32,

        [EnumMember]
        So = 64,

        [EnumMember]
        Weekend = 96,

        [EnumMember]
        Workdays = 31,

        [EnumMember]
        All = 127
    }

    /// <summary>
    /// Each month owns one bit, from Jan = 1 to Dez = 2048, so All = 4095 has all twelve low bits
    /// set.
    /// </summary>
    [Serializable]
    [DataContract]
    [Flags]
    public enum Months
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Jan = 1,

        [EnumMember]
        Feb = 2,

        [EnumMember]
        Mär = 4,

        [EnumMember]
        Apr = 8,

        [EnumMember]
        Mai = 16,

        [EnumMember]
        Jun = 32,

        [EnumMember]
        Jul = 64,

        [EnumMember]
        Aug = 128,

        [EnumMember]
        Sep = 256,

        [EnumMember]
        Okt = 512,

        [EnumMember]
        Nov = 1024,

        [EnumMember]
        Dez = 2048,

        [EnumMember]
        All = 4095
    }
    #endregion
}
