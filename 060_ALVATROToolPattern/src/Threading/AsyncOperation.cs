using System;
using System.ComponentModel;
using System.Threading;

namespace ALVATRO.ToolPattern.Threading
{
    /// <summary>
    /// Runs a function on a thread-pool thread and reports its end, with its result or its error,
    /// on the synchronization context of the thread that started it (the UI thread for a screen).
    /// </summary>
    /// <typeparam name="T">The type of the function's result.</typeparam>
    public class AsyncOperation<T>
    {
        private readonly EventHandler<AsyncOperationCompletedEventArgs<T>> completed;

        public AsyncOperation(EventHandler<AsyncOperationCompletedEventArgs<T>> completed)
        {
            Requires.NotNull(completed, "completed");

            this.completed = completed;
        }

        /// <summary>
        /// Starts <paramref name="function"/>; <paramref name="state"/> is handed back as the
        /// completion's user state.
        /// </summary>
        public void Start(object state, Func<T> function)
        {
            Requires.NotNull(function, "function");

            System.ComponentModel.AsyncOperation operation = AsyncOperationManager.CreateOperation(state);
            ThreadPool.QueueUserWorkItem(delegate
            {
                T result = default(T);
                Exception error = null;
                try
                {
                    result = function();
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                var args = new AsyncOperationCompletedEventArgs<T>(result, error, state);
                operation.PostOperationCompleted(delegate { completed(this, args); }, null);
            });
        }
    }

    /// <summary>
    /// The end of an <see cref="AsyncOperation{T}"/>: its result, or the error it threw.
    /// </summary>
    public class AsyncOperationCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly T result;

        public AsyncOperationCompletedEventArgs(T result, Exception error, object userState)
            : base(error, false, userState)
        {
            this.result = result;
        }

        /// <summary>
        /// Gets the function's result; throws the function's error if it failed.
        /// </summary>
        public T Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }
}
