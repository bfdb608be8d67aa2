/*
 * Wraps a list of Event objects with a forward cursor in Index. MoveFirst places the cursor on the
 * first event after a day start, GetActual reads the event under it, and GetNext advances it. A
 * null list is replaced by an empty one, so Count and the cursor methods never see null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Entities.Interfaces;

namespace Tplus.SQLServer.Entities.Collections
{
  public partial class EventsCollection
  {
    public int Index { get; private set; }
    
    private List<Event> _items;

    public EventsCollection(List<Event> items)
    {
      _items = items;
      if (_items == null)
      {
        _items = new List<Event>();
      }
    }

    internal void Reset()
    {
    }

    internal int Count
    {
      get { return _items.Count; }
    }

    internal IDriverEvent GetActual()
    {
      // A negative Index, such as the -1 FindIndex returns in MoveFirst when no event is later
      // than dayStart, is treated as 0 here.
      if (Index < 0)
      {
        Index = 0;
      }
      if (Index >= _items.Count)
      {
        return null;
      }

      return _items[Index];
    }

    internal IDriverEvent GetNext()
    {
      if (Index < 0)
      {
        Index = 0;
      }

      if (Index >= _items.Count)
      {
        return null;
      }

      // Advances first, then checks: with 3 events and Index 2, Index becomes 3 and null is
      // returned; a later call stops at the earlier check and leaves Index at 3.
      if (++Index >= _items.Count)
      {
        return null;
      }

      return _items[Index];
    }

    internal void MoveFirst(DateTime dayStart)
    {
      // The comparison is strict, so an event stamped exactly at dayStart is skipped.
      Index = _items.FindIndex(t => t.DateTime > dayStart);
    }

    /// <summary>
    /// Kunne opbygges til hurtigere søgning hvis det var en Dictionary,
    /// men man skal have fat i events der ligger lige holdt inde på tidspunktet.
    /// </summary>
    public List<Event> GetEventsWithSameDateTime(DateTime dateTime)
    {
      // Both ends are inclusive: for 12:00:00 this matches events from 12:00:00 through 12:00:10,
      // in list order.
      return _items.FindAll(x => x.DateTime >= dateTime && x.DateTime <= dateTime.AddSeconds(10));
    }
  }
}
