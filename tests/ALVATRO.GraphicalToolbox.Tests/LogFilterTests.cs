/*
 * Feeds log records through a fake logging service into the log console's interceptor and checks
 * its filtering. A filter pattern is a regular expression matched without implicit anchoring.
 * Every pattern that is set must match, and patterns left null impose no condition. With no filter
 * every record passes. Once disposed, the interceptor forwards nothing raised afterwards.
 */
using System;
using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.LogConsole;
using ALVATRO.GraphicalToolbox.LogConsole.Settings;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;
using ALVATRO.ToolPattern.Logging.Service;
using Xunit;

namespace ALVATRO.GraphicalToolbox.Tests
{
    public class LogFilterTests
    {
        [Fact]
        public void Only_records_that_match_the_filter_reach_the_console()
        {
            var service = new FakeLoggingService();
            var received = new List<ILogRecord>();
            // The using block disposes the interceptor before the assertion, after both records
            // were raised.
            using (var interceptor = new LoggingInterceptor(service))
            {
                // The anchors make the level match only "Error" or "Fatal" exactly, so the
                // Information record is dropped.
                interceptor.Initialize(new Filter { LevelPattern = "^(Error|Fatal)$" });
                interceptor.LogEvent += (s, e) => received.Add(e.LogRecord);

                service.Raise(new LogRecord { Level = LogLevel.Information, Message = "started" });
                service.Raise(new LogRecord { Level = LogLevel.Error, Message = "failed" });
            }

            Assert.Equal(new[] { "failed" }, received.ConvertAll(r => r.Message));
        }

        [Fact]
        public void A_record_must_match_every_pattern_set_and_patterns_are_unanchored()
        {
            var interceptor = new LoggingInterceptor(new FakeLoggingService());
            // "Data" is unanchored and so matches "DataAccess". "^SRV" requires the machine name
            // to start with SRV. The first record passes both patterns. The second fails on
            // machine name, and the third fails on category.
            interceptor.Initialize(new Filter { CategoryPattern = "Data", MachineNamePattern = "^SRV" });

            Assert.True(interceptor.IsLogRecordMatch(Record("DataAccess", "SRV01")));
            Assert.False(interceptor.IsLogRecordMatch(Record("DataAccess", "PC01")));
            Assert.False(interceptor.IsLogRecordMatch(Record("Security", "SRV01")));
        }

        [Fact]
        public void Without_a_filter_every_record_passes()
        {
            var interceptor = new LoggingInterceptor(new FakeLoggingService());
            // Initialized without a filter, the interceptor is expected to let every record
            // through.
            interceptor.Initialize();

            Assert.True(interceptor.IsLogRecordMatch(Record("Anything", "PC01")));
        }

        [Fact]
        public void A_disposed_interceptor_passes_nothing_on()
        {
            var service = new FakeLoggingService();
            var interceptor = new LoggingInterceptor(service);
            int received = 0;
            interceptor.Initialize();
            interceptor.LogEvent += (s, e) => received++;

            // Disposing after subscribing must stop forwarding, so the count stays 0 though the
            // service still raises.
            interceptor.Dispose();
            service.Raise(new LogRecord { Level = LogLevel.Error });

            Assert.Equal(0, received);
        }

        private static LogRecord Record(string category, string machineName)
        {
            // The level is fixed at Warning, and the facts that call this set no level pattern.
            return new LogRecord { Category = category, Level = LogLevel.Warning, Context = new LogContext { MachineName = machineName } };
        }

        /// <summary>
        /// Each pattern stays null unless a fact sets it.
        /// </summary>
        private class Filter : ILogRecordFilter
        {
            public string ActivityIdPattern { get; set; }
            public string CategoryPattern { get; set; }
            public string LevelPattern { get; set; }
            public string DomainNamePattern { get; set; }
            public string MachineNamePattern { get; set; }
            public string ProcessNamePattern { get; set; }
            public string UserNamePattern { get; set; }
            public string UserDomainNamePattern { get; set; }
            public string EventIdPattern { get; set; }
        }

        private class FakeLoggingService : ILoggingService
        {
            public event EventHandler<LogEventArgs> LogEvent;

            public void Raise(ILogRecord record)
            {
                // Copied to a local first, so an unsubscription between the check and the call
                // cannot leave a null delegate.
                var handler = LogEvent;
                if (handler != null)
                {
                    handler(this, new LogEventArgs(record));
                }
            }

            public void Write(ILogRecord record)
            {
                // Written records take the same path as raised ones.
                Raise(record);
            }

            public bool IsEnabledFor(LogLevel level, string category)
            {
                // Reports every level and category as enabled.
                return true;
            }

            public void SetDefaultLevel(LogLevel level)
            {
            }
        }
    }
}
