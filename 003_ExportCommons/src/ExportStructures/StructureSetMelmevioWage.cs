/*
 * Writes a wage export: a fourteen-column header and then one line per record, overwriting the
 * destination file.
 */
using System.Text;
using System.IO;

namespace ExportCommons.ExportStructures
{
    public class StructureSetMelmevioWage : StructureSetBase
    {
        public void ToFile()
        {
            // UTF8Encoding(true) puts a byte-order mark at the start of the file.
            using (TextWriter sw = new StreamWriter(DestinationFilePath.FullName, false, new UTF8Encoding(true)))
            {
                // Records supply their own fields through ToString; this header must keep the same
                // column order as they do.
                sw.WriteLine("Personalnummer;Name;Vorname;"
                + "Sollstunden;Iststunden;Abwesenheitsstunden;"
                + "Monat +/-;Nachtstunden;Wochenendarbeitsstunden;"
                + "Feiertagsarbeitsstunden;Bereitschaftsstunden;Abwesenheitsstunden am Feiertag;"
                + "Abwesenheitsstunden am Urlaub;Abwesenheitssunden bei Krankheit");
                foreach (StructureBase structure in Records)
                {
                        sw.WriteLine(structure);                    
                }
            }
        }
    }
}
