/*
 * Base for export sets: it holds the destination file and a record list, which the constructor
 * creates empty. Add is virtual so that a subclass can filter or reject records before they are
 * appended.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace ExportCommons.ExportStructures
{
    public class StructureSetBase
    {
        public StructureSetBase()
        {
            Records = new List<StructureBase>();
        }
        public FileInfo DestinationFilePath { get; set; }
        public List<StructureBase> Records { get; set; }

        public virtual void Add(StructureBase structure)
        {
            Records.Add(structure);
        }
    }
}
