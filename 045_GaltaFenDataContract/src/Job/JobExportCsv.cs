/*
 * CSV export job that adds nothing to JobReport and only calls its base constructor.
 */
namespace GaltaFen.DataContract.Job
{
    public class JobExportCsv : JobReport
    {
        public JobExportCsv() : base() { }
    }
}
