/*
 * Read contract for one driver event. It gives the event's time, type and subtype, and the source
 * and actuator it came from. A set of boolean classifiers covers activity kinds, card insert and
 * withdraw, slot, team and co-driver, so callers test those instead of decoding the type
 * themselves. Time, type, subtype, index and value can be set; the source attributes are
 * read-only.
 */
using System;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities.Interfaces
{
    public interface IDriverEvent
    {
        DateTime DateTime { get; set; }
        int EventsourceId { get; }
        EventTypes EventType { get; set; }
        NationNumeric EventSourceCountryOfEstablishment { get; }
        VehicleTypes EventSourceVehicleType { get; }
        bool IsVehicleExternal { get; }
        long IxEvent { get; set; }
        int ActuatorId { get; }
        EventSubtypes EventSubType { get; set; }
        bool IsActivity { get; }
        bool IsCardInsert { get; }
        bool IsCardWithdraw { get; }
        bool IsDrive { get; }
        bool IsInsertedActivity { get; }
        bool IsManualActivity { get; }
        bool IsNoCardActivity { get; }
        bool IsPause { get; }
        bool IsRemovedActivity { get; }
        bool IsStandby { get; }
        bool IsWork { get; }
        bool IsScope { get; }
        // Indica si se puede considerar el evento como "Actividad relevante"
        bool IsActivityRelevant { get; }
        bool IsTeamActivity { get; }
        bool IsTima { get; }
        bool IsCoDriverActivity { get; }
        bool IsSlot2 { get; }
        string ToString();
        bool IsActivityEnding(bool v);
        bool HasPositionInfo { get; }
        // Para guardar la lista de países de un evento (GPS)
        string MapsCountriesId { get; }
        // Valor del evento GPS
        string Value { get; set; }
    }
}
