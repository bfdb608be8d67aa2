/*
 * Wraps a TachoMessage as event data and raises it through one static event, so subscribers get
 * messages sent from every instance.
 */
using System;
using GaltaFen.DataContract.Message;

namespace TachoPlus.DbUpgrader
{
    public class DbUgraderEvents : EventArgs
    {
        public static event System.EventHandler<DbUgraderEvents> evntMsg;
        public TachoMessage TachoMsg;

        public DbUgraderEvents()
        {

        }
        public DbUgraderEvents(TachoMessage msg)
        {
            this.TachoMsg = msg;
        }

        protected virtual void onChangeEvent(DbUgraderEvents e)
        {
            // With no subscribers the message is dropped silently.
            if (evntMsg != null)
            {
                evntMsg(this, e);
            }
        }

        public void SendEventInfo(TachoMessage tachomsg)
        {
            this.onChangeEvent(new DbUgraderEvents(tachomsg));
        }
    }
}
