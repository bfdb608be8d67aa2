/*
 * Serializable bundle of everything one day graphic holds for a driver or vehicle: identity, day
 * counters, preformatted time totals, and separate lists of spans, events, usage periods,
 * infringements, shifts, cards and speed averages. Several lists share an element type and differ
 * only by name, so an item's meaning comes from the list it is placed in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Infringements;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayDataCollection
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public Driver Driver { get; set; }

        [DataMember]
        public Vehicle Vehicle { get; set; }

        /// <summary>
        /// DriveTime, WorkTime, StandbyTime and TotalWorkDriveTime are strings, so the totals
        /// arrive already formatted and a receiver must parse them before it can do arithmetic with
        /// them.
        /// </summary>
        [DataMember]
        public string DriveTime { get; set; }

        [DataMember]
        public string WorkTime { get; set; }

        [DataMember]
        public string SignatureCheck { get; set; }

        [DataMember]
        public int ActiveDays { get; set; }

        [DataMember]
        public int TotalDays { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        public string StandbyTime { get; set; }

        [DataMember]
        public string TotalWorkDriveTime { get; set; }

        /// <summary>
        /// WeeklyRest is a single plain DayActivity span, not a list.
        /// </summary>
        [DataMember]
        public DayActivity WeeklyRest { get; set; }

        [DataMember]
        public DayRestEnd RestEnd { get; set; }

        [DataMember]
        public List<DayEvents> DayEvents { get; set; }

        [DataMember]
        public List<DayData> DayData { get; set; }

        [DataMember]
        public List<DayData> DayDiagonal { get; set; }

        /// <summary>
        /// DayOutOfScopes is typed as DayData even though DayOutOfScope derives from DayData. To
        /// put such derived instances in this list, DataContractSerializer must know the derived
        /// type.
        /// </summary>
        [DataMember]
        public List<DayData> DayOutOfScopes { get; set; }

        [DataMember]
        public List<DayData> DayOverlaps { get; set; }

        [DataMember]
        public List<DayUsagePeriods> DayUsagePeriods { get; set; }

        [DataMember]
        public List<Vehicle> Vehicles { get; set; }

        [DataMember]
        public List<TachoPeriodActivity> TachoPeriodActivities { get; set; }

        /// <summary>
        /// DayPlaces, DayManual and FirstEvents reuse DayEvents, which is also the element type of
        /// the DayEvents list.
        /// </summary>
        [DataMember]
        public List<DayEvents> DayPlaces { get; set; }

        [DataMember]
        public List<DayData> DayManualPause { get; set; }

        [DataMember]
        public List<DayEvents> DayManual { get; set; }

        [DataMember]
        public List<DayInfringement> DayInfringements { get; set; }

        [DataMember]
        public List<DayShift> DayShifts { get; set; }

        [DataMember]
        public List<DayData> TeamDriven { get; set; }

        [DataMember]
        public List<DayEvents> FirstEvents { get; set; }

        [DataMember]
        public List<DriverCard> DriverCards { get; set; }

        [DataMember]
        public List<SpeedAverage> SpeedAverages { get; set; }

        /// <summary>
        /// HiResSpeedAverages uses the same SpeedAverage type as SpeedAverages, so only the list
        /// separates the two.
        /// </summary>
        [DataMember]
        public List<SpeedAverage> HiResSpeedAverages { get; set; }
    }
}
