/*
 * Checks that PerformanceLogger accepts samples on a second thread for a method already sampled on
 * the test thread.
 */
using System;
using System.Threading;
using ALVATRO.ToolPattern.Logging.Performance;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    public class PerformanceLoggerTests
    {
        [Fact]
        public void MethodSampledOnOneThreadIsSampledOnAnotherToo()
        {
            // A GUID method name keeps other tests' samples out of this one.
            string method = Guid.NewGuid().ToString();
            PerformanceLogger.AddSample("module", "Type", method, string.Empty, LoggingPoint.BeforeCall);

            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    PerformanceLogger.AddSample("module", "Type", method, string.Empty, LoggingPoint.BeforeCall);
                    PerformanceLogger.AddSample("module", "Type", method, string.Empty, LoggingPoint.AfterCall);
                }
                catch (Exception ex)
                {
                    // Captured and asserted on the test thread after Join, since an exception
                    // thrown on the worker thread would not be reported as this test's failure.
                    error = ex;
                }
            });
            thread.Start();
            thread.Join();

            Assert.Null(error);
        }
    }
}
