using System.Linq;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Builds activity map flag combinations
    /// </summary>
    public static class ActivitiesMapUtils
    {
        /// <summary>
        /// Resolves the activity map flags from the available data.
        /// </summary>
        /// <param name="hasDrive">If true, the activity map will include the Drive flag.</param>
        /// <param name="hasWork">If true, the activity map will include the Work flag.</param>
        /// <param name="hasStandBy">If true, the activity map will include the StandBy flag.</param>
        /// <param name="hasShortPause">If true, the activity map will include the ShortPause flag.</param>
        /// <param name="isOnlyInternalActivity">If true, the activity map will include the IsOnlyInternalActivity flag.</param>
        /// <returns>
        /// The 'or'ed set of flags enabled based on the input settings.
        /// </returns>
        public static ActivityMap GetActivitiesMaps(bool hasDrive, bool hasWork, bool hasStandBy, bool hasShortPause, bool isOnlyInternalActivity)
        {
            // Starts from None, so all flags false returns None.
            var result = ActivityMap.None;

            // Each check only adds its flag and none removes one, so order does not matter; all
            // five true gives the union of all five flags.
            if (hasDrive)
            {
                result |= ActivityMap.Drive;
            }

            if (hasWork)
            {
                result |= ActivityMap.Work;
            }

            if (hasStandBy)
            {
                result |= ActivityMap.Standby;
            }

            if (hasShortPause)
            {
                result |= ActivityMap.ShortPause;
            }

            if (isOnlyInternalActivity)
            {
                result |= ActivityMap.IsOnlyInternalActivity;
            }

            return result;
        }
    }
}
