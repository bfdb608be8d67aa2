/*
 * Turns a WCF FaultException whose detail is an FbFaultDetails element into an exception that
 * carries the service's error code and message. FaultDetails is the data contract the detail is
 * read into. Create returns null when the fault has no detail, so callers must keep the original
 * exception for that case.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace FleetboardSoap.ServiceFacade
{
    [DataContract(Name = @"FbFaultDetails", Namespace = @"http://www.fleetboard.com/data")]
    public class FaultDetails
    {
        [DataMember(Name = "errorcode")]
        public int ErrorCode { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }

    [Serializable]
    public class FleetboardFaultException : Exception
    {
        private readonly FaultDetails _details;
        public const int ERROR_INVALID_CREDENTIALS = 1007002;

        public FaultDetails Details { get { return _details; } }

        /// <summary>
        /// The service message becomes the exception message, and the original fault is kept as the
        /// inner exception.
        /// </summary>
        public FleetboardFaultException(FaultDetails details, FaultException faultException) : base(details.Message, faultException)
        {
            _details = details;
        }

        public static FleetboardFaultException Create(FaultException faultException)
        {
            var fault = faultException.CreateMessageFault();

            if (!fault.HasDetail) return null;

            return new FleetboardFaultException(fault.GetDetail<FaultDetails>(), faultException);
        }

        protected FleetboardFaultException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
