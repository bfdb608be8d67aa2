/*
 * A process-wide hub that forwards the progress of one Progress at a time to ProgressEvent
 * subscribers. Start claims the slot only when it is empty. Any Progress created while the slot is
 * taken is then ignored by Start, Update and End. End from the owner frees the slot, and so does
 * Clear. Events run synchronously on the caller's thread.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DradeVik.Tplus
{
    public class ProgressHandler
    {
        private static readonly ProgressHandler theOneHandler = new ProgressHandler();
        private Progress currprogress;

        private ProgressEventHandler progressEvent;
        private ProgressHandler()
        {
        }

        public static ProgressHandler getInstance()
        {
            return theOneHandler;
        }

        public event ProgressEventHandler ProgressEvent
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                progressEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                progressEvent -= value;
            }
        }

        public void Clear()
        {
            this.currprogress = null;
        }

        public void Start(Progress sender)
        {
            // Atomic claim: if two threads start at once, only one takes the empty slot, and the
            // other gets no events at all.
            if (Interlocked.CompareExchange(ref this.currprogress, sender, null) == null)
            {
                // The local copy cannot turn null if another thread unsubscribes after the check.
                ProgressEventHandler handler = progressEvent;
                if (handler != null)
                {
                    ProgressEventArgs progressArgs = new ProgressEventArgs(1);
                    handler(sender, progressArgs);
                }
            }
        }
        public void End(Progress sender)
        {
            // Only the owner reports 100 and frees the slot; an End from an ignored Progress
            // changes nothing.
            if (sender == this.currprogress)
            {
                ProgressEventHandler handler = progressEvent;
                if (handler != null)
                {
                    ProgressEventArgs progressArgs = new ProgressEventArgs(100);
                    handler(sender, progressArgs);
                }
                currprogress = null;
            }
        }
        public void Update(Progress sender, int current)
        {
            ProgressEventHandler handler = progressEvent;
            // Updates from any Progress other than the current one are silently dropped.
            if (sender == this.currprogress && handler != null)
            {
                ProgressEventArgs progressArgs = new ProgressEventArgs(current);
                handler(sender, progressArgs);
            }
        }
    }
}
