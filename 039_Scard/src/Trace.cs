/*
 * Writes timestamped trace lines through System.Diagnostics.Trace, but only when a Trace folder
 * exists beside the application base directory, which is checked once on first use. The TRACE
 * symbol keeps the conditional Trace.WriteLine calls compiled in. Each line shows the time since
 * the previous entry, the text, a fixed file name and the caller's line number.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.IO;

namespace DradeVik.Tplus.Scard;

class Trace
{
	private static string _traceFolder;
	private static string _traceFile;
	private static bool _enabled;
	private static bool _init = false;

	private static DateTime _lastTime;

	public Trace()
	{
		Init();
	}

	/// <summary>
	/// TraceManager initialisieren
	/// </summary>
	private static void Init()
	{
		_traceFolder = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
		_traceFolder.TrimEnd(Path.DirectorySeparatorChar);
		_traceFolder = _traceFolder + Path.DirectorySeparatorChar + "Trace";

		DirectoryInfo di = new DirectoryInfo(_traceFolder);

		// set trace flag
		_enabled = di.Exists;

		_lastTime = DateTime.Now;

		_init = true;
	}

	/// <summary>
	/// Trace-Eintrag schreiben
	/// </summary>
	/// <param name="level">Trace-Level</param>
	/// <param name="text">Text</param>
	public static void TRACE(int level, string text)
	{
		if (!_init)
			Init();

		if (!_enabled)
			return;

		DateTime actTime = DateTime.Now;

		TimeSpan diff = actTime - _lastTime;
		_lastTime = actTime;

		string dateTime = string.Empty;
		
		// Frame 1 is the caller of TRACE; its line number is 0 when no symbol file is available.
		StackFrame sf = new StackFrame(1, true);
		string file = "SCard.dll";
		int line = sf.GetFileLineNumber();
		// Gaps over 9 seconds print in seconds; shorter ones print Ticks/10, which is microseconds
		// since a tick is 100 ns, so 2.5 ms prints as 0 002 500.
		if(diff.TotalSeconds>9)
		{
			dateTime = string.Format("{0:dd:MM.yy HH:mm:ss.fffff} [+{1:  000} sec] TRACE: {2}\t\t{3}:{4}", actTime, diff.TotalSeconds, text, file, line);
		}
		else
		{		
			dateTime = string.Format("{0:dd:MM.yy HH:mm:ss.fffff} [+{1:0 000 000}] TRACE: {2}\t\t{3}:{4}", actTime, diff.Ticks/10, text, file, line);						
		}	

		System.Diagnostics.Trace.WriteLine(dateTime);
	}
}
