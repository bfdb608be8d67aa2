/*
 * Parses the ExtendedLength card file into one ExtendedLengthSupport value: a 16-bit field is read
 * and dropped, then a single byte selects the protocol support.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes;

using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;

using GaltaFen.DataContract;

using static TachoPlus.Parser.Nodes.EF.EF0523VehicleUnitsUsedNode;

namespace TachoPlus.Parser.Nodes.EF {

  public class EF0006ExtendedLength : FidBsNode {

    public ExtendedLengthSupport ExtendedLength { get; private set; }

    protected override void ValidateFidDetails() {
      Text = "EF 0006: ExtendedLength";
      // Read only to move the position past these two bytes; the value is not kept.
      new INTEGER_U16(this);
      
      var v = (byte)new INTEGER_U8(this);
      switch (v) {
        case 1:
          ExtendedLength = ExtendedLengthSupport.SupportT1Protocol;
          break;
        case 2:
          ExtendedLength = ExtendedLengthSupport.SupportT0Protocol;
          break;
        case 3:
          ExtendedLength = ExtendedLengthSupport.SupportT0AndT1Protocol;
          break;
        // Byte 0 and every value from 4 to 255 land here, e.g. 7 gives NoSupport.
        default:
          ExtendedLength = ExtendedLengthSupport.NoSupport;
          break;
      }
    }
  }
}
