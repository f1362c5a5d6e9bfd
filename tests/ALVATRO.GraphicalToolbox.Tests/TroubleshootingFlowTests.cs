/*
 * Drives the troubleshooting contexts through a single report-storing state. FakeStorage records
 * saves or throws a chosen exception, NameLocalization returns each resource name as its text, and
 * EmptyLocator resolves nothing. Because texts come back as their names, asserts can match
 * messages such as StoringReport and ErrorStoringReport directly. The tests cover a successful
 * run, a failed step, a cancelled run, sending stored reports through ReportNotifierContext, and
 * loading a stored object of another report type from isolated storage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using ALVATRO.GraphicalToolbox.Troubleshooting;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation;
using ALVATRO.GraphicalToolbox.Troubleshooting.States;
using ALVATRO.ToolPattern.Localization;
using CommonServiceLocator;
using Xunit;

namespace ALVATRO.GraphicalToolbox.Tests
{
    public class TroubleshootingFlowTests
    {
        [Fact]
        public void A_run_stores_the_report_reports_each_step_and_ends()
        {
            var storage = new FakeStorage();
            var context = new TroubleshootingContext(NewStoreState(storage));
            var begun = new List<StateProgressInfo>();
            var ended = new List<StateProgressInfo>();
            bool finished = false;
            // The handlers collect the progress reported before and after each state, and note the
            // end of the whole run.
            context.BeginHandleState += (s, e) => begun.Add(e.Value);
            context.EndHandleState += (s, e) => ended.Add(e.Value);
            context.EndExecuteContext += (s, e) => finished = true;

            context.Execute();

            // Assert.Single checks that there was exactly one save and returns it, so the saved
            // object must be the context's own report.
            Assert.Same(context.Report, Assert.Single(storage.Saved));
            Assert.Equal("StoringReport", Assert.Single(begun).Message);
            StateProgressInfo end = Assert.Single(ended);
            Assert.Equal(OperationStatus.Success, end.Status);
            // The cast truncates, so any reported progress from 33 up to but not including 34
            // passes.
            Assert.Equal(33, (int)end.Progress);
            Assert.True(context.State.IsFinalState);
            Assert.True(finished);
        }

        [Fact]
        public void A_failed_step_reports_its_error_and_ends_the_run()
        {
            // Every Save call throws this exception, so the storing step fails.
            var storage = new FakeStorage { Failure = new IOException("disk full") };
            var context = new TroubleshootingContext(NewStoreState(storage));
            StateProgressInfo end = null;
            bool finished = false;
            context.EndHandleState += (s, e) => end = e.Value;
            context.EndExecuteContext += (s, e) => finished = true;

            context.Execute();

            Assert.Equal(OperationStatus.Failure, end.Status);
            // The error text holds both the localized error name and the exception's message.
            Assert.Contains("ErrorStoringReport", end.ErrorInfo);
            Assert.Contains("disk full", end.ErrorInfo);
            Assert.True(context.State.IsFinalState);
            Assert.True(finished);
        }

        [Fact]
        public void A_cancelled_run_handles_no_state_and_does_not_signal_its_end()
        {
            var storage = new FakeStorage();
            var context = new TroubleshootingContext(NewStoreState(storage));
            bool finished = false;
            context.EndExecuteContext += (s, e) => finished = true;

            // Cancelling before Execute means no state is handled. Nothing is saved and
            // EndExecuteContext is not raised.
            context.CancelExecute();
            context.Execute();

            Assert.Empty(storage.Saved);
            Assert.False(finished);
        }

        [Fact]
        public void Sending_stored_reports_stops_at_the_first_failure()
        {
            var stored = new FakeStorage();
            stored.Reports.Add(new TroubleshootingReportInfo());
            stored.Reports.Add(new TroubleshootingReportInfo());
            var failing = new FakeStorage { Failure = new IOException("no connection") };
            // Two reports wait in the first storage. They are sent through a store state whose
            // storage always fails.
            var context = new ReportNotifierContext(stored, NewStoreState(failing));

            var error = Assert.Throws<ReportSendException>(() => context.Execute());

            // The storage's IOException reaches the caller as a ReportSendException wrapping a
            // NotifierException whose message carries the original text.
            Assert.IsType<NotifierException>(error.InnerException);
            Assert.Contains("no connection", error.InnerException.Message);
            // One attempt shows the second stored report was never tried after the first failure.
            Assert.Equal(1, failing.Attempts);
        }

        [Fact]
        public void A_stored_file_holding_another_type_is_not_loaded_as_a_report()
        {
            // This is the real isolated storage provider, so the finally block removes the saved
            // object even when the assertion fails.
            var provider = new IsolatedStorageReportProvider();
            var info = provider.Save(new OtherReport { ArchiveName = "other-type.zip" });
            try
            {
                Assert.Throws<LoadReportException>(() => provider.GetReport(info));
            }
            finally
            {
                provider.Remove(info);
            }
        }

        private static StoreReportState NewStoreState(IReportStorageManager storage)
        {
            // Any service lookup the state makes through this locator throws ActivationException.
            return new StoreReportState(new EmptyLocator(), new NameLocalization(), storage);
        }

        /// <summary>
        /// Counts every Save call, including failing ones. When Failure is set it throws before
        /// recording, so Saved holds only successful saves. GetReport ignores its argument, and
        /// Remove affects only Reports.
        /// </summary>
        private class FakeStorage : IReportStorageManager
        {
            public FakeStorage()
            {
                Reports = new ObservableCollection<ITroubleshootingReportInfo>();
                Saved = new List<ITroubleshootingReport>();
            }

            public Exception Failure { get; set; }

            public int Attempts { get; private set; }

            public List<ITroubleshootingReport> Saved { get; private set; }

            public ObservableCollection<ITroubleshootingReportInfo> Reports { get; private set; }

            public ITroubleshootingReportInfo Save(ITroubleshootingReport report)
            {
                Attempts++;
                if (Failure != null)
                {
                    throw Failure;
                }

                Saved.Add(report);
                return new TroubleshootingReportInfo();
            }

            public ITroubleshootingReport GetReport(ITroubleshootingReportInfo reportInfo)
            {
                return new TroubleshootingReport();
            }

            public void Remove(ITroubleshootingReportInfo reportInfo)
            {
                Reports.Remove(reportInfo);
            }
        }

        [Serializable]
        private class OtherReport : ITroubleshootingReport
        {
            public byte[] ArchiveContent { get; set; }

            public string ArchiveName { get; set; }

            public string GatheringReport { get; set; }

            public List<IMailContent> Messages
            {
                get { return null; }
            }
        }

        /// <summary>Gives each text as its resource name.</summary>
        private class NameLocalization : ILocalizationProvider
        {
            public event EventHandler CultureChanged;

            public CultureInfo Culture { get; set; }

            public IEnumerable<CultureInfo> SupportedCultures
            {
                get { return new[] { CultureInfo.InvariantCulture }; }
            }

            public object GetObject(string resourceKey, string name)
            {
                return name;
            }

            public object GetObject(string resourceKey, string name, CultureInfo culture)
            {
                return name;
            }

            public string GetString(string resourceKey, string name)
            {
                return name;
            }

            public string GetString(string resourceKey, string name, CultureInfo culture)
            {
                return name;
            }

            /// <summary>
            /// Only the string and object lookups are supported. The localized-data overloads
            /// throw, so a call to them would fail the test.
            /// </summary>
            public ILocalizedData GetLocalizedData(string resourceKey, string name)
            {
                throw new NotSupportedException();
            }

            public ILocalizedData GetLocalizedData(string resourceKey, Func<string> nameSelector)
            {
                throw new NotSupportedException();
            }

            public ILocalizedData GetLocalizedData(Func<string> resourceKeySelector, Func<string> nameSelector)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Single lookups throw ActivationException, and lookups of all instances return an empty
        /// array.
        /// </summary>
        private class EmptyLocator : ServiceLocatorImplBase
        {
            protected override object DoGetInstance(Type serviceType, string key)
            {
                throw new ActivationException("Nothing is registered.");
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
