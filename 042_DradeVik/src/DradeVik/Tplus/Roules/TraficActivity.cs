/*
 * Lists the activity kinds in a nested enum with None first, so None is the default value, inside
 * an otherwise empty class.
 */
namespace DradeVik.Tplus.Roules
{
    public class TraficActivity
    {
        public enum enumActivity
        {
            None,
            Paus,
            Work,
            Drive,
            NoCardPaus,
            NoCardDrive,
            Standby,
            StandbyTeam,
            SimplifiedDrive,
            SimplifiedPause,
            SimplifiedNothing,
            TimeOverlap,
        }
    }
}
