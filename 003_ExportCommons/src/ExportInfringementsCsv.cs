/*
 * Exports the infringements of a set of drivers to a file. The card-keyed overload opens one
 * database connection to map each card key to a driver id, keeping the caller's card entry per id.
 * It then hands that map to the id-keyed overload. That overload loads infringements for all ids
 * over the widened day range and keeps those with a start or end inside it. It turns each kept one
 * into an InfringementItem of preformatted strings and passes the list to ListExporter for the
 * destination path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Export;
using DradeVik.Tplus.Queries;
using TachoPlus.Properties;
using TPlus.Wrapper.Infringement;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.Data;

namespace ExportCommons
{
    public class ExportInfringementsCsv
    {
        #region Nested type: InfringementItem

        /// <summary>
        /// One exported row; every column is already a formatted string, and Category and RestTaken
        /// are always written empty.
        /// </summary>
        private class InfringementItem
        {
            public string CardNr { get; set; }
            public string PersonalNr { get; set; }
            public string DriverName { get; set; }
            public string Category { get; set; }
            public string SubCategory { get; set; }
            public string ArticleNr { get; set; }
            public string Text { get; set; }
            public string Duration { get; set; }
            public string Start { get; set; }
            public string StartTime { get; set; }
            public string End { get; set; }
            public string EndTime { get; set; }
            public string WorkTime { get; set; }
            public string RestTaken { get; set; }
        }

        #endregion


        /// <summary>
        /// Resolves each card key to a driver id and exports that driver's infringements. Cards
        /// whose driver id is 0 or less go into the returned list, as does a card that
        /// resolves to an id already taken by an earlier card.
        /// </summary>
        public static List<string> ExportInfringementsToFile(Dictionary<string, string> driverCardIdDictionary, DateTime fromDay, DateTime toDay, string destinationFilePath)
        {
            // Keyed by driver id; the value is the caller's card entry, whose Key is later written
            // as CardNr and whose Value as PersonalNr.
            var driverIdDictionary = new Dictionary<long, KeyValuePair<string, string>>();
            var unknownDriversList = new List<string>();
            using (var conn = new SqlConnectionWrapper(MainProperties.ConnectionString))
            {
                foreach (var item in driverCardIdDictionary)
                {
                    var driverId = DriverItemSet.ReadDriverId(item.Key, conn.Connection);
                    if (driverId > 0)
                    {
                        // The first card that resolves to an id keeps it, so each driver is
                        // exported once.
                        if (!driverIdDictionary.ContainsKey(driverId))
                        {
                            driverIdDictionary.Add(driverId, item);
                        }
                        else
                        {
                            unknownDriversList.Add(item.Key);
                        }
                    }
                    else
                    {
                        unknownDriversList.Add(item.Key);
                    }
                }
            }
            // The export runs even when no card resolved, and its bool result is not passed on;
            // callers only get the cards that were left out.
            ExportInfringementsToFile(driverIdDictionary, fromDay, toDay, destinationFilePath);
            return unknownDriversList;
        }

        public static bool ExportInfringementsToFile(Dictionary<long, KeyValuePair<string, string>> driverIdDictionary, DateTime fromDay, DateTime toDay, string destinationFilePath)
        {
            // Moves the upper bound to the start of the following day so that infringements on
            // toDay itself fall inside the range; for fromDay 1 March and toDay 3 March the bound
            // becomes 4 March 00:00.
            toDay = toDay.AddDays(1);
            var driverIdList = driverIdDictionary.Keys.ToList();
            var infringements = new InfringementPersist(MainProperties.ToCommonProperties(default(Laws))).LoadInfringements(new DataStoreService(MainProperties.ConnectionString), driverIdList, fromDay, toDay, false);
            var exportList = new List<InfringementItem>();
            foreach (var infringement in infringements)
            {
                // An infringement is kept when IsInRange holds for its start or its end; one whose
                // start and end both lie outside the range is dropped even if it covers the range.
                if (infringement.Start.IsInRange(fromDay, toDay) || infringement.End.IsInRange(fromDay, toDay))
                {
                    var expItem = new InfringementItem();
                    // Each loaded infringement's Key must be one of the requested driver ids,
                    // otherwise the indexer throws KeyNotFoundException.
                    var driver = driverIdDictionary[infringement.Key];
                    expItem.CardNr = driver.Key;
                    expItem.PersonalNr = driver.Value;
                    expItem.DriverName = infringement.Longname;
                    expItem.Category = "";
                    expItem.SubCategory = infringement.TypeText;
                    expItem.ArticleNr = infringement.ArticleText;
                    expItem.Text = infringement.ShortText;
                    expItem.Duration = infringement.InjuryValue.ToTotalTimeString();
                    expItem.Start = infringement.Start.ToString("dd.MM.yyy");
                    expItem.StartTime = infringement.Start.ToString("HH:mm");
                    expItem.End = infringement.End.ToString("dd.MM.yyy");
                    expItem.EndTime = infringement.End.ToString("HH:mm");
                    // A zero or negative duration leaves WorkTime empty instead of printing a zero
                    // time.
                    expItem.WorkTime = infringement.Duration.TotalSeconds <= 0 ? "" : infringement.Duration.ToTotalTimeString();
                    expItem.RestTaken = "";
                    exportList.Add(expItem);
                }
            }
            ListExporter.ExportToFileName(destinationFilePath, exportList);
            return true;
        }
    }
}
