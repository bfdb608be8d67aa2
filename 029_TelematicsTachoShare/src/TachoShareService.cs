/*
 * Entry point that wires one Authenticator and one REST client around the given connection
 * settings and offers sign-in, token refresh and a full download run. Sign-in and refresh failures
 * are logged, with the server's status and body when available, and the innermost exception is
 * then rethrown. StartDownload builds vehicle and driver services that share the REST client, runs
 * vehicles and then drivers, and reduces their last dates to a single resume point.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.Logger;
using GaltaFen.DataContract.TachoGroups;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Telematics.TachoShare.Model;
using Telematics.TachoShare.Service;

namespace Telematics.TachoShare
{
    public class TachoShareService
    {
        private TachoShareClientRest restClient;
        private Authenticator authn = null;
        private CancellationTokenSource cancelToken = null;
        private Log logger;

        public TachoShareService(ConnectionSettings connectionSettings, Log log = null)
        {
            logger = log;
            authn = new Authenticator(log, connectionSettings);
            restClient = new TachoShareClientRest(log, authn);
        }

        public async Task<Token> GetToken(String code)
        {
            Token token = await this.authn.GetTokenForCode(code);
            return token;
        }

        public async Task<Token> RefreshToken()
        {
            try
            {
                var token = await this.authn.RefreshToken();
                return token;
            }
            catch(Exception e)
            {
                // Digs down to the innermost exception and logs the server response if that
                // exception is a ServerResponseException, otherwise the whole exception. The
                // innermost exception is the one rethrown, so callers see, for example,
                // InvalidUserCredentialsException directly.
                var exception = e;
                while (exception.InnerException != null) exception = exception.InnerException;
                string serverResponse = ServerResponseException.Format(exception);
                if (serverResponse != null)
                {
                    logger?.Error("Webfleet Solutions: refreshToken Error with server response: {0}", serverResponse);
                }
                else
                {
                    logger?.Error("Exception during refreshToken", e);
                }
                throw exception;
            }
        }

        public async Task Login(string accountName, string username, string password)
        {
            try
            {
                await authn.Login(accountName, username, password);
            }
            catch (Exception e)
            {
                // Same unwrapping, logging and rethrow of the innermost exception as in
                // RefreshToken.
                var exception = e;
                while (exception.InnerException != null) exception = exception.InnerException;
                string serverResponse = ServerResponseException.Format(exception);
                if (serverResponse != null)
                {
                    logger?.Error("Error on login with server response: {0}", serverResponse);
                }
                else
                {
                    logger?.Error("Exception during login", e);
                }
                throw exception;
            }
        }

        /// <summary>
        /// Vehicles are fully fetched before drivers; each gets its own FileService writing DDD
        /// files to the same folder.
        /// </summary>
        public async Task<DateTime?> StartDownload(string filesDestinationFolder, DateTime? lastDownloadDateTime)
        {
            var vehicleService = new VehicleService(restClient, CreateFileService(filesDestinationFolder), lastDownloadDateTime);
            var driverService = new DriverService(restClient, CreateFileService(filesDestinationFolder), lastDownloadDateTime);
            
            // A new cancellation source is created for each run and cleared once both parts
            // finish.
            cancelToken = new CancellationTokenSource();
            var vehicleLastDate = await vehicleService.GetVehiclesData(cancelToken);
            var driverLastDate = await driverService.GetDriversData(cancelToken);
            cancelToken = null;

            // Returns the earlier of the two dates cut to midnight, so the next run can resume
            // from it; if either part returned null, the result is null.
            if (vehicleLastDate != null && driverLastDate != null)
            {               
                var earliest = vehicleLastDate.Value < driverLastDate.Value ? vehicleLastDate.Value : driverLastDate.Value;
                return new DateTime(earliest.Year, earliest.Month, earliest.Day);
            }

            return null;
        }

        /// <summary>
        /// The same run with the dates stored per vehicle and driver card: each resumes from the date its entry in the
        /// given lists holds, and after its file is fetched its entry (added if new) takes the service's date, marked
        /// HasChanges, for the caller to store.
        /// </summary>
        public async Task StartDownload(string filesDestinationFolder, List<TelematicsWebfleetVehicle> vehicles, List<TelematicsWebfleetDriver> drivers)
        {
            var vehicleService = new VehicleService(restClient, CreateFileService(filesDestinationFolder), vehicles);
            var driverService = new DriverService(restClient, CreateFileService(filesDestinationFolder), drivers);

            cancelToken = new CancellationTokenSource();
            await vehicleService.GetVehiclesData(cancelToken);
            await driverService.GetDriversData(cancelToken);
            cancelToken = null;
        }

        private IFileService CreateFileService(string filesDestinationFolder)
        {
            return new FileService(restClient, FileFormat.DDD, filesDestinationFolder, true, logger);
        }
    }
}
