/*
 * Appends each log entry that passes the filter to a file per day. Constructing the saver
 * subscribes it to the shared LogHandler and sets the global ShowLevel, which defaults to Error.
 * That threshold also limits what the console drain and the viewer receive.
 */
using System;
using System.IO;

namespace DradeVik.Tplus.Logger
{
	public class LogFileSaver
	{
        private DelegateUpdateLog delegateUpdateLog;
        private LogHandler _logHandler;
        private string _path = "";
		public LogFileSaver(string path): this (path, LevelTypes.Error)
		{

		}
		public LogFileSaver(string path, LevelTypes storeLevel)
		{
            // A null path is treated as an empty prefix, so files land in the working directory.
            if (path != null)
                _path = path;
            delegateUpdateLog = new DelegateUpdateLog(this.UpdateLog);
            _logHandler = LogHandler.getInstance();
			_logHandler.LogEvent += new LogEventHandler(this.LogEventOccured);
			_logHandler.ShowLevel = storeLevel;
		}

        private void LogEventOccured(object sender, LogEventArgs e)
		{
            UpdateLog(e.LogText);
		}
		private delegate void DelegateUpdateLog(string text);
		
		private void UpdateLog(string msg)
		{
            // _path is a prefix, not a folder: "logs/" gives logs/<yyyyMMdd>.log, while "logs"
            // gives logs<yyyyMMdd>.log.
            string cPath = _path + DateTime.Today.ToString("yyyyMMdd") + ".log";
            // The file is opened, appended to and closed for every entry, so no handle stays open
            // between entries.
            StreamWriter writer = File.AppendText(cPath);
            writer.Write(msg);
            writer.Close();          
		}
		
	}
}
