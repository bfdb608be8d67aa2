/*
 * Reads vehicle position messages, either for a set of vehicle ids or for a timestamp window. The
 * id overload uses GetAllResults. The date overload uses GetAllResultsWithDateRange, with a
 * maximum span taken from server properties through ApplyServerProperties. The private
 * GetPosReportRequest adapter maps offset, limit and sizes like the other facades, and it is the
 * only one whose SetDate writes to the request. The client is rebuilt on each session change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FleetboardSoap.BasicService;
using FleetboardSoap.PosService;

namespace FleetboardSoap.ServiceFacade
{
    public class PosServiceFacade : IPropertyConsumer
    {
        private FleetboardSoap.PosService.PosService _posService;
        /// <summary>
        /// Holds TimeSpan.Zero until ApplyServerProperties has run, and the date-range read
        /// receives that value if it has not.
        /// </summary>
        private TimeSpan _maxRangeGetPosReport;

        public PosServiceFacade(string webserviceUrl)
        {
            _posService = ClientFactory.CreateClient<FleetboardSoap.PosService.PosService>(webserviceUrl);

            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._posService = ClientFactory.CreateClient<FleetboardSoap.PosService.PosService>(webserviceUrl, sessionId));
        }

        public void ApplyServerProperties(IEnumerable<PropertyType> properties)
        {
            // Reads the property named QUERYLIMIT.PERIOD.getPosReport from the list. DateFactory
            // does the parsing.
            _maxRangeGetPosReport = DateFactory.ParsePeriodQueryLimit(properties, "QUERYLIMIT.PERIOD.getPosReport");
        }

        private class GetPosReportRequest : CursoringRequestBase<Msg>
        {
            private readonly FleetboardSoap.PosService.PosService _service;
            private readonly getPosReportRequest _request;
            private getPosReportResponse1 _response;

            public GetPosReportRequest(FleetboardSoap.PosService.PosService service, getPosReportRequest request)
            {
                _service = service;
                _request = request;
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getPosReport.GetPosReportRequest.offset = offset;
                _request.getPosReport.GetPosReportRequest.limit = limit;
            }

            protected override IEnumerable<Msg> GetResult()
            {
                return _response.getPosReportResponse.GetPosReportResponse.Msg;
            }

            protected override string GetResponseSize()
            {
                return _response.getPosReportResponse.GetPosReportResponse.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getPosReportResponse.GetPosReportResponse.limit;
            }

            protected override string GetResultSize()
            {
                return _response.getPosReportResponse.GetPosReportResponse.resultSize;
            }

            /// <summary>
            /// Sets VehicleTimestamp from the begin and end the base type passes in, overwriting
            /// any earlier value, so each window replaces the last one.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
                _request.getPosReport.GetPosReportRequest.VehicleTimestamp = DateFactory.CreatePosDate(begin, end);
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("PosService", "GetPosReport", "Offset: {0}, Limit: {1}", _request.getPosReport.GetPosReportRequest.offset, _request.getPosReport.GetPosReportRequest.limit);
                _response = _service.getPosReport(_request);
                ServiceLog.LogEnd("PosService", "GetPosReport", "ResultSize: {0}, ResponseSize: {1}", _response.getPosReportResponse.GetPosReportResponse.resultSize, _response.getPosReportResponse.GetPosReportResponse.responseSize);
            }
        }

        /// <summary>
        /// ToArray copies the ids once, so the caller's sequence is enumerated only here. A null
        /// argument leaves VehicleID null, and that element is not sent.
        /// </summary>
        public IEnumerable<Msg> GetPosReport(IEnumerable<long> vehicleIds = null)
        {
            var ids = vehicleIds == null ? null : vehicleIds.ToArray();
            var request = new GetPosReportRequest(_posService, new getPosReportRequest(new getPosReport()
            {
                GetPosReportRequest = new GetPosReportRequestType()
                {
                    VehicleID = ids
                }
            }));

            return request.GetAllResults();
        }

        /// <summary>
        /// The request is built with no filter of its own. The timestamp arrives through SetDate,
        /// and the span is bounded by _maxRangeGetPosReport.
        /// </summary>
        public IEnumerable<Msg> GetPosReport(DateTime timeStampBegin, DateTime timeStampEnd)
        {
            var request = new GetPosReportRequest(_posService, new getPosReportRequest(new getPosReport()
            {
                GetPosReportRequest = new GetPosReportRequestType()
            }));

            return request.GetAllResultsWithDateRange(timeStampBegin, timeStampEnd, _maxRangeGetPosReport);
        }
    }
}
