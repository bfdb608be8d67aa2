/*
 * Holds the service's vehicle list under items.
 */
using System.Collections.Generic;

namespace Telematics.TachoShare.Model
{
    public class VehiclesList
    {
        public IList<VehicleRest> items
        {
            get;
            set;
        }
    }
}
