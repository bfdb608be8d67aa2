/*
 * Reads, writes and purges service log entries through one loader. Queries filter by customer
 * databases, service types, log types and a date range, and return sorted results. Saves report
 * the new Id, and deletes work either by date range or by customer database. The latest report
 * date and per-hour job counts are passed through unchanged.
 */
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract;
using System;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract.Enums;
using GaltaFen.DataContract.Job;

namespace TPlus.Wrapper.Dss
{
    public class ServiceLogWrapper
    {
        private readonly ServiceLogLoader _loader;

        public ServiceLogWrapper(string connectionString)
        {
            _loader = new ServiceLogLoader(connectionString);
        }

        public List<ServiceLog> GetServiceLogs(List<Guid> customerDatabaseIds,
                                               List<ServiceType> serviceTypes,
                                               List<LogType> logTypes,
                                               DateTime startDate,
                                               DateTime endDate)
        {
            // Sorted by newest CreatedUtc first; entries with the same timestamp are ordered by
            // descending Id, so ties keep a fixed order between calls.
            return _loader.Get(
                               customerDatabaseIds,
                               serviceTypes,
                               logTypes,
                               startDate,
                               endDate)
                            .OrderByDescending(x => x.CreatedUtc)
                            .ThenByDescending(x => x.Id)
                            .ToList();
        }

        /// <summary>
        /// Returns 0 when the loader reports failure; otherwise it returns the Id held by
        /// serviceLog after saving.
        /// </summary>
        public long SaveServiceLog(ServiceLog serviceLog)
        {
            if (!_loader.Save(serviceLog))
            {
                return 0;
            }

            return serviceLog.Id;
        }

        /// <summary>
        /// This overload removes logs within a date range; the overload below removes every log of
        /// one customer database.
        /// </summary>
        public bool DeleteServiceLogs(DateTime startDate, DateTime endDate)
        {
            return _loader.Delete(startDate, endDate);
        }

        public bool DeleteServiceLogs(Guid customerDatabaseId)
        {
            return _loader.Delete(customerDatabaseId);
        }

        public DateTime GetLatestReportDate()
        {
            return _loader.GetLatestReportDate();
        }

        public IEnumerable<JobHourCount> GetJobHourCount(DateTime date)
        {
            return _loader.GetJobHourCount(date);
        }

    }
}
