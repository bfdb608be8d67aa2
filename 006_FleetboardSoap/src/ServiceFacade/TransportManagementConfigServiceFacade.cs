/*
 * Reads transport-management object types and structures from the configuration web service. The
 * facade holds one SOAP client and replaces it whenever SessionManager reports a new session id.
 * Each public query wraps a generated request in a private CursoringRequestBase subclass and
 * collects its results through the inherited GetAllResults or GetSingleResult. Those subclasses
 * only supply hooks: they write offset and limit into the wrapped request, run the call, and
 * expose the latest response's items and size counters. The transport-object, activity, event and
 * message helpers rerun the unfiltered type query and filter the result in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FleetboardSoap.TransportManagementConfigService;

namespace FleetboardSoap.ServiceFacade
{
   public class TransportManagementConfigServiceFacade
    {
        /// <summary>
        /// Reassigned by the session handler in the constructor, so every public method reads the
        /// current client at call time, while a request adapter built earlier keeps the client it
        /// was given.
        /// </summary>
        private TransportManagementConfigService.TransportManagementConfigService _tmConfigService;



        public TransportManagementConfigServiceFacade(string webserviceUrl)
        {
            _tmConfigService = ClientFactory.CreateClient<FleetboardSoap.TransportManagementConfigService.TransportManagementConfigService>(webserviceUrl);
            // The lambda captures webserviceUrl, so the replacement client targets the same
            // endpoint and now carries the new session id. It holds the facade only weakly.
            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._tmConfigService = ClientFactory.CreateClient<FleetboardSoap.TransportManagementConfigService.TransportManagementConfigService>(webserviceUrl, sessionId));
        }



        /// <summary>
        /// Both filters are optional. A null argument sends 0 with its Specified flag false, and
        /// XmlSerializer then omits that element, so the service applies no filter. For example,
        /// inoid = 12 with tmConfigId = null sends Id 12 only.
        /// </summary>
        public IEnumerable<TMObjectType> GetTmObjectTypes(long? inoid = null, long? tmConfigId = null)
        {
            var request = new GetTmObjectTypeRequest(this._tmConfigService, new getTMObjectTypeRequest(new getTMObjectTypeRequestType
            {
                TmConfigId = tmConfigId ?? 0,
                TmConfigIdSpecified = tmConfigId.HasValue,
                Id = inoid ?? 0,
                IdSpecified = inoid.HasValue
            }));
            return request.GetAllResults();
        }

        /// <summary>
        /// Same query with the id always specified; the single item is picked by the inherited
        /// GetSingleResult.
        /// </summary>
        public TMObjectType GetTmObjectType(long inoid)
        {
            var request = new GetTmObjectTypeRequest(this._tmConfigService,
                new getTMObjectTypeRequest(new getTMObjectTypeRequestType {Id = inoid, IdSpecified = true}));
            return request.GetSingleResult();
        }

        /// <summary>
        /// This helper and the three after it each start a fresh, unfiltered GetTmObjectTypes query
        /// and keep only types with the matching flag set. Where is deferred, so the filtering runs
        /// only when the caller enumerates.
        /// </summary>
        public IEnumerable<TMObjectType> GetTransportObjects()
        {
            var objects = this.GetTmObjectTypes();
            return objects.Where(ot => ot.IsTransportObject);
        }

        public IEnumerable<TMObjectType> GetActivities()
        {
            var objects = this.GetTmObjectTypes();
            return objects.Where(ot => ot.IsActivity);
        }

        public IEnumerable<TMObjectType> GetEvents()
        {
            var objects = this.GetTmObjectTypes();
            return objects.Where(ot => ot.IsEvent);
        }

        public IEnumerable<TMObjectType> GetMessages()
        {
            var objects = this.GetTmObjectTypes();
            return objects.Where(ot => ot.IsMessage);
        }

       /// <summary>
       /// The config id is the only filter; null leaves TmConfigIdSpecified false, so structures of
       /// every configuration are requested.
       /// </summary>
       public IEnumerable<TMStructure> GetTmStructures(long? tmConfigId = null)
        {
            var request = new GetTmStructureRequest(this._tmConfigService, new getTMStructureRequest(new getTMStructureRequestType
            {
                TmConfigId = tmConfigId ?? 0,
                TmConfigIdSpecified = tmConfigId.HasValue
            }));
            return request.GetAllResults();
        }

        /// <summary>
        /// Exposes getTMObjectType through the cursoring hooks. One instance serves one query and
        /// mutates the same request object every time offset and limit are set.
        /// </summary>
        private class GetTmObjectTypeRequest : CursoringRequestBase<TMObjectType>
        {
            private readonly TransportManagementConfigService.TransportManagementConfigService _service;
            private readonly getTMObjectTypeRequest _request;
            /// <summary>
            /// Holds only the most recent response and is null until Execute first runs, so the
            /// result and size getters are meaningful only after it.
            /// </summary>
            private getTMObjectTypeResponse _response;



            public GetTmObjectTypeRequest(
                TransportManagementConfigService.TransportManagementConfigService service,
                getTMObjectTypeRequest request)
            {
                this._service = service;
                this._request = request;
            }



            /// <summary>
            /// Writes into the wrapped request in place, so the next Execute sends the new offset
            /// and limit.
            /// </summary>
            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.GetTMObjectTypeRequest1.offset = offset;
                _request.GetTMObjectTypeRequest1.limit = limit;
            }

            protected override IEnumerable<TMObjectType> GetResult()
            {
                return this._response.GetTMObjectTypeResponse1.TMObjectType;
            }

            /// <summary>
            /// The size, limit and result counters are returned as the raw strings from the last
            /// response; none of them is parsed here.
            /// </summary>
            protected override string GetResponseSize()
            {
                return _response.GetTMObjectTypeResponse1.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.GetTMObjectTypeResponse1.limit;
            }

            protected override string GetResultSize()
            {
                return _response.GetTMObjectTypeResponse1.resultSize;
            }

            /// <summary>
            /// Object types take no date filter, so any range passed in is ignored and the request
            /// stays unchanged.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
                return;
            }

            /// <summary>
            /// Logs the requested window before the call and the counts after it. If the service
            /// call throws, LogEnd is skipped and _response keeps the previous page.
            /// </summary>
            protected override void Execute()
            {
                ServiceLog.LogStart("TransportManagementConfigService", "GetTMObjectType", "Offset: {0}, Limit: {1}",
                    _request.GetTMObjectTypeRequest1.offset, _request.GetTMObjectTypeRequest1.limit);

                _response = _service.getTMObjectType(_request);

                ServiceLog.LogEnd("TransportManagementConfigService", "GetTMObjectType", "ResultSize: {0}, ResponseSize: {1}",
                    _response.GetTMObjectTypeResponse1.resultSize, _response.GetTMObjectTypeResponse1.responseSize);
            }
        }

        /// <summary>
        /// Mirrors GetTmObjectTypeRequest hook for hook; it differs only in the generated request
        /// and response types it reads and writes.
        /// </summary>
        private class GetTmStructureRequest : CursoringRequestBase<TMStructure>
        {
            private readonly TransportManagementConfigService.TransportManagementConfigService _service;
            private readonly getTMStructureRequest _request;
            private getTMStructureResponse _response;



            public GetTmStructureRequest(TransportManagementConfigService.TransportManagementConfigService service,
                getTMStructureRequest request)
            {
                this._service = service;
                this._request = request;
            }



            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.GetTMStructureRequest1.offset = offset;
                _request.GetTMStructureRequest1.limit = limit;
            }

            protected override IEnumerable<TMStructure> GetResult()
            {
                return _response.GetTMStructureResponse1.TMStructure;
            }

            protected override string GetResponseSize()
            {
                return _response.GetTMStructureResponse1.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.GetTMStructureResponse1.limit;
            }

            protected override string GetResultSize()
            {
                return _response.GetTMStructureResponse1.resultSize;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
                return;
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("TransportManagementConfigService", "GetTMStructure", "Offset: {0}, Limit: {1}",
                    _request.GetTMStructureRequest1.offset, _request.GetTMStructureRequest1.limit);

                _response = _service.getTMStructure(_request);

                ServiceLog.LogEnd("TransportManagementConfigService", "GetTMStructure", "ResultSize: {0}, ResponseSize: {1}",
                    _response.GetTMStructureResponse1.resultSize, _response.GetTMStructureResponse1.responseSize);

            }
        }
    }
}
