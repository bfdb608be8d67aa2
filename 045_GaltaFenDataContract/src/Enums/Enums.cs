namespace GaltaFen.DataContract.Enums
{
    /// <summary>
    /// Based on long so Admin (0xFFFFFFFF) fits as a positive value.
    /// </summary>
    public enum TachoUserRole : long
    {
        Undefined = 0,
        /// <summary>
        /// 2149908479 is a bit pattern checked against the same bits as UserRole.access.
        /// </summary>
        AdvancedUser = 2149908479,  // Same bits as in UserRole.access, anything above user
        Admin = 0xFFFFFFFF
    }

    public enum TplusServerDllVersion : int
    {
        TplusSQLServer = 0,                // Use the SQL Server 2014 32-bit version of tplus_server
        TplusSQLServerDotNet4 = 1,          // Use the new 64 bit .NET v4.0.30319 version of tplus_server.
    }

    /// <summary>
    /// Stored as a short; Unknown (0) is the default.
    /// </summary>
    public enum LogType : short
    {
        Unknown = 0,
        Error = 1,
        Warning = 2,
        Info = 3
    }

    /// <summary>
    /// Stored as a short; Unknown (0) is the default.
    /// </summary>
    public enum ServiceType : short
    {
        Unknown = 0,
        JobPlanService = 1,
        NetBoxWeb = 2
    }

}
