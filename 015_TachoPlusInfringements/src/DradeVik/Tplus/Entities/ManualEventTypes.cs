using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Subtypes of the manual events (EventTypes.Manual) read as such: a manually recorded
    /// infringement is stored as an event of subtype ManualInfraction (its value is marked
    /// DELETED-MANUALINFRACTION when withdrawn).
    /// </summary>
    public enum ManualEventTypes
    {
        InfringementSave = EventSubtypes.ManualInfraction
    }
}
