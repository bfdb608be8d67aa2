/*
 * Carries the driver and group names reported as export progress.
 */
namespace ExportCommons
{
    public class ProgressInfo
    {
        public string DriverName { get; set; }

        public string GroupName { get; set; }
    }
}
