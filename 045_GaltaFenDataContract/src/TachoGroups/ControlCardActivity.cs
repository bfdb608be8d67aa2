/*
 * Records a single control made with a control card: the card, the vehicle, the type of control,
 * when it happened and the download period it covered. A column-name constant sits beside each
 * property.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachographBaseTypes.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Describes the activities of a Control Card.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlCardActivity : ModelBase
    {
        #region Columns
        /// <summary>
        /// Each constant's text equals the name of its property, as in ControlCard.
        /// </summary>
        public const string IdColumn = "Id";
        public const string ControlCardIdColumn = "ControlCardId";
        public const string VehicleIdentificationIdColumn = "VehicleIdentificationId";
        public const string CardNumberColumn = "CardNumber";
        public const string ControlTypeColumn = "ControlType";
        public const string ControlTimeColumn = "ControlTime";
        public const string ControlDownloadPeriodBeginColumn = "ControlDownloadPeriodBegin";
        public const string ControlDownloadPeriodEndColumn = "ControlDownloadPeriodEnd";
        #endregion

        [DataMember]
        public Int32 Id { get; set; }

        /// <summary>
        /// ControlCardId is a String, the same type as ControlCard.Id, so an activity can be joined
        /// to its card by this value.
        /// </summary>
        [DataMember]
        public String ControlCardId { get; set; }

        [DataMember]
        public String VehicleIdentificationId { get; set; }

        [DataMember]
        public String CardNumber { get; set; }

        [DataMember]
        public ControlType ControlType { get; set; }

        /// <summary>
        /// The three times are non-nullable DateTime, so a field that was never set reads as
        /// DateTime.MinValue instead of null.
        /// </summary>
        [DataMember]
        public DateTime ControlTime { get; set; }

        [DataMember]
        public DateTime ControlDownloadPeriodBegin { get; set; }

        [DataMember]
        public DateTime ControlDownloadPeriodEnd { get; set; }
    }
}
