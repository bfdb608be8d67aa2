/*
 * Pairs two optional counts, of infringements and past-due tasks; either may be null.
 */
namespace GaltaFen.DataContract.Job
{
    public struct ItemsCount
    {
        public int? Infringements { get; set; }
        public int? PastDueTasks { get; set; }
    }
}
