/*
 * Enumerations for a stepwise exchange (Start, Next, End) and for the outcome of a database
 * upgrade, the latter marked for data contract serialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Message
{
    public enum Step
    {
        Start,
        Next,
        End
    }

    /// <summary>
    /// No member has an explicit number, so IsLocked is 0 and the rest count up in order; inserting
    /// a member shifts every later value.
    /// </summary>
    [DataContract]
    [Serializable]
    public enum DbUpgradeStatus
    {
        [EnumMember]
        IsLocked,
        [EnumMember]
        Incompatible,
        [EnumMember]
        MissingFile,
        [EnumMember]
        Failed,
        [EnumMember]
        UserDoesntHaveUnsafeAssemblyPermission,
        [EnumMember]
        AssemblyReloadFailed,
        [EnumMember]
        NeedsUpdate,
        [EnumMember]
        UpToDate,
        [EnumMember]
        Upgraded,
        [EnumMember]
        DocumentsUpgradeFailed
    }

}
