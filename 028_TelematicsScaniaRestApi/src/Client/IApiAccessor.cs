using System;
using RestSharp;
using Telematics.Common.Client;

namespace Telematics.ScaniaRestApi.Client
{
    /// <summary>
    /// Represents configuration aspects required to interact with the API endpoints.
    /// </summary>
    public interface IApiAccessor
    {
        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        Configuration Configuration { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        String GetBasePath();

        /// <summary>
        /// Gets or sets the ExceptionFactory used to process exceptions returned by the API .
        /// </summary>
        /// <value>The ExceptionFactory</value>
        ExceptionFactory ExceptionFactory { get; set; }
    }
}
