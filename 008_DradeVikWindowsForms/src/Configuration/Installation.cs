using System;

namespace DradeVik.Configuration
{
    /// <summary>
    /// What an error report needs to know about this installation: where support is reached, who
    /// the client is, how reports are sent, and whether it is the Obrebex version (which reports
    /// to its own support address and copies the main one). The three parts are kept as given, so
    /// changes made through this object (ErrorBox switches mail off after a failed send, fills in a
    /// missing client address) are seen by everyone holding them.
    /// </summary>
    public class Installation
    {
        public Installation(SupportCenter supportCenter, ClientInfo clientInfo,
            ErrorReportSettings errorReportSettings, bool isObrebexVersion)
        {
            SupportCenter = supportCenter;
            ClientInfo = clientInfo;
            ErrorReportSettings = errorReportSettings;
            IsObrebexVersion = isObrebexVersion;
        }

        public SupportCenter SupportCenter { get; private set; }

        public ClientInfo ClientInfo { get; private set; }

        public ErrorReportSettings ErrorReportSettings { get; private set; }

        public bool IsObrebexVersion { get; private set; }
    }
}
