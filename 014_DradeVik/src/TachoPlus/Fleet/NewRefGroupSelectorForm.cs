using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Org;
using Credential = TachoPlus.SharedControls.Credential;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The selector of the group new downloads (references) go to; the archive view shows that
	/// group's name beside its selector button.
	/// </summary>
	public class NewRefGroupSelectorForm : Form
	{
		/// <summary>
		/// The name of the logged-in user's group for new records (Credential.NewGroup), empty when
		/// the database has no such group.
		/// </summary>
		public static string InitNewRefGroup()
		{
			Group group = new DataStoreService(CustomConfig.DefaultDbConnectionString).RetrieveGroupByPKSync(Credential.NewGroup);
			return group == null ? string.Empty : group.Name;
		}
	}
}
