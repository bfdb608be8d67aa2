using System;

namespace DradeVik.Configuration
{
    /// <summary>
    /// How error reports are sent: by mail or not, and the SMTP server. With no Host the report
    /// goes through a mailto link to the default mail program. Password is stored encrypted
    /// (CryptIO) and decrypted only when the credentials are built. Port starts at the SMTP port 25.
    /// </summary>
    public class ErrorReportSettings
    {
        public bool UsesMail { get; set; }

        public bool NeedsAuthentication { get; set; }

        public string Host { get; set; }

        public int Port { get; set; } = 25;

        public string LoginName { get; set; }

        public string Password { get; set; }
    }
}
