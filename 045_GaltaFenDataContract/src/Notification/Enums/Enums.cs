/*
 * Enumerations for notifications: the delivery channel, the purpose, both stored as short, and the
 * predefined template used.
 */
namespace GaltaFen.DataContract.Notification.Enums
{
    public enum NotificationType : short
    {
        Undefined = 0,
        Email = 1,
        Sms = 2,
        Web = 3,
        Spedion = 4,
    }

    public enum PurposeType : short
    {
        Undefined = 0,
        ForGroup = 1,
        ForSystem = 2
    }

    /// <summary>
    /// The template numbers have gaps (8, 9 and 15 to 20 are unused), so they are not a dense
    /// range.
    /// </summary>
    public enum PredefinedNotificationTemplate
    {
        Undefined = 0,
        Registration = 1,
        ResetPassword = 2,
        RegistrationConfirmation = 3,
        ResetPasswordConfirmation = 4,
        DriversLimitExceeded = 5,
        BaseProductNotPaid = 6,
        BaseProductExpiration = 7,
        ImportAutoReport = 10,
        DefaultJobPlannerReport = 11,
        DownloadQrCode = 12,
        CustomerProductUpgraded = 13,
        SummaryImportAutoReport = 14,
        WeeklyTaskList = 21,
    }
}
