/*
 * Carries the state of a rest-time calculation in one object. The interpretation parameters are
 * fixed at construction, and the remaining members are freely settable properties with no logic of
 * their own.
 */
using System;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Action helper class to calculate rest times consistent to normal and range-spanning evaluations.
    /// </summary>
    public class RestTimeCalcHelper
    {
        public RestTimeCalcHelper(LawInterpretationParameters options)
        {
            Parameters = options;
        }

        /// <summary>
        /// This is set only in the constructor, so the same parameters apply for the object's whole
        /// lifetime; a null argument is stored as is.
        /// </summary>
        public LawInterpretationParameters Parameters { get; }

        // notation as in DTP EG 0032/2013
        public EventElement paus { get; set; }
        public EventElement bPaus1 { get; set; }
        public EventElement bPaus2 { get; set; }
        /// <summary>
        /// The DateTime properties start at DateTime.MinValue, and the bool and int properties
        /// start at false and 0, until a caller assigns them.
        /// </summary>
        public DateTime currentShiftStart { get; set; }
        public DateTime dayStart { get; set; }
        public DateTime dayEnd { get; set; }
        public DateTime extend_from { get; set; }
        public DateTime extend_to { get; set; }
        public DateTime ferryTrainAt { get; set; }
        public int numberOfShortRestsInWeek { get; set; }
        public bool hasDriverDrive { get; set; }
        public bool hasFerryTrain { get; set; }
        public bool hasOutOfScope { get; set; }
        public bool possiblyTeam { get; set; }
        public bool isInternational { get; set; }
        public DateTime startRange { get; set; }
        public DateTime endRange { get; set; }
    }
}
