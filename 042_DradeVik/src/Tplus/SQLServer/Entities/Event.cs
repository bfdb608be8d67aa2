/*
 * Represents one driver event row, implementing IDriverEvent on top of EventBase, which supplies
 * EventSubType. Country of establishment and vehicle type are fixed values rather than stored
 * ones.
 */
using System;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Interfaces;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using NationNumeric = GaltaFen.DataContract.TachoGroups.NationNumeric;

namespace Tplus.SQLServer.Entities
{
  public class Event : EventBase, IDriverEvent
  {
    public DateTime DateTime { get; set; }
    public int EventsourceId { get; set; } // IXEvent of Vehicle event
    public EventTypes EventType { get; set; }
    /// <summary>
    /// IXEvent
    /// </summary>
    public long IxEvent { get; set; }

    /// <summary>
    /// EventsourceID or BasisEventsID
    /// </summary>
    public int ActuatorId { get; set; }

    public string Value { get; set; }

    public string MapsCountriesId { get; set; }

    public NationNumeric EventSourceCountryOfEstablishment
    {
      // Always UNK, whatever the event's source.
      get { return NationNumeric.UNK; }
    }

    public VehicleTypes EventSourceVehicleType
    {
      // Always Truck, whatever the event's source.
      get { return VehicleTypes.Truck; }
    }

    public bool IsVehicleExternal { get; set; }

    /// <summary>
    /// The internal constructor limits creation to this assembly, through object initializers or
    /// CreateDeep.
    /// </summary>
    internal Event()
    {
    }

    /// <summary>
    /// Each id left out defaults to -1 and both types default to NoOperation, so CreateDeep(t)
    /// gives an event set only by time t; Value, MapsCountriesId and IsVehicleExternal keep their
    /// defaults.
    /// </summary>
    internal static Event CreateDeep(DateTime dateTime, EventSubtypes subtype = EventSubtypes.NoOperation, EventTypes type = EventTypes.NoOperation, int eventsourceId=-1, long ixEvent=-1, int actuatorId=-1)
    {
      return new Event
      {
        EventsourceId = eventsourceId,
        IxEvent = ixEvent,
        DateTime = dateTime,
        EventSubType = subtype,
        EventType = type,
        ActuatorId = actuatorId
      };
    }

    public override string ToString()
    {
      // Prints time, type and subtype, then IxEvent after "ix:" and EventsourceId after "ixe:".
      return string.Format("{0} {1} {2} ix:{3} ixe:{4}", DateTime, EventType, EventSubType, IxEvent, EventsourceId);
    }
  }
}
