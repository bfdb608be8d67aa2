/*
 * Requests one tachograph file per vehicle and works out where the next sync should start.
 * GetVehiclesData lists vehicles through the client. It then asks the file service, one vehicle at
 * a time, for the days from the stored last download date through that vehicle's last activity
 * date. It returns a date derived from those activity dates.
 */
using NodaTime;
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;
using System.Threading;
using System.Threading.Tasks;
using Telematics.TachoShare.Model;
using Telematics.TachoShare.Service;

namespace Telematics.TachoShare
{
    public class VehicleService
    {
        private IFileService fileService;
        private ITachoShareClient tachoShareClient;
        /// <summary>
        /// Day the previous sync reached, with the time of day dropped. Null means no earlier sync,
        /// so every vehicle gets the capped range.
        /// </summary>
        private LocalDate? lastDownloadDate;
        /// <summary>
        /// The stored vehicles of a run with a date per vehicle; null in a run from one date.
        /// </summary>
        private List<TelematicsWebfleetVehicle> storedVehicles;

        public VehicleService(ITachoShareClient client, IFileService fservice, DateTime? lastDownloadDateTime)
        {
            fileService = fservice;
            tachoShareClient = client;
            if (lastDownloadDateTime != null)
            {
                lastDownloadDate = LocalDateTime.FromDateTime((DateTime)lastDownloadDateTime).Date;
            }
        }

        public VehicleService(ITachoShareClient client, IFileService fservice, List<TelematicsWebfleetVehicle> vehicles)
            : this(client, fservice, (DateTime?)null)
        {
            storedVehicles = vehicles;
        }

        // Download vehicles
        public async Task<LocalDate?> GetVehiclesData(CancellationTokenSource cancelToken)
        {
            LocalDate? maxLastDownloadDate = null;
            VehiclesList vehicleFiles = await tachoShareClient.GetVehicles();
            IEnumerator<VehicleRest> items = vehicleFiles.items.GetEnumerator();
            try
            {
                while (items.MoveNext())
                {
                    var vehicleFile = items.Current;
                    LocalDate? from = this.lastDownloadDate;
                    // A stored vehicle resumes the day after the last activity fetched for it.
                    var stored = storedVehicles?.Find(v => v.Vin == vehicleFile.vin);
                    if (stored?.LastActivityDate != null)
                        from = LocalDateTime.FromDateTime(stored.LastActivityDate.Value).Date.PlusDays(1);
                    if (vehicleFile.lastActivityDate != null)
                    {
                        // One day past the last activity, so activity on day D gives toDate D+1.
                        LocalDate toDate = ((LocalDate)vehicleFile.lastActivityDate).PlusDays(1);
                        if (from == null || DateUtils.IsRangeLargerThanMax((LocalDate)from, toDate))
                        {
                            // If the range is larger than allowed, limit it to the maximum range
                            from = (DateUtils.GetMaxRangeToDate((LocalDate)vehicleFile.lastActivityDate)).PlusDays(1);
                        }
                        var fetched = await fileService.RequestFile(vehicleFile.vin, from, toDate);
                        var activity = ((LocalDate)vehicleFile.lastActivityDate).ToDateTimeUnspecified();
                        if (storedVehicles != null && fetched && stored?.LastActivityDate != activity)
                        {
                            if (stored == null)
                                storedVehicles.Add(stored = new TelematicsWebfleetVehicle { Vin = vehicleFile.vin });
                            stored.LastActivityDate = activity;
                            stored.HasChanges = true;
                        }
                        // Keeps the earliest activity date seen. Vehicles without a date never
                        // change it.
                        if (maxLastDownloadDate == null || ((LocalDate)vehicleFile.lastActivityDate) < maxLastDownloadDate)
                        {
                            maxLastDownloadDate = ((LocalDate)vehicleFile.lastActivityDate);
                        }
                    }
                    // Checked only after a vehicle's request finishes, so stopping leaves the
                    // result based on the vehicles already handled.
                    if (cancelToken != null && cancelToken.IsCancellationRequested)
                    {
                        break;
                    }
                }
            }
            finally
            {
                items.Dispose();
            }
            // Null when the list is empty or no vehicle had a date. Otherwise it is the earliest
            // date plus one day.
            if (maxLastDownloadDate != null)
            {
                maxLastDownloadDate = ((LocalDate)maxLastDownloadDate).PlusDays(1);
            }
            return maxLastDownloadDate;
        }
    } 
 }
