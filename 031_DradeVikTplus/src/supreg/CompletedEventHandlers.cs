/*
 * The event delegates of the registration SOAP proxy (registration.cs); their EventArgs are in
 * Reference.cs. Only the older registration.2.cs declared two of them, and it is out of the build.
 */
namespace DradeVik.Tplus.supreg {

    /// <summary>
    /// Every delegate here has the same shape: an object sender, then an EventArgs type named after
    /// the call with CompletedEventArgs. A handler whose second parameter is typed for one call's
    /// EventArgs therefore does not match another call's delegate.
    /// </summary>
    public delegate void CheckVersionCompletedEventHandler(object sender, CheckVersionCompletedEventArgs e);

    public delegate void CheckVersionLangCodeCompletedEventHandler(object sender, CheckVersionLangCodeCompletedEventArgs e);

    /// <summary>
    /// The numbered variants take EventArgs types of their own, so a handler written for
    /// CheckVersionCompletedEventArgs does not fit the CheckVersion2 event.
    /// </summary>
    public delegate void CheckVersion2CompletedEventHandler(object sender, CheckVersion2CompletedEventArgs e);

    public delegate void GetSoftwareNotificationCompletedEventHandler(object sender, GetSoftwareNotificationCompletedEventArgs e);

    public delegate void GetSupportUntilDateCompletedEventHandler(object sender, GetSupportUntilDateCompletedEventArgs e);

    public delegate void GetSupportOrganizationCompletedEventHandler(object sender, GetSupportOrganizationCompletedEventArgs e);

    public delegate void GetVersionAuthorizationKeyCompletedEventHandler(object sender, GetVersionAuthorizationKeyCompletedEventArgs e);

    public delegate void GetVersionAuthorizationKey2CompletedEventHandler(object sender, GetVersionAuthorizationKey2CompletedEventArgs e);

    /// <summary>
    /// Register and Register2 likewise differ only in the EventArgs type their subscribers receive.
    /// </summary>
    public delegate void RegisterCompletedEventHandler(object sender, RegisterCompletedEventArgs e);

    public delegate void Register2CompletedEventHandler(object sender, Register2CompletedEventArgs e);

    public delegate void ValidateLicenseCompletedEventHandler(object sender, ValidateLicenseCompletedEventArgs e);

    /// <summary>
    /// ValidateLicense2 pairs with its own ValidateLicense2CompletedEventArgs, like the other
    /// numbered variants.
    /// </summary>
    public delegate void ValidateLicense2CompletedEventHandler(object sender, ValidateLicense2CompletedEventArgs e);
}
