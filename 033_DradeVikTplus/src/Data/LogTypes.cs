/*
 * Gives each log entry kind a fixed integer code, with None as zero.
 */
namespace DradeVik.Tplus.Data
{
    public enum LogTypes
    {
        None = 0,
        Print = 1,
        DriverVerify = 2,
        EventComment = 3,
        ReportSendEmail = 4
    }
}
