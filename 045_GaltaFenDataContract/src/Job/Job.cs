/*
 * Holds the serializable settings of a job: the user it runs as, expert mode, a numeric type, a
 * failure flag, the retry count, a name and the last planned run. TplusPassword has JsonIgnore and
 * no DataMember, so both data-contract and JSON output leave it out.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.Job
{
    [Serializable]
    [DataContract]
    public class Job
    {
        [DataMember]
        public string TplusUser { get; set; }

        [JsonIgnore]
        public string TplusPassword { get; set; }

        [DataMember]
        public bool ExpertMode { get; set; }

        [DataMember]
        public long TplusUserId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public bool JobFailed { get; set; }

        [DataMember]
        public int CountRetries { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime LastPlanExecution { get; set; }
    }
}
