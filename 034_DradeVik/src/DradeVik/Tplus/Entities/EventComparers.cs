/*
 * Two orderings for events, each with a time-based tiebreak from EventTimeComparer. One orders by
 * actuator, then reference, then time. The other orders control card read and inspection events by
 * the kilometre value at the start of Value. Both hide the base Compare with new, so they apply
 * only when called through the derived type.
 */
using System;


namespace DradeVik.Tplus.Entities
{
  public class EventDriverComparer:EventTimeComparer
  {
    public new int Compare(Event x, Event y)
    {
      // Orders by actuator key first, then reference id, and uses the base time order only when
      // both are equal.
      int ixA = x.ActuatorIdentity.IxActuator.CompareTo(y.ActuatorIdentity.IxActuator);
      if (ixA == 0)
      {
        ixA = x.ReferenceId.CompareTo(y.ReferenceId);
      }
      if (ixA == 0)
      {
        ixA = base.Compare(x, y);
      }

      return ixA;
    }
  }

  public class EventKmComparer : EventTimeComparer
  {
    public new int Compare(Event x, Event y)
    {
      // Events that are not control card events, and values that fail to parse, keep MaxValue and
      // so sort after all events with a kilometre value.
      int km1 = int.MaxValue;
      int km2 = int.MaxValue;
      Char[] delimiter = new Char[] { ';' };

      if (x.EventType != DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.CardInfo && x.EventType != DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.CardError)
      {
        if (x.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardRead || x.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardInspection)
        {
          string[] sp = x.Value.Split(delimiter);
          try { km1 = Convert.ToInt32(sp[0]); }
          catch { }
        }
      }
      if (y.EventType != DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.CardInfo && y.EventType != DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.CardError)
      {
        if (y.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardRead || y.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardInspection)
        {
          string[] sp = y.Value.Split(delimiter);
          try { km2 = Convert.ToInt32(sp[0]); }
          catch { }
        }
      }

      int ixA = km1.CompareTo(km2);
      // At the same kilometre value, an inspection is placed before a read.
      if ((ixA == 0) && (km1 < int.MaxValue))
      {
        if (x.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardRead
          && y.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardInspection)
          ixA = 1;
        if (y.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardRead 
          && x.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.AddControlCardInspection)
          ixA = -1;
      }
      if (ixA == 0)
      {
        ixA = base.Compare(x, y);
      }

      return ixA;
    }
  }
}
