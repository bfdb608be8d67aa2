/*
 * Groups duration-graphic spans with a comment and with the driver or vehicle they describe.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DurationGraphicCollection
    {
        [DataMember]
        public List<DurationGraphic> DurationGraphics { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// TypeofObject uses the DriverVehicle type from CommonProperties, while the long property
        /// that is also named DriverVehicle holds the object's id.
        /// </summary>
        [DataMember]
        public DriverVehicle TypeofObject { get; set; }

        [DataMember]
        public long DriverVehicle { get; set; }
    }
}
