using System;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Has no DataContract, so it is serialized only through [Serializable] field-based
    /// serialization.
    /// </summary>
    [Serializable]
    public class ExtendedNightDriveRulesSettings
    {
        /// <summary>
        /// Status des Arbeitstagesregel
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Zeitpunkt der Beginn der Regel
        /// </summary>
        public TimeSpan RuleDayStartTime { get; set; }

        /// <summary>
        /// Zeitpunkt der Ende der Regel
        /// </summary>
        public TimeSpan RuleDayEndTime { get; set; }
        /// <summary>
        /// Minimale Schichtdauer zwischen Regelperioden
        /// </summary>
        public TimeSpan MininumShiftDurationBetweenRulePeriod { get; set; }

        /// <summary>
        /// This flag switches on the team-driving check; the card change tolerance below applies to
        /// that check.
        /// </summary>
        public bool CheckVehicleNeedsToBeDrivenInTeam { get; set; }
        /// <summary>
        /// Kartenwechselzeit bei Teamwechsel
        /// </summary>
        public TimeSpan CardChangeTolerance { get; set; }
        /// <summary>
        /// This flag switches on the driver change check, which works with the three MaxDriveTime
        /// values below.
        /// </summary>
        public bool CheckDriverNeedsToChange { get; set; }
        /// <summary>
        /// Max time there can be drive time without driver change
        /// </summary>
        public TimeSpan MaxDriveTimeBeforeDriverNeedsToChange { get; set; }
        /// <summary>
        /// Toleranz für Zeit für Kartenwechsel
        /// </summary>
        public TimeSpan MaxDriveTimeBeforeDriverNeedsToChangeTolerance { get; set; }

        /// <summary>
        /// The limit for a serious infringement, kept apart from the tolerance value.
        /// </summary>
        public TimeSpan MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement
        {
            get;
            set;
        }

        /// <summary>
        /// This flag switches on the team shift check; the time, tolerance and serious infringement
        /// limits belong to it.
        /// </summary>
        public bool CheckMaxTeamShiftTime { get; set; }
        public TimeSpan MaxTeamShiftTime { get; set; }
        public TimeSpan MaxTeamShiftTimeTolerance { get; set; }
        public TimeSpan MaxTeamShiftTimeSeriousInfringement { get; set; }

    }
}
