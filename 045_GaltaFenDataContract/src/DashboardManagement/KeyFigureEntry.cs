using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DashboardManagement
{
    /// <summary>
    /// The <see cref="KeyFigureEntry"/> class is used to hold data for Key Figure Entries
    /// </summary>
    [Serializable]
    [DataContract]
    public class KeyFigureEntry
    {

        /// <summary>
        /// Gets or Sets the Key Figure Type
        /// </summary>
        [DataMember]
        public string KeyFigureType { get; set; }

        /// <summary>
        /// Gets or Sets the Value
        /// </summary>
        [DataMember]
        public string Value { get; set; }
    }
}
