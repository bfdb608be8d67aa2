using System;
using System.Runtime.CompilerServices;

namespace DradeVik.Tplus
{
    /// <summary>
    /// Tracks one active progress at a time. Updates and ends from any other instance are ignored.
    /// </summary>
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

        /// <summary>
        /// Drops the active progress without raising an end event, so the next Start can take over.
        /// </summary>
        public void Clear()
        {
            this.currprogress = null;
        }

        public void Start(Progress sender)
        {
            // A Start while another progress is active is ignored, so a nested task does not move
            // the bar.
            if (this.currprogress == null)
            {
                this.currprogress = sender;
                if (progressEvent != null)
                {
                    // Start reports 1, matching the initial current of a new Progress.
                    ProgressEventArgs progressArgs = new ProgressEventArgs(1);
                    progressEvent(sender, progressArgs);
                }
            }
        }
        public void End(Progress sender)
        {
            if (sender == this.currprogress)
            {
                if (progressEvent != null)
                {
                    ProgressEventArgs progressArgs = new ProgressEventArgs(100);
                    progressEvent(sender, progressArgs);
                }
                currprogress = null;
            }
        }
        public void Update(Progress sender, int current)
        {
            if (sender == this.currprogress && progressEvent != null)
            {
                ProgressEventArgs progressArgs = new ProgressEventArgs(current);
                progressEvent(sender, progressArgs);
            }
        }
    }
}
