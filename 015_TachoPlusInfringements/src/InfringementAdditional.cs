/*
 * Builds InfringementAdditional records for manually recorded infringements stored as
 * semicolon-separated text. GetInfringementAdditionals filters an event collection and parses each
 * matching event with GetInfringementAdditional, which reads text and article from the event
 * comment and the remaining fields from its value. The other methods parse an infringement's
 * AdditionalText, where the fields sit at different positions. In both paths, fields that fail to
 * parse keep their defaults. GetDateTime supplies an optional end time, and EndTime falls back to
 * StartTime when none parses.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.Infringements;
using System;
using System.Collections.Generic;

namespace TachoPlus.Infringements
{
    /// <summary>
    /// Holds the fields parsed from one manual infringement. Fine and points start at zero and both
    /// times at DateTime.MinValue until a parser fills them.
    /// </summary>
    public class InfringementAdditional
    {
        public string TbNb;
        public InfringementAdditional()
        {
            FineBase = 0;
            Points = 0;
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MinValue;
        }

        public Event OriginalEvent { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Text { get; set; }
        public string Article { get; set; }
        public double FineBase { get; set; }
        public int Points { get; set; }
        public bool IgnoredValue { get; set; }
        public bool IsNegligent { get; set; }

        /// <summary>
        /// Keeps only TachoMan events whose subtype is InfringementSave and whose Value lacks the
        /// deletion marker. The events are returned in collection order.
        /// </summary>
        public static List<InfringementAdditional> GetInfringementAdditionals(EventsCollection events, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            var infringementAdditionalList = new List<InfringementAdditional>();
            foreach (Event item in events)
            {
                if (item.EventType == EventTypes.TachoMan && (ManualEventTypes)item.EventSubType == ManualEventTypes.InfringementSave && !item.Value.Contains("DELETED-MANUALINFRACTION"))
                {
                    var additionalInfringement = GetInfringementAdditional(item, showUtc, timeZoneInfo);
                    infringementAdditionalList.Add(additionalInfringement);
                }
            }
            return infringementAdditionalList;
        }

        /// <summary>
        /// For example, an AdditionalText of "Art. 5;Late" gives "Art. 5", or "Art. 5 Late" with
        /// includeDescription. For CAS_ART_19 the first segment is always returned. A text with one
        /// segment yields the law-based default title only when getDefaultTitleIfEmpty is set,
        /// otherwise an empty string.
        /// </summary>
        public static string GetAdditionaInfractionTitle(InfringementBase infri, LawSettings lawsettings, string tarifName, bool getDefaultTitleIfEmpty, bool isCompactTitle = false, bool includeDescription = false)
        {
            var split = infri.AdditionalText.Split(';');

            if (infri.Number == InfringementNumber.CAS_ART_19) // Art. 19 CAS, useless or no tachograph
            {
                return split[0];
            }

            if (split.Length > 1)
            {
                return split[0] + (includeDescription ? " " + split[1] : "");
            }

            if (!getDefaultTitleIfEmpty) return string.Empty;

            return InfractionTexts.TitleText(lawsettings, infri.Number, tarifName, isCompactTitle);
        }

        /// <summary>
        /// AdditionalText order: article, text, TB number, fine, points, an unused field, negligent
        /// flag at index 6 and end time at index 7. Fields that do not parse keep their defaults.
        /// </summary>
        public static InfringementAdditional GetAdditionalInfringementFromInfringement(InfringementBase infri, TimeZoneInfo timeZoneInfo)
        {
            var infringementAdditional = new InfringementAdditional();
            infringementAdditional.StartTime = infri.Start;
            var split = infri.AdditionalText?.Split(';');

            if (infri.Number == InfringementNumber.CAS_ART_19) // Art. 19 CAS, useless or no tachograph
            {
                // The first two segments are joined with no separator, so "a;b" gives "ab". Fewer
                // than two segments give an empty text.
                infringementAdditional.Text = split?.Length >= 2 ? split[0] + split[1] : "";
                infringementAdditional.Article = "";
            }
            else
            {
                // With fewer than six segments, text, article, TB number, fine and points all stay
                // at their defaults. The end time below is still tried.
                if (split?.Length >= 6)
                {
                    infringementAdditional.Text = split[1];
                    infringementAdditional.Article = split[0];
                    infringementAdditional.TbNb = split[2];
                    if (double.TryParse(split[3], out var FineBase)) infringementAdditional.FineBase = FineBase;
                    if (int.TryParse(split[4], out var Points)) infringementAdditional.Points = Points;
                    if (split.Length >= 7 && bool.TryParse(split[6], out var IsNegligent)) infringementAdditional.IsNegligent = IsNegligent;
                }

                var endTime = GetDateTime(split, 7);
                // This is converted with showUtc fixed to false. When no end time parses, EndTime
                // copies StartTime, which is infri.Start without any time zone conversion.
                if (endTime.HasValue) infringementAdditional.EndTime = TimeUtils.ToDisplaytime(endTime.Value, false, timeZoneInfo);
                else infringementAdditional.EndTime = infringementAdditional.StartTime;
            }
            return infringementAdditional;
        }

        /// <summary>
        /// The comment must have at least two segments (text;article) and the value at least five
        /// (TB number;fine;points;unused;negligent), because those indexes are read directly and
        /// IndexOutOfRangeException is thrown otherwise. An optional end time sits at value index
        /// 5.
        /// </summary>
        public static InfringementAdditional GetInfringementAdditional(Event eve, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            var infringementAdditional = new InfringementAdditional();
            infringementAdditional.OriginalEvent = eve;
            string[] split = eve.Comment.Split(';');
            infringementAdditional.StartTime = TimeUtils.ToDisplaytime(eve.DateTime, showUtc, timeZoneInfo);
            infringementAdditional.Text = split[0];
            infringementAdditional.Article = split[1];
            split = eve.Value.Split(';');
            infringementAdditional.TbNb = split[0];
            if (double.TryParse(split[1], out var FineBase)) infringementAdditional.FineBase = FineBase;
            if (int.TryParse(split[2], out var Points)) infringementAdditional.Points = Points;
            if (bool.TryParse(split[4], out var IsNegligent)) infringementAdditional.IsNegligent = IsNegligent;

            var endTime = GetDateTime(split, 5);
            if (endTime.HasValue) infringementAdditional.EndTime = TimeUtils.ToDisplaytime(endTime.Value, showUtc, timeZoneInfo);
            else infringementAdditional.EndTime = infringementAdditional.StartTime;

            return infringementAdditional;
        }

        /// <summary>
        /// The tuple returns the second segment first and the first segment second, so "art;text"
        /// gives ("text", "art"). A null or single-segment text gives two empty strings.
        /// </summary>
        public static (string, string) GetTitleAndDescription(InfringementBase infri)
        {
            var split = infri.AdditionalText?.Split(';');
            string infractionText, dataText;

            if (infri.Number == InfringementNumber.CAS_ART_19)
            {
                infractionText = split?.Length >= 2 ? split[0] + split[1] : "";
                dataText = "";
            }
            else if (split?.Length >= 2)
            {
                infractionText = split[1];
                dataText = split[0];
            }
            else
            {
                infractionText = dataText = string.Empty;
            }

            return (infractionText, dataText);
        }

        /// <summary>
        /// Returns null for a null array, an index past the end, or text that DateTime.TryParse
        /// rejects under the current culture.
        /// </summary>
        private static DateTime? GetDateTime(string[] items, int index)
        {
            DateTime endTime;
            if (items == null || items.Length <= index
              || !DateTime.TryParse(items[index], out endTime)) return null;

            return endTime;
        }
    }
}
