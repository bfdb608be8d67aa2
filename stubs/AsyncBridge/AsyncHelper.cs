// Stand-in for the AsyncBridge library (AsyncBridge.AsyncHelper, not served as a package here): runs an
// async call to completion for a synchronous caller. Only the members the callers use: AsyncHelper.Wait,
// AsyncBridge.Run(task[, callback]) and Dispose. Compiled into the main assembly (see 033's part.props).
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AsyncBridge
{
    public static class AsyncHelper
    {
        /// <summary>A new bridge; dispose it when the awaited calls are done.</summary>
        public static AsyncBridge Wait => new AsyncBridge();

        public sealed class AsyncBridge : IDisposable
        {
            private readonly SynchronizationContext _oldContext;

            internal AsyncBridge()
            {
                // Continuations of the tasks started inside the bridge run on the thread pool, so that
                // blocking on them here cannot wait for the (blocked) calling thread.
                _oldContext = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }

            /// <summary>Waits for the task; its exception is thrown here. Then calls the callback.</summary>
            public void Run(Task task, Action<Task> callback = null)
            {
                task.GetAwaiter().GetResult();
                callback?.Invoke(task);
            }

            /// <summary>Waits for the task and hands its result to the callback.</summary>
            public void Run<T>(Task<T> task, Action<T> callback = null)
            {
                T result = task.GetAwaiter().GetResult();
                callback?.Invoke(result);
            }

            public void Dispose()
            {
                SynchronizationContext.SetSynchronizationContext(_oldContext);
            }
        }
    }
}
