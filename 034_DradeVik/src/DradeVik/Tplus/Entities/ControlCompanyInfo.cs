using System;
using System.Linq;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Display of a control or company card entry (primary/secondary, local/remote) kept in an
    /// event value: the card in the first section, further details after it.
    /// </summary>
    public class ControlCompanyInfo
    {
        /// <summary>
        /// A non-empty card is taken as given, else the first section of value. Info names the
        /// kind of entry (the subtype) followed by the remaining sections; number (when above 0)
        /// and source lead it.
        /// </summary>
        public ControlCompanyInfo(string card, int number, string source, DateTime date, EventSubtypes subtype, string value)
        {
            var sections = (value ?? "").Split(';');
            Card = string.IsNullOrEmpty(card) ? sections[0] : card;
            Date = date;
            Subtype = subtype;

            var prefix = (number > 0 ? number + ". " : "") + (string.IsNullOrEmpty(source) ? "" : source + " ");
            var details = sections.Skip(1).Where(x => x.Length > 0);
            Info = prefix + subtype + (details.Any() ? ": " + string.Join(", ", details) : "");
        }

        public string Card { get; }

        public string Info { get; }

        public DateTime Date { get; }

        public EventSubtypes Subtype { get; }
    }
}
