using System;
using System.Windows.Forms;

using TachoPlus.SmartCardApi;

namespace DradeVik.Tplus.Scard
{
	/// <summary>
	/// Hidden window that receives the reader DLL's card events. Once its handle exists it is
	/// registered with the DLL for message WM_SC_CARD; each such message carries the device number
	/// in wParam and the ScStatus in lParam and is passed on through ScardHandler.
	/// </summary>
	public class StatusForm : Form
	{
		const int WM_SC_CARD = 0x401;

		private readonly ScardServer server;

		public StatusForm(ScardServer server)
		{
			this.server = server;
			ShowInTaskbar = false;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			Size = new System.Drawing.Size(1, 1);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			server.RegisterWnd(Handle, WM_SC_CARD);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			server.ReleaseWnd(Handle);
			base.OnHandleDestroyed(e);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_SC_CARD)
			{
				int device = (int)(long)m.WParam;
				ScStatus status = (ScStatus)(int)(long)m.LParam;
				ScardHandler.getInstance().Notify(server, new ScardEventArgs(server, device, status));
				return;
			}
			base.WndProc(ref m);
		}
	}
}
