using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.TachographBaseTypes.EventGroups
{
    /// <summary>
    /// Activity events read from a card's daily activity records.
    /// </summary>
    public static class ActivityEvent
    {
        public const EventSubtypes Card = EventSubtypes.ActivityEventCard;
    }

    /// <summary>
    /// Activity events from a vehicle unit's ActivityChangeInfo records for a card.
    /// </summary>
    public static class ActivityChangeInfoEvent
    {
        public const EventSubtypes Card = EventSubtypes.ActivityChangeInfoEventCard;
    }

    /// <summary>
    /// Extended activity events of TRT files for a card.
    /// </summary>
    public static class TrtExtendedActivityEvent
    {
        public const EventSubtypes Card = EventSubtypes.TrtExtendedActivityEventCard;
    }

    /// <summary>
    /// Manual modifications that can be taken back (a deleted manual infraction is a TextInfo entry
    /// whose value carries DELETED-MANUALINFRACTION).
    /// </summary>
    public static class ManualModificationEngraceableEvent
    {
        public const EventSubtypes TextInfo = EventSubtypes.ManualModificationEngraceableEventTextInfo;
    }
}
