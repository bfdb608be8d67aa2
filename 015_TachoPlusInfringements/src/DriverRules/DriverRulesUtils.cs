/*
 * Finds an event that carries a non-dummy source identification to attach to an infringement,
 * starting from the event list's current index in the shared calculation values. It first looks
 * backward to the latest event at or before the infringement start, then forward past events with
 * dummy identifications.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using System;
using static TachoPlus.Infringements.DriverRules.DrivePeriods;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements.DriverRules
{
    internal static class DriverRulesUtils
    {
        internal static Event GetEventWithVehicle(DrivePeriodValues calcValues, DateTime infriStartTimeUTC, DateTime maxDatetimeUTC)
        {
            int startIndex = calcValues.events.Index;

            // A cursor beyond the end is clamped to the last event; with an empty list it is left
            // unchanged.
            if (startIndex > calcValues.events.Count - 1 && calcValues.events.Count > 0)
            {
                startIndex = calcValues.events.Count - 1;
            }

            Event eventWithVehicle = calcValues.events[startIndex];
            if (eventWithVehicle != null && eventWithVehicle.DateTime > infriStartTimeUTC)
            {
                // Stops at index 1, so event 0 is never examined. startIndex holds the index of
                // the event kept, so the forward scan below starts right after it.
                for (int i = startIndex; i > 0; i--)
                {
                    eventWithVehicle = calcValues.events[i];
                    startIndex = i;
                    if (eventWithVehicle.DateTime <= infriStartTimeUTC)
                        break;
                }

            }

            // Returns the event where this forward scan stops, which can still carry a dummy
            // identification or lie after maxDatetimeUTC when no other event qualifies.
            if (eventWithVehicle == null || eventWithVehicle.EventSource.CurrentIdentification.IsThisDummy())
            {
                for (int i = startIndex + 1; i < calcValues.events.Count; i++)
                {
                    eventWithVehicle = calcValues.events[i];
                    if (eventWithVehicle.DateTime > maxDatetimeUTC || !eventWithVehicle.EventSource.CurrentIdentification.IsThisDummy())
                        break;
                }
            }

            return eventWithVehicle;
        }
    }
}
