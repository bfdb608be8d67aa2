/*
 * Job plan that adds only a list of JobAction entries to JobPlanBase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobPlan : JobPlanBase
    {
        [DataMember]
        public List<JobAction> Actions { get; set; }
    }
}
