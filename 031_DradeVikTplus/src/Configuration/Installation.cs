/*
 * What an error report needs to know about this installation: who supports it (SupportCenter),
 * who runs it (ClientInfo) and how reports are mailed (ErrorReportSettings). MainApp fills them
 * from the settings panes; ErrorBox reads them.
 */
namespace DradeVik.Configuration
{
    public class SupportCenter
    {
        public string Mail { get; set; } = string.Empty;
        public string MailSupportObrebex { get; set; } = string.Empty;
        public string Fax { get; set; } = string.Empty;
    }

    public class ClientInfo
    {
        public string Mail { get; set; } = string.Empty;
        public string PhoneNumber { get; set; } = string.Empty;
        public string Company { get; set; } = string.Empty;
        public string LicNumber { get; set; } = string.Empty;
    }

    public class ErrorReportSettings
    {
        public bool UsesMail { get; set; }
        public bool NeedsAuthentication { get; set; }
        public string Host { get; set; } = string.Empty;
        public int Port { get; set; } = 25;
        public string LoginName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }

    public class Installation
    {
        public Installation(SupportCenter supportCenter, ClientInfo clientInfo, ErrorReportSettings errorReportSettings, bool isObrebexVersion)
        {
            SupportCenter = supportCenter ?? new SupportCenter();
            ClientInfo = clientInfo ?? new ClientInfo();
            ErrorReportSettings = errorReportSettings ?? new ErrorReportSettings();
            IsObrebexVersion = isObrebexVersion;
        }

        public SupportCenter SupportCenter { get; private set; }
        public ClientInfo ClientInfo { get; private set; }
        public ErrorReportSettings ErrorReportSettings { get; private set; }
        /// <summary> Reports of this edition go to SupportCenter.MailSupportObrebex.</summary>
        public bool IsObrebexVersion { get; private set; }
    }
}
