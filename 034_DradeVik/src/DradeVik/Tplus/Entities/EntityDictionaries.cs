/*
 * Collections keyed by identification string answer whether an actuator or event source is
 * present, by looking up the item's current identification string as a key in the inherited
 * dictionary.
 */
namespace DradeVik.Tplus.Entities
{
    public class ActuatorsDictionnary : EntityDictionary<Actuator>
    {
        public bool Contains(Actuator actuator)
        {
            // A null item, a missing identification or a null string counts as absent, so the
            // lookup never dereferences null.
            if (actuator == null || actuator.CurrentIdentification?.IdentificationStr == null)
                return false;

            return EntitiesDictionary.ContainsKey(actuator.CurrentIdentification.Identification);
        }
    }
    public class EventSourcesDictionnary : EntityDictionary<EventSource>
    {
        public bool Contains(EventSource eventSource)
        {
            if (eventSource == null || eventSource.CurrentIdentification?.IdentificationStr == null)
                return false;

            return EntitiesDictionary.ContainsKey(eventSource.CurrentIdentification.Identification);
        }
    }
}
