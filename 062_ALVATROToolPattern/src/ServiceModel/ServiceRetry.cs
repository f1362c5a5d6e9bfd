using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;

namespace ALVATRO.ToolPattern.ServiceModel
{
    /// <summary>
    /// Service Helper Class used to retry operation
    /// </summary>
    public static class ServiceRetry
    {
        // Specify how many retries are attempted. Adjust as required.
        private const int RetryCount = 3;

        // Specify how to wait between retries. Adjust as required.
        private const int RetryInterval = 100; // milliseconds

        /// <summary>
        /// Execute an action using a retry helper class.
        /// <remarks>Retry is only done in case of a TimeOutException or the equivalent in case of IIS Hosting and CommunicationException</remarks>
        /// <example>
        /// <code>
        /// using (var session = SessionContext.Current.OpenSession())
        /// {
        ///     var client = new SessionClient(session.Id, channelFactory);
        ///     ServiceRetry.Execute(
        ///       () => client.CheckSession(),
        ///       3,
        ///       500,
        ///       errors => { throw new AggregateException(errors); });
        /// }
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="action">Action to execute</param>
        /// <param name="retryCount">Number of retries</param>
        /// <param name="retryInterval">Interval between retries in ms</param>
        /// <param name="errorHandler">Error delegate to call when the retry limit is exceeded</param>
        /// <typeparam name="T">Return value of the function being called</typeparam>
        /// <returns>Return value of the function being called</returns>
        [DebuggerStepThrough]
        public static T Execute<T>(Func<T> action, int retryCount = RetryCount, int retryInterval = RetryInterval, Action<List<Exception>> errorHandler = null)
        {
             // Collects every transient failure so the error handler or the AggregateException
             // receives all attempts, not just the last one.
             var exceptions = new List<Exception>();
            
            // If retryCount is zero or negative, the action never runs and an empty exception list
            // is reported.
            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                     // Attempt operation up to retryCount number of times.
                    return action();
                }
                catch (CommunicationException ex)
                {
                    // Only CommunicationException and TimeoutException are retried. Any other
                    // exception leaves at once without a retry or a call to the handler.
                    exceptions.Add(ex);
                }
                catch (TimeoutException ex)
                {
                    // TimeoutException does not derive from CommunicationException, so it needs
                    // its own catch.
                    exceptions.Add(ex);
                }

                 // Wait between retries.
                Thread.Sleep(retryInterval);
            }

            // The sleep also runs after the final attempt. With the defaults, a total failure
            // waits 3 × 100 = 300 ms before reaching this point.
            if( errorHandler != null)
            {
                // The operation failed repeatedly.
                // Call external error handling code to handle the collected exceptions.
                errorHandler(exceptions);
            }
            else
            {
                // With no handler, the caller always gets an exception after the last failed
                // attempt.
                throw new AggregateException(exceptions);
            }

            // Reached only when the error handler returns without throwing. The caller then gets
            // default(T), which is null for reference types.
            return default(T);
        }

        /// <summary>
        /// Execute an action using a retry helper class
        /// <remarks>Retry is only done in case of a TimeOutException or the equivalent in case of IIS Hosting</remarks>
        /// <example>
        /// <code>
        /// using (var session = SessionContext.Current.OpenSession())
        /// {
        ///     var client = new SessionClient(session.Id, channelFactory);
        ///     ServiceRetry.Execute(
        ///       () => client.CheckSession(),
        ///       3,
        ///       500,
        ///       errors => { throw new AggregateException(errors); });
        /// }
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="action">Action to execute</param>
        /// <param name="retryCount">Number of retries</param>
        /// <param name="retryInterval">Interval between retries in ms</param>
        /// <param name="errorHandler">Error delegate to call when the retry limit is exceeded</param>
        [DebuggerStepThrough]
        public static void Execute(Action action, int retryCount = RetryCount, int retryInterval = RetryInterval, Action<List<Exception>> errorHandler = null)
        {
            // The action is wrapped as a function returning null, so both overloads share one
            // retry path and the same error rules.
            Execute<object> (()=> {  action(); return null;}, retryCount, retryInterval, errorHandler);
        }
    }
}
