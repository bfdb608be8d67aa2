/*
 * Summarizes one calendar day for the given driver id: IconState indicators for activities,
 * documents, verification, employment bounds and checks, free text for remarks, notes and control
 * activity, an archive code, an unacknowledged message level and three supplement summaries.
 */
using System;
using GaltaFen.DataContract.TachoGroups;
using System.Runtime.Serialization;
using GaltaFen.DataContract;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.Calendar
{
    [Serializable()]
    [DataContract()]
    public  class VehicleDaySummary
    {
        /// <summary>
        /// Date is non-nullable, so every row carries a day value, and an unset one arrives as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember()]
        public DateTime Date { get; set; }

        [DataMember()]
        public long DriverId { get; set; }

        /// <summary>
        /// Each indicator is typed IconState rather than bool, so the values it can take are
        /// whatever IconState defines.
        /// </summary>
        [DataMember()]
        public IconState HasDriveTime { get; set; }

        [DataMember()]
        public IconState HasStandbyTime { get; set; }

        [DataMember()]
        public IconState HasWorkTime { get; set; }

        [DataMember()]
        public IconState HasTachoDisc { get; set; }

        [DataMember()]
        public IconState HasTimaActivity { get; set; }

        /// <summary>
        /// Remark and Notes travel next to their IconState indicators; nothing here keeps text and
        /// indicator in step, so a producer that sets one should set the other.
        /// </summary>
        [DataMember()]
        public IconState HasRemarks { get; set; }

        [DataMember()]
        public string Remark { get; set; }

        [DataMember()]
        public IconState HasNotes { get; set; }

        [DataMember()]
        public string Notes { get; set; }

        [DataMember()]
        public IconState HasAttestation { get; set; }

        [DataMember()]
        public IconState HasExpenses { get; set; }

        [DataMember()]
        public IconState HasFuel { get; set; }

        [DataMember()]
        public IconState HasFirstRefEvent { get; set; }

        [DataMember()]
        public IconState HasLastRefEvent { get; set; }

        [DataMember()]
        public IconState HasNumberPlateChange { get; set; }

        [DataMember()]
        public IconState HasScheduledItems { get; set; }

        [DataMember()]
        public IconState IsDriverVerified { get; set; }

        [DataMember()]
        public IconState HasChangesSinceLastVerify { get; set; }

        [DataMember()]
        public IconState IsBeforeEmployement { get; set; }

        [DataMember()]
        public IconState IsAfterEmployement { get; set; }

        [DataMember()]
        public IconState IsUnmutableData { get; set; }

        [DataMember()]
        public IconState HasTimaException { get; set; }

        [DataMember()]
        public IconState HasSupplwages { get; set; }

        [DataMember()]
        public IconState HasInfringements { get; set; }

        [DataMember()]
        public IconState HasPoliceCheck { get; set; }

        [DataMember()]
        public IconState Manual { get; set; }

        [DataMember()]
        public ArchiveCodes ArchiveCode { get; set; }

        [DataMember()]
        public TimaMessageLevels UnacknowledgedTimaMessageLevel { get; set; }

        /// <summary>
        /// Absences, AdditionalTimes and SaldoCorrections share the DriverDaySupplementSummary type
        /// and stay null unless filled, so readers must check each one.
        /// </summary>
        [DataMember()]
        public DriverDaySupplementSummary Absences { get; set; }

        [DataMember()]
        public DriverDaySupplementSummary AdditionalTimes { get; set; }


        [DataMember()]
        public DriverDaySupplementSummary SaldoCorrections { get; set; }

        // kosns felveend szvegek
        [DataMember()]
        public string ControlActivityText { get; set; }

    }
}
