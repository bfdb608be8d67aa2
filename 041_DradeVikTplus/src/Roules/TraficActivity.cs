/*
 * Declares the kinds of traffic activity as a nested enum inside an otherwise empty class.
 */
namespace DradeVik.Tplus.Roules
{
    /// <summary>
    /// Summary description for Class_TraficActivity.
    /// </summary>
    public class TraficActivity
    {
        public enum enumActivity
        {
            None, Paus, Work, Drive, NoCardPaus, NoCardDrive, Standby, StandbyTeam, SimplifiedDrive, SimplifiedPause, SimplifiedNothing, TimeOverlap
        }
        public TraficActivity()
        {
        }
    }
}
