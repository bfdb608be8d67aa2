/*
 * Each Log is a front end to the shared LogHandler that stamps every entry with one sender object,
 * which is null when the parameterless constructor is used. The per-level methods all funnel into
 * Write, which formats the message and hands it on. The handler then applies the level filter and
 * does the delivery.
 */
using System;

namespace DradeVik.Tplus.Logger
{
	public class Log
	{
		private object sender;
		/// <summary>
		/// Taken from the singleton, so every Log instance feeds the same handler and threshold.
		/// </summary>
		private LogHandler loghandler = LogHandler.getInstance();

		
		// For static code with no instance to name (MainApp's start): entries carry no sender.
		public Log()
		{
		}

		public Log(object sender)
		{
			this.sender = sender;
		}

		public void Write(LevelTypes level, string message, params object[] args)
		{
			// With no args the message goes out unformatted, so stray braces in it are harmless;
			// with args, String.Format fills {0}, {1} and so on, e.g. ("{0} of {1}", 3, 7) gives
			// "3 of 7".
			if(args.Length == 0)
			{
				loghandler.Write(sender, level, message);
			}
			else
			{
				loghandler.Write(sender, level, String.Format(message, args));
			}
		}

		public void Report(string message, params object[] args)
		{
			Write(LevelTypes.Report, message, args);
		}

		public void Fatal(string message, params object[] args)
		{
			Write(LevelTypes.Fatal, message, args);
		}
		
		public void Error(string message, params object[] args)
		{
			Write(LevelTypes.Error, message, args);
		}

		public void Warning(string message, params object[] args)
		{
			Write(LevelTypes.Warning, message, args);
		}

		public void Info(string message, params object[] args)
		{
			Write(LevelTypes.Info, message, args);
		}
			
		public void Info2(string message, params object[] args)
		{
			Write(LevelTypes.Info2, message, args);
		}

		public void Debug(string message, params object[] args)
		{
			Write(LevelTypes.Debug, message, args);
		}

		public void Debug2(string message, params object[] args)
		{
			Write(LevelTypes.Debug2, message, args);
		}

		public void Debug3(string message, params object[] args)
		{
			Write(LevelTypes.Debug3, message, args);
		}
	}
}
