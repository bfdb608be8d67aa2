/*
 * Driver record holding a card number, a country code and an ISO date string for the last
 * download.
 */
using NodaTime;
using NodaTime.Text;

namespace Telematics.TachoShare.Model
{
    public class Driver : Entity
    {
        public string cardNumber
        {
            get;
            set;
        }

        public byte countryCode
        {
            get;
            set;
        }

        public string lastDownloadDate
        {
            get;
            set;
        }

        public LocalDate PlusOneDay()
        {
            // A missing or non-ISO date makes .Value throw.
            return LocalDatePattern.Iso.Parse(this.lastDownloadDate).Value.PlusDays(1);
        }
    }
}
