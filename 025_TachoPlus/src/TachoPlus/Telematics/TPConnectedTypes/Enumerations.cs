namespace TachoPlus.Telematics.TPConnectedTypes
{
    #region Enumerations

    /// <summary>
    /// Checking from; manually, from mobile terminal or from a driver card.
    /// </summary>
    public enum LicenseChecksTypes
    {
        /// <summary>
        /// No explicit values are set, so each member's number is its position; inserting or
        /// reordering members changes the stored or exchanged numbers.
        /// </summary>
        AssignedRfid,
        CheckingFromReader,
        CheckingManually,
        CheckingFromDlt,
        CheckingFromMobile
    }

    /// <summary>
    /// Where has the booking been created
    /// </summary>
    public enum BookingType
    {
        /// <summary>
        /// Members are numbered by position; append new sources at the end to keep existing values.
        /// </summary>
        FromMobileAppOffline,
        FromMobileAppOnline,
        Manually,
        FromPriveRex,
        FromAndroidTerminal
    }

    /// <summary>
    /// Where has the OUT of scope booking been created
    /// </summary>
    public enum SupplementType
    {
        FromMobileAppOffline,
        FromMobileAppOnline,
        Manually,
        FromPriveRex
    }

    #endregion
}
