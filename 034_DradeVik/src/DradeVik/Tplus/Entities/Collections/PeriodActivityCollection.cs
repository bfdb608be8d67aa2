using System.Collections.Generic;

namespace DradeVik.Tplus.Entities.Collections
{
    /// <summary> The usage periods of a driver or vehicle, by start.</summary>
    public class PeriodActivityCollection : List<PeriodActivity>
    {
        public PeriodActivityCollection()
        {
        }

        public PeriodActivityCollection(IEnumerable<PeriodActivity> periods) : base(periods)
        {
        }

        /// <summary>
        /// Sorts by odometer: start reading, then end reading, then start time, so periods with the
        /// same readings keep a fixed order (Sort orders by start).
        /// </summary>
        public void SortKm()
        {
            Sort((x, y) =>
            {
                int ret = x.KmAnfang.CompareTo(y.KmAnfang);
                if (ret == 0)
                    ret = x.KmEnde.CompareTo(y.KmEnde);
                if (ret == 0)
                    ret = x.CompareTo(y);
                return ret;
            });
        }

        /// <summary> The period at index, or null outside the collection.</summary>
        public PeriodActivity Get(int index)
        {
            return index >= 0 && index < Count ? this[index] : null;
        }
    }
}
