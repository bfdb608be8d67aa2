/*
 * Request parameters for day graphics. They extend DriverVehicleParams with a duration filter, an
 * id list, an end day, a colour map and demo settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class GraphicsParams : CommonProperties.DriverVehicleParams
    {
        [DataMember]
        public GraphicDurationTypeFilters DurationType { get; set; }

        [DataMember]
        public IEnumerable<int> Ids { get; set; }

        [DataMember]
        public DateTime UptoDay { get; set; }

        [DataMember]
        public List<int> ColorMap { get; set; }
        
        public override string ToString()
        {
            // Uses members inherited from DriverVehicleParams, and OfDay prints as a short date.
            return string.Format("Id:{0} {1:d} User:{2} ({3})", DriverVehicle, OfDay, UserId, TypeofObject);
        }

        /// <summary>
        /// IsDemo and DemoDateRangePeriod lack DataMember, so they are dropped when the object is
        /// sent through DataContractSerializer.
        /// </summary>
        public bool IsDemo { get; set; }
        public int DemoDateRangePeriod { get; set; }
    }
}
