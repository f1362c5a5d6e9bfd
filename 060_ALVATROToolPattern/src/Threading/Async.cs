using System;
using System.Reflection;
using System.Threading;

namespace ALVATRO.ToolPattern.Threading
{
    /// <summary>
    /// Helpers for the Begin/End pattern: wrapping an asynchronous call in a result of one's own, and queueing
    /// a delegate on the thread pool.
    /// </summary>
    public static class Async
    {
        /// <summary>
        /// Starts <paramref name="begin"/> and returns a result that completes once <paramref name="end"/> has
        /// ended the inner call; <paramref name="callback"/> then receives that result.
        /// </summary>
        public static IAsyncResult BeginWrap(AsyncBegin begin, AsyncEnd end, AsyncCallback callback, object state)
        {
            Requires.NotNull(begin, "begin");
            Requires.NotNull(end, "end");

            var wrapper = new AsyncResult<object>(callback, state);
            begin(inner =>
            {
                try
                {
                    end(inner);
                }
                catch (Exception exception)
                {
                    wrapper.Complete(exception);
                    return;
                }

                wrapper.Complete((object)null);
            }, null);

            return wrapper;
        }

        /// <summary>
        /// Waits for a result of <see cref="BeginWrap"/> and throws the exception the inner call ended with.
        /// </summary>
        public static void EndWrap(IAsyncResult result)
        {
            Requires.NotNull(result, "result");
            AsyncResult<object>.End(result);
        }

        /// <summary>
        /// Runs <paramref name="method"/> with <paramref name="args"/> on a thread-pool thread.
        /// </summary>
        public static IAsyncResult BeginQueue(Delegate method, AsyncCallback callback, object state, params object[] args)
        {
            Requires.NotNull(method, "method");

            var result = new AsyncResult<object>(callback, state);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                object value;
                try
                {
                    value = method.DynamicInvoke(args);
                }
                catch (TargetInvocationException exception)
                {
                    result.Complete(exception.InnerException ?? exception);
                    return;
                }
                catch (Exception exception)
                {
                    result.Complete(exception);
                    return;
                }

                result.Complete(value);
            });

            return result;
        }

        /// <summary>
        /// Waits for a result of <see cref="BeginQueue"/> and throws the exception the method ended with.
        /// </summary>
        public static void EndQueue(IAsyncResult result)
        {
            Requires.NotNull(result, "result");
            AsyncResult<object>.End(result);
        }
    }
}
