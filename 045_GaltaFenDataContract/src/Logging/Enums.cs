using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Logging
{
    /// <summary>
    /// The values up to 10 match the numeric log types named in the comments and must stay aligned
    /// with them.
    /// </summary>
    public enum LogTypes
    {
        None = 0,
        Print = 1, // LogType = LOG_PRINT  = 1
        DriverVerify = 2,
        EventComment = 3,
        ReportSendEmail = 4,
        LogIn = 5, // LogType = LOG_SETUPACTION = 5

        LogOut = 6, // ? not specific in LordeLor/TPlus

        MasterData = 7, // LogType = LOG_OBJECTACTION = 7
        ApplicationEnd = 8, // LogType = LOG_APPLICATION_END   = 8
        ApplicationStart = 9, // LogType = LOG_APPLICATION_START  = 9 

        FileParse = 10, // LogType = LOG_FILEPARSER = 10

        DBBackup = 11,
        DBRestore = 12,
        DataGraphic = 13,
        Supplements = 14,
        Documents = 15,
        DataExport = 16,
        DBMaintenance = 17,
        Settings = 18,
        Police = 19,
        TIMA = 20,
        // A change to a user account by the user (023's FormLogin: password changed).
        User = 21
    }

    /// <summary>
    /// Implicit values from None = 0; append new actions at the end.
    /// </summary>
    public enum LogAction
    {
        None = 0,
        Read,
        Write,
        Update,
        Delete,
        Move,
        Activate,
        Deactivate,
        Execute,
        Recalc,
        Print,
        Report,
        Manual
    }

    /// <summary>
    /// Ordered by severity, so a minimum level filters by comparison; Off (6) is highest and
    /// disables logging.
    /// </summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }
}
