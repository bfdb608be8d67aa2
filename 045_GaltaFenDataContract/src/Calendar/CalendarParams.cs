/*
 * A serializable request bag for a calendar query: a list of 64-bit driver or vehicle ids, a start
 * and end date, an ordering, the object type, switches and minute thresholds for flagging errors,
 * and the requesting user id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.Calendar
{
    [DataContract, Serializable]
    public class CalendarParams
    {
        [DataMember]
        public List<Int64> ListOfDriverVehicle { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public DateOrdering Orderby { get; set; }

        [DataMember]
        public GaltaFen.DataContract.CommonProperties.DriverVehicle TypeofObject { get; set; }

        [DataMember]
        public Boolean OnlyShowDriversWithError { get; set; }

        /// <summary>
        /// The three minute thresholds are nullable, so a request can leave any of them unset.
        /// </summary>
        [DataMember]
        public Int32? ErrorIfLessDriveTimeThanMinutes { get; set; }

        [DataMember]
        public Int32? ErrorIfLessWorkTimeThanMinutes { get; set; }

        [DataMember]
        public Int32? ErrorIfLessStandByTimeThanMinutes { get; set; }

        [DataMember]
        public Boolean ErrorIfNoSupplements { get; set; }

        [DataMember]
        public Boolean ErrorIfNoAbsences { get; set; }

        [DataMember]
        public Boolean ErrorIfTimaErrors { get; set; }

        [DataMember]
        public WeekDay ErrorOnlyForWeekDays { get; set; }

        [DataMember]
        public Boolean OnlyShowDriversWhereMonthBetweenCalculationAndEndDate { get; set; }

        [DataMember]
        public Int64 UserId { get; set; }

        /// <summary>
        /// IsDemo and DemoDateRangePeriod carry no [DataMember], so DataContractSerializer leaves
        /// them out and they arrive at their defaults (false and 0) on the other side.
        /// </summary>
        public Boolean IsDemo { get; set; }

        public int DemoDateRangePeriod { get; set; }
    }
}
