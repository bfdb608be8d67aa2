/*
 * Holds one load or unload operation linked to an event by EventId. It records the operation type
 * and the co-driver's card number as raw bytes, and column constants name the matching storage
 * fields.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class EventLoadUnloadOperation : IEventExtension
    {
        #region Constants

        public const string EventIdColumn = "event_id";
        public const string OperationTypeColumn = "operation_type";
        public const string CardNumberCoDriverColumn = "card_number_codriver";

        #endregion


        [DataMember]
        public Int64 EventId { get; set; }

        [DataMember]
        public OperationType OperationType { get; set; }

        /// <summary>
        /// Stored as a raw byte array, so it is null unless assigned, and ToString leaves it out.
        /// </summary>
        [DataMember]
        public byte[] CardNumberCoDriver { get; set; }

        public override string ToString()
        {
            return String.Format("{0}", OperationType);
        }

    }
}
