using System;
using DradeVik.Resources;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Class holds mail address and offers verification functionality.
    /// </summary>
    /// <remarks>This class is a quick and dirty solution.</remarks>
    public class EmailAddress
    {
        private string _account;

        public string Account
        {
            get { return _account; }
        }

        /// <summary>
        /// Throws ArgumentException with a localized message when Parse rejects the input, so an
        /// instance never holds an empty or whitespace-only address.
        /// </summary>
        public EmailAddress(string mail)
        {
            if (Parse(mail))
                _account = mail;
            else
                throw new ArgumentException(TextResources.GetText(1971, "Ungültige Email-Adresse"));
        }

        public override string ToString()
        {
            return _account;
        }

        /// <summary>
        /// Returns if the given email string sems to be valid. 
        /// </summary>
        /// <param name="email">Email address string</param>
        /// <returns>true if string seems to be valid, otherwise false</returns>
        public static bool Parse(string email)
        {
            try
            {
                if (string.IsNullOrEmpty(email.Trim()))
                    return false;
                else
                    return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
