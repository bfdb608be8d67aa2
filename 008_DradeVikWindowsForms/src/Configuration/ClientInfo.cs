using System;

namespace DradeVik.Configuration
{
    /// <summary>
    /// The client an error report comes from: sender address, phone, company (put in the report's
    /// subject) and the licence number (put in the report text).
    /// </summary>
    public class ClientInfo
    {
        public string Mail { get; set; }

        public string PhoneNumber { get; set; }

        public string Company { get; set; }

        public string LicNumber { get; set; }
    }
}
