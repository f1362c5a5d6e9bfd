using System;
using System.IO;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.WorkItems;
using JaldaVex.Business;
using JaldaVex.Sample.FeedbackZone;
using JaldaVex.Sample.FeedbackZone.Presentation;
using Microsoft.Practices.Unity;
using Xunit;

namespace JaldaVex.Tests
{
    /// <summary>
    /// The feedback zone as the sample module configures it: what the PSx Builder root controllers publish on
    /// "SendToError" reaches the error buffer, its count and categories. (The error list's model, 035
    /// ErrorModelView, holds WPF images and cannot be loaded under Mono.)
    /// </summary>
    public class FeedbackZoneTests
    {
        /// <summary>Publishes on "SendToError" the way 022 and 032's root controllers do.</summary>
        private class TracePublisher
        {
            public event EventHandler _sendToFeedBackZone;

            public void Send(string category, string message)
            {
                _sendToFeedBackZone(this, new FeedbackEventArgs(category, FeedbackHelper.BuildTrace(category, message)));
            }

            public void ClearAll()
            {
                _sendToFeedBackZone(this, new FeedbackEventArgs(FeedbackCommand.CLEAR, FeedbackEventArgs.ClearAllToken));
            }
        }

        private readonly IEventBroker broker = new EventBroker();
        private readonly TracePublisher publisher = new TracePublisher();
        private readonly WorkItem workItem;

        public FeedbackZoneTests()
        {
            var container = TestContainer.Create();
            container.RegisterInstance<IEventBroker>(broker);
            workItem = WorkItem.CreateRoot(container, Path.GetTempPath(), new FeedbackZoneWorkItemConfigurator());
            broker.RegisterPublisher("SendToError", publisher, "_sendToFeedBackZone");
        }

        private IFeedbackBuffer ErrorBuffer
        {
            get
            {
                IFeedbackProvider provider = workItem.Container.Resolve<IFeedbackProvider>(RootWorkItemController.ErrorProviderName);
                return provider.GetBuffer(FeedbackZoneWorkItemConfigurator.ErrorBufferName);
            }
        }

        [Fact]
        public void PublishedTraceLandsInTheErrorBuffer()
        {
            publisher.Send(FeedbackCategory.Warning, "Rack 2 has no power supply");

            Assert.Equal(1, ErrorBuffer.GetMessageNumber());
            MessageRecord record = ErrorBuffer.GetMessages()[0];
            Assert.Equal(FeedbackCategory.Warning, record.Category);
            Assert.Contains("Rack 2 has no power supply", record.Message);
            Assert.Equal(new[] { FeedbackCategory.Warning }, ErrorBuffer.GetCategories());
        }

        [Fact]
        public void ClearAllFromThePublisherEmptiesTheErrorBuffer()
        {
            publisher.Send(FeedbackCategory.Error, "No CPU selected");
            publisher.Send(FeedbackCategory.Warning, "Rack 2 has no power supply");

            publisher.ClearAll();

            Assert.Equal(0, ErrorBuffer.GetMessageNumber());
            Assert.Empty(ErrorBuffer.GetCategories());
        }

        [Fact]
        public void FullBufferRefusesTheTraceAndSaysSo()
        {
            ErrorBuffer.SetMaxMessageNumber(1);
            var first = new FeedbackEventArgs(FeedbackCategory.Error, "<feedbackData><message>a</message></feedbackData>");
            var second = new FeedbackEventArgs(FeedbackCategory.Error, "<feedbackData><message>b</message></feedbackData>");

            broker.RegisterPublisher("SendToError", this, "send");
            send(this, first);
            send(this, second);

            Assert.Equal(ERROR.BUFFER_FULL, first.Error);
            Assert.Equal(ERROR.MAXIMUM_MESSAGE_REACHED, second.Error);
            Assert.Equal(1, ErrorBuffer.GetMessageNumber());
        }

        private event EventHandler send;
    }
}
