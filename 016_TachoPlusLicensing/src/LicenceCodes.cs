/*
 * Named licence types and option values that the program's panes compare with. Where the code
 * shows which type or value is meant, the member carries it; where no rule is found anywhere,
 * the member names no licence (NoLicenceType), so the check reports "not licensed".
 */
namespace TachoPlus.Licensing
{
    /// <summary>
    /// Option values of the police-control licence (type 99, LicenceUtils.GetOption(99)).
    /// </summary>
    public enum LicenceOptionCodes
    {
        // Option 0 turns on the simplified fine calculation: InfringementPersist passes
        // IsPoliceControlIxvoVia && GetOption(99) == 0 as FinesCalculation's rounding switch.
        PoliceFineCalcSimplified = 0
    }

    /// <summary>
    /// Licence types of terminals, for LicenceUtils.GetOption.
    /// </summary>
    public static class LicenseTerminals
    {
        /// <summary>
        /// Licence types are 0 to 999, so no licence has this type and GetOption gives 0 for it.
        /// </summary>
        public const int NoLicenceType = -1;

        // No licence type for the FIS smart card terminal is known: not licensed.
        public const int FISSmartCard = NoLicenceType;
    }

    /// <summary>
    /// Licence types of features, for LicenceUtils.GetOption.
    /// </summary>
    public static class LicenceFeatures
    {
        // No licence type for the dashboard options is known: not licensed.
        public const int DashboardOptions = LicenseTerminals.NoLicenceType;
    }

    /// <summary>
    /// Option values of the dashboard options licence.
    /// </summary>
    public enum DashboardOptionsLicence
    {
        // What GetOption gives when no valid licence of the type is held.
        None = 0,
        VIEW
    }

    /// <summary>
    /// Licence types of report editions, compared with Licence.LicenceType.
    /// </summary>
    public enum ReportLicenceType
    {
        // The data standard edition: its DSC export (DSCDataset.GetLicenceNumber) takes its
        // licence number from type 18 or 19, and a live type-19 licence hides the hand input,
        // views and download-key buttons of the older main window.
        DataStandard = 19
    }
}
