/*
 * Parses the Gen2V2 events-and-faults download block: five record arrays in a fixed order, then a
 * signature record array. The byte range taken by the five arrays is stored as SignDataOffset and
 * SignDataLength. TrepBsNode then checks the signature over that range with the certificate from
 * the sibling TREP31Node.
 */
using System.Collections.Generic;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

using GaltaFen.DataContract;
using TachoPlus.Security.Gen2;

namespace TachoPlus.Parser.Nodes.TREP {
  public class TREP33Node : TrepBsNode, ITrepX3 {
    public TREP33Node() : base(DataStructureVersion.Gen2V2) {
    }

    public VuFaultRecordArray VuFaultRecordArray { get; private set; }

    public VuEventRecordArray VuEventRecordArray { get; private set; }

    public VuOverSpeedingControlDataRecordArray VuOverSpeedingControlDataRecordArray { get; private set; }

    public VuOverSpeedingEventRecordArray VuOverSpeedingEventRecordArray { get; private set; }

    public VuTimeAdjustmentRecordArray VuTimeAdjustmentRecordArray { get; private set; }

    /// <summary>
    /// These properties dereference the arrays directly. They only work after ValidateDetails has
    /// returned true, because the arrays are null before that.
    /// </summary>
    public List<VuFaultRecord> VuFaultRecordList => VuFaultRecordArray.Records;

    public List<VuFaultRecord> VuEventRecordList => VuEventRecordArray.Records;

    public List<VuOverSpeedingControlData> VuOverSpeedingControlDataList => VuOverSpeedingControlDataRecordArray.Records;

    public VuOverSpeedingControlData VuOverSpeedingControlData => VuOverSpeedingControlDataRecordArray.GetLastRecord();

    public List<VuOverSpeedingEventRecord> VuOverSpeedingEventRecordList => VuOverSpeedingEventRecordArray.Records;

    public List<VuTimeAdjustmentRecord> VuTimeAdjustmentRecordList => VuTimeAdjustmentRecordArray.Records;

    protected override bool ValidateDetails() {
      Text = "TREP 33: Events and Faults";

      if (!BsUtil.Check(this, 1, 51))
        return false;

      SignDataOffset = Pos;
      VuFaultRecordArray = new VuFaultRecordArray(this, Gen);
      VuEventRecordArray = new VuEventRecordArray(this, Gen);
      VuOverSpeedingControlDataRecordArray = new VuOverSpeedingControlDataRecordArray(this);
      VuOverSpeedingEventRecordArray = new VuOverSpeedingEventRecordArray(this, Gen);
      VuTimeAdjustmentRecordArray = new VuTimeAdjustmentRecordArray(this, Gen);

      // Covers exactly the bytes the five arrays consumed, e.g. offset 100 and position 640 give
      // 540. The signature array read next lies outside the signed range.
      SignDataLength = Pos - SignDataOffset;

      SignatureRecordArray = new SignatureRecordArray(this);

      return true;
    }

    protected override bool AddNodeDetails(ScanData buffer) {

      // VerifySignature records the state on the node and the scan data; this method returns true
      // whatever the outcome.
      VerifySignature(buffer);

      return true;
    }
  }
}
