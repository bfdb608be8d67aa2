/*
 * Wraps the driving-times service behind three query methods that return whole result sets. Each
 * public method builds a generated request object, wraps it in a private CursoringRequestBase
 * subclass and returns what GetAllResults yields. The subclasses only map offset, limit and the
 * size fields onto their own nested request and response shapes, and call the service in Execute.
 * GetActivitySummaryMonths splits a span of months into one GetActivitySummary call per calendar
 * year. All methods share the one client field, which is replaced whenever SessionManager
 * announces a new session id.
 */
using System;
using System.Collections.Generic;
using FleetboardSoap.DrivingTimesAndRestPeriodsService;

namespace FleetboardSoap.ServiceFacade
{
    public class DrivingTimesAndRestingPeriodsServiceFacade
    {
        /// <summary>
        /// Replaced by the session handler. Each request object copies the value it sees when it is
        /// built, so a read that is already set up keeps the client it started with.
        /// </summary>
        private DrivingTimesAndRestPeriodsServiceInterface _drivingTimesAndRestPeriodsService;

        public DrivingTimesAndRestingPeriodsServiceFacade(string webserviceUrl)
        {
            _drivingTimesAndRestPeriodsService = ClientFactory.CreateClient<DrivingTimesAndRestPeriodsServiceInterface>(webserviceUrl);

            // The handler captures webserviceUrl, so the rebuilt client targets the same endpoint
            // with the new session id. It runs on whatever thread calls
            // SessionManager.UpdateSessionId.
            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._drivingTimesAndRestPeriodsService = ClientFactory.CreateClient<DrivingTimesAndRestPeriodsServiceInterface>(webserviceUrl, sessionId));
        }

        /// <summary>
        /// Paging adapter for the prognosis query. SetOffsetAndLimit changes the single request
        /// object in place, and _response holds the latest response, which the Get* hooks read.
        /// </summary>
        private class GetDriverPrognosisByDriverRequest : CursoringRequestBase<DriverPrognosisType>
        {
            private readonly DrivingTimesAndRestPeriodsServiceInterface _service;
            private readonly getDriverPrognosisByDriverRequest _request;
            /// <summary>
            /// Null until Execute has run; the Get* hooks assume it is set.
            /// </summary>
            private getDriverPrognosisByDriverResponse _response;

            public GetDriverPrognosisByDriverRequest(DrivingTimesAndRestPeriodsServiceInterface service, getDriverPrognosisByDriverRequest request)
            {
                _service = service;
                _request = request;
            }

            /// <summary>
            /// Writes straight into the nested request, so the next Execute sends these values.
            /// Offset and limit travel as strings.
            /// </summary>
            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getDriverPrognosisByDriver.GetDriverPrognosisByDriverRequest.offset = offset;
                _request.getDriverPrognosisByDriver.GetDriverPrognosisByDriverRequest.limit = limit;
            }

            protected override IEnumerable<DriverPrognosisType> GetResult()
            {
                // The response wrapper is named getDriverPrognosisResponse, without the ByDriver
                // part that the request wrapper carries.
                return _response.getDriverPrognosisResponse.GetDriverPrognosisResponse.DriverPrognosis;
            }

            protected override string GetResponseSize()
            {
                return _response.getDriverPrognosisResponse.GetDriverPrognosisResponse.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getDriverPrognosisResponse.GetDriverPrognosisResponse.limit;
            }

            protected override string GetResultSize()
            {
                return _response.getDriverPrognosisResponse.GetDriverPrognosisResponse.resultSize;
            }

            /// <summary>
            /// Ignores both dates because this request has no timestamp field to fill, so the query
            /// is bounded only by driver and group.
            /// </summary>
            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            /// <summary>
            /// Logs the page being asked for, calls the service, stores the response for the Get*
            /// hooks, then logs the reported sizes. If the call throws, the end entry is not
            /// written and _response keeps the previous page.
            /// </summary>
            protected override void Execute()
            {
                ServiceLog.LogStart("DrivingTimesAndRestPeriodsService", "GetDriverPrognosisByDriver", "Offset: {0}, Limit: {1}", _request.getDriverPrognosisByDriver.GetDriverPrognosisByDriverRequest.offset, _request.getDriverPrognosisByDriver.GetDriverPrognosisByDriverRequest.limit);
                _response = _service.getDriverPrognosisByDriver(_request);
                ServiceLog.LogEnd("DrivingTimesAndRestPeriodsService", "GetDriverPrognosisByDriver", "ResultSize: {0}, ResponseSize: {1}", _response.getDriverPrognosisResponse.GetDriverPrognosisResponse.resultSize, _response.getDriverPrognosisResponse.GetDriverPrognosisResponse.responseSize);
            }
        }

        /// <summary>
        /// Same adapter shape as the prognosis one, for activity summaries. The response type here
        /// is getActivitySummaryResponse1.
        /// </summary>
        private class GetActivitySummaryRequest : CursoringRequestBase<DriverActivitySummaryType>
        {
            private readonly DrivingTimesAndRestPeriodsServiceInterface _service;
            private readonly getActivitySummaryRequest _request;
            private getActivitySummaryResponse1 _response;

            public GetActivitySummaryRequest(DrivingTimesAndRestPeriodsServiceInterface service, getActivitySummaryRequest request)
            {
                _service = service;
                _request = request;
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getActivitySummary.GetActivitySummaryRequest.offset = offset;
                _request.getActivitySummary.GetActivitySummaryRequest.limit = limit;
            }

            protected override IEnumerable<DriverActivitySummaryType> GetResult()
            {
                return _response.getActivitySummaryResponse.GetActivitySummaryResponse.DriverActivitySummary;
            }

            protected override string GetResponseSize()
            {
                return _response.getActivitySummaryResponse.GetActivitySummaryResponse.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getActivitySummaryResponse.GetActivitySummaryResponse.limit;
            }

            protected override string GetResultSize()
            {
                return _response.getActivitySummaryResponse.GetActivitySummaryResponse.resultSize;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("DrivingTimesAndRestPeriodsService", "GetActivitySummary", "Offset: {0}, Limit: {1}", _request.getActivitySummary.GetActivitySummaryRequest.offset, _request.getActivitySummary.GetActivitySummaryRequest.limit);
                _response = _service.getActivitySummary(_request);
                ServiceLog.LogEnd("DrivingTimesAndRestPeriodsService", "GetActivitySummary", "ResultSize: {0}, ResponseSize: {1}", _response.getActivitySummaryResponse.GetActivitySummaryResponse.resultSize, _response.getActivitySummaryResponse.GetActivitySummaryResponse.responseSize);
            }
        }

        /// <summary>
        /// Same adapter shape again, for single activities. The response nests under
        /// getActivitiesResponse rather than a ByDriver name.
        /// </summary>
        private class GetActivitiesByDriverRequest : CursoringRequestBase<DriverActivityType>
        {
            private readonly DrivingTimesAndRestPeriodsServiceInterface _service;
            private readonly getActivitiesByDriverRequest _request;
            private getActivitiesByDriverResponse _response;

            public GetActivitiesByDriverRequest(DrivingTimesAndRestPeriodsServiceInterface service, getActivitiesByDriverRequest request)
            {
                _service = service;
                _request = request;
            }

            protected override void SetOffsetAndLimit(string offset, string limit)
            {
                _request.getActivitiesByDriver.GetActivitiesByDriverRequest.offset = offset;
                _request.getActivitiesByDriver.GetActivitiesByDriverRequest.limit = limit;
            }

            protected override IEnumerable<DriverActivityType> GetResult()
            {
                return _response.getActivitiesResponse.GetActivitiesResponse.DriverActivities;
            }

            protected override string GetResponseSize()
            {
                return _response.getActivitiesResponse.GetActivitiesResponse.responseSize;
            }

            protected override string GetResponseLimit()
            {
                return _response.getActivitiesResponse.GetActivitiesResponse.limit;
            }

            protected override string GetResultSize()
            {
                return _response.getActivitiesResponse.GetActivitiesResponse.resultSize;
            }

            protected override void SetDate(DateTime begin, DateTime end)
            {
            }

            protected override void Execute()
            {
                ServiceLog.LogStart("DrivingTimesAndRestPeriodsService", "GetActivitiesByDriver", "Offset: {0}, Limit: {1}", _request.getActivitiesByDriver.GetActivitiesByDriverRequest.offset, _request.getActivitiesByDriver.GetActivitiesByDriverRequest.limit);
                _response = _service.getActivitiesByDriver(_request);
                ServiceLog.LogEnd("DrivingTimesAndRestPeriodsService", "GetActivitiesByDriver", "ResultSize: {0}, ResponseSize: {1}", _response.getActivitiesResponse.GetActivitiesResponse.resultSize, _response.getActivitiesResponse.GetActivitiesResponse.responseSize);
            }
        }

        /// <summary>
        /// Either id may be null. GetValueOrDefault then puts 0 in the field, but the matching
        /// Specified flag is false, so the serializer omits the element instead of asking for id 0.
        /// If both are null, neither filter is sent.
        /// </summary>
        public IEnumerable<DriverPrognosisType> GetDriverPrognosisByDriver(long? driverNameId, long? driverGroupId)
        {
            var request = new GetDriverPrognosisByDriverRequest(_drivingTimesAndRestPeriodsService, new getDriverPrognosisByDriverRequest(new getDriverPrognosisByDriver
            {
                GetDriverPrognosisByDriverRequest = new GetDriverPrognosisByDriverRequestType
                {
                    DriverNameId = driverNameId.GetValueOrDefault(),
                    DriverNameIdSpecified = driverNameId.HasValue,
                    DriverGroupId = driverGroupId.GetValueOrDefault(),
                    DriverGroupIdSpecified = driverGroupId.HasValue,
                    version = 11200,
                    versionSpecified = true
                }
            }));

            return request.GetAllResults();
        }

        /*
         * Gets the driver activity summaries of
         * the given driver or group,
         * for the specified amount of months,
         * counted from the current date backwards
         */
        public IEnumerable<DriverActivitySummaryType> GetActivitySummaryMonths(long? driverNameId, long? driverGroupId, int lastMonths)
        {
            // Local time decides which month and year the span ends in.
            var currentDate = DateTime.Now;

            var list = new List<DriverActivitySummaryType>();

            var months = new List<int>();

            var currentYear = currentDate.Year;
            // Walks backwards one month per pass and collects month numbers for currentYear. When
            // a step crosses into the previous year, the collected months go out as one query for
            // the year they belong to. Example: now in March of year Y with lastMonths 5 sends
            // months 3, 2 and 1 for Y when the step lands in December, and leaves 12 and 11 for
            // Y-1 after the loop.
            for (var i = 0; i < lastMonths; i++)
            {
                months.Add(currentDate.Month);

                // AddMonths clamps the day, for example the 31st to the 30th. That does not matter
                // because only Month and Year are read.
                currentDate = currentDate.AddMonths(-1);

                if (currentDate.Year != currentYear)
                {
                    // The results are added to the list at once, so all of a year's pages are
                    // fetched before the walk goes on.
                    var results = GetActivitySummary(
                        driverNameId,
                        driverGroupId,
                        currentYear,
                        new TimeRangeType() {Month = months.ToArray()});

                    // add the results
                    list.AddRange(results);

                    // Moves to the year just entered. The month just stepped to is collected on
                    // the next pass.
                    currentYear = currentDate.Year;
                    // clear the months
                    months.Clear();
                }
            }

            // Sends the months left from the last, unfinished year. With lastMonths zero or
            // negative the loop never runs, this is skipped and an empty list comes back.
            if (months.Count > 0)
            {
                var results = GetActivitySummary(
                    driverNameId,
                    driverGroupId,
                    currentYear,
                    new TimeRangeType() { Month = months.ToArray() });

                list.AddRange(results);
            }

            return list;
        }

        /// <summary>
        /// year and timeRange are passed on unchecked. When called from GetActivitySummaryMonths,
        /// timeRange holds only months that belong to that one year.
        /// </summary>
        public IEnumerable<DriverActivitySummaryType> GetActivitySummary(long? driverNameId, long? driverGroupId, int year, TimeRangeType timeRange)
        {
            var request = new GetActivitySummaryRequest(_drivingTimesAndRestPeriodsService, new getActivitySummaryRequest(new getActivitySummary
            {
                GetActivitySummaryRequest = new GetActivitySummaryRequestType
                {
                    DriverNameId = driverNameId.GetValueOrDefault(),
                    DriverNameIdSpecified = driverNameId.HasValue,
                    DriverGroupId = driverGroupId.GetValueOrDefault(),
                    DriverGroupIdSpecified = driverGroupId.HasValue,
                    Year = year,

                    TimeRange = timeRange,

                    version = 11200,
                    versionSpecified = true
                }
            }));

            return request.GetAllResults();
        }

        public IEnumerable<DriverActivityType> GetActivities(DateTime from, DateTime to)
        {
            // Null for both ids leaves both filter elements out of the request, so only the time
            // window applies.
            return GetActivitiesByDriver(null, null, from, to);
        }

        /// <summary>
        /// from and to are turned into UTC strings by FormatDateTime before sending. Null ids
        /// behave as in GetDriverPrognosisByDriver.
        /// </summary>
        public IEnumerable<DriverActivityType> GetActivitiesByDriver(long? driverNameId, long? driverGroupId, DateTime from, DateTime to)
        {
            var request = new GetActivitiesByDriverRequest(_drivingTimesAndRestPeriodsService, new getActivitiesByDriverRequest(new getActivitiesByDriver
            {
                GetActivitiesByDriverRequest = new GetActivitiesByDriverRequestType
                {
                    DriverNameId = driverNameId.GetValueOrDefault(),
                    DriverNameIdSpecified = driverNameId.HasValue,
                    DriverGroupId = driverGroupId.GetValueOrDefault(),
                    DriverGroupIdSpecified = driverGroupId.HasValue,

                    From = FormatDateTime(from),
                    To = FormatDateTime(to),

                    version = 11200,
                    versionSpecified = true
                }
            }));

            return request.GetAllResults();
        }

        private string FormatDateTime(DateTime dateTime)
        {
            // ToUniversalTime treats Local and Unspecified kinds as local time and leaves Utc
            // values as they are. For example, 14:30:00 local at UTC+2 is sent as 12:30:00 with
            // its date, as yyyy-MM-dd HH:mm:ss with no zone marker.
            return dateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
