using System;
using System.Threading;

namespace ALVATRO.ToolPattern.Threading
{
    /// <summary>
    /// The state of an asynchronous call that ends with a <typeparamref name="T"/> or an exception:
    /// completed once, it signals its wait handle and calls the callback; <see cref="End"/> waits for
    /// it and returns the value or throws the exception.
    /// </summary>
    public class AsyncResult<T> : IAsyncResult
    {
        private readonly object syncLock = new object();
        private readonly AsyncCallback callback;
        private ManualResetEvent waitHandle;
        private bool isCompleted;
        private T result;
        private Exception exception;

        public AsyncResult(AsyncCallback callback, object state)
        {
            this.callback = callback;
            this.AsyncState = state;
        }

        public object AsyncState { get; private set; }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get
            {
                lock (syncLock)
                {
                    return isCompleted;
                }
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                lock (syncLock)
                {
                    return waitHandle ?? (waitHandle = new ManualResetEvent(isCompleted));
                }
            }
        }

        public void Complete(T value)
        {
            Complete(value, null);
        }

        public void Complete(Exception error)
        {
            Complete(default(T), error);
        }

        /// <summary>
        /// Waits for <paramref name="asyncResult"/> to complete and returns its value, or throws the
        /// exception it completed with.
        /// </summary>
        public static T End(IAsyncResult asyncResult)
        {
            AsyncResult<T> self = (AsyncResult<T>)asyncResult;
            if (!self.IsCompleted)
            {
                self.AsyncWaitHandle.WaitOne();
            }

            if (self.exception != null)
            {
                throw self.exception;
            }

            return self.result;
        }

        private void Complete(T value, Exception error)
        {
            lock (syncLock)
            {
                result = value;
                exception = error;
                isCompleted = true;
                if (waitHandle != null)
                {
                    waitHandle.Set();
                }
            }

            if (callback != null)
            {
                callback(this);
            }
        }
    }
}
