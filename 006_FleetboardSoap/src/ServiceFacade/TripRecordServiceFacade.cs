/*
 * Collects a vehicle's tour events for a model-based time range from the trip-record service. The
 * facade's client is replaced on every session id change. GetTourEvents builds the nested request
 * and hands it to TourEventsRequest, whose hooks set offset and limit on the inner
 * GetTourEventsRequestType. The same hooks read items and counters from the latest response for
 * the inherited GetAllResults.
 */
using System;
using System.Collections.Generic;
using FleetboardSoap.TripRecordService;

namespace FleetboardSoap.ServiceFacade
{
    public class TripRecordServiceFacade
    {

        /// <summary>
        /// Replaced by the session handler, so only requests created after a change use the new
        /// session.
        /// </summary>
        private TripRecordService.TripRecordServiceInterface _tripRecordService;



        public TripRecordServiceFacade(string webserviceUrl)
        {
            _tripRecordService = ClientFactory.CreateClient<FleetboardSoap.TripRecordService.TripRecordServiceInterface>(webserviceUrl);
            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._tripRecordService = ClientFactory.CreateClient<TripRecordService.TripRecordServiceInterface>(webserviceUrl, sessionId));
        }

        /// <summary>
        /// The vehicle id is always specified, and the period is given only as a TimeRangeTypeModel
        /// with ModelSpecified true. Period stays null, so no explicit dates are sent, and results
        /// come from GetAllResults, not the date-range variant.
        /// </summary>
        public IEnumerable<GetTourEventsResponseTypeTourEvent> GetTourEvents(long vehicleId, TimeRangeTypeModel timeRange)
        {
            var request = new TourEventsRequest(_tripRecordService, new getTourEventsRequest(new getTourEvents()
            {
                GetTourEventsRequest = new GetTourEventsRequestType()
                {
                    VehicleId = vehicleId,
                    VehicleIdSpecified = true,
                    EventPeriod = new TimeRangeType()
                    {
                        Model = timeRange,
                        ModelSpecified = true
                    }
                }
            }));

            return request.GetAllResults();
        }
        #region Internal classes
        private class TourEventsRequest : CursoringRequestBase<GetTourEventsResponseTypeTourEvent>
        {
            private readonly TripRecordService.TripRecordServiceInterface _tripRecordService;
            private readonly getTourEventsRequest _request;
            /// <summary>
            /// Holds only the latest response; the getters below read it and are valid only after
            /// Execute.
            /// </summary>
            private getTourEventsResponse1 _response;

            public TourEventsRequest(TripRecordService.TripRecordServiceInterface tripRecordService, getTourEventsRequest request)
            {
                this._tripRecordService = tripRecordService;
                this._request = request;
            }

            /// <summary>
            /// The event period is fixed in the request by its model, so any dates passed to this
            /// hook are ignored.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
                return;
            }

            /// <summary>
            /// A throw from the service call skips LogEnd and leaves _response unchanged.
            /// </summary>
            protected override void Execute()
            {
                ServiceLog.LogStart("TripRecordService", "GetTourEvents", "Offset: {0}, Limit: {1}",
                    this._request.getTourEvents.GetTourEventsRequest.offset, this._request.getTourEvents.GetTourEventsRequest.limit);

                _response = this._tripRecordService.getTourEvents(this._request);

                ServiceLog.LogEnd("TripRecordService", "GetTourEvents", "ResultSize: {0}, ResponseSize: {1}",
                    this._response.getTourEventsResponse.GetTourEventsResponse.resultSize, this._response.getTourEventsResponse.GetTourEventsResponse.responseSize);

            }

            /// <summary>
            /// Both values go into string-typed XML integer attributes on the same nested request
            /// that every Execute sends.
            /// </summary>
            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                this._request.getTourEvents.GetTourEventsRequest.offset = offset;
                this._request.getTourEvents.GetTourEventsRequest.limit = limit;
            }

            protected override IEnumerable<GetTourEventsResponseTypeTourEvent> GetResult()
            {
                return this._response.getTourEventsResponse.GetTourEventsResponse.TourEvent;
            }

            protected override string GetResponseSize()
            {
                return this._response.getTourEventsResponse.GetTourEventsResponse.responseSize;
            }

            protected override string GetResultSize()
            {
                return this._response.getTourEventsResponse.GetTourEventsResponse.resultSize;
            }

            protected override string GetResponseLimit()
            {
                return this._response.getTourEventsResponse.GetTourEventsResponse.limit;
            }

        }

        #endregion
    }
}
