/*
 * Downloads tachograph files from a SOAP web service and lists vehicles, active drivers and server
 * properties. Each download or listing builds a request object and wraps it in a private paging
 * class derived from CursoringRequestBase. That class's hooks set offset and limit, call the
 * service, and read the items and size fields back from the stored response. Downloaded records
 * are decoded from Base64 and written as .DDD files under SavePath, named and timestamped from the
 * record. Per-item failures are counted and merged into one message, and the newest server
 * timestamp seen is returned to the caller.
 */
using FleetboardSoap.BasicService;
using FleetboardSoap.DownloadService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FleetboardSoap.ServiceFacade
{
    public class DownloadServiceFacade
    {
        /// <summary>
        /// Replaced by the session-change handler, so every request built after a session change
        /// goes through a client created with the new session id.
        /// </summary>
        private DownloadServiceInterface _downloadService;
        /// <summary>
        /// Passed to the vehicle, driver and server-property paging requests as the service they
        /// call.
        /// </summary>
        private FleetboardSoap.BasicService.BasicService _basicService;

        /// <summary>
        /// Directory the .DDD files are written to; it must be set before either download method
        /// runs, because the save step reads its FullName.
        /// </summary>
        public DirectoryInfo SavePath { get; set; }

        /// <summary>
        /// Creates the download client once from the URL, then subscribes to the shared session
        /// manager so the client is rebuilt whenever the session id changes.
        /// </summary>
        public DownloadServiceFacade(string webserviceUrl)
        {
            _downloadService = ClientFactory.CreateClient<DownloadServiceInterface>(webserviceUrl);
            // The lambda captures webserviceUrl, so the rebuilt client targets the same endpoint
            // with only the session id changed.
            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._downloadService = ClientFactory.CreateClient<DownloadServiceInterface>(webserviceUrl, sessionId));
        }
     
        /// <summary>
        /// Builds a single driver-card request for one driver over the given range, pulls only the
        /// first result from the paged query and formats three of its fields into a local string.
        /// </summary>
        public void TestService(DateTime start, DateTime end, long driverNameId)
        {
            // The session id is copied into the request body at build time, so a session change
            // after this point does not alter this request.
            var getDownloadDataRequestType = new GetDownloadDataRequestType
            {
                DriverNameID = driverNameId,
                DownloadType = "DTCODriverCard", //Must use this otherwise unusable
                sessionid = SessionManager.Instance.SessionId,
                TimeRange = GetTimeRange(start, end)
            };
            var request = new getDownloadDataRequest(new getDownloadData { GetDownloadDataRequest = getDownloadDataRequestType });

            var query = new DataDownloadRequest(_downloadService, request);
            // Only the first element is read, so at most the first page is requested from the
            // service.
            var result = query.GetAllResults().GetEnumerator();
            if (!result.MoveNext())
            {
                return;
            }

            var data = result.Current;
            var size = data.DCTPTimestamp + " " + data.DriverCardID + "  " + data.DownloadType;
        }

        /// <summary>
        /// Download all data of provided vehicles
        /// </summary>
        /// <param name="vehicles">Vehicles where raw data sould be downloaded.</param>
        /// <param name="start">Start time for data downloads.</param>
        /// <returns>The latest server time for which data was downloaded in this call</returns>
        public DateTime? DownloadVehiclesData(List<VEHICLE> vehicles, DateTime start, DateTime end, out int errorNo, out string errorMsg)
        {
            // Starts as null so the first vehicle's result, even a null one, is taken as-is; later
            // non-null dates replace it only when newer.
            DateTime? latestServerDate = null;
            errorNo = 0;
            errorMsg = string.Empty;

            // Exception does not override Equals, so this set only merges the same exception
            // instance; separate failures with identical messages each stay in it.
            var errors = new HashSet<Exception>();

            // One mass-memory request per vehicle, each with the same time range; a failure for
            // one vehicle is recorded and the loop moves on to the next.
            foreach (var vehicle in vehicles)
            {
                var request = new getDownloadDataRequest(new getDownloadData
                {
                    GetDownloadDataRequest = new GetDownloadDataRequestType
                    {
                        VehicleID = vehicle.Id,
                        VehicleIDSpecified = true,
                        DownloadType = "DTCOMassMemory", 
                        sessionid = SessionManager.Instance.SessionId,
                        TimeRange = GetTimeRange(start, end)
                    }
                });

                // The paging wrapper takes the request object by reference and changes its offset
                // and limit between pages.
                var query = new DataDownloadRequest(_downloadService, request);
                try
                {
                    // The whole range is passed again as a TimeSpan, so the paged query covers
                    // start to end in one span; the save step also receives null as the driver,
                    // which selects the vehicle file name.
                    var serverDate = SaveDownloadDataInEuFormat(query.GetAllResultsWithDateRange(start, end, end - start), null,
                              vehicle, SavePath);

                    // Example: results null, T2, T1 with T1 earlier than T2 give null, then T2,
                    // then T2 kept, so the newest non-null date wins.
                    if (latestServerDate == null || (serverDate != null && serverDate > latestServerDate))
                    {
                        latestServerDate = serverDate;
                    }
                }
                catch (Exception e)
                {
                    // Counts failed vehicles, not distinct messages, so errorNo can exceed the
                    // number of entries in errors.
                    errorNo++;
                    if (!errors.Contains(e))
                    {
                        errors.Add(e);
                    }
                }
            }

            if (errorNo > 0)
            {
                // The message is built only when something failed; otherwise errorMsg stays empty.
                errorMsg = GetErrorMessageFromExceptions(errors);
            }

            return latestServerDate;
        }

        /// <summary>
        /// Formats both ends as year-month-day and 24-hour time with seconds, using the invariant
        /// culture's calendar and separators, for the TPDate begin and end strings the service
        /// reads.
        /// </summary>
        private TPDate GetTimeRange(DateTime start, DateTime end)
        {
            return new TPDate
            {
                Begin = start.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                End = end.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// Download all data of provided drivers 
        /// </summary>
        /// <param name="drivers">Drivers where raw data sould be downloaded</param>
        /// <param name="start">Start time for data downloads.</param>
        /// <returns>The latest server time for which data was downloaded in this call</returns>
        public DateTime? DownloadDriversData(List<GetDriverResponseTypeDriverInfo> drivers, DateTime start, DateTime end, out int errorNo, out string errorMsg)
        {
            // Same accumulation rule as the vehicle download: null first, then replaced only by a
            // newer non-null server date.
            DateTime? latestServerDate = null;
            errorNo = 0;
            errorMsg = string.Empty;
            var errors = new HashSet<Exception>();

            // One driver-card request per driver; passing the driver to the save step selects the
            // C_ file name built from the driver's names.
            foreach (var driver in drivers)
            {
                var request = new getDownloadDataRequest(new getDownloadData
                {
                    GetDownloadDataRequest = new GetDownloadDataRequestType
                    {
                        DriverNameID = driver.DriverNameID,
                        DriverNameIDSpecified = true,
                        DownloadType = "DTCODriverCard", //Must use this otherwise unusable
                        sessionid = SessionManager.Instance.SessionId,
                        TimeRange = GetTimeRange(start, end)
                    }
                });

                var query = new DataDownloadRequest(_downloadService, request);
                try
                {
                    // A null vehicle is passed because the driver branch of the save step never
                    // reads it.
                    var serverDate = SaveDownloadDataInEuFormat(query.GetAllResultsWithDateRange(start, end, end - start), driver,
                        null, SavePath);
                    
                    if (latestServerDate == null || (serverDate != null && serverDate > latestServerDate))
                    {
                        latestServerDate = serverDate;
                    }
                }
                catch (Exception e)
                {
                    errorNo++;
                    if (!errors.Contains(e))
                    {
                        errors.Add(e);
                    }
                }
            }

            if(errorNo > 0)
            {
                errorMsg = GetErrorMessageFromExceptions(errors);
            }

            return latestServerDate;
        }

        /// <summary>
        /// Adapts the download operation to the paging base class; Execute stores the response, and
        /// the getters below read from that stored response, so they are valid only after an
        /// Execute.
        /// </summary>
        private class DataDownloadRequest : CursoringRequestBase<GetDownloadDataResponseDownloadData>
        {
            private readonly DownloadServiceInterface _downloadService;
            private readonly getDownloadDataRequest _request;
            /// <summary>
            /// Holds only the latest page's response; each Execute overwrites it.
            /// </summary>
            private getDownloadDataResponse1 _response;

            public DataDownloadRequest(DownloadServiceInterface downloadService, getDownloadDataRequest request)
            {
                _downloadService = downloadService;
                _request = request;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
                //If this method is used we get an error from server
                //Use getDownloadDataResponse.TPDate.Begin and .End
            }

            protected override void Execute()
            {
                _response = _downloadService.getDownloadData(_request);
            }

            /// <summary>
            /// Writes straight into the shared request object, so the next Execute sends the new
            /// offset and limit.
            /// </summary>
            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getDownloadData.GetDownloadDataRequest.offset = offset;
                _request.getDownloadData.GetDownloadDataRequest.limit = limit;
            }

            protected override IEnumerable<GetDownloadDataResponseDownloadData> GetResult()
            {
                // Copies the page's items into a list before the next Execute replaces the
                // response.
                return _response.getDownloadDataResponse.GetDownloadDataResponse.DownloadData.ToList();
            }

            /// <summary>
            /// The size and limit values come back as strings from the response and are handed to
            /// the base class as-is.
            /// </summary>
            protected override string GetResponseSize()
            {
                return _response.getDownloadDataResponse.GetDownloadDataResponse.responseSize;
            }

            protected override string GetResultSize()
            {
                return _response.getDownloadDataResponse.GetDownloadDataResponse.resultSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getDownloadDataResponse.GetDownloadDataResponse.limit;
            }


        }

        /// <summary>
        /// Save data in format 'C_yyyyMMdd_HHmm_...DDD' for drivers and 'M_yyyyMMdd_HHmm_...DDD' for vehicles
        /// </summary>
        /// <returns>The latest server time of the saved data</returns>
        private static DateTime? SaveDownloadDataInEuFormat(IEnumerable<GetDownloadDataResponseDownloadData> data, GetDriverResponseTypeDriverInfo driver, VEHICLE vehicle, FileSystemInfo savePath)
        {
            // Tracks the newest server timestamp among the saved records, independent of the
            // per-record file date.
            DateTime? latestServerDate = null;

            //Byte array of downloaded file
            foreach (var d in data)
            {
                // Driver-card data is preferred and mass-memory data is used when it is null;
                // Convert.FromBase64String throws on null or malformed input, and that exception
                // reaches the caller's per-item catch.
                var download = Convert.FromBase64String(d.DriverCardData ?? d.MassMemoryData);
                DateTime dt;
                // When the tachograph timestamp does not parse, the current local time is used for
                // both the file name and the file times.
                if (!DateTime.TryParse(d.DCTPTimestamp, out dt))
                {
                    dt = DateTime.Now;
                }
                // A non-null driver selects the C_ name; otherwise the vehicle's registration and
                // chassis form the M_ name, so one of the two must be non-null.
                if (driver != null)
                {
                    // The name is the C_ prefix, the record time to the minute, the first letter
                    // of the first name, the last name and the card id; an empty FirstName makes
                    // Substring throw.
                    var filename = Path.Combine(savePath.FullName,
                        ToFileName($"C_{dt:yyyyMMdd_HHmm}_{driver.FirstName.Substring(0, 1)}_{driver.LastName}_{d.DriverCardID}.DDD"));
                    // File.WriteAllBytes replaces an existing file, so two records that produce
                    // the same minute and identifiers leave only the later one.
                    WriteToFile(filename, download, dt);
                }
                else
                {
                    var filename = Path.Combine(savePath.FullName,
                        ToFileName($"M_{dt:yyyyMMdd_HHmm}_{vehicle.FLEETVEHICLE.REGISTRATION}_{vehicle.CHASSIS}.DDD"));
                    WriteToFile(filename, download, dt);
                }

                // Reuses dt for the server timestamp; records whose server timestamp does not
                // parse do not affect the returned date.
                if (DateTime.TryParse(d.ServerTimestamp, out dt))
                {
                    if (latestServerDate == null || dt > latestServerDate)
                    {
                        latestServerDate = dt;
                    }
                }
            }

            return latestServerDate;
        }

        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars reports with an underscore,
        /// so a slash in a registration becomes part of the name rather than a directory separator.
        /// </summary>
        private static string ToFileName(string name)
        {
            var invalid = Path.GetInvalidFileNameChars();
            var result = new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
            // A name of exactly "." or ".." becomes "_" or "__"; any other name is returned after
            // character replacement only.
            return result == "." || result == ".." ? result.Replace('.', '_') : result;
        }

        /// <summary>
        /// Writes the bytes, then sets creation, write and access times to the record time, so the
        /// file dates match the record date rather than when it was downloaded.
        /// </summary>
        private static void WriteToFile(string fileName, byte[] data, DateTime creationDate)
        {
            try
            {
                File.WriteAllBytes(fileName, data);
                //Set file creation date
                File.SetCreationTimeUtc(fileName, creationDate);
                File.SetLastWriteTimeUtc(fileName, creationDate);
                File.SetLastAccessTimeUtc(fileName, creationDate);
            }
            catch (IOException)
            {
                throw;
            }
        }

        /// <summary>
        /// Joins the distinct exception messages, each followed by a space, so the result ends with
        /// a trailing space.
        /// </summary>
        private string GetErrorMessageFromExceptions(HashSet<Exception> exceptions)
        {
            var errorBuilder = new StringBuilder();
            foreach (var exception in exceptions)
            {
                errorBuilder.Append(exception.Message + " ");
            }
            return errorBuilder.ToString();
        }

        /// <summary>
        /// Requests all vehicles page by page with the fixed service version, returning whatever
        /// the base class collects from GetAllResults.
        /// </summary>
        public IEnumerable<VEHICLE> GetVehicles()
        {
            var query = new VehicleRequest(this._basicService, new getVehicleRequest1(new getVehicle()
            {
                GetVehicleRequest = new GetVehicleRequest
                {
                    version = 10500, //WSDL version
                    versionSpecified = true
                }
            }));

            return query.GetAllResults();
        }

        /// <summary>
        /// Pages through the vehicle list: SetOffsetAndLimit updates the request, Execute calls the
        /// service and logs around it, and the getters read the stored response.
        /// </summary>
        private class VehicleRequest : CursoringRequestBase<VEHICLE>
        {
            private readonly FleetboardSoap.BasicService.BasicService _basicService;
            private readonly getVehicleRequest1 _request;
            private getVehicleResponse1 _response;

            public VehicleRequest(FleetboardSoap.BasicService.BasicService basicService, getVehicleRequest1 request)
            {
                _basicService = basicService;
                _request = request;
            }

            /// <summary>
            /// Vehicle listing takes no date range, so date hooks from the base class are ignored.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                // The log reads offset and limit from the request before the call, and result and
                // response sizes after it, so each page logs one start/end pair.
                ServiceLog.LogStart("BasicService", "GetVehicle", "Offset: {0}, Limit: {1}",
                    _request.getVehicle.GetVehicleRequest.offset,
                    _request.getVehicle.GetVehicleRequest.limit);
                _response = _basicService.getVehicle(_request);
                ServiceLog.LogEnd("BasicService", "GetVehicle", "ResultSize: {0}, ResponseSize: {1}",
                    _response.getVehicleResponse.GetVehicleResponse.resultSize,
                    _response.getVehicleResponse.GetVehicleResponse.responseSize);
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getVehicle.GetVehicleRequest.offset = offset;
                _request.getVehicle.GetVehicleRequest.limit = limit;
            }

            protected override IEnumerable<VEHICLE> GetResult()
            {
                return _response.getVehicleResponse.GetVehicleResponse.VEHICLE;
            }

            protected override string GetResponseSize()
            {
                return _response.getVehicleResponse.GetVehicleResponse.responseSize;
            }

            protected override string GetResultSize()
            {
                return _response.getVehicleResponse.GetVehicleResponse.resultSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getVehicleResponse.GetVehicleResponse.limit;
            }
        }

        /// <summary>
        /// Lists only drivers with ACTIVE status; StatusSpecified must be true or the status filter
        /// is not serialized.
        /// </summary>
        public IEnumerable<GetDriverResponseTypeDriverInfo> GetDrivers()
        {
            var query = new DriverRequest(this._basicService, new getDriverRequest(new getDriver()
            {
                GetDriverRequest = new GetDriverRequestType
                {
                    Status = driverStatusType.ACTIVE,
                    StatusSpecified = true,
                    version = 10500, //WSDL version
                    versionSpecified = true
                }
            }));

            return query.GetAllResults();
        }

        /// <summary>
        /// Same paging pattern as the vehicle request, for driver info records.
        /// </summary>
        private class DriverRequest : CursoringRequestBase<GetDriverResponseTypeDriverInfo>
        {
            readonly FleetboardSoap.BasicService.BasicService _basicService;
            private readonly getDriverRequest _request;
            private getDriverResponse1 _response;

            public DriverRequest(FleetboardSoap.BasicService.BasicService basicService, getDriverRequest request)
            {
                _basicService = basicService;
                _request = request;
            }

            /// <summary>
            /// Driver listing takes no date range, so this hook is left empty.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("BasicService", "GetDriver", "Offset: {0}, Limit: {1}",
                    _request.getDriver.GetDriverRequest.offset,
                    _request.getDriver.GetDriverRequest.limit);
                _response = _basicService.getDriver(_request);
                ServiceLog.LogEnd("BasicService", "GetDriver", "ResultSize: {0}, ResponseSize: {1}",
                    _response.getDriverResponse.GetDriverResponse.resultSize,
                    _response.getDriverResponse.GetDriverResponse.responseSize);
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getDriver.GetDriverRequest.offset = offset;
                _request.getDriver.GetDriverRequest.limit = limit;
            }

            protected override IEnumerable<GetDriverResponseTypeDriverInfo> GetResult()
            {
                return _response.getDriverResponse.GetDriverResponse.DriverInfo;
            }

            protected override string GetResponseSize()
            {
                return _response.getDriverResponse.GetDriverResponse.responseSize;
            }

            protected override string GetResultSize()
            {
                return _response.getDriverResponse.GetDriverResponse.resultSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getDriverResponse.GetDriverResponse.limit;
            }
        }

        /// <summary>
        /// Forwards the requested property selectors unchanged; an empty params call sends an empty
        /// array.
        /// </summary>
        public IEnumerable<PropertyType> GetServerProperties(params GetServerPropertiesRequestProperty[] properties)
        {
            var query = new GetServerPropertiesRequest(this._basicService, new getServerPropertiesRequest1(new getServerProperties()
            {
                GetServerPropertiesRequest = new FleetboardSoap.BasicService.GetServerPropertiesRequest
                {
                    Property = properties
                }
            }));

            return query.GetAllResults();
        }

        /// <summary>
        /// Same paging pattern for server properties; the response's Property array is returned as
        /// the page's items.
        /// </summary>
        private class GetServerPropertiesRequest : CursoringRequestBase<PropertyType>
        {
            private readonly FleetboardSoap.BasicService.BasicService _service;
            private readonly getServerPropertiesRequest1 _request;
            private getServerPropertiesResponse1 _response;

            public GetServerPropertiesRequest(FleetboardSoap.BasicService.BasicService service, getServerPropertiesRequest1 request)
            {
                _service = service;
                _request = request;
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getServerProperties.GetServerPropertiesRequest.offset = offset;
                _request.getServerProperties.GetServerPropertiesRequest.limit = limit;
            }

            protected override IEnumerable<PropertyType> GetResult()
            {
                return _response.getServerPropertiesResponse.GetServerPropertiesResponse.Property;
            }

            protected override string GetResponseSize()
            {
                return _response.getServerPropertiesResponse.GetServerPropertiesResponse.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getServerPropertiesResponse.GetServerPropertiesResponse.limit;
            }

            protected override string GetResultSize()
            {
                return _response.getServerPropertiesResponse.GetServerPropertiesResponse.resultSize;
            }

            /// <summary>
            /// Server properties have no time range, so the date hook does nothing.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            /// <summary>
            /// Logs before and after the call like the other listings; the stored response is what
            /// the getters above read.
            /// </summary>
            protected override void Execute()
            {
                ServiceLog.LogStart("BasicService", "GetServerProperties", "Offset: {0}, Limit: {1}",
                    _request.getServerProperties.GetServerPropertiesRequest.offset,
                    _request.getServerProperties.GetServerPropertiesRequest.limit);
                _response = _service.getServerProperties(_request);
                ServiceLog.LogEnd("BasicService", "GetServerProperties", "ResultSize: {0}, ResponseSize: {1}",
                    _response.getServerPropertiesResponse.GetServerPropertiesResponse.resultSize,
                    _response.getServerPropertiesResponse.GetServerPropertiesResponse.responseSize);
            }
        }
    }
}
