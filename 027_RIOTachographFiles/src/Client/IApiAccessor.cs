/*
 * Declares the members shared by API accessors such as IDefaultApi: a settable configuration, a
 * read-only base-path lookup and a settable exception factory.
 */
using RIO.TachographFiles.Client;
using Telematics.Common.Client;
using System;

namespace RIO.TachographFiles.Client
{
    public interface IApiAccessor
    {
        #region Properties

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        Configuration Configuration {get; set;}

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        String GetBasePath();

        /// <summary>
        /// This is read-write, like Configuration, so callers can replace it on any accessor after
        /// construction.
        /// </summary>
        ExceptionFactory ExceptionFactory { get; set; }

        #endregion Properties
    }
}
