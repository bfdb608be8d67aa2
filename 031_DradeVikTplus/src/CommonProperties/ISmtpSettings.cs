namespace DradeVik.Tplus.CommonProperties
{
    /// <summary>
    /// The SMTP options of a settings pane: the user's own pane (pane_smtp) or the global one
    /// (Global_Smtp). EmailSettings builds the mail credential and the sender address from either.
    /// </summary>
    public interface ISmtpSettings
    {
        string Host { get; set; }
        int Port { get; set; }
        bool NeedAuthentication { get; set; }
        /// <summary> Authenticate with NTLM; wins over NeedAuthentication.</summary>
        bool UseNTLM { get; set; }
        string User { get; set; }
        /// <summary> Stored encrypted (CryptIO), as the mail settings pane writes it.</summary>
        string Password { get; set; }
        string MailSender { get; set; }
        /// <summary> Bypass the proxy for local addresses.</summary>
        bool ProxyBypass { get; set; }
        /// <summary> TLS from the first byte (e.g. port 465) instead of STARTTLS when offered.</summary>
        bool UseSSLConnection { get; set; }
    }
}
