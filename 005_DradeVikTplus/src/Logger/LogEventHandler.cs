/*
 * Signature for LogEvent subscribers: the logging object and the entry.
 */
namespace DradeVik.Tplus.Logger
{
    public delegate void LogEventHandler(object sender, LogEventArgs e);
}
