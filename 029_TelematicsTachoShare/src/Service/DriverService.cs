/*
 * Runs the same sync for driver cards. It lists drivers through the client and requests each
 * card's file, keyed by card number and country code, from the stored last download date through
 * the card's own last download date. It then returns the next start date. Cards are handled in
 * turn, and cancellation is seen only between them.
 */
using NodaTime;
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;
using System.Threading;
using System.Threading.Tasks;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare.Service
{
    public class DriverService
    {
        private IFileService fileService;
        private ITachoShareClient tachoShareClient;
        /// <summary>
        /// Previous sync day with the time part removed. When null, each card falls back to the
        /// capped range.
        /// </summary>
        private LocalDate? lastDownloadDate;
        /// <summary>
        /// The stored driver cards of a run with a date per card; null in a run from one date.
        /// </summary>
        private List<TelematicsWebfleetDriver> storedDrivers;

        public DriverService(ITachoShareClient client, IFileService fservice, DateTime? lastDownloadDateTime)
        {
            fileService = fservice;
            tachoShareClient = client;
            if (lastDownloadDateTime != null)
            {
                lastDownloadDate = LocalDateTime.FromDateTime((DateTime)lastDownloadDateTime).Date;
            }
        }

        public DriverService(ITachoShareClient client, IFileService fservice, List<TelematicsWebfleetDriver> drivers)
            : this(client, fservice, (DateTime?)null)
        {
            storedDrivers = drivers;
        }

        public async Task<LocalDate?> GetDriversData(CancellationTokenSource cancelToken)
        {
            LocalDate? maxLastDownloadDate = null;
            DriversList driverFiles = await tachoShareClient.GetDrivers();
            IEnumerator<DriverRest> items = driverFiles.items.GetEnumerator();
            try
            {
                while (items.MoveNext())
                {
                    var driverFile = items.Current;
                    LocalDate? from = this.lastDownloadDate; 
                    // A stored card resumes the day after the last download fetched for it.
                    var stored = storedDrivers?.Find(d => d.CardNumber == driverFile.cardNumber && d.CardCountry == driverFile.countryCode);
                    if (stored?.LastDownloadDate != null)
                        from = LocalDateTime.FromDateTime(stored.LastDownloadDate.Value).Date.PlusDays(1);
                    if (driverFile.lastDownloadDate != null)
                    {
                        LocalDate toDate = ((LocalDate)driverFile.lastDownloadDate).PlusDays(1);
                        // Also taken when no earlier sync is known, so in that case the start
                        // always comes from the card's own date.
                        if (from == null || DateUtils.IsRangeLargerThanMax((LocalDate)from, toDate))
                        {
                            // If the range is larger than allowed, limit it to the maximum range
                            from = (DateUtils.GetMaxRangeToDate((LocalDate)driverFile.lastDownloadDate)).PlusDays(1);
                        }
                        var fetched = await fileService.RequestFile(driverFile.cardNumber, driverFile.countryCode, from, toDate);
                        var download = ((LocalDate)driverFile.lastDownloadDate).ToDateTimeUnspecified();
                        if (storedDrivers != null && fetched && stored?.LastDownloadDate != download)
                        {
                            if (stored == null)
                                storedDrivers.Add(stored = new TelematicsWebfleetDriver { CardNumber = driverFile.cardNumber, CardCountry = driverFile.countryCode });
                            stored.LastDownloadDate = download;
                            stored.HasChanges = true;
                        }
                        // Tracks the smallest card date, so one card with an old download holds
                        // the next sync start back.
                        if (maxLastDownloadDate == null || ((LocalDate)driverFile.lastDownloadDate) < maxLastDownloadDate)
                        {
                            maxLastDownloadDate = ((LocalDate)driverFile.lastDownloadDate);
                        }
                    }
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
            // The result is that smallest date plus one day, or null if no card carried a date.
            if (maxLastDownloadDate != null)
            {
                maxLastDownloadDate = ((LocalDate)maxLastDownloadDate).PlusDays(1);
            }
            return maxLastDownloadDate;
        }
    }
}
