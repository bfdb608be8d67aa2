using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using DradeVik.Windows.Forms;
using TachoPlus.Properties;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The shell members the archive view and the start menu call, written from their calls: the archive view as an
	/// MDI child (once; the menu's infringement report opens it as the infringement overview), the analysis and
	/// correction of a card (019's FormPersonal2), the master data
	/// (the user manager, the one view in the tree that keeps users and their groups), the tool bar handler of the
	/// view shown, the analogue chart program TachoChart and the one scan dialog the views share.
	/// </summary>
	public partial class StartupForm
	{
		private static ScanForm _scanDialog;
		private static Process _tachoChart;
		private ArchiveView _archiveView;
		private Form _analyseView;

		/// <summary>
		/// The tool bar handler of the view that is shown; each view sets it when it becomes visible.
		/// </summary>
		public ToolBarButtonClickEventHandler ToolBarButtonClickEventHandler;

		/// <summary>
		/// Shows the archive view, created on the first call; asInfriOverview opens the days as the infringement overview.
		/// </summary>
		public void ShowViewArchiver(bool asInfriOverview)
		{
			if (_archiveView == null || _archiveView.IsDisposed)
			{
				_archiveView = new ArchiveView();
				_archiveView.MdiParent = this;
			}
			_archiveView.asInfriOverview = asInfriOverview;
			_archiveView.Show();
			_archiveView.Activate();
		}

		/// <summary>
		/// Shows the analysis and correction of one driver card ("Analyse und Korrektur"): 019's FormPersonal2, the newer
		/// copy of 014's FormPersonal, as an MDI child, created on the first call.
		/// </summary>
		public void ShowViewAnalyser()
		{
			if (_analyseView == null || _analyseView.IsDisposed)
			{
				_analyseView = new TachoPlus.Personal.FormPersonal2();
				_analyseView.MdiParent = this;
			}
			_analyseView.Show();
			_analyseView.Activate();
		}

		/// <summary>
		/// Opens the master data: the users, their rights and groups.
		/// </summary>
		public void ShowGroups()
		{
			using (UserManager userManager = new UserManager())
			{
				userManager.ShowDialog(this);
			}
		}

		/// <summary>
		/// The scan dialog the views read files and cards with; one for all, created on the first call.
		/// </summary>
		public static ScanForm GetScanDialog()
		{
			if (_scanDialog == null || _scanDialog.IsDisposed)
				_scanDialog = new ScanForm();
			return _scanDialog;
		}

		/// <summary>
		/// Starts the analogue chart program (TachoChart\TachoChart.exe in the start folder, beside DumpDBox) unless it
		/// runs; restart ends a running one first.
		/// </summary>
		public static void StartTachoChart(bool restart)
		{
			if (_tachoChart != null && !_tachoChart.HasExited)
			{
				if (!restart)
					return;
				_tachoChart.Kill();
			}
			string path = Path.Combine(Path.Combine(FleetProperties.StartupDir.FullName, "TachoChart"), "TachoChart.exe");
			if (!File.Exists(path))
				return;
			_tachoChart = Process.Start(path);
		}

		/// <summary>
		/// Ends the analogue chart program if it was started and still runs (the menu's close does this).
		/// </summary>
		public void KillTachoChart()
		{
			if (_tachoChart != null && !_tachoChart.HasExited)
				_tachoChart.Kill();
			_tachoChart = null;
		}
	}
}
