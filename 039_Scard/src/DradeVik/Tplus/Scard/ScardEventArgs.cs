/*
 * Carries the server, device number and card status of one card event.
 */
using System;
using TachoPlus.SmartCardApi;

namespace DradeVik.Tplus.Scard
{
	public class ScardEventArgs : EventArgs
	{
		private readonly ScardServer server;
		private readonly int device;
		private readonly ScStatus status;

		public ScardEventArgs(ScardServer server, int device, ScStatus status)
		{
			this.server = server;
			this.device = device;
			this.status = status;
		}


		/// <summary>
		/// Returns null for statuses ordered after Locked; the device is shown modulo 255, so
		/// device 256 prints as 1.
		/// </summary>
		public string CardStatusText()
		{
			if (status > ScStatus.Locked) 
				return null;

			return string.Format("Status (Device {0}): {1}", device % 255, status);
		}
		

		public ScardServer Server
		{
			get { return server; }
		}


		public int Device
		{
			get { return device; }
		}


		public ScStatus Status
		{
			get { return status; }
		}
	}
}
