using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.RestDriveTimeCalculation
{
    /// <summary>
    /// DTO for Rest Drive Time.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RestDriveTimes
    {
        /// <summary>
        /// Driver Id.
        /// </summary>
        [DataMember]
        public long DriverId { get; set; }

        /// <summary>
        /// Reference date.
        /// </summary>
        [DataMember]
        public DateTime ReferenceDate { get; set; }

        /// <summary>
        /// Driver's drive time allowed for the week in minutes.
        /// </summary>
        [DataMember]
        public double CurrentWeekMaxAllowedMinutes { get; set; }

        /// <summary>
        /// Driver's drive time done so far or planned for the week in minutes.
        /// </summary>
        [DataMember]
        public double CurrentWeekMinutes { get; set; }
    }
}
