/*
 * A traffic activity that carries an index, a date moved forward to a Sunday, an optional link to
 * an ele activity and an amount derived from its length.
 */
namespace DradeVik.Melrilin.Wrc.Core
{
    using DradeVik.Melrilin.Roules;
    using DradeVik.Melrilin.Wrc.Countries;
    using System;

    public class dTrafficActivity : TraficActivity
    {
        public int _index;
        public DateTime FLC;
        public eleTrafficActivity compensatedWith;
        public InfriCountries.InfriAmount minMaxAmount;

        public dTrafficActivity(TraficActivity.enumActivity activityType, DateTime start, DateTime end, int index, DateTime flc) : base(activityType, start, end)
        {
            this._index = index;
            this.FLC = flc;
            // Steps FLC forward one day at a time until it is a Sunday, keeping its time of day; a
            // Sunday is left unchanged, and a Wednesday becomes the Sunday four days later.
            while (this.FLC.DayOfWeek != DayOfWeek.Sunday)
            {
                this.FLC = this.FLC.AddDays(1.0);
            }
            this.compensatedWith = null;
            this.minMaxAmount = InfriCountries.SetWrAmount((TimeSpan) (end - start), (float) 45f);
        }
    }
}
