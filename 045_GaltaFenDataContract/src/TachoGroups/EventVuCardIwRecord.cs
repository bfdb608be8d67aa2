/*
 * Describes a card insertion and withdrawal record tied to an event. It holds the odometer reading
 * at insertion and details of the vehicle the card was previously used in: its registration,
 * withdrawal time and generation. Each property has a column constant naming its storage field.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class EventVuCardIWRecord
    {
        #region Constants

        public const string EventIdColumn = "event_id";
        public const string VehicleOdometerValueAtInsertionColumn = "vehicle_odometer_value_at_insertion";
        public const string PreviousVehicleRegistrationIdentificationColumn = "previous_vehicle_registration_identification";
        public const string PreviousVehicleCardWithdrawalTimeColumn = "previous_vehicle_card_withdrawal_time";
        public const string PreviousVehicleGenerationColumn = "previous_vehicle_generation";
        
        #endregion


        /// <summary>
        /// DTVA
        /// </summary>
        [DataMember]
        public Int64 EventId { get; set; }

        /// <summary>
        /// Not nullable, so an absent reading shows up as 0 rather than null.
        /// </summary>
        [DataMember]
        public Int64 VehicleOdometerValueAtInsertion { get; set; }

        [DataMember]
        public string PreviousVehicleRegistrationIdentification { get; set; }

        /// <summary>
        /// Not nullable, so if it is never set it holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime PreviousVehicleCardWithdrawalTime { get; set; }

        [DataMember]
        public byte PreviousVehicleGeneration { get; set; } //000b - unknown; 001b - RT1307; 010b - RT2008

    }
}
