/*
 * Wraps the basic SOAP service: login, logout, the current user, and paged listings of vehicles,
 * active drivers and server properties. The proxy is rebuilt whenever SessionManager reports a new
 * session id, so after Login every later call goes to a URL carrying that jsessionid. Each listing
 * wraps its generated request in a CursoringRequestBase subclass. That base fills in offset and
 * limit per page and reads the size fields from each reply. Listings are lazy, so no service call
 * is made until the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FleetboardSoap.BasicService;

namespace FleetboardSoap.ServiceFacade
{
    public class BasicServiceFacade
    {
        /// <summary>
        /// Not readonly because the session handler swaps it. Paging request objects capture the
        /// proxy when they are created, so a session change during an enumeration does not redirect
        /// them.
        /// </summary>
        private BasicService.BasicService _basicService;

        public BasicServiceFacade(string webserviceUrl)
        {
            // The first proxy has no session segment; it is the one Login goes through.
            _basicService = ClientFactory.CreateClient<BasicService.BasicService>(webserviceUrl);

            // The handler is attached to the singleton and never removed. It holds the facade only
            // weakly, so a facade that is no longer used can be collected and stops rebuilding
            // its proxy.
            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._basicService = ClientFactory.CreateClient<BasicService.BasicService>(webserviceUrl, sessionId));
        }

        /// <summary>
        /// Login into the fleet and get Session ID
        /// </summary>
        /// <returns>Session Id</returns>
        public string Login(string fleet, string username, string password)
        {
            BasicService.loginRequest1 request = new BasicService.loginRequest1(
                new BasicService.login()
                {
                    LoginRequest = new BasicService.LoginRequest()
                    {
                        Fleetname = fleet,
                        User = username,
                        Password = password
                    }
                });

            ServiceLog.LogStart("BasicService", "Login", "Fleetname: {0}, User: {1}", fleet, username);
            // wcf client call
            try
            {
                // The session is stored before returning, which fires the handler and replaces
                // _basicService. The caller's next request therefore already uses the new session
                // URL. The password is never passed to the log call.
                string sessionId = _basicService.login(request).loginResponse.LoginResponse.sessionid;
                ServiceLog.LogEnd("BasicService", "Login", "SessionId: {0}", sessionId);
                SessionManager.Instance.UpdateSessionId(sessionId);
                return sessionId;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // When Create produces a typed fault it is thrown instead. Otherwise the original
                // FaultException is rethrown by "throw;", which keeps its stack trace.
                var error = FleetboardFaultException.Create(ex);
                if (error != null)
                {
                    throw error;
                }
                throw;
            }
        }

        /// <summary>
        /// Logs off client from service.
        /// </summary>
        /// <returns>Return true if logged out.</returns>
        public bool Logout()
        {
            // The session is cleared only after the logout call returns, so a throwing call leaves
            // it in place. Clearing rebuilds the proxy with an empty jsessionid. The method
            // reports success when the reply's OK element is present.
            ServiceLog.LogStart("BasicService", "Logout", "");
            logoutResponse1 response = _basicService.logout(new BasicService.logoutRequest1(
                new BasicService.logout()
                {
                    LogoutRequest = new LogoutRequest()
                }));
            ServiceLog.LogEnd("BasicService", "Logout", "");
            SessionManager.Instance.UpdateSessionId(null);
            return response.logoutResponse.LogoutResponse.OK != null;
        }

        /// <summary>
        /// Returns information about current session
        /// </summary>
        /// <returns>Information about current session</returns>
        public TmSoapUserType GetCurrentUser()
        {
            ServiceLog.LogStart("BasicService", "GetCurrentUser", "");
            // Version 10500 is sent with versionSpecified set, because the flag must be true for
            // the value to be serialized; the listings below do the same.
            var response = _basicService.getCurrentUser(new BasicService.getCurrentUserRequest1(
                new BasicService.getCurrentUser
                {
                    GetCurrentUserRequest = new BasicService.GetCurrentUserRequest()
                    {
                        version = 10500,
                        versionSpecified = true
                    }
                }));
            ServiceLog.LogEnd("BasicService", "GetCurrentUser", "");

            return response.getCurrentUserResponse.GetCurrentUserResponse.User;
        }

        public string ForceRelogin(string fleet, string username, string password)
        {
            // Clearing first rebuilds the proxy without a session id, so the new login request is
            // not sent on the old session.
            SessionManager.Instance.UpdateSessionId(null);
            return Login(fleet, username, password);
        }

        /// <summary>
        /// Gets all vehicles which are stored in VAS (Vehicle Administration System)
        /// </summary>
        /// <returns></returns>
        public IEnumerable<VEHICLE> GetVehicles()
        {
            // No offset or limit is set here; GetAllResults sets them on this same request object
            // for each page.
            var request = new VehicleRequest(_basicService, new BasicService.getVehicleRequest1(
                new BasicService.getVehicle
                {
                    GetVehicleRequest = new BasicService.GetVehicleRequest()
                    {
                        version = 10500,
                        versionSpecified = true
                    }
                }));
            return request.GetAllResults();
        }

        /// <summary>
        /// Adapts getVehicle to the paging base. SetDate is empty because this call takes no date
        /// range, so a date-range enumeration would return the full list once per range.
        /// </summary>
        private class VehicleRequest : CursoringRequestBase<VEHICLE>
        {
            private readonly BasicService.BasicService _basicService;
            private readonly getVehicleRequest1 _request;

            /// <summary>
            /// Holds only the latest page. The Get* overrides read from it, so they are valid only
            /// after Execute has run.
            /// </summary>
            private getVehicleResponse1 _response;


            public VehicleRequest(BasicService.BasicService basicService, getVehicleRequest1 request)
            {
                _basicService = basicService;
                _request = request;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                // On the first page limit is still null; later pages send the limit the server
                // reported.
                ServiceLog.LogStart("BasicService", "GetVehicle", "Offset: {0}, Limit: {1}", _request.getVehicle.GetVehicleRequest.offset, _request.getVehicle.GetVehicleRequest.limit);
                _response = _basicService.getVehicle(_request);
                ServiceLog.LogEnd("BasicService", "GetVehicle", "ResultSize: {0}, ResponseSize: {1}", _response.getVehicleResponse.GetVehicleResponse.resultSize, _response.getVehicleResponse.GetVehicleResponse.responseSize);
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                // The same request object is changed in place for every page.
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
        /// Returns the data for a driver configured in the Fleet. 
        /// http://api.developer.daimler.com/api-details#/apis/TransportManagementService
        /// http://api.developer.daimler.com/soap/TransportManagementService/v2_0/ToursAndStops
        /// http://api.developer.daimler.com/soap/TransportManagementService/v2_0
        ///  
        /// </summary>
        /// <returns></returns>
        public IEnumerable<GetDriverResponseTypeDriverInfo> GetDrivers()
        {
            // Only drivers with ACTIVE status are requested.
            var request = new DriverRequest(_basicService, new BasicService.getDriverRequest(
                new BasicService.getDriver
                {
                    GetDriverRequest = new BasicService.GetDriverRequestType
                    {
                        Status = driverStatusType.ACTIVE,
                        StatusSpecified = true,
                        version = 10500,
                        versionSpecified = true
                    }
                }));
            return request.GetAllResults();
        }

        /// <summary>
        /// Same shape as VehicleRequest, bound to getDriver; SetDate is likewise a no-op.
        /// </summary>
        private class DriverRequest : CursoringRequestBase<GetDriverResponseTypeDriverInfo>
        {
            private readonly BasicService.BasicService _basicService;
            private readonly getDriverRequest _request;

            private getDriverResponse1 _response;


            public DriverRequest(BasicService.BasicService basicService, getDriverRequest request)
            {
                _basicService = basicService;
                _request = request;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("BasicService", "GetDriver", "Offset: {0}, Limit: {1}", _request.getDriver.GetDriverRequest.offset, _request.getDriver.GetDriverRequest.limit);
                _response = _basicService.getDriver(_request);
                ServiceLog.LogEnd("BasicService", "GetDriver", "ResultSize: {0}, ResponseSize: {1}", _response.getDriverResponse.GetDriverResponse.resultSize, _response.getDriverResponse.GetDriverResponse.responseSize);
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
        /// Returns all global properties (if you start with empty array) or specific global properties (if you specify a fields are specified)
        /// used for download period
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public IEnumerable<PropertyType> GetServerProperties(params GetServerPropertiesRequestProperty[] properties)
        {
            // The properties array is passed through as given. Results are paged like the other
            // listings, and ParsePeriodQueryLimit later picks single values from them by name.
            var request = new GetServerPropertiesRequest(_basicService, new getServerPropertiesRequest1(
                new getServerProperties()
                {
                    GetServerPropertiesRequest = new BasicService.GetServerPropertiesRequest()
                    {
                        Property = properties
                    }
                }));

            return request.GetAllResults();
        }

        /// <summary>
        /// Same paging adapter for getServerProperties. Its proxy field is captured at
        /// construction, as in the other request classes.
        /// </summary>
        private class GetServerPropertiesRequest : CursoringRequestBase<PropertyType>
        {
            private readonly BasicService.BasicService _service;
            private readonly getServerPropertiesRequest1 _request;
            private getServerPropertiesResponse1 _response;

            public GetServerPropertiesRequest(BasicService.BasicService service, getServerPropertiesRequest1 request)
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

            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("BasicService", "GetServerProperties", "Offset: {0}, Limit: {1}", _request.getServerProperties.GetServerPropertiesRequest.offset, _request.getServerProperties.GetServerPropertiesRequest.limit);
                // Overwrites the previous page, which the Get* overrides below read.
                _response = _service.getServerProperties(_request);
                ServiceLog.LogEnd("BasicService", "GetServerProperties", "ResultSize: {0}, ResponseSize: {1}", _response.getServerPropertiesResponse.GetServerPropertiesResponse.resultSize, _response.getServerPropertiesResponse.GetServerPropertiesResponse.responseSize);
            }
        }
    }
}
