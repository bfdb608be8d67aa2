/*
 * Serializable pair of an hour and a count, both plain ints with no range enforced.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobHourCount
    {
        [DataMember]
        public int Hour { get; set; }

        [DataMember]
        public int Count { get; set; }
    }
}
