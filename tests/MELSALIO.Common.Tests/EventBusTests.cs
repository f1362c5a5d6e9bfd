using System.Collections.Generic;
using System.IO;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Utilities;
using Xunit;

namespace MELSALIO.Common.Tests
{
    /// <summary>
    /// The handshake of the modules: a request is raised as an Action of the step's family (New, Load, Save, ...)
    /// by the module that asks; the done work is announced as a Notification (ModelUpdated, Save, ...); a question
    /// and its answer are Queries (CurrentModel, QueryFeedback).
    /// </summary>
    public class EventBusTests
    {
        private readonly CommonEventManager _bus = new CommonEventManager();

        [Fact]
        public void RequestReachesTheSubscriberOfItsTypeFamilyAndModule()
        {
            List<IEvent> loads = new List<IEvent>();
            List<IEvent> saves = new List<IEvent>();
            this._bus.Subscribe(new EventEnabler(
                new EventPattern(EventType.Action, EventFamilies.LOAD, (theEvent, context) => loads.Add(theEvent), Resources.Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(EventType.Action, EventFamilies.SAVE, (theEvent, context) => saves.Add(theEvent), Resources.Constants.PSxBuilder_MODULE_NAME)));

            DirectoryEventArgs project = new DirectoryEventArgs(Path.GetTempPath());
            this._bus.Raise(new Event(EventType.Action, EventFamilies.LOAD, project, Resources.Constants.PSxBuilder_MODULE_NAME));

            IEvent received = Assert.Single(loads);
            Assert.Same(project, received.EventArgs);
            Assert.Empty(saves);
        }

        [Fact]
        public void AnnouncementIsNotTakenForARequestNorFromAnotherModule()
        {
            List<IEvent> received = new List<IEvent>();
            this._bus.Subscribe(new EventEnabler(
                new EventPattern(EventType.Action, EventFamilies.SAVE, (theEvent, context) => received.Add(theEvent), Resources.Constants.Converter_MODULE_NAME)));

            this._bus.Raise(new Event(EventType.Notification, EventFamilies.SAVE, null, Resources.Constants.Converter_MODULE_NAME));
            this._bus.Raise(new Event(EventType.Action, EventFamilies.SAVE, null, Resources.Constants.Quotation_MODULE_NAME));

            Assert.Empty(received);
        }

        [Fact]
        public void QueryIsAnsweredThroughTheSubscriberOfItsFeedback()
        {
            IEvent answer = null;
            // The answering module listens to the question and raises its feedback, which the asking module awaits.
            this._bus.Subscribe(new EventEnabler(new EventPattern(EventType.Query, EventFamilies.CURRENT_MODEL,
                (theEvent, context) => this._bus.Raise(new Event(EventType.Query, EventFamilies.QUERY_FEEDBACK, null, Resources.Constants.ProjectInformation_MODULE_NAME)))));
            this._bus.Subscribe(new EventEnabler(new EventPattern(EventType.Query, EventFamilies.QUERY_FEEDBACK,
                (theEvent, context) => answer = theEvent, Resources.Constants.ProjectInformation_MODULE_NAME)));

            this._bus.Raise(new Event(EventType.Query, EventFamilies.CURRENT_MODEL, null, Resources.BillOfMaterial.Constants.BillOfMaterial_MODULE_NAME));

            Assert.NotNull(answer);
            Assert.Equal(Resources.Constants.ProjectInformation_MODULE_NAME, answer.ModuleName);
        }
    }
}
