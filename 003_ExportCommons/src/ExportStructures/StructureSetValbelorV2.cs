using System.IO;
using System.Text;

namespace ExportCommons.ExportStructures
{
    /// <summary>
    /// Encoding.UTF8 writes a byte-order mark. The header order matches StructureValbelorV2, where
    /// standby comes before pause.
    /// </summary>
    public class StructureSetValbelorV2 : StructureSetBase
    {
        public void ToFile()
        {
            using (TextWriter sw = new StreamWriter(DestinationFilePath.FullName, false, Encoding.UTF8))
            {
                sw.WriteLine("KW;Name;Personalnummer;Datum;Beginn-Datum;Beginn-Zeit;Ende-Datum;Ende-Zeit;Fahrtzeit;Arbeitszeit;Bereitschaftszeit;Pausenzeit;Präsenzzeit;Ruhezeit");
                foreach (StructureBase structure in Records)
                {
                    sw.WriteLine(structure);
                }
            }
        }
    }
}
