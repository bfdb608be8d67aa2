namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Class holds mail account information
    /// </summary>
    public class EmailAccount
    {
        private MailCredential _credentials;
        private EmailAddress _email;

        /// <summary>
        /// Neither argument is checked, so both properties can return null.
        /// </summary>
        public EmailAccount(MailCredential cred, EmailAddress mail)
        {
            _credentials = cred;
            _email = mail;
        }

        /// <summary>
        /// Credentials of mail account
        /// </summary>
        public MailCredential MailCredentials
        {
            get { return _credentials; }
        }

        /// <summary>
        /// Email address of mail account
        /// </summary>
        public EmailAddress EmailAddress
        {
            get { return _email; }

        }
    }
}
