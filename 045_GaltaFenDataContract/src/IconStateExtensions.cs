/*
 * Adds a Visible() test to IconState for shorter checks.
 */
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract
{
    public static class IconStateExtensions
    {
        /// <summary>
        /// True only for IconState.Visible; Hidden and Unknown both give false.
        /// </summary>
        public static bool Visible(this IconState state)
        {
            return (state == IconState.Visible);
        }
    }
}
