using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayEvents : DayActivity
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsManualActivity { get; set; }

        [DataMember]
        public EventGnssPlaces GnssPlaces { get; set; }

        /// <summary>
        /// Computed from GnssPlaces. Its setter ignores the value and it only reports whether place data is
        /// present.
        /// </summary>
        [DataMember]
        public bool GnssPlaceHasValue
        {
            get { return GnssPlaces != null; }
            private set { }
        }
    }
}
