/*
 * Loads infringement summaries for a set of drivers over a date range and reshapes them as a flat
 * list, as per-driver groups, or as per-article entries with description texts. UpdateInfractions
 * asks the same InfringementPersist to recompute the stored infringements. Every read method first
 * calls SetInfractions, which replaces the shared _drivers and _infractions fields, so the
 * instance holds only the result of its latest call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DradeVik.Tplus;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.CommonProperties;
using TachoPlus.Infringements;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;


namespace TPlus.Wrapper.Infringement
{
    public class InfractionWrapper
    {
        private readonly CommonProperties _properties;
        private readonly InfringementPersist _infringementPersist;
        private List<DriverBase> _drivers;
        private List<InfractionSummary> _infractions;

        public InfractionWrapper(CommonProperties properties)
        {
            _properties = properties;
            _infringementPersist = new InfringementPersist(_properties, null, null, false);
        }

        /// <summary>
        /// Returns early with the entries built so far when cancellation is requested. Descriptions
        /// are keyed by the LawArticle text.
        /// </summary>
        public ArticleInfractionCollection GetArticleInfractions(List<DriverBase> drivers, DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            var toReturn = new ArticleInfractionCollection()
            {
                ArticleDescriptions = new Dictionary<string, string>(),
                ArticleInfractions = new List<ArticleInfraction>()
            };

            SetInfractions(drivers, startDate, endDate, cancellationToken);
            foreach (var infraction in _infractions)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return toReturn;
                }

                var toAdd = new ArticleInfraction()
                {
                    LawArticle = infraction.LawArticle,
                    SeverityClass = infraction.SeverityClass
                };
                // Each article's text is resolved once, using the law of the first driver met with
                // that article. Entries with a null article are still listed but get no
                // description.
                if (infraction.LawArticle != null && !toReturn.ArticleDescriptions.ContainsKey(infraction.LawArticle))
                {
                    var loadedDriverLaw =
                        new LawSettings(_properties.GSettings, DriverRules.GetLawOfDriver(_properties, infraction.DriverId));
                    string titleText = InfractionTexts.TitleText(loadedDriverLaw,
                        (InfringementNumber) infraction.ArticleNumber, loadedDriverLaw.TariffName);
                    toReturn.ArticleDescriptions.Add(infraction.LawArticle, titleText);
                }

                toReturn.ArticleInfractions.Add(toAdd);
            }

            return toReturn;
        }

        public List<DriverInfractions> GetDriverInfractionsList(List<DriverBase> drivers, DateTime startDate,
            DateTime endDate, CancellationToken cancellationToken)
        {
            SetInfractions(drivers, startDate, endDate, cancellationToken);

            // A driver without infractions receives an empty list; each driver scans the whole
            // infraction list.
            return _drivers.Select(driver => new DriverInfractions()
            {
                DriverId = driver.DriverId,
                FirstName = driver.FirstName,
                LastName = driver.LastName,
                Infractions = _infractions.Where(x => x.DriverId == driver.DriverId).ToList()
            }).ToList();
        }

        public List<InfractionSummary> GetInfractions(List<DriverBase> drivers, DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            SetInfractions(drivers, startDate, endDate, cancellationToken);

            // Returns the list object held in the field, which the next call on this instance
            // replaces.
            return _infractions;
        }

        public void UpdateInfractions(List<DriverBase> drivers, DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            // Works only on the driver ids and leaves the cached fields untouched.
            _infringementPersist.UpdateInfriStoreParallel(_properties.ConnectionString, drivers.ConvertAll(c => c.DriverId), startDate, endDate, cancellationToken);
        }

        private void SetInfractions(List<DriverBase> drivers, DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            _drivers = drivers;

            _infractions = _infringementPersist.GetInfractionSummaryForDrivers(_drivers.ConvertAll(c => c.DriverId), startDate, endDate, cancellationToken);
        }
    }
}
