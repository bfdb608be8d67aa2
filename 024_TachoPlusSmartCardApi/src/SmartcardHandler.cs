/*
 * Single process-wide hub that SmartcardServer calls to fan out card events. Every event goes
 * synchronously to ScardEvent, and Active events also start ScardNewCardEvent on a thread-pool
 * thread.
 */
namespace TachoPlus.SmartCardApi
{
   public delegate void SmartcardEventHandler(object sender, SmartcardEventArgs e);

   public delegate void SmartcardNewCardEventHandler(object sender, SmartcardEventArgs e);

   public class SmartcardHandler
   {
      static readonly SmartcardHandler theOneHandler = new SmartcardHandler();

      private SmartcardHandler() { }

      public static SmartcardHandler getInstance()
      {
         return theOneHandler;
      }

      public event SmartcardEventHandler ScardEvent;

      public event SmartcardNewCardEventHandler ScardNewCardEvent;

      internal void Notify(object sender, SmartcardEventArgs e)
      {
         if (ScardEvent != null)
            ScardEvent(sender, e);
         // Delegate BeginInvoke is called once per subscriber on ScardNewCardEvent, and the caller
         // does not wait for them to finish.
         if (e.Status == ScStatus.Active && ScardNewCardEvent != null)
            foreach (SmartcardNewCardEventHandler h in ScardNewCardEvent.GetInvocationList())
               h.BeginInvoke(sender, e, null, null);
      }
   }
}
