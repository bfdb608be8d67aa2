/*
 * Orders Event objects for non-generic sorting, first by DateTime and then, for events at the same
 * instant, by type and subtype. When both events are lock-in kinds, a special subtype-first
 * ordering applies. Compare checks both argument types and then delegates to InnerCompare, which
 * subclasses can override to change the ordering.
 */
using System;
using System.Collections;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using Tplus.Entities.Search;
using Tplus.Remoteservices.Log;

public class EventComparer : IComparer
{
    #region IComparer Members

    public int Compare(object x, object y)
    {
        // GetType is compared for exact equality, so an instance of a subclass of Event is
        // rejected too; a null argument throws NullReferenceException here, not ArgumentException.
        if (typeof(Event) != x.GetType())
            throw new ArgumentException("wrong parameter type", "x");

        if (typeof(Event) != y.GetType())
            throw new ArgumentException("wrong parameter type", "y");

        return InnerCompare((Event)x, (Event)y);
    }

    #endregion

    protected virtual int InnerCompare(Event x, Event y)
    {
        int erg = x.DateTime.CompareTo(y.DateTime);

        if (erg == 0)
        {
            // Subtype-first ordering applies only when both events are workshop card lock-ins or
            // plain lock-ins; every other pairing falls through to type-then-subtype.
            if ((x.EventType == EventTypes.WorkShopCardLockIn || x.EventType == EventTypes.LockIn)
            && (y.EventType == EventTypes.WorkShopCardLockIn || y.EventType == EventTypes.LockIn))
            {
                erg = x.EventSubType.CompareTo(y.EventSubType);
                // With equal subtypes, a workshop card lock-in sorts before a plain lock-in.
                if (erg == 0)
                {
                    // compare eventype
                    if (x.EventType == EventTypes.WorkShopCardLockIn && y.EventType == EventTypes.LockIn)
                        return -1;
                    else if (x.EventType == EventTypes.LockIn && y.EventType == EventTypes.WorkShopCardLockIn)
                        return 1;
                    else
                        erg = x.EventType.CompareTo(y.EventType);
                }
                else
                {
                    // With differing subtypes, an LO validity start or end sorts before the
                    // matching E or F validity subtype, whatever the numeric subtype order says.
                    if (x.EventSubType.Equals(EventSubtypesLO.LockInValidityStart) && (y.EventSubType.Equals(EventSubtypesE.LockInValidityStart) || y.EventSubType.Equals(EventSubtypesF.LockInValidityStart)))
                        return -1;

                    if (x.EventSubType.Equals(EventSubtypesLO.LockInValidityEnd) && (y.EventSubType.Equals(EventSubtypesE.LockInValidityEnd) || y.EventSubType.Equals(EventSubtypesF.LockInValidityEnd)))
                        return -1;

                    // An E or F validity start sorts after an LO start and otherwise keeps the
                    // numeric subtype result; other subtype pairs reach the final return with that
                    // result unchanged.
                    if (x.EventSubType.Equals(EventSubtypesE.LockInValidityStart) || x.EventSubType.Equals(EventSubtypesF.LockInValidityStart))
                    {
                        if (y.EventSubType.Equals(EventSubtypesLO.LockInValidityStart))
                            return 1;
                        else
                            return erg;
                    }

                    if (x.EventSubType.Equals(EventSubtypesE.LockInValidityEnd) || x.EventSubType.Equals(EventSubtypesF.LockInValidityEnd))
                    {
                        if (y.EventSubType.Equals(EventSubtypesLO.LockInValidityEnd))
                            return 1;
                        else
                            return erg;
                    }
                }
            }
            else
            {
                erg = x.EventType.CompareTo(y.EventType);
                if (erg == 0)
                    erg = x.EventSubType.CompareTo(y.EventSubType);

            }
        }

        return erg;
    }
}
