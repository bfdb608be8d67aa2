/*
 * The driver notes of the data on show, looked up by day for the day graphics, and the display
 * name of a note type (used when a note has no text of its own).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Resources;
using GaltaFen.DataContract;

namespace TachoPlus.Personal
{
    public class NotesHandle
    {
        private readonly List<DriverNoteItem> _notes;

        public NotesHandle(IEnumerable<DriverNoteItem> notes)
        {
            _notes = notes == null ? new List<DriverNoteItem>() : notes.ToList();
        }

        /// <summary>
        /// The notes that overlap the 24 hours from dayStart (UTC), in order of their start.
        /// </summary>
        public List<DriverNoteItem> GetNotesOfDay(DateTime dayStart)
        {
            DateTime dayEnd = dayStart.AddDays(1);
            return _notes.Where(n => n.StartDate < dayEnd && n.EndDate >= dayStart).OrderBy(n => n.StartDate).ToList();
        }

        /// <summary>The display name of a NoteTypes value; empty for None and unknown values.</summary>
        public static string NoteTypeName(short noteType)
        {
            switch ((NoteTypes)noteType)
            {
                case NoteTypes.Note:
                    return TextResources.GetText(6153, "Notiz");
                case NoteTypes.Annotation:
                    return TextResources.GetText(164, "Anmerkung");
                case NoteTypes.Warn:
                    return TextResources.GetText(222, "Warnung");
                case NoteTypes.Tima:
                    return TextResources.GetText("NoteType.Tima", "TIMA-Meldung");
                default:
                    return string.Empty;
            }
        }
    }
}
