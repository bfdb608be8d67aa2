/*
 * Holds SMTP connection settings as plain properties. The string fields start empty, the port
 * starts at 25, and the authentication type starts at None, the first enum member.
 */
using System;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Class holds all credentials needed to access SMTP email service
    /// </summary>
    public class MailCredential
    {
        string _userName = "";
        string _password = "";
        string _domain = "";
        string _smtpHost = "";
        /// <summary>
        /// 25 is the standard SMTP port and applies when no port is assigned.
        /// </summary>
        int _smtpPort = 25;
        string _proxy = "";
        /// <summary>
        /// Unlike the other strings, this one starts null, and the setter keeps it either null or
        /// exactly "&lt;local&gt;".
        /// </summary>
        string _localBypass;
        SMTPAuthenticationType _type;

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }
        
        public string SMTPHost
        {
            get { return _smtpHost; }
            set { _smtpHost = value; }
        }
        
        public int SMTPPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }
        
        public string Proxy
        {
            get { return _proxy;  }
            set { _proxy = value;  }
        }

        public string BypassProxyOnLocalRequest
        {
            get { return _localBypass; }
            set 
            {
                // The match is case-sensitive, so "<LOCAL>" is stored as null. A null value throws
                // here because Equals is called on it.
                if (value.Equals("<local>"))
                    _localBypass = value;
                else
                    _localBypass = null;
            }
        }

        public SMTPAuthenticationType AuthenticationType
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// This is independent of AuthenticationType, and setting one does not change the other.
        /// </summary>
        public bool UseSSLConnection { get; set; }

        public enum SMTPAuthenticationType
        {
            None,
            Default,
            NTLM,
            SSL
        }
    }
}
