/*
 * Defines application exceptions. One replays a stack trace captured elsewhere, and the others
 * carry a message and, for the vehicle case, a settable identification number.
 */
using System;

namespace DradeVik.Tplus.Exceptions
{
    public class CustomException : Exception
    {
        public CustomException(string message, string stackTrace) : base(message)
        {
            OldStackTrace = stackTrace;
        }

        public string OldStackTrace { get; set; }

        /// <summary>
        /// Overriding StackTrace makes the stored text, not the trace of this throw, appear
        /// wherever the exception is reported.
        /// </summary>
        public override string StackTrace => OldStackTrace;
    }

    public partial class UnknownDataFormat : Exception
    {
        public UnknownDataFormat(string message) : base(message)
        {
        }
    }

    public class VehicleNotYetCreatedException : Exception
    {
        public string VehicleIdentificationNumber { get; set; }

        public VehicleNotYetCreatedException(string message) : base(message)
        {
        }
    }
}
