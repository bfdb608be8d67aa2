/*
 * Carries the result of reading one tachograph file: either scan data or error details, which the
 * reader sets afterwards and a caller checks through HasError.
 */
using System;
using TachoPlus.Parser;

namespace DradeVik.TPlus.Wrapper.Parser
{
    public class FileInformation
    {
        /// <summary>
        /// A new instance starts with no error and an empty message rather than null, and with no
        /// exception or scan data.
        /// </summary>
        public FileInformation()
        {
            HasError = false;
            ErrorMessage = string.Empty;
            Exception = null;
            ScanData = null;
        }

        public bool HasError { get; set; }
        public string ErrorMessage { get; set; }

        public Exception Exception { get; set; }

        public ScanData ScanData { get; set; }
    }
}
