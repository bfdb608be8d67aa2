/*
 * Parses the GNSS places-authentication card file: a 16-bit newest-record pointer, then
 * PlaceAuthStatusRecord entries read until the header's size is consumed. Empty entries are
 * dropped and the rest are reordered around the pointer; signature verification decides
 * acceptance.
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
  public class EF0527GNSSPlacesAuthentication : FidBsNode {

    public ushort PointerNewestRecord { get; private set; }

    public List<PlaceAuthStatusRecord> GNSSAuthStatusADList { get; private set; }

    public EF0527GNSSPlacesAuthentication(DataStructureVersion gen) {
      Gen = gen;
    }

    protected override void ValidateFidDetails() {
      Text = "EF 0527: GNSSPlacesAuthentication";
      // Computed before the pointer is read, so the declared size includes the pointer's two
      // bytes.
      var recordEndPos = Pos + Header.Size;
      PointerNewestRecord = new INTEGER_U16(this);
      GNSSAuthStatusADList = new List<PlaceAuthStatusRecord>();
      while (Pos < recordEndPos && !ParseError) {
        var p = new PlaceAuthStatusRecord(this);
        if (!p.IsEmpty) {
          GNSSAuthStatusADList.Add(p);
        }
      }
      GNSSAuthStatusADList = GNSSAuthStatusADList.ReorderListEndingOnIndex(PointerNewestRecord);
      Pos = recordEndPos;
    }

    protected override bool AddNodeDetails(ScanData buffer) {
      // Security Check
      return VerifySignature(buffer);
    }

  }
}
