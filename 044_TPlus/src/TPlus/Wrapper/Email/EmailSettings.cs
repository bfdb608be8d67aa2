/*
 * Builds mail account and SMTP credential objects from the local or global SMTP pane of the
 * settings. GetEmailAccountFromSettings pairs a credential from GetEmailCredentialFromSettings
 * with a sender address taken from the same pane. That credential copies host, port, user,
 * password, SSL flag and authentication type from the pane, and the proxy host from the proxy
 * pane. GetEmailCredential instead builds a credential from explicit values and encrypts the
 * password with CryptIO; MailWorker reverses this with decryptString before logging in.
 */
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using MailCredential = DradeVik.Tplus.Entities.MailCredential;

namespace TPlus.Wrapper.Email
{
    public static class EmailSettings
    {

        public static EmailAccount GetEmailAccountFromSettings(DradeVik.Tplus.CommonProperties.CommonProperties properties, bool useGlobalSettings = false)
        {
            MailCredential mailCredential = GetEmailCredentialFromSettings(properties, useGlobalSettings);
            // The sender comes from the same pane as the credential. If it is empty or not a valid
            // address, the credential's user name is tried instead.
            EmailAddress emailAddress = GetEmailAddress(useGlobalSettings ? properties.GSettings.PaneSmtpGlobal.MailSender : properties.GSettings.PaneSmtp.MailSender);

            if (emailAddress == null)
            {
                // This fallback can still be null when the user name is empty or invalid; the
                // account is then built with a null address.
                emailAddress = GetEmailAddress(mailCredential.UserName);
            }

            return new EmailAccount(mailCredential, emailAddress);
        }

        private static EmailAddress GetEmailAddress(string email)
        {
            EmailAddress emailAddress = null;

            // Any exception from the EmailAddress constructor is swallowed, so malformed input
            // yields null just as empty input does.
            if(!string.IsNullOrEmpty(email))
            {
                try
                {
                    emailAddress = new EmailAddress(email);
                }
                catch
                {
                    emailAddress = null;
                }
            }

            return emailAddress;
        }


        /// <summary>
        /// Callers pass the password as plain text; it is stored encrypted. Authentication is None
        /// when none is needed; otherwise it is SSL when needsSsl is set and Default when it is not
        /// (e.g. true/false gives Default). Proxy is left null.
        /// </summary>
        public static MailCredential GetEmailCredential(string smtpHost, int smtpPort, string userName, string password, bool needsAuthentication, bool needsSsl)
        {
            return new MailCredential
            {
                UserName = userName,
                Password = new DradeVik.CryptIO("CRYPT_KEY_PLACEHOLDER").encryptString(password),
                SMTPHost = smtpHost,
                SMTPPort = smtpPort,
                Proxy = null,
                AuthenticationType = needsAuthentication ? needsSsl ? MailCredential.SMTPAuthenticationType.SSL : MailCredential.SMTPAuthenticationType.Default : MailCredential.SMTPAuthenticationType.None,
                UseSSLConnection = needsSsl,
            };
        }

        /// <summary>
        /// Unlike GetEmailCredential, this method copies the pane's Password as is, without passing
        /// it through CryptIO.
        /// </summary>
        public static MailCredential GetEmailCredentialFromSettings(DradeVik.Tplus.CommonProperties.CommonProperties properties, bool useGlobalSettings)
        {
            ISmtpSettings settings = GetLocalOrGlobalSMTPSettings(properties, useGlobalSettings);

            MailCredential mailCredential = new MailCredential();
            mailCredential.AuthenticationType = GetAuthenticationTypeFromSettings(settings);
            // MailWorker.Send adds the proxy bypass field only for this exact "<local>" value.
            if (settings.ProxyBypass)
            {
                mailCredential.BypassProxyOnLocalRequest = "<local>";
            }
            mailCredential.Password = settings.Password;
            // The proxy host always comes from the shared proxy pane, whichever SMTP pane is
            // selected.
            mailCredential.Proxy = properties.GSettings.PaneProxy.Host;
            mailCredential.SMTPHost = settings.Host;
            mailCredential.SMTPPort = settings.Port;
            mailCredential.UserName = settings.User;
            // An empty user name falls back to the pane's sender address.
            if (string.IsNullOrEmpty(mailCredential.UserName))
            {
                mailCredential.UserName = settings.MailSender;
            }
            mailCredential.UseSSLConnection = settings.UseSSLConnection;

            return mailCredential;
        }

        /// <summary>
        /// NTLM is checked last, so it wins when both flags are set. For example,
        /// NeedAuthentication and UseNTLM both true give NTLM, and neither flag gives None.
        /// </summary>
        public static MailCredential.SMTPAuthenticationType GetAuthenticationTypeFromSettings(ISmtpSettings settings)
        {
            var authenticationType = MailCredential.SMTPAuthenticationType.None;
            if (settings.NeedAuthentication)
            {
                authenticationType = MailCredential.SMTPAuthenticationType.Default;
            }
            if (settings.UseNTLM)
            {
                authenticationType = MailCredential.SMTPAuthenticationType.NTLM;
            }
            return authenticationType;
        }

        /// <summary>
        /// isGlobal true selects PaneSmtpGlobal and false selects PaneSmtp; both paths return the
        /// ISmtpSettings view.
        /// </summary>
        public static ISmtpSettings GetLocalOrGlobalSMTPSettings(DradeVik.Tplus.CommonProperties.CommonProperties properties, bool isGlobal)
        {
            if (isGlobal)
            {
                return properties.GSettings.PaneSmtpGlobal;
            }
            else
            {
                return properties.GSettings.PaneSmtp;
            }
        }

    }

}
