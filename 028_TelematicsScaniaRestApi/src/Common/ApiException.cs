using System;
using DradeVik.Tplus.Logger;

namespace Telematics.Common.Client
{
    /// <summary>
    /// Written (not in the repository): the error of a REST call, with its HTTP status.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// Too Many Requests: the service asks the caller to wait.
        /// </summary>
        public const int TooManyRequests = 429;

        public ApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; set; }

        /// <summary>
        /// The time before which the connectors send no further call: a minute from now when the service answered
        /// Too Many Requests. Any other error is logged and thrown on to the connector's caller.
        /// </summary>
        public static DateTime? HandleApiException(ApiException ex, Log log, string provider)
        {
            if (ex.ErrorCode == TooManyRequests)
            {
                var next = DateTime.Now.AddMinutes(1);
                log?.Info($"{provider}: too many requests, next request at {next}");
                return next;
            }
            log?.Error($"{provider}: error {ex.ErrorCode}: {ex.Message}");
            throw ex;
        }
    }

    /// <summary>
    /// Written (not in the repository): the answer of a REST call, its status and the data read from it.
    /// </summary>
    public class ApiResponse<T>
    {
        public ApiResponse(int statusCode, T data)
        {
            StatusCode = statusCode;
            Data = data;
        }

        public int StatusCode { get; private set; }

        public T Data { get; private set; }
    }
}
