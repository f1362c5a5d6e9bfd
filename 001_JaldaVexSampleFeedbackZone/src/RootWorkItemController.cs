/*
 * Drives the root work item. Configure resolves two named feedback providers from the work item's
 * container, loads them into the output and error list models, and registers this controller as
 * the event broker's publisher of "SendToDebugOutput". Start runs the screen controller named
 * "ErrorSC". Explicit disposal disposes the composite controller named "ConsoleTabCC" before the
 * base class disposes.
 */
namespace JaldaVex.Sample.FeedbackZone
{
    using Microsoft.Practices.Unity;
    using Business;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Presentation.ScreenControllers;
    using ALVATRO.ToolPattern.WorkItems;
    using ALVATRO.ToolPattern.Events;
    using JaldaVex.Utility.FeedbackZone;

    using System;

	[CLSCompliant(false)]
    public class RootWorkItemController : WorkItemController
    {
        /// <summary>
        /// The two provider names are the container keys under which the IFeedbackProvider
        /// registrations are looked up in Configure.
        /// </summary>
        public static readonly string OutputProviderName = "OutputFeedbackProvider";
        public static readonly string ErrorProviderName = "ErrorFeedbackProvider";
        /// <summary>
        /// RegisterPublisher in Configure refers to this event by its name as a string, so renaming
        /// the event means changing that string too.
        /// </summary>
        public event EventHandler sendDebugTraceEvent;

        public RootWorkItemController(WorkItem workItem)
            : base(workItem)
        {
        }

        protected override void Start()
        {
            base.Start();

            // The screen controller is resolved by name and runs only after the base start has
            // finished.
            SingleScreenController ErrorSC = WorkItem.Container.Resolve<SingleScreenController>("ErrorSC");
            ErrorSC.Execute();
        }

        protected override void Configure()
        {
            base.Configure();

            // Each provider is loaded into the model of its list, which then shows the buffer's
            // messages and follows the buffer's output event.
            IFeedbackProvider outputFeedback = WorkItem.Container.Resolve<IFeedbackProvider>(OutputProviderName);
            IFeedbackProvider errorFeedback = WorkItem.Container.Resolve<IFeedbackProvider>(ErrorProviderName);
            WorkItem.Container.Resolve<OutputModelView>().Load(outputFeedback);
            WorkItem.Container.Resolve<ErrorModelView>().Load(errorFeedback);

            IEventBroker eventBroker = WorkItem.Container.Resolve<IEventBroker>();

            // Register publisher for debug output.
            eventBroker.RegisterPublisher("SendToDebugOutput", this, "sendDebugTraceEvent");
        }

        public override Boolean CanDispose()
        {
            // Always allows disposal, with no condition checked.
            return true;
        }

        protected override void Dispose(Boolean disposing)
        {
            // The console tab controller is resolved and disposed only on explicit disposal, and
            // before base.Dispose runs.
            if (disposing)
            {
                CompositeController ConsoleTabCC = WorkItem.Container.Resolve<CompositeController>("ConsoleTabCC");
                ConsoleTabCC.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
