namespace JaldaVex.Sample.FeedbackZone
{
    using Microsoft.Practices.Unity;
    using Business;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Presentation.ScreenControllers;
    using ALVATRO.ToolPattern.WorkItems;
    using ALVATRO.ToolPattern.Events;

    using System;

	[CLSCompliant(false)]
    public class RootWorkItemController : WorkItemController
    {
        public static readonly string OutputProviderName = "OutputFeedbackProvider";
        public static readonly string ErrorProviderName = "ErrorFeedbackProvider";
        /// <summary>
        /// The name of this event must match the string passed to RegisterPublisher, which binds it
        /// by name.
        /// </summary>
        public event EventHandler sendDebugTraceEvent;

        public RootWorkItemController(WorkItem workItem)
            : base(workItem)
        {
        }

        protected override void Start()
        {
            base.Start();

            // Resolved by the registration name "ErrorSC", so the error screen must be registered
            // under that name before Start runs.
            SingleScreenController ErrorSC = WorkItem.Container.Resolve<SingleScreenController>("ErrorSC");
            ErrorSC.Execute();
        }

        protected override void Configure()
        {
            base.Configure();

            // Both providers are resolved only so that they exist; neither reference is kept after
            // Configure returns.
            IFeedbackProvider outputFeedback = WorkItem.Container.Resolve<IFeedbackProvider>(OutputProviderName);
            IFeedbackProvider errorFeedback = WorkItem.Container.Resolve<IFeedbackProvider>(ErrorProviderName);

            IEventBroker eventBroker = WorkItem.Container.Resolve<IEventBroker>();

            // Register publisher for debug output.
            eventBroker.RegisterPublisher("SendToDebugOutput", this, "sendDebugTraceEvent");
        }

        public override Boolean CanDispose()
        {
            return true;
        }

        protected override void Dispose(Boolean disposing)
        {
            // The console tab is closed only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                CompositeController ConsoleTabCC = WorkItem.Container.Resolve<CompositeController>("ConsoleTabCC");
                ConsoleTabCC.Dispose();
            }

            // Base disposal runs last, after the console tab is already closed.
            base.Dispose(disposing);
        }
    }
}
