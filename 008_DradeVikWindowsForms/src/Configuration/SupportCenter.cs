using System;

namespace DradeVik.Configuration
{
    /// <summary>
    /// Contact details of the support centre that error reports go to: the mail address, the
    /// Obrebex support address (used instead of Mail by the Obrebex version, which copies Mail) and
    /// the fax number printed on a report sent by fax. The vendor's addresses are not in the
    /// source; they are set by whoever builds the installation.
    /// </summary>
    public class SupportCenter
    {
        public string Mail { get; set; }

        public string MailSupportObrebex { get; set; }

        public string Fax { get; set; }
    }
}
