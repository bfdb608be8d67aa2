/*
 * Holds an optional type predicate and an optional subtype predicate that the events collection's
 * cursor methods apply. A null predicate lets every value through, so a cleared filter passes all
 * events.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities.Collections
{
    public class EventsCollectionFilter
    {
        public delegate bool EventTypeFilter(EventTypes types);

        public delegate bool EventSubtypeFilter(EventSubtypes subtypes);

        public EventTypeFilter TypeFilter;
        public EventSubtypeFilter SubtypeFilter;

        public EventsCollectionFilter(EventTypeFilter typeFilter, EventSubtypeFilter subtypeFilter)
        {
            TypeFilter = typeFilter;
            SubtypeFilter = subtypeFilter;
        }

        /// <summary>
        /// Clears this instance in place, so every holder of the same object sees the change.
        /// </summary>
        public void Clear()
        {
            TypeFilter = null;
            SubtypeFilter = null;
        }
    }
}
