/*
 * Job plan for the web side: JobPlanBase plus a list of WebJobAction entries, the owning user's
 * login and id, and an expert-mode switch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class WebJobPlan : JobPlanBase
    {
        [DataMember]
        public List<WebJobAction> Actions { get; set; }

        [DataMember]
        public string TachoUserLogin { get; set; }

        [DataMember]
        public bool ExpertMode { get; set; }

        [DataMember]
        public long TachoUserId { get; set; }
    }
}
