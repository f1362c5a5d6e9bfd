using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;
using JaldaVex.Business;
using JaldaVex.Sample.FeedbackZone;
using Microsoft.Practices.Unity;
using Xunit;

namespace JaldaVex.Tests
{
    /// <summary>
    /// The feedback zone's work item configured from the module's own WorkItem.config (as the module catalog finds it in
    /// Modules\FeedbackZone): what the PSx Builder root controllers publish on "SendToError" reaches the error buffer,
    /// its count and categories, and the error screen is shown in the shell's "Main" region. The lists' models and the
    /// error screen hold WPF images and the error view is a WPF control, types that Mono cannot load: their
    /// registrations are left out, the screen and its view read with stand-ins under their names. (The PSx Builder root
    /// controller, which forwards 031's "UserLog" errors on "SendToError", takes the shell, whose window is WPF's.)
    /// </summary>
    public class FeedbackZoneTests : IDisposable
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
        private readonly RecordingConductor conductor = new RecordingConductor();
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly WorkItem workItem;
        private readonly IFeedbackProvider errorProvider;

        public FeedbackZoneTests()
        {
            XDocument configuration = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules", "FeedbackZone", "WorkItem.config"));
            configuration.Descendants("register").Where(register => ((string)register.Attribute("type")).Contains("ModelView")).Remove();
            configuration.Descendants("register").Single(register => (string)register.Attribute("name") == "ErrorOutput").SetAttributeValue("mapTo", typeof(StandInScreen).AssemblyQualifiedName);
            configuration.Descendants("register").Single(register => (string)register.Attribute("name") == "ErrorView").SetAttributeValue("mapTo", typeof(StandInView).AssemblyQualifiedName);
            Directory.CreateDirectory(directory);
            configuration.Save(Path.Combine(directory, WorkItemConfigurator.DefaultConfigFileName));
            var container = TestContainer.Create();
            container.RegisterInstance<IEventBroker>(broker);
            container.RegisterInstance<IPresentationConductor>(conductor);
            workItem = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(container, directory);
            // As the root controller does when it loads the error list.
            errorProvider = workItem.Container.Resolve<IFeedbackProvider>(RootWorkItemController.ErrorProviderName);
            broker.RegisterPublisher("SendToError", publisher, "_sendToFeedBackZone");
        }

        public void Dispose()
        {
            Directory.Delete(directory, true);
        }

        private IFeedbackBuffer ErrorBuffer
        {
            get { return errorProvider.GetBuffer("ErrorTitle"); }
        }

        [Fact]
        public void TheErrorScreenIsShownInTheMainRegionUntilTheConsoleTabIsDisposed()
        {
            workItem.Container.Resolve<SingleScreenController>("ErrorSC").Execute();
            ViewModel screen = workItem.GetInstance<ViewModel>("ErrorOutput");
            workItem.Container.Resolve<CompositeController>("ConsoleTabCC").Dispose();

            Assert.IsType<StandInView>(screen.View);
            Assert.Equal(new[] { Tuple.Create("Add", "Main", screen), Tuple.Create("Activate", "Main", screen), Tuple.Create("Remove", "Main", screen) }, conductor.Calls);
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
