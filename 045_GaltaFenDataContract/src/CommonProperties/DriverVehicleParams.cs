/*
 * Identifies one driver or vehicle on one day for a given user in a request.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class DriverVehicleParams
    {
        [DataMember]
        public Int64 DriverVehicle { get; set; }

        [DataMember]
        public DateTime OfDay { get; set; }

        [DataMember]
        public DriverVehicle TypeofObject { get; set; }

        [DataMember]
        public Int64 UserId { get; set; }


        public override string ToString()
        {
            // Gives a log line such as Id:42, the short date, User:7, then the object type in
            // parentheses.
            return string.Format("Id:{0} {1:d} User:{2} ({3})", this.DriverVehicle, this.OfDay, this.UserId, this.TypeofObject);
        }
    }
}
