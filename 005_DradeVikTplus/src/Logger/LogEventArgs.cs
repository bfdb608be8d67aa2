/*
 * Carries one log entry's level and message to LogEvent subscribers.
 */
using System;

namespace DradeVik.Tplus.Logger
{
    public class LogEventArgs : EventArgs
	{
		private readonly LevelTypes level;
		private readonly string message;
		
		public LogEventArgs(LevelTypes level, string message) 
		{
			this.level = level;
			this.message = message;
		}
		
		public string Message
		{
			get { return message; }
		}
		
		public LevelTypes Level
		{
			get { return level; }
		}
		
		/// <summary>
		/// Built on each read, with the time taken when read and not when logged: a newline, then "
		/// *** &lt;yyyy-MM-dd HH:mm:ss&gt; Error *** disk full".
		/// </summary>
		public string LogText
		{
			get { return string.Format(Environment.NewLine + " *** {0} {1} *** {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), level, message); }
		}
	}
}
