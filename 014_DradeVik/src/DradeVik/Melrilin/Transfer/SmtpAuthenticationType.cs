namespace DradeVik.Melrilin.Transfer
{
    /// <summary>
    /// Represents the type of authentication to use when transmitting mail with the SMTP service.
    /// </summary>
    public enum SMTPAuthenticationType
    {
        /// <summary>
        /// The SMTP service does not support authentication.
        /// </summary>
        None = 0,
        /// <summary>
        /// Uses the default credentials of the running account instead of a separately supplied
        /// user name and password.
        /// </summary>
        Default = 1,
        /// <summary>
        /// Authenticate the sender's account by using the NTLM challenge/response protocol. In addition to the standard user name and password credentials, NTLM authentication requires you to support the use of extended protection for authentication (EPA) to ensure against man-in-the-middle (MitM) attacks.
        /// </summary>
        NTLM = 2
    }
}
