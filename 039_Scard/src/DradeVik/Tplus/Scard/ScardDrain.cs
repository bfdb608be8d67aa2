/*
 * Subscribes to the shared ScardHandler on construction and prints each card event's device and
 * status to the console.
 */
using System;

namespace DradeVik.Tplus.Scard
{
	public class ScardDrain
	{
		public ScardDrain()
		{
			ScardHandler.getInstance().ScardEvent += new ScardEventHandler(ScardEventOccured);			
		}

		public void ScardEventOccured(object sender, ScardEventArgs e)
		{
			Console.WriteLine("ScardEvent Device {0}, Status {1}", e.Device, e.Status);
		}
	}
}
