/*
 * Holds one day row together with the rule table fetched for a driver on a given date. The
 * constructor fetches that table once from the day row, picking either the driver's own rules or
 * the shared ones, and the two properties only hand back what it stored.
 */
using System;

namespace DradeVik.Tplus.Tima
{
    /// <summary>
    /// <para>
    /// Documentación de TimaDriverDayRoules.
    /// </para>
    /// </summary>
    /// <CreationDate>15/11/2006 16:07:32</CreationDate>
    public class TimaDriverDayRoules
    {
        /// <summary>
        /// <para>Dia.</para>
        /// </summary>
        private DradeVik.Tplus.Data.TimadayRow _day;

        /// <summary>
        /// <para>Roules.</para>
        /// </summary>
        private DradeVik.Tplus.Data.TimaDriverDayRoulesTbl _roules;

        /// <summary>
        /// Both properties return the references set in the constructor, with no further lookup.
        /// </summary>
        internal DradeVik.Tplus.Data.TimadayRow Day
        {
            get
            {
                return this._day;
            }
        }

        internal DradeVik.Tplus.Data.TimaDriverDayRoulesTbl Roules
        {
            get
            {
                return this._roules;
            }
        }

        /// <CreationDate>15/11/2006 16:07:32</CreationDate>
        internal TimaDriverDayRoules(DradeVik.Tplus.Data.TimadayRow day, long idDriver, DateTime dayDate, bool hasRuleException)
        {
            this._day = day;
            // Only a driver with a rule exception is looked up by its own id; otherwise idDriver
            // goes unused and the lookup uses -1.
            if (hasRuleException)
            {
                this._roules = this._day.RetreiveTimaDriverDayRoules(idDriver, dayDate);
            }
            else
            {
                this._roules = this._day.RetreiveTimaDriverDayRoules(-1, dayDate);    //  recupera datos de la regla general
            }
        }
    }
}
