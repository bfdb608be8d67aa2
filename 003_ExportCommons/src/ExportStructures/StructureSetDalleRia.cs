/*
 * Writes a DalleRia set to DestinationFilePath: one header line, then one line per record.
 */
using System.Text;
using System.IO;

namespace ExportCommons.ExportStructures
{
    /// <summary>
    /// UTF-8 without a byte-order mark, with a sixteen-column header matching StructureDalleRia.
    /// </summary>
    public class StructureSetDalleRia : StructureSetBase
    {
        public void ToFile()
        {
            // The false argument overwrites an existing file instead of appending to it.
            using (TextWriter sw = new StreamWriter(DestinationFilePath.FullName, false, new UTF8Encoding()))
            {
                sw.WriteLine("Personalnummer;Name;Vorname;Datum;"
                + "Schichtbeginn;Schichtende;SchichtSumme;FahrerkarteIn;FahrerkarteOut;FahrerkarteSumme;"
                + "BeginnLenkzeit;EndeLenkzeit;Lenksumme;Nachtarbeitsstunden;"
                + "Gruppe;DriverId");
                foreach (StructureBase structure in Records)
                {
                    
                        // WriteLine(object) calls the record's ToString, so each record writes its
                        // own formatted line.
                        sw.WriteLine(structure);                    
                }
            }
        }
    }
}
