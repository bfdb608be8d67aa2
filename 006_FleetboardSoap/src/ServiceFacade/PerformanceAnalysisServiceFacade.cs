/*
 * Fetches the most recent tours-summary performance report for one driver, with charts, in a
 * single unpaged call. The only client field is rebuilt with the new session id whenever
 * SessionManager raises its change event, so each call uses whatever client is current at that
 * moment.
 */
using System.Linq;
using FleetboardSoap.PerformanceAnalysisService;

namespace FleetboardSoap.ServiceFacade
{
    public class PerformanceAnalysisServiceFacade
    {
        private PerformanceAnalysisServiceInterface _perfService;

        public PerformanceAnalysisServiceFacade(string webserviceUrl)
        {
            _perfService = ClientFactory.CreateClient<PerformanceAnalysisServiceInterface>(webserviceUrl);

            SessionManager.Instance.Subscribe(this, (self, sessionId) =>
                self._perfService = ClientFactory.CreateClient<PerformanceAnalysisServiceInterface>(webserviceUrl, sessionId));
        }

        public GetMBPerformanceAnalysisDriverResponseTypeMBPerformanceAnalysisDriverReport GetRecentPerformanceAnalysisSummary(long driverNameId)
        {
            ServiceLog.LogStart("PerformanceAnalysisService", "GetRecentPerformanceAnalysisSummary", "DriverNameId: {0}", driverNameId);
            // The analysis kind and the ToursSummary block are set together. The time range uses
            // the ONLY_RECENT_MESSAGES model, with ModelSpecified set so the element is sent, and
            // gives no explicit start or end.
            var response = _perfService.getMBPerformanceAnalysisDriver(new getMBPerformanceAnalysisDriverRequest(new getMBPerformanceAnalysisDriver()
            {
                GetMBPerformanceAnalysisDriverRequest = new GetMBPerformanceAnalysisDriverRequestType()
                {
                    Analysis = new GetMBPerformanceAnalysisDriverRequestTypeAnalysis()
                    {
                        AnalysisKind = analysisModelType.ToursSummary,
                        ToursSummary = new GetMBPerformanceAnalysisDriverRequestTypeAnalysisToursSummary()
                        {
                            TimeRange = new TimeRangeType()
                            {
                                Model = TimeRangeTypeModel.ONLY_RECENT_MESSAGES,
                                ModelSpecified = true,
                                    
                            }
                        },
                    },

                    DriverNameID = driverNameId,
                    DriverNameIDSpecified = true,

                    GetCharts = true,
                    GetChartsSpecified = true,

                    version = 10500,
                    versionSpecified = true
                }
            })).getMBPerformanceAnalysisDriverResponse.GetMBPerformanceAnalysisDriverResponse.MBPerformanceAnalysisDriverReport;

            // An absent or empty report list yields null, and in that case the end of the call is
            // not logged.
            if (response == null || !response.Any()) return null;

            // Only the first report is returned; any further entries are dropped.
            var result = response.First();

            ServiceLog.LogEnd("PerformanceAnalysisService", "GetRecentPerformanceAnalysisSummary", "PerfAnalysis: {0}", result);

            return result;
        }
    }
}
