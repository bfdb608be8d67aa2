/*
 * Parses the PlacesAuthentication card file: a 16-bit pointer to the newest record, then
 * PlaceAuthStatusRecord entries up to the declared file size. Only non-empty entries are kept, and
 * they are reordered around the pointer; the signature check decides acceptance.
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
  public class EF0526PlacesAuthentication : FidBsNode {

    public ushort PointerNewestRecord { get; private set; }

    public List<PlaceAuthStatusRecord> PlaceAuthStatusList { get; private set; }

    public EF0526PlacesAuthentication(DataStructureVersion gen) {
      Gen = gen;
    }

    protected override void ValidateFidDetails() {
      Text = "EF 0526: PlacesAuthentication";
      var recordEndPos = Pos + Header.Size;
      PointerNewestRecord = new INTEGER_U16(this);
      PlaceAuthStatusList = new List<PlaceAuthStatusRecord>();
      while (Pos < recordEndPos && !ParseError) {
        var p = new PlaceAuthStatusRecord(this);
        if (!p.IsEmpty) {
          PlaceAuthStatusList.Add(p);
        }
      }
      PlaceAuthStatusList = PlaceAuthStatusList.ReorderListEndingOnIndex(PointerNewestRecord);
      // Moves the position to the file's end wherever the loop stopped, e.g. after a parse error,
      // so the next parsing step starts at the file boundary.
      Pos = recordEndPos;
    }

    protected override bool AddNodeDetails(ScanData buffer) {
      // Security Check
      return VerifySignature(buffer);
    }

  }
}
