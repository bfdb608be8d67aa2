/*
 * Holds the service's driver list, read from its items field.
 */
using System.Collections.Generic;

namespace Telematics.TachoShare.Model
{
    public class DriversList
    {
        public IList<DriverRest> items
        {
            get;
            set;
        }
    }
}
