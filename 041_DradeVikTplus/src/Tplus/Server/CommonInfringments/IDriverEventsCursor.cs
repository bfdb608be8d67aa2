using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities.Interfaces
{
    /// <summary>
    /// The time-ordered cursor over a driver's events that the rest calculation (DriverRestsCalculation,
    /// ShiftPeriodes) walks. Two collections serve it: the client's DradeVik.Tplus.Entities.Collections.EventsCollection
    /// (the infringement engine) and the saldo engine's Tplus.SQLServer.Entities.Collections.EventsCollection; each keeps
    /// its own cursor rules.
    /// </summary>
    public interface IDriverEventsCursor
    {
        void Reset();
        IDriverEvent GetActual();
        IDriverEvent GetNext();
        void MoveFirst(DateTime from);
        List<IDriverEvent> GetEventsWithSameDateTime(DateTime dateTime);
    }
}

#if !TPLUS_SQLSERVER // the client's collection is not in the SQL Server CLR assembly
namespace DradeVik.Tplus.Entities.Collections
{
    using DradeVik.Tplus.Entities.Interfaces;

    public partial class EventsCollection : IDriverEventsCursor
    {
        void IDriverEventsCursor.Reset() { Reset(); }
        IDriverEvent IDriverEventsCursor.GetActual() { return GetActual(); }
        IDriverEvent IDriverEventsCursor.GetNext() { return GetNext(); }
        void IDriverEventsCursor.MoveFirst(DateTime from) { MoveFirst(from); }
        List<IDriverEvent> IDriverEventsCursor.GetEventsWithSameDateTime(DateTime dateTime)
        {
            return GetEventsWithSameDateTime(dateTime).ConvertAll(e => (IDriverEvent)e);
        }
    }
}
#endif

namespace Tplus.SQLServer.Entities.Collections
{
    using DradeVik.Tplus.Entities.Interfaces;

    public partial class EventsCollection : IDriverEventsCursor
    {
        void IDriverEventsCursor.Reset() { Reset(); }
        IDriverEvent IDriverEventsCursor.GetActual() { return GetActual(); }
        IDriverEvent IDriverEventsCursor.GetNext() { return GetNext(); }
        void IDriverEventsCursor.MoveFirst(DateTime from) { MoveFirst(from); }
        List<IDriverEvent> IDriverEventsCursor.GetEventsWithSameDateTime(DateTime dateTime)
        {
            return GetEventsWithSameDateTime(dateTime).ConvertAll(e => (IDriverEvent)e);
        }
    }
}
