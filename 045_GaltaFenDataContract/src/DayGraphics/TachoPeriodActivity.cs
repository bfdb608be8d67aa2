/*
 * Named tachograph period with start and end times and odometer figures.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class TachoPeriodActivity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        /// <summary>
        /// Km is stored alongside KmStart and KmEnd and is not derived from them here.
        /// </summary>
        [DataMember]
        public int Km { get; set; }

        [DataMember]
        public int KmEnd { get; set; }

        [DataMember]
        public int KmStart { get; set; }
    }
}
