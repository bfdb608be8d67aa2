/*
 * Wraps a TasksParams object with an id, an active flag and an optional last-run date. None of the
 * four properties has DataMember, so DataContractSerializer does not write them.
 */
using System;
using System.Runtime.Serialization;
using String = System.String;
using Type = System.Type;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class TasksParamsForSync : ModelBase
    {
        public Int32 Id { get; set; }
        public TasksParams TasksParamsObj { get; set; }
        public Boolean IsActive { get; set; }
        public DateTime? DateLastRun { get; set; }
    }
}
