/*
 * Vehicle record with its VIN and its last activity date kept as an ISO string.
 */
using NodaTime;
using NodaTime.Text;

namespace Telematics.TachoShare.Model
{
    public class Vehicle : Entity
    {
        public string vin
        {
            get;
            set;
        }

        public string lastActivityDate
        {
            get;
            set;
        }

        public LocalDate PlusOneDay()
        {
            // Throws through .Value when the date is missing or not ISO.
            return LocalDatePattern.Iso.Parse(this.lastActivityDate).Value.PlusDays(1);
        }
    }
}
