using System;
using System.IO;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;
using JaldaVex.Business;
using JaldaVex.Sample.FeedbackZone;
using JaldaVex.Sample.FeedbackZone.Presentation;
using MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Services;
using MELSALIO.PSxBuilder.Utilities;
using Microsoft.Practices.Unity;
using Xunit;
using FunctionNames = MELSALIO.PSxBuilder.Utilities.Properties.Resources;
using RootWorkItemController = MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers.RootWorkItemController;

namespace MELSALIO.PSxBuilder.Tests
{
    /// <summary>
    /// The error list fed by "SendToError": a module's error (031 ErrorManagement, shown as a UserLog event on the
    /// bus) is traced by the PSx Builder tool's root controller (022), which publishes it on "SendToError" through
    /// the workbench's event broker, and lands in the error buffer of the feedback zone (002's configuration).
    /// </summary>
    [Collection("Environment")]
    public class ErrorListTests
    {
        public ErrorListTests()
        {
            BuilderEnvironment unused = TestBuilderEnvironment.Instance;
        }

        [Fact]
        public void ModuleErrorReachesTheErrorListThroughTheTool()
        {
            IEventBroker broker = new EventBroker();
            var container = TestContainer.Create();
            container.RegisterInstance<IEventBroker>(broker);
            WorkItem feedbackZone = WorkItem.CreateRoot(container, Path.GetTempPath(), new FeedbackZoneWorkItemConfigurator());
            WorkItem tool = WorkItem.CreateRoot(container, Path.GetTempPath(), new WorkItemConfigurator());
            var controller = new RootWorkItemController(new NoShell(), tool,
                new PSxBuilderBusinessController(tool, new PSxBuilderServices()), broker, null, new Brand());
            IErrorManager errors = ErrorManagement.GetInstance();
            errors.CleanErrorList();

            errors.SetError(new Error(ErrorEnum.ERROR_ID_NO_ACCESSORIES, ErrorLevelEnum.ERROR_WARNING, "No accessory for the rack",
                                      FunctionNames.ACCESSORIES_FUNCTION, ErrorSeverityEnum.ERROR_USER_INFO));

            IFeedbackBuffer errorList = feedbackZone.Container.Resolve<IFeedbackProvider>(JaldaVex.Sample.FeedbackZone.RootWorkItemController.ErrorProviderName)
                .GetBuffer(FeedbackZoneWorkItemConfigurator.ErrorBufferName);
            MessageRecord record = Assert.Single(errorList.GetMessages());
            Assert.Equal(FeedbackCategory.Warning, record.Category);
            Assert.Contains("No accessory for the rack", record.Message);
        }

        /// <summary>The program's shell is a window; the controller's constructor only keeps it.</summary>
        private sealed class NoShell : IShell
        {
            public DisplayMode CurrentMode => DisplayMode.Normal;

            public System.Windows.Window Root => null;

            public event EventHandler Started { add { } remove { } }

            public event EventHandler CurrentModeChanged { add { } remove { } }
        }

        /// <summary>The program's title, which makes the tool the PSx Builder workbench.</summary>
        private sealed class Brand : IBrandInformation
        {
            public string ApplicationName => Constants.PSX_BUILDER_APPLICATION_TITLE;

            public string ProjectName { get; set; }

            public string ApplicationTitle => ApplicationName;

            public event EventHandler ApplicationTitleChanged { add { } remove { } }
        }
    }
}
