/*
 * Reads the Workshop_Card_Download file's 16-bit calibration counter and shows it as the node
 * message. Whether the node is added depends on the signature check over the scan data.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes.EF {
  public class EF0509WorkshopCardDownloadNode : FidBsNode {

    public ushort NoOfCalibrationsSinceDownload { get; private set; }

    protected override void ValidateFidDetails() {
      Text = "EF0509: Workshop_Card_Download";
      NoOfCalibrationsSinceDownload = new INTEGER_U16(this);
      Message = NoOfCalibrationsSinceDownload.ToString();
    }

    protected override bool AddNodeDetails(ScanData buffer) {
      // Security Check
      return VerifySignature(buffer);
    }
  }
}
