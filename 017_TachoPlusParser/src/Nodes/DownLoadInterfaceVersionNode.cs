/*
 * Reads the download interface version, but returns false before reading anything when Check(1, 0)
 * fails.
 */
using DradeVik.Tplus.TachographBaseTypes;

namespace TachoPlus.Parser.Nodes
{
	public class DownloadInterfaceVersionNode : BsNode
	{
		public DownloadInterfaceVersion DownloadInterfaceVersion { get; set; }

		protected override bool ValidateDetails()
		{
			Text = "TREP 00: DownloadInterfaceVersion";

		    if (!this.Check(1, 0))
		    {
		        return false;
		    }
			
			DownloadInterfaceVersion = new DownloadInterfaceVersion(this);
			Message = DownloadInterfaceVersion.ToString();

			return true;
		}
	}
}
