/*
 * Writes only the records, one ToString line each, with no header. The file is UTF-8 without a
 * byte-order mark and is overwritten on each call.
 */
using System.Text;
using System.IO;

namespace ExportCommons.ExportStructures
{
    public class StructureSetValbelor : StructureSetBase
    {
        public void ToFile()
        {
            using (TextWriter sw = new StreamWriter(DestinationFilePath.FullName, false, new UTF8Encoding()))
            {
                foreach (StructureBase structure in Records)
                {
                    sw.WriteLine(structure);
                }
            }
        }
    }
}
