/*
 * A traffic activity with an index and a used flag that starts false; a dTrafficActivity can point
 * to one through compensatedWith.
 */
namespace DradeVik.Melrilin.Wrc.Core
{
    using DradeVik.Melrilin.Roules;
    using System;

    public class eleTrafficActivity : TraficActivity
    {
        public int _index;
        public bool used;

        public eleTrafficActivity(TraficActivity.enumActivity activityType, DateTime start, DateTime end, int index) : base(activityType, start, end)
        {
            this._index = index;
            this.used = false;
        }
    }
}
