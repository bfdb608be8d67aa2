/*
 * Reads the EF 050B card file as one TDesSessionKey taken from this node's buffer and exposes it
 * through SensorInstallationSecData; during event collection it only returns the result of the
 * inherited signature check.
 */
using System.Windows.Forms;

using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Reader.DBAdapter;

using DradeVik.Tplus.Reader.FileStructure;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class EF050BNode : FidBsNode
	{
	    private TDesSessionKey sensorInstallationSecData;
	    public TDesSessionKey SensorInstallationSecData { get { return sensorInstallationSecData; } }
            

        protected override void ValidateFidDetails()
        {
            Text = "EF 050B: Sensor_Installation_Data";
            sensorInstallationSecData = new TDesSessionKey(this);
            msg = sensorInstallationSecData.ToString();
        }

        protected override bool AddReaderEventDetails(DBBuffer list)
        {
            // No event is added here; only the signature result is passed on.
            return VerifySignature(list);
        }

        public ValidationStates SignatureValidationState { get { return signatureValidationState; } }
	}
}
