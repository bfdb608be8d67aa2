using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Captures the countries that were crossed by the driver or the collection
    /// </summary>
    [Serializable]
    [DataContract]
    public class EventBorderCrossing : IEventExtension
    {
        #region Columns
        /// <summary>
        /// These column constants must match the stored column names.
        /// </summary>
        public const string EventIdColumn = "event_id";
        public const string CountryLeftColumn = "country_left";
        public const string CountryEnteredColumn = "country_entered";
        public const string CardNumberCoDriverColumn = "card_number_codriver";
        #endregion

        /// <summary>
        /// The event id
        /// </summary>
        [DataMember]
        public long EventId { get; set; }

        /// <summary>
        /// The country to left (driver)
        /// or the VU generating the card (collection)
        /// </summary>
        [DataMember]
        public NationNumeric CountryLeft { get; set; }

        /// <summary>
        /// The country to was entered (driver)
        /// or the VU at which the data are downloaded (collection)
        /// </summary>
        [DataMember]
        public NationNumeric CountryEntered { get; set; }

        /// <summary>
        /// The card number of the co-driver to identify the on-duty driver
        /// </summary>
        [DataMember]
        public byte[] CardNumberCoDriver { get; set; }

        #region Overridden Methods

        /// <summary>
        /// Prints out a reader friendly content of the class' instance.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Prints the enum names, for example "A -> B"; a number the enum does not define is
            // printed as digits.
            return string.Format("{0} -> {1}", CountryLeft, CountryEntered);
        }

        #endregion
    }
}
