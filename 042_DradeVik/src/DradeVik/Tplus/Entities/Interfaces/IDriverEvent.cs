/*
 * Contract for one recorded driver event: its time, type and subtype, an index, and source data
 * such as the source id, country, vehicle type, actuator id and whether the vehicle is external. A
 * set of read-only boolean properties classifies the event, for example as an activity, a card
 * insert or withdrawal, drive, work, standby or pause, team or co-driver activity, or slot 2.
 * DateTime, EventType, EventSubType, IxEvent and Value are settable, so implementers must let them
 * change after construction; the rest are read-only.
 */
using System;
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

        bool IsActivityRelevant { get; }

        bool IsTeamActivity { get; }

        bool IsTima { get; }

        bool IsCoDriverActivity { get; }

        bool IsSlot2 { get; }

        string ToString();

        bool IsActivityEnding(bool v);

        bool HasPositionInfo { get; }

        string MapsCountriesId { get; }

        /// <summary>
        /// for BinaryDeductedEvent overriden with custom Value
        /// </summary>
        string Value { get; set; }
    }
}
