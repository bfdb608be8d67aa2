/*
 * Selects what an export covers through a nullable driver id and a nullable group id, plus a flag
 * for including subgroups. Column constants name the storage fields.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class TelematicsModulonExportEntities
    {
        #region Constants

        public const string IdColumn = "id";
        public const string DriverIdColumn = "driver_id";
        public const string GroupIdColumn = "group_id";
        public const string IncludeSubGroupsColumn = "include_sub_groups";

        #endregion

        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public long? DriverId { get; set; }
        [DataMember]
        public long? GroupId { get; set; }
        /// <summary>
        /// Has no DataMember, so it is dropped when the object goes through the data contract.
        /// </summary>
        public bool IncludeSubGroups { get; set; }
    }
}
