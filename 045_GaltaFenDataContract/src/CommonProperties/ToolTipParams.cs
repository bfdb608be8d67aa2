/*
 * Asks for one tooltip for a driver or vehicle on a day, with a culture string and a switch for
 * day activity only.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class ToolTipParams
    {
        [DataMember]
        public Int64 DriverVehicle { get; set; }

        [DataMember]
        public DateTime OfDay { get; set; }

        [DataMember]
        public DriverVehicle TypeofObject { get; set; }

        [DataMember]
        public Int64 UserId { get; set; }

        [DataMember]
        public string CultureString { get; set; }

        [DataMember]
        public Boolean OnlyDayActivity { get; set; }

        public override string ToString()
        {
            // Formats the date with the current culture's short date, not with CultureString.
            return string.Format("Id:{0} {1} User:{2} ({3})", this.DriverVehicle, this.OfDay.ToString("d"), this.UserId, this.TypeofObject);
        }
    }
}
