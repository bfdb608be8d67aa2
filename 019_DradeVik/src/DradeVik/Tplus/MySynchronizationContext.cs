/*
 * Synchronization context that forwards every operation to a WindowsFormsSynchronizationContext
 * created in its constructor. Post and Send therefore run callbacks on the thread that created
 * that inner context, so this must be constructed on the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DradeVik.Tplus
{
    class MySynchronizationContext : SynchronizationContext
    {
        SynchronizationContext context;

        public MySynchronizationContext() : base()
        {
            context = new WindowsFormsSynchronizationContext();
        }

        public override System.Threading.SynchronizationContext CreateCopy()
        {
            // Returns the inner context's copy, so the copy is not a MySynchronizationContext.
            return context.CreateCopy();
        }

        /// <summary>
        /// Equality and hash code are those of the inner context, not of this wrapper.
        /// </summary>
        public override bool Equals(object obj)
        {
            return context.Equals(obj);
        }

        public override int GetHashCode()
        {
            return context.GetHashCode();
        }

        public override void OperationCompleted()
        {
            context.OperationCompleted();
        }

        public override void OperationStarted()
        {
            context.OperationStarted();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            context.Post(d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            context.Send(d, state);
        }

        public override string ToString()
        {
            return "Wrapped";
        }

        public override int Wait(IntPtr[] waitHandles, bool waitAll, int millisecondsTimeout)
        {
            return context.Wait(waitHandles, waitAll, millisecondsTimeout);
        }
    }
}
