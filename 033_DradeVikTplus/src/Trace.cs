/*
 * Appends timestamped lines to trace.dat in a Trace subfolder of the application base directory,
 * but only when that folder already exists. The first TRACE call runs Init, which clears the old
 * file and attaches a file listener to System.Diagnostics.Trace. Each later line carries the time
 * since the previous call and the caller's file and line.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Trace-Documentation
/// </summary>
class Trace
{

	private static string _traceFolder;
	private static string _traceFile;
	private static bool _enabled;
	private static bool _init = false;
	private static DateTime _lastTime;

	internal Trace()
	{
		Init();
	}

	private static void Init()
	{
		// Trace-Folder
		_traceFolder = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
		_traceFolder.TrimEnd(Path.DirectorySeparatorChar);
		_traceFolder = _traceFolder + Path.DirectorySeparatorChar + "Trace";

		_traceFile = _traceFolder + Path.DirectorySeparatorChar + "trace.dat";
		DirectoryInfo _di = new DirectoryInfo(_traceFolder);
		// Only the folder's existence turns tracing on; Init never creates it.
		_enabled = _di.Exists;

		try
		{
			// Each initialisation starts a fresh log, and failures such as a missing file are
			// ignored.
			File.Delete(_traceFile);
		}
		catch
		{
		}

		_lastTime = DateTime.Now;

		if (_enabled)
		{
			StreamWriter _tw = null;

			try
			{
				_tw = new StreamWriter(_traceFile, true);
			}
			catch
			{
				return;
			}

			TextWriterTraceListener _tl = new TextWriterTraceListener(_tw);

			System.Diagnostics.Trace.Listeners.Add(_tl);
			// AutoFlush pushes every line to the file immediately.
			System.Diagnostics.Trace.AutoFlush = true;
		}

		_init = true;
	}

	internal static void TRACE(int level, string text)
	{
		if (!_init) Init();

		if (!_enabled) return;
		DateTime _now = DateTime.Now;
		TimeSpan _span;
		_span = _now - _lastTime;
		_lastTime = _now;
		string _printTrace = string.Empty;

		// Frame 1 is the method that called TRACE; its file name and line are only filled when
		// debug symbols are available.
		StackFrame frame = new StackFrame(1, true);
		string filename = frame.GetFileName();
		int line = frame.GetFileLineNumber();

		// Ticks are 100 ns, so Ticks / 10 gives microseconds: a 1.5 s gap prints as 1 500 000.
		if (_span.TotalSeconds > 9)
			_printTrace = string.Format("{0:dd:MM.yy HH:mm:ss.fffff} [+{1:  000} sec] TRACE: {2}\t\t{3}:{4}", _now, _span.TotalSeconds, text, filename, line);
		else
			_printTrace = string.Format("{0:dd:MM.yy HH:mm:ss.fffff} [+{1:0 000 000}] TRACE: {2}\t\t{3}:{4}", _now, _span.Ticks / 10, text, filename, line);

		System.Diagnostics.Trace.WriteLine(_printTrace);
	}
} // ** CLASS **

/* EOF */
