/*
 * Both methods format the message and discard it, so nothing is written. A malformed format string
 * still throws FormatException.
 */
namespace FleetboardSoap
{
    public static class ServiceLog
    {

        public static void LogStart(string service, string operation, string format, params object[] args)
        {
            if (string.Format(format, args) == ""){}
        }

        public static void LogEnd(string service, string operation, string format, params object[] args)
        {
            string.Format(format, args);
        }
    }
}
