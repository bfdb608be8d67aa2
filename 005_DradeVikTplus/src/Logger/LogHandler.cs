/*
 * A single process-wide hub for log entries. Log objects call Write, which checks the level
 * against ShowLevel and then raises LogEvent. Every subscriber receives the event synchronously on
 * the caller's thread. ShowLevel is one shared threshold, so any code that sets it changes the
 * filtering for all subscribers.
 */
using System.Runtime.CompilerServices;

namespace DradeVik.Tplus.Logger
{
    public class LogHandler
	{
        private static readonly LogHandler theOneHandler = new LogHandler();

		private LogEventHandler logEvent;

        private LevelTypes showLevel = LevelTypes.Info;

        private LogHandler()
		{
		}

        public static LogHandler getInstance()
		{
            return theOneHandler;
		}

        public LevelTypes ShowLevel
        {
            get { return showLevel; }
            set { showLevel = value; }
        }

        public event LogEventHandler LogEvent
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                logEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                logEvent -= value;
            }
        }

        public void Write(object sender, LevelTypes level, string message)
		{
            // The local copy cannot turn null if another thread unsubscribes between the check and
            // the call.
            LogEventHandler handler = logEvent;
            // Lower enum values are more severe: with the default Info, Report through Info pass
            // and Info2 and the Debug levels are dropped. With no subscribers, nothing is built.
            if (handler != null && level <= showLevel)
			{
                LogEventArgs logArgs = new LogEventArgs(level, message);
                handler(sender, logArgs);				
			}
		}
    }
}
