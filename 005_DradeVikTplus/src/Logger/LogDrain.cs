/*
 * Subscribes to the shared LogHandler when created and prints each entry that passes to the
 * console.
 */
using System;

namespace DradeVik.Tplus.Logger
{
	public class LogDrain
	{
		public LogDrain()
		{
			LogHandler.getInstance().LogEvent += new LogEventHandler(this.LogEventOccured);
		}

		public void LogEventOccured(object sender, LogEventArgs e)
		{
			System.Console.WriteLine(e.LogText + "\n");
		}
	}
}
