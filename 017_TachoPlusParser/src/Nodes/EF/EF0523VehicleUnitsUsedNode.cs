/*
 * Parses the VehicleUnitsUsed card file: a 16-bit pointer to the newest record, then records read
 * back to back until the declared file size is used up, finally reordered around that pointer.
 */
using System.Collections.Generic;

using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;

using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.EF {
    public class EF0523VehicleUnitsUsedNode : FidBsNode {
        public EF0523VehicleUnitsUsedNode(DataStructureVersion gen) {
            Gen = gen;
        }

        public ushort PointerNewestRecord { get; private set; }

        public List<VehicleUnitsUsedRecord> VehicleUnitsUsedRecordList { get; private set; }

        protected override void ValidateFidDetails() {
            Text = "EF 0523: VehicleUnitsUsed";
            // Taken before the pointer is read, so the header size covers the pointer as well as
            // the records.
            var recordEndPos = Pos + Header.Size;
            PointerNewestRecord = new INTEGER_U16(this);
            VehicleUnitsUsedRecordList = new List<VehicleUnitsUsedRecord>();
            while (Pos < recordEndPos && !ParseError) {
                VehicleUnitsUsedRecordList.Add(new VehicleUnitsUsedRecord(this));
            }
            // Empty records are still in the list here; IsEmpty is passed to the reordering call
            // instead of being filtered out during the loop, as the place and border-crossing
            // files do.
            VehicleUnitsUsedRecordList = VehicleUnitsUsedRecordList.ReorderListEndingOnIndex(PointerNewestRecord, (record) => record.IsEmpty);
        }

        protected override bool AddNodeDetails(ScanData buffer) => VerifySignature(buffer);

    }
}
