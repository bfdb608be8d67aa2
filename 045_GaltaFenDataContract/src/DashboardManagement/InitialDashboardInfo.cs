using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DashboardManagement
{
    /// <summary>
    /// The <see cref="InitialDashboardInfo"/> class is used to hold data about the inital Dashboard
    /// </summary>
    [Serializable]
    [DataContract]
    public class InitialDashboardInfo
    {
        
        /// <summary>
        /// Gets or Sets the Groups
        /// </summary>
        [DataMember]
        public List<GroupTreeView> Groups { get; set; }

        /// <summary>
        /// Gets or Sets the Drivers
        /// </summary>
        [DataMember]
        public List<DriverBase> Drivers { get; set; }
    }
}
