using System;
using System.Threading;
using System.Windows.Forms;

using DradeVik.Configuration;
using DradeVik.Tplus.Logger;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// Receives the exceptions the program does not catch (Application.ThreadException for the UI
    /// thread, AppDomain.UnhandledException for other threads), logs them and shows the ErrorBox
    /// for them with the installation's support and report settings. The user ends the box with
    /// Ignore (the program goes on) or with Abort, Send or Print (all Abort): then, with
    /// exitOnAbort, the program is ended with Application.Exit. For an AppDomain exception that
    /// terminates the process the runtime ends it anyway after the box.
    /// </summary>
    public class ExceptionHandler
    {
        private readonly bool _exitOnAbort;
        private readonly Installation _installation;
        private readonly Log _log;

        public ExceptionHandler(bool exitOnAbort, Installation installation)
        {
            _exitOnAbort = exitOnAbort;
            _installation = installation;
            _log = new Log(this);
        }

        public void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            _log.Error("Unhandled exception on the UI thread: " + e.Exception);
            Report(e.Exception);
        }

        public void OnDomainException(object sender, UnhandledExceptionEventArgs e)
        {
            // Code outside C# may throw objects that are no Exception; the box needs one.
            Exception exc = e.ExceptionObject as Exception
                ?? new Exception(Convert.ToString(e.ExceptionObject));
            if (e.IsTerminating)
                _log.Fatal("Unhandled exception, the program ends: " + exc);
            else
                _log.Error("Unhandled exception: " + exc);
            Report(exc);
        }

        private void Report(Exception exc)
        {
            DialogResult result;
            using (ErrorBox box = new ErrorBox(exc, _installation))
            {
                try
                {
                    result = box.ShowDialog();
                }
                catch (ObjectDisposedException) when (box.IsDisposed)
                {
                    // Each button sets the result and disposes the box; Mono's ShowDialog then
                    // fails on the disposed form, .NET returns the result.
                    result = box.DialogResult;
                }
            }
            if (result == DialogResult.Abort && _exitOnAbort)
                Application.Exit();
        }
    }
}
