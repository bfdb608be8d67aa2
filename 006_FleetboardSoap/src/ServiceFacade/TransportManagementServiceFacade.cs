/*
 * Creates, updates, reads and sends transport-management objects through one SOAP client that is
 * rebuilt on every session id change. Single-object calls build their generated request inline,
 * log start and end around the service call, and unwrap the response. List queries go through the
 * private GetTmObjectRequest, whose hooks let the inherited cursoring logic set offset, limit and
 * modification date on one shared request. The date-ranged query is handed a maximum span that
 * ApplyServerProperties reads from the server properties. ApplyServerProperties must therefore run
 * before such queries, or the span stays at its default of zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FleetboardSoap.BasicService;
using FleetboardSoap.TransportManagementService;

namespace FleetboardSoap.ServiceFacade
{
    public class TransportManagementServiceFacade : IPropertyConsumer
    {
        private TransportManagementService.TransportManagementService _tmService;
        /// <summary>
        /// Holds TimeSpan.Zero until ApplyServerProperties sets it; only the date-ranged
        /// GetTmObjects reads it.
        /// </summary>
        private TimeSpan _maxRangeGetTmObjects;



        public TransportManagementServiceFacade(string webserviceUrl)
        {
            _tmService = ClientFactory.CreateClient<FleetboardSoap.TransportManagementService.TransportManagementService>(webserviceUrl);
            // Rebuilds the client for the same URL with the new session id. A GetTmObjectRequest
            // already created keeps the old client, because it copied the reference in its
            // constructor.
            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._tmService = ClientFactory.CreateClient<FleetboardSoap.TransportManagementService.TransportManagementService>(webserviceUrl, sessionId));
        }



        /// <summary>
        /// DateFactory parses the entry named QUERYLIMIT.PERIOD.getTMObject from the server's
        /// property list into the span used for date-ranged object queries.
        /// </summary>
        public void ApplyServerProperties(IEnumerable<PropertyType> properties)
        {
            _maxRangeGetTmObjects = DateFactory.ParsePeriodQueryLimit(properties, "QUERYLIMIT.PERIOD.getTMObject");
        }

        /// <summary>
        /// StructureId is always sent, and each optional root, parent, previous or vehicle id is
        /// sent only when given, through its Specified flag. Fields are converted before anything
        /// is logged or sent, so an exception while enumerating them aborts the call before any
        /// request goes out. The returned object is the one in the service's response, whose Id is
        /// logged.
        /// </summary>
        public TMObject CreateTmObject(long structureId, long objectTypeId, long? rootId = null, long? parentId = null,
            long? previousId = null, long? vehicleId = null, IEnumerable<KeyValuePair<long, string>> fields = null)
        {
            var convertedFields = ConvertFields(fields);
            ServiceLog.LogStart("TransportManagementService", "CreateTMObject", "StructureId: {0}, ObjectTypeId: {1}",
                structureId, objectTypeId);
            var response = _tmService.createTMObject(new createTMObjectRequest(new createTMObjectRequestType
            {
                StructureId = structureId,
                StructureIdSpecified = true,
                ObjectTypeId = objectTypeId,
                RootId = rootId ?? 0,
                RootIdSpecified = rootId.HasValue,
                ParentId = parentId ?? 0,
                ParentIdSpecified = parentId.HasValue,
                PreviousId = previousId ?? 0,
                PreviousIdSpecified = previousId.HasValue,
                VehicleId = vehicleId ?? 0,
                VehicleIdSpecified = vehicleId.HasValue,
                Fields = convertedFields
            }));

            ServiceLog.LogEnd("TransportManagementService", "CreateTMObject", "Id: {0}",
                response.CreateTMObjectResponse1.TMObject.Id);
            return response.CreateTMObjectResponse1.TMObject;
        }

        /// <summary>
        /// Sends the stored object with the given id; when vehicleId is null, no VehicleId element
        /// is serialized. The id array from the response is returned and also joined for the log
        /// using invariant-culture formatting, so the ids 5 and 9 log as "5, 9" on any machine.
        /// </summary>
        public long[] SendTmObject(long tmObjectId, long? vehicleId = null)
        {
            ServiceLog.LogStart("TransportManagementService", "SendTMObject", "Id: {0}", tmObjectId);
            var response = _tmService.sendTMObject(new sendTMObjectRequest(new sendTMObjectRequestType
            {
                Id = tmObjectId,
                VehicleId = vehicleId ?? 0,
                VehicleIdSpecified = vehicleId.HasValue
            }));
            ServiceLog.LogEnd("TransportManagementService", "SendTMObject", "Id: {0}",
                string.Join(", ", response.SendTMObjectResponse1.Id
                    .Select(i => i.ToString(CultureInfo.InvariantCulture))));
            return response.SendTMObjectResponse1.Id;
        }

        /// <summary>
        /// Asks for exactly one item with offset 0 and limit 1 and returns the first element.
        /// Enumerable.First throws InvalidOperationException if the returned array is empty, and
        /// ArgumentNullException if it is null.
        /// </summary>
        public TMObject GetTmObject(long id)
        {
            ServiceLog.LogStart("TransportManagementService", "GetTMObject", "Id: {0}", id);
            var response =
                _tmService.getTMObject(
                    new getTMObjectRequest(new getTMObjectRequestType {Id = id, IdSpecified = true, limit = "1", offset = "0"}));
            ServiceLog.LogEnd("TransportManagementService", "GetTMObject");
            return response.GetTMObjectResponse1.TMObject.First();
        }

        /// <summary>
        /// An empty request type specifies no filter, so every object the service returns is
        /// collected through the cursoring base.
        /// </summary>
        public IEnumerable<TMObject> GetTmObjects()
        {
            var request = new GetTmObjectRequest(_tmService, new getTMObjectRequest(new getTMObjectRequestType()));
            return request.GetAllResults();
        }

        /// <summary>
        /// Modification state and semantic type id are always sent. The date window is not set
        /// here: start, end and the server-derived maximum span go to the inherited
        /// GetAllResultsWithDateRange, and the SetDate hook below writes the window into the
        /// request.
        /// </summary>
        public IEnumerable<TMObject> GetTmObjects(statesearchType modificationState, DateTime modificationDateStart, DateTime modificationDateEnd, long semanticId)
        {
            var request = new GetTmObjectRequest(_tmService, new getTMObjectRequest(new getTMObjectRequestType
            {
                ModificationState = modificationState,
                ModificationStateSpecified = true,
                ObjectTypeSemanticId = semanticId,
                ObjectTypeSemanticIdSpecified = true,
            }));
            return request.GetAllResultsWithDateRange(modificationDateStart, modificationDateEnd, this._maxRangeGetTmObjects);
        }

        /// <summary>
        /// Only Id is mandatory; each null argument leaves its Specified flag false, so that
        /// element is left out of the message. For example, UpdateTmObject(42, updatedVehicleId: 7)
        /// serializes Id 42 and VehicleId 7 and nothing else. A null updatedFields sends no Fields,
        /// while an empty sequence becomes an empty array.
        /// </summary>
        public TMObject UpdateTmObject(long id, long? updatedRootId = null, long? updatedParentId = null,
            long? updatedPreviousId = null, long? updatedVehicleId = null, long? updatedStructureId = null,
            IEnumerable<KeyValuePair<long, string>> updatedFields = null)
        {
            var convertedFields = ConvertFields(updatedFields);
            ServiceLog.LogStart("TransportManagementService", "UpdateTMObject", "Id: {0}", id);
            var response = _tmService.updateTMObject(new updateTMObjectRequest(new updateTMObjectRequestType
            {
                Id = id,
                RootId = updatedRootId ?? 0,
                RootIdSpecified = updatedRootId.HasValue,
                ParentId = updatedParentId ?? 0,
                ParentIdSpecified = updatedParentId.HasValue,
                PreviousId = updatedPreviousId ?? 0,
                PreviousIdSpecified = updatedPreviousId.HasValue,
                VehicleId = updatedVehicleId ?? 0,
                VehicleIdSpecified = updatedVehicleId.HasValue,
                StructureId = updatedStructureId ?? 0,
                StructureIdSpecified = updatedStructureId.HasValue,
                Fields = convertedFields
            }));
            ServiceLog.LogEnd("TransportManagementService", "UpdateTMObject");
            return response.UpdateTMObjectResponse1.TMObject;
        }

        /// <summary>
        /// Maps each pair to a RequestFieldType with FieldIdSpecified set, keeping both order and
        /// duplicates, so {(5,"A"), (5,"B")} yields two entries with FieldId 5. A null input
        /// returns null, and an empty input returns an empty array.
        /// </summary>
        private static RequestFieldType[] ConvertFields(IEnumerable<KeyValuePair<long, string>> fields)
        {
            RequestFieldType[] convertedFields = null;
            if (fields != null)
            {
                convertedFields =
                    fields
                        .Select(kv => new RequestFieldType {FieldId = kv.Key, FieldIdSpecified = true, Value = kv.Value})
                        .ToArray();
            }
            return convertedFields;
        }



        #region Internal Classes
        /// <summary>
        /// Adapter for getTMObject that mutates one request across calls. Unlike the
        /// configuration-service adapters, it implements SetDate, so the date-ranged query can
        /// place its window.
        /// </summary>
        private class GetTmObjectRequest : CursoringRequestBase<TMObject>
        {
            private readonly TransportManagementService.TransportManagementService _service;
            private readonly getTMObjectRequest _request;
            /// <summary>
            /// Holds only the latest response and is null before the first Execute, so the getters
            /// below depend on Execute having run.
            /// </summary>
            private getTMObjectResponse _response;



            public GetTmObjectRequest(
                TransportManagementService.TransportManagementService service,
                getTMObjectRequest request)
            {
                this._service = service;
                this._request = request;
            }



            /// <summary>
            /// Overwrites only offset and limit; the caller's filter fields on the shared request
            /// stay as they were set.
            /// </summary>
            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.GetTMObjectRequest1.offset = offset;
                _request.GetTMObjectRequest1.limit = limit;
            }

            protected override IEnumerable<TMObject> GetResult()
            {
                return _response.GetTMObjectResponse1.TMObject;
            }

            protected override string GetResponseSize()
            {
                return _response.GetTMObjectResponse1.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.GetTMObjectResponse1.limit;
            }

            protected override string GetResultSize()
            {
                return _response.GetTMObjectResponse1.resultSize;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
                // Replaces ModificationDate on each call, so a new window overwrites the previous
                // one rather than adding to it.
                _request.GetTMObjectRequest1.ModificationDate = DateFactory.CreateTmDate(begin, end);
            }

            /// <summary>
            /// Logs the requested window, calls the service and keeps the response for the getters.
            /// An exception from the call skips LogEnd and leaves the previous response in place.
            /// </summary>
            protected override void Execute()
            {
                ServiceLog.LogStart("TransportManagementService", "GetTMObject", "Offset: {0}, Limit: {1}",
                    _request.GetTMObjectRequest1.offset, _request.GetTMObjectRequest1.limit);

                _response = _service.getTMObject(_request);

                ServiceLog.LogEnd("TransportManagementService", "GetTMObject", "ResultSize: {0}, ResponseSize: {1}",
                    _response.GetTMObjectResponse1.resultSize, _response.GetTMObjectResponse1.responseSize);
            }
        }
        #endregion
    }
}
