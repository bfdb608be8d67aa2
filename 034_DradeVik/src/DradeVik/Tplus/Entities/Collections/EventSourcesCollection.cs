/*
 * Keeps a list of event sources that can be sorted by the sources' own ordering. It merges a newly
 * seen source into an existing matching entry, keeping whichever has the newer identification,
 * instead of storing both.
 */
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities.Collections
{
    public class EventSourcesCollection : List<EventSource>
    {
        public class EventSourceComparer : IComparer<EventSource>
        {
            public int Compare(EventSource x, EventSource y)
            {
                return x.CompareTo(y);
            }
        }

        public void Sort()
        {
            base.Sort(new EventSourceComparer());
        }

        public void AddNoDuplicates(EventSource newEventSource)
        {
            // IndexOf finds an equal item, but it only counts as the same source if IxEventSource
            // also matches; otherwise the new source is appended.
            var idx = IndexOf(newEventSource);

            if (idx >= 0 && this[idx].IxEventSource == newEventSource.IxEventSource)
            {
                // ReSharper disable once SimplifyConditionalTernaryExpression
                var isObsolete = this[idx].CurrentIdentification.ValidUntil < newEventSource.CurrentIdentification.ValidUntil ? true : false;

                // The new entry replaces the old one if its ValidUntil is later, or, failing that,
                // if both have a LastCollectionDateTime and the new one's is later; otherwise the
                // old entry stays.
                if (!isObsolete
                    && this[idx].CurrentIdentification.LastCollectionDateTime != null
                    && newEventSource.CurrentIdentification.LastCollectionDateTime != null)
                {
                    isObsolete = this[idx].CurrentIdentification.LastCollectionDateTime < newEventSource.CurrentIdentification.LastCollectionDateTime ? true : false;
                }
                if (isObsolete)
                {
                    this[idx] = newEventSource;
                }
            }
            else
            {
                Add(newEventSource);
            }
        }
    }
}
