/*
 * Pairs a timestamp with an event subtype; it carries no serialization attributes.
 */
using System;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract.CommonProperties
{
    public class EventDateTimeSubType
    {
        public DateTime EventDateTime { get; set; }

        public EventSubtypes Subtype { get; set; }
    }
}
