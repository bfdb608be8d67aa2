/*
 * Combines five booleans into one ActivityMap flags value, OR-ing in one flag for each true
 * argument.
 */
using DradeVik.Tplus;

namespace GaltaFen.DataContract.TachoGroups
{
  public static class ActivitiesMapUtils
  {
    public static ActivityMap GetActivitiesMaps(bool hasDrive, bool hasWork, bool hasStandBy, bool hasShortPause, bool isOnlyInternalActivity)
    {
      // Starting from None means all-false input returns None, while hasDrive and hasWork alone
      // give Drive | Work.
      var activities = ActivityMap.None;

      if (hasDrive) activities |= ActivityMap.Drive;
      if (hasWork) activities |= ActivityMap.Work;
      if (hasStandBy) activities |= ActivityMap.Standby;
      if (hasShortPause) activities |= ActivityMap.ShortPause;
      if (isOnlyInternalActivity) activities |= ActivityMap.IsOnlyInternalActivity;
      return activities;
    }
  }
}
