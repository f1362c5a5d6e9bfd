namespace JaldaVex.Sample.FeedbackZone.Presentation
{
    using ALVATRO.ToolPattern.Events;
    using ALVATRO.ToolPattern.Presentation.ScreenControllers;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using ALVATRO.ToolPattern.WorkItems;
    using JaldaVex.Business;
    using JaldaVex.Utility.FeedbackZone;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Configures the feedback zone's work item: its root controller and what that controller resolves: the error and output
    /// feedback providers, the models of the error and output lists (loaded with them by the root controller),
    /// their screens and the screen controllers "ErrorSC" and "OutputSC".
    /// The error buffer takes what is published on "SendToError" (the PSx Builder root controllers' traces);
    /// the output buffer what is published on "SendToDebugOutput" (this module's root controller).
    /// </summary>
    public class FeedbackZoneWorkItemConfigurator : WorkItemConfigurator
    {
        public const string ErrorInputEvent = "SendToError";
        public const string ErrorOutputEvent = "ErrorFeedbackOutput";
        public const string DebugInputEvent = "SendToDebugOutput";
        public const string DebugOutputEvent = "DebugFeedbackOutput";

        /// <summary>Buffer names are resource keys of FeedbackZoneResources (the output list shows them localized).</summary>
        public const string ErrorBufferName = "ErrorTitle";
        public const string DebugBufferName = "Debug";

        /// <summary>The zone of the feedback screens ([Screen] category of 035's views).</summary>
        public const string MessagesRegion = "Zones.Node.Messages";

        public const string ErrorScreenName = "ErrorOutput";
        public const string OutputScreenName = "ApplicationOutput";

        protected override void ConfigureContainer(IUnityContainer container)
        {
            IEventBroker eventBroker = container.Resolve<IEventBroker>();

            // The work item runs its root controller, which loads the lists and shows the error screen.
            container.RegisterType<IWorkItemController, RootWorkItemController>();

            container.RegisterInstance<IFeedbackProvider>(
                RootWorkItemController.ErrorProviderName,
                CreateProvider(eventBroker, ErrorBufferName, ErrorInputEvent, ErrorOutputEvent));
            container.RegisterInstance<IFeedbackProvider>(
                RootWorkItemController.OutputProviderName,
                CreateProvider(eventBroker, DebugBufferName, DebugInputEvent, DebugOutputEvent));

            // One model per list, shared by its screen and the root controller that loads it.
            container.RegisterType(typeof(ErrorModelView), typeof(MyErrorModelView), null, new ContainerControlledLifetimeManager());
            container.RegisterType(typeof(OutputModelView), typeof(MyOutputModelView), null, new ContainerControlledLifetimeManager());

            container.RegisterType<ViewModel, ErrorViewModel>(ErrorScreenName);
            container.RegisterType<ViewModel, OutputViewModel>(OutputScreenName);

            container.RegisterType(
                typeof(SingleScreenController),
                "ErrorSC",
                new ContainerControlledLifetimeManager(),
                new InjectionProperty("ScreenName", ErrorScreenName),
                new InjectionProperty("RegionName", MessagesRegion));
            container.RegisterType(
                typeof(SingleScreenController),
                "OutputSC",
                new ContainerControlledLifetimeManager(),
                new InjectionProperty("ScreenName", OutputScreenName),
                new InjectionProperty("RegionName", MessagesRegion));
        }

        private static IFeedbackProvider CreateProvider(IEventBroker eventBroker, string bufferName, string inputEvent, string outputEvent)
        {
            FeedbackBuffer buffer = new FeedbackBuffer(eventBroker);
            buffer.InputEventName = inputEvent;
            buffer.OutputEventName = outputEvent;

            FeedbackProvider provider = new FeedbackProvider();
            provider.AddBuffer(bufferName, buffer);
            return provider;
        }
    }
}
