/*
 * Describes one calendar cell for a driver or vehicle on one date as a serializable record,
 * exposed through the driver, vehicle and base day-summary interfaces. Most of its members are
 * IconState flags, alongside drive, standby and work durations as TimeSpan and three lists of
 * supplement summaries for absences, additional times and saldo corrections. ToString renders the
 * date, the id and the icon flags as one debug line, using P to turn each IconState into its name
 * in capitals, in lower case or as dashes.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class DaySummary : IDriverDaySummary, IBaseDaySummary, IVehicleDaySummary
    {
        /// <summary>
        /// Starts each supplement list empty so code can add to it without a null check.
        /// DataContractSerializer does not run constructors, so after deserialization a list is
        /// non-null only if the payload carried it.
        /// </summary>
        public DaySummary()
        {
            ListOfAdditionalTimes = new List<DriverDaySupplementSummary>();
            ListOfAbsences = new List<DriverDaySupplementSummary>();
            ListOfSaldoCorrections = new List<DriverDaySupplementSummary>();
        }

        #region -- IDriverDaySummary properties

        [DataMember]
        public DriverVehicle TypeofObject { get; set; }

        [DataMember]
        public Int64 DriverVehicle { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public Boolean IsDemo { get; set; }

        [DataMember]
        public bool DayIsMissing { get; set; } // true if day is missing or has an Infringement 

        [DataMember]
        public Int32 Target { get; set; }

        [DataMember]
        public Int32 MonthSortIndex { get; set; }

        [DataMember]
        public IconState HasPoliceCheck { get; set; }

        [DataMember]
        public IconState HasDriveTime { get; set; } // show as D with shades different shades of transparency based on wether this calculated day is the basis for saldo

        [DataMember]
        public TimeSpan DriveTime { get; set; }

        [DataMember]
        public IconState HasStandbyTime { get; set; } // show as S with shades of transparency

        [DataMember]
        public TimeSpan StandbyTime { get; set; }

        [DataMember]
        public IconState HasWorkTime { get; set; } // show as W with shades of transparency

        [DataMember]
        public TimeSpan WorkTime { get; set; }

        [DataMember]
        public TimeSpan TotalWorkTime { get; set; }

        [DataMember]
        public IconState HasTachoDisc { get; set; }

        [DataMember]
        public IconState HasFuel { get; set; } // Fuel guage icon

        [DataMember]
        public IconState HasFirstRefEvent { get; set; }

        [DataMember]
        public IconState HasLastRefEvent { get; set; }

        [DataMember]
        public IconState HasScheduledItems { get; set; } // Envelope

        [DataMember]
        public IconState HasManualCorrections { get; set; }

        [DataMember]
        public ArchiveCodes ArchiveCode { get; set; } // if one or more of Archive codes than 'To be archived'  and if all Archived than 'Archived' 

        [DataMember]
        public Int32 ScheduleItems { get; set; } // If ScheduledItems

        [DataMember]
        public IconState HasNotes { get; set; } // Page with note

        [DataMember]
        public IconState HasAttestation { get; set; } // Pen

        [DataMember]
        public IconState HasExpenses { get; set; }

        [DataMember]
        public IconState HasInfringements { get; set; }

        [DataMember]
        public TimaMessageLevels UnacknowledgedTimaMessageLevel { get; set; }

        [DataMember]
        public IconState IsUnmutableData { get; set; }

        [DataMember]
        public IconState HasTimaActivity { get; set; } // Track with driver image - Track only one activity

        [DataMember]
        public IconState HasTimaException { get; set; } // Person with pants down

        /// <summary>
        /// HasCardOverlap has no [DataMember], so it is not part of the contract and arrives at its
        /// default value after a DataContractSerializer round trip.
        /// </summary>
        public IconState HasCardOverlap { get; set; }

        [DataMember]
        public VerificationState DriverVerification { get; set; }

        #endregion -- IDriverDaySummary properties

        [DataMember]
        public List<DriverDaySupplementSummary> ListOfAbsences { get; set; }

        [DataMember]
        public List<DriverDaySupplementSummary> ListOfAdditionalTimes { get; set; }

        [DataMember]
        public List<DriverDaySupplementSummary> ListOfSaldoCorrections { get; set; }

        /// <summary>
        /// TotalSupplementsCount is a separately stored number; nothing here keeps it in step with
        /// the three lists above.
        /// </summary>
        [DataMember]
        public int TotalSupplementsCount { get; set; }

        [DataMember]
        public int DriverTarget { get; set; }

        [DataMember]
        public ToolTips ToolTips { get; set; }

        [DataMember]
        public IconState HasPlateStart { get; set; } //day contains new license plate

        [DataMember]
        public IconState HasPlateEnd { get; set; } //license plate of day is replaced on next day

        public override string ToString()
        {
            // Two format strings are joined: {0:d} writes the current culture's short date and
            // {1:0000} pads the id to at least four digits. For example, id 42 on a day with drive
            // time Visible, work time Hidden and standby Unknown gives the date, then 0042, then
            // Dw-.
            return string.Format("{0:d} {1:0000} {2}{3}{4}  {5} {6} {7}", Date, DriverVehicle,
                P(HasDriveTime, "D"), P(HasWorkTime, "W"), P(HasStandbyTime, "S"),
                P(HasManualCorrections, "MAN"), P(HasTachoDisc, "TACHO"), P(HasPoliceCheck, "POLICE")) +
                string.Format(" {0} {1} {2}  {3}  {4} {5} ",
                P(HasFirstRefEvent, "REFSTART"), P(HasLastRefEvent, "REFEND"), P(HasFuel, "FUEL"), P(HasPlateStart, "PREVPLATE"), P(HasPlateEnd, "NEXTPLATE"),
                ArchiveCode);
        }

        /// <summary>
        /// Maps an icon state to a fixed-width marker: Visible returns name, Hidden returns it in
        /// lower case, and Unknown or any other value returns dashes of the same length. So POLICE
        /// becomes POLICE, police or ------, and the columns in ToString keep their width.
        /// </summary>
        private string P(IconState icon, string name)
        {
            switch (icon)
            {
                case IconState.Visible:
                    return name;
                case IconState.Hidden:
                    return name.ToLower();
                case IconState.Unknown:
                default:
                    return new string('-', name.Length);
            }
        }
    }
}
