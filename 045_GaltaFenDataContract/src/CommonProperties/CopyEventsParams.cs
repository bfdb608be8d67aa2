using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    /// <summary>
    /// Copy event parameter class
    /// </summary>
    [Serializable]
    [DataContract]
    public class CopyEventsParams
    {
        /// <summary>
        /// Vehicle ID
        /// </summary>
        [DataMember]
        public long VehicleId { get; set; }

        /// <summary>
        /// Driver ID
        /// </summary>
        [DataMember]
        public long DriverId { get; set; }

        /// <summary>
        /// Source start date time
        /// </summary>
        [DataMember]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Source end date time
        /// </summary>
        [DataMember]
        public DateTime EndDateTime { get; set; }
    }
}
