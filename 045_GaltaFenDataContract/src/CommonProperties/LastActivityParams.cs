/*
 * Requests the last activity for a list of driver or vehicle ids. IsDemo and DemoDateRangePeriod
 * lack [DataMember], so they do not cross the contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class LastActivityParams
    {
        [DataMember]
        public List<Int64> ListOfDriverVehicle { get; set; }

        [DataMember]
        public DriverVehicle TypeofObject { get; set; }

        public Boolean IsDemo { get; set; }

        public int DemoDateRangePeriod { get; set; }
    }
}
