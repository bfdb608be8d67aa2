/*
 * Writes a Selmera export: a seven-column header followed by one line per record. The file is
 * UTF-8 with a byte-order mark and is overwritten on each call.
 */
using System.Text;
using System.IO;

namespace ExportCommons.ExportStructures
{
    public class StructureSetSelmera : StructureSetBase
    {
        public void ToFile()
        {
            using (TextWriter sw = new StreamWriter(DestinationFilePath.FullName, false, new UTF8Encoding(true)))
            {
                // Column order here must match what the record type's ToString produces.
                sw.WriteLine("NameVorname;KW;Jahr;Fahren;Arbeit;Fhz;Gruppe");
                foreach (StructureBase structure in Records)
                {
                        sw.WriteLine(structure);                    
                }
            }
        }
    }
}
