/*
 * Holds one process-wide handler that passes card events on to subscribers. Notify calls every
 * ScardEvent handler synchronously on the caller's thread. Then, only for status Active, it starts
 * each new-card handler asynchronously with BeginInvoke and does not wait for it.
 */
using System.Runtime.CompilerServices;
using TachoPlus.SmartCardApi;

namespace DradeVik.Tplus.Scard
{
	public delegate void ScardEventHandler(object sender, ScardEventArgs e);


	public delegate void ScardNewCardEventHandler(object sender, ScardEventArgs e);

	
	public class ScardHandler
	{
		private static readonly ScardHandler theOneHandler = new ScardHandler();
		
		private ScardHandler() { }


		public static ScardHandler getInstance()
		{
			return theOneHandler;
		}
		
		
		private ScardEventHandler scardEvent;
		public event ScardEventHandler ScardEvent
		{
			// Add and remove are Synchronized and lock on the instance, so concurrent
			// subscriptions don't overwrite each other's delegate combination.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { scardEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { scardEvent -= value; }
		}
		
		private ScardNewCardEventHandler scardNewCardEvent;
		public event ScardNewCardEventHandler ScardNewCardEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { scardNewCardEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { scardNewCardEvent -= value; }
		}
		
		public void Notify(object sender, ScardEventArgs e)
		{
			if (scardEvent != null) scardEvent(sender, e);
			if (e.Status == ScStatus.Active && scardNewCardEvent != null)
				foreach (ScardNewCardEventHandler h in scardNewCardEvent.GetInvocationList()) h.BeginInvoke(sender, e, null, null);
		}
	}
}
