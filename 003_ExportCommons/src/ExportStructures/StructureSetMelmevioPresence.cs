/*
 * Writes a presence export: a ten-column header, one line per record, and then a "Gesamt" line
 * that totals each hour column across all records. The file is overwritten on every call.
 */
using System;
using System.Linq;
using System.IO;

namespace ExportCommons.ExportStructures
{
    public class StructureSetMelmevioPresence : StructureSetBase
    {
        public void ToFile()
        {
            // File.CreateText writes UTF-8 without a byte-order mark and replaces any existing
            // file.
            using (TextWriter sw = File.CreateText(DestinationFilePath.FullName))
            {
                // The ten header columns line up with the totals line written after the records.
                sw.WriteLine("Datum;Sollstunden;"
                + "Iststunden;Monat +/-;Abwesenheitstyp;Abwesenheitsstunden;"
                + "Nachtstunden;Wochenendarbeitsstunden;Feiertagarbeitsstunden;Bereitschaftsstunden");
                // Each record's line comes from its own ToString.
                foreach (StructureBase structure in Records)
                {
                    sw.WriteLine(structure);
                }
                // Every record must be a StructureMelmevioPresence; anything else gives a null from
                // "as" and throws here. Each column is summed in hours and then rounded to two
                // places. The empty ";;" keeps the absence-type column, which has no total.
                sw.WriteLine("Gesamt;" + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).TargetWorkingHours.TotalHours), 2) + ";"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).ActualWorkingHours.TotalHours), 2) + ";"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).WorkingHoursBalance.TotalHours), 2) + ";;"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).AbsenceHoursBalance.TotalHours), 2) + ";"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).NightWorkingHours.TotalHours), 2) + ";"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).WeekendWorkingHours.TotalHours), 2) + ";"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).HolidayWorkingHours.TotalHours), 2) + ";"
                                        + Math.Round(Records.Sum(x => (x as StructureMelmevioPresence).StandbyHours.TotalHours), 2));
            }
        }
    }
}
