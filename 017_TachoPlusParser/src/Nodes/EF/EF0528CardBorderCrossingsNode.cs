/*
 * Parses the card's border-crossing file: a 16-bit pointer to the newest record, then
 * BorderCrossingRecord entries parsed for the node's generation until the declared size is used.
 * Empty entries are discarded, and the list is reordered around the pointer before the signature
 * check.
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
  public class EF0528CardBorderCrossingsNode : FidBsNode {
    /// <summary>
    /// This generation is handed to every BorderCrossingRecord, so it governs how each record is
    /// read.
    /// </summary>
    public EF0528CardBorderCrossingsNode(DataStructureVersion gen) {
      Gen = gen;
    }

    public ushort PointerNewestRecord { get; private set; }

    public List<BorderCrossingRecord> CardBorderCrossingList { get; private set; }

    protected override void ValidateFidDetails() {
      Text = "EF 0528: CardBorderCrossings";
      var recordEndPos = Pos + Header.Size;
      PointerNewestRecord = new INTEGER_U16(this);
      CardBorderCrossingList = new List<BorderCrossingRecord>();

      while (Pos < recordEndPos && !ParseError) {
        var p = new BorderCrossingRecord(this, Gen, false);
        if (!p.IsEmpty) {
          CardBorderCrossingList.Add(p);
        }
      }
      CardBorderCrossingList = CardBorderCrossingList.ReorderListEndingOnIndex(PointerNewestRecord);
      Pos = recordEndPos;
    }

    protected override bool AddNodeDetails(ScanData buffer) {
      // Security Check
      return VerifySignature(buffer);
    }

  }
}
