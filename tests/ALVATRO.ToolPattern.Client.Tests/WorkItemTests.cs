/*
 * Tests the work item runtime: WorkItemFactory builds a root work item from a test container and a
 * temporary directory, configured from a Unity file written into that directory or from code
 * alone. The nested controllers write what they do into one shared Journal, so a test checks the
 * order of their Configure and Start calls by its entries. The constructor creates the directory
 * and registers the journal before any work item exists. Dispose disposes the container, then
 * deletes the directory with everything written into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Client.Tests
{
    public class WorkItemTests : IDisposable
    {
        /// <summary>
        /// Appended to a type's FullName to make the assembly-qualified names the configuration XML
        /// needs; for example typeof(Greeting).FullName + Assembly gives
        /// "ALVATRO.ToolPattern.Client.Tests.WorkItemTests+Greeting,
        /// ALVATRO.ToolPattern.Client.Tests", where the '+' marks a nested type.
        /// </summary>
        private const string Assembly = ", ALVATRO.ToolPattern.Client.Tests";
        /// <summary>
        /// A fresh GUID per test instance, so no two tests read each other's configuration file.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly DependencyContainer container = TestContainer.Create();
        private readonly Journal journal = new Journal();

        public WorkItemTests()
        {
            Directory.CreateDirectory(this.directory);
            // Registered before any work item is created, so controllers built by the work items
            // can receive this same Journal through their constructors and the test can read their
            // entries.
            this.container.RegisterInstance(this.journal);
        }

        public void Dispose()
        {
            this.container.Dispose();
            Directory.Delete(this.directory, true);
        }

        /// <summary>What the controllers did, in order.</summary>
        public class Journal
        {
            public List<string> Entries { get; } = new List<string>();
        }

        public interface IGreeting
        {
        }

        public class Greeting : IGreeting
        {
        }

        /// <summary>
        /// Journals both Configure and Start, refuses disposal, and sets Disposed when
        /// Dispose(bool) runs, so a test can see that a refusing controller is still disposed.
        /// </summary>
        public class RootController : WorkItemController
        {
            private readonly Journal journal;

            public RootController(WorkItem workItem, Journal journal)
                : base(workItem)
            {
                this.journal = journal;
            }

            public bool Disposed { get; private set; }

            protected override void Configure()
            {
                this.journal.Entries.Add("root configure");
            }

            protected override void Start()
            {
                this.journal.Entries.Add("root start");
            }

            /// <summary>
            /// Returning false makes the owning work item's CanDispose return false, as the
            /// disposal test asserts.
            /// </summary>
            public override bool CanDispose()
            {
                return false;
            }

            protected override void Dispose(bool disposing)
            {
                this.Disposed = true;
            }
        }

        /// <summary>
        /// Overrides only Start, so a run adds just "dependency start" for it.
        /// </summary>
        public class DependencyController : WorkItemController
        {
            private readonly Journal journal;

            public DependencyController(WorkItem workItem, Journal journal)
                : base(workItem)
            {
                this.journal = journal;
            }

            protected override void Start()
            {
                this.journal.Entries.Add("dependency start");
            }
        }

        /// <summary>A screen model built for a controller, as screens and view models are.</summary>
        public class ScreenModel
        {
            /// <summary>
            /// Resolving this type needs both an IController, which the test supplies through With,
            /// and an IGreeting, which must be registered in the work item's container.
            /// </summary>
            public ScreenModel(IController controller, IGreeting greeting)
            {
                this.Controller = controller;
            }

            public IController Controller { get; }
        }

        /// <summary>Configures its work item from code only, as the licence and activation work items do.</summary>
        public class CodeConfigurator : WorkItemConfigurator
        {
            /// <summary>
            /// Names a file that no test writes into the directory, so the work item's
            /// registrations come only from ConfigureContainer.
            /// </summary>
            protected override string ConfigFileName
            {
                get { return "absent.config"; }
            }

            protected override void ConfigureContainer(IUnityContainer container)
            {
                // A singleton registration of the only controller, so running the work item
                // journals just "dependency start".
                container.RegisterSingleton<IWorkItemController, DependencyController>();
            }
        }

        /// <summary>A program-wide configurator of every work item, as the workbench registers one.</summary>
        public class GreetingConfigure : IConfigure<WorkItem>
        {
            /// <summary>
            /// Registered in the program container, it adds IGreeting to each new work item's
            /// container, so a work item with no configuration file can still resolve it.
            /// </summary>
            public void Configure(WorkItem workItem)
            {
                workItem.Container.RegisterType<IGreeting, Greeting>();
            }
        }

        /// <summary>Publishes its event through the broker when configured and raises it when started.</summary>
        public class PublishingController : WorkItemController
        {
            public PublishingController(WorkItem workItem)
                : base(workItem)
            {
            }

            public event EventHandler Started;

            protected override void Configure()
            {
                // Registering the event with the broker during Configure attaches the subscribers
                // before Start raises it; Start invokes Started without a null check, so it would
                // throw if nothing were attached by then.
                this.WorkItem.Container.Resolve<IEventBroker>().RegisterPublisher("http://example.test/started", this, "Started");
            }

            protected override void Start()
            {
                this.Started(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the work item's Unity file under DefaultConfigFileName in the temporary
        /// directory, declaring the unity section and wrapping the given register elements in one
        /// container element.
        /// </summary>
        private void WriteWorkItemConfig(string registrations)
        {
            File.WriteAllText(Path.Combine(this.directory, WorkItemConfigurator.DefaultConfigFileName),
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"unity\" type=\"Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, Microsoft.Practices.Unity\" />" +
                "</configSections><unity><container>" + registrations + "</container></unity></configuration>");
        }

        /// <summary>
        /// Builds one register element with singleton lifetime, adding a name attribute only when
        /// one is given; for example Register("A", "B") yields &lt;register type="A"
        /// mapTo="B"&gt;&lt;lifetime type="singleton" /&gt;&lt;/register&gt;. The singleton
        /// lifetime is why the tests can resolve the same controller instance that ran.
        /// </summary>
        private static string Register(string type, string mapTo, string name = null)
        {
            return "<register type=\"" + type + "\" mapTo=\"" + mapTo + "\"" + (name == null ? string.Empty : " name=\"" + name + "\"") +
                   "><lifetime type=\"singleton\" /></register>";
        }

        /// <summary>
        /// The assembly-qualified name of the controller contract in the client assembly, used as
        /// the type of every controller registration.
        /// </summary>
        private const string Controller = "ALVATRO.ToolPattern.WorkItems.IWorkItemController, ALVATRO.ToolPattern.Client";

        [Fact]
        public void RootWorkItemRunsTheControllersOfItsConfigurationFileAndResolvesFromItsOwnContainer()
        {
            // Three registrations: the root controller unnamed, the dependency controller under
            // the name "dependencies", and the IGreeting mapping.
            this.WriteWorkItemConfig(
                Register(Controller, typeof(RootController).FullName + Assembly) +
                Register(Controller, typeof(DependencyController).FullName + Assembly, "dependencies") +
                Register(typeof(IGreeting).FullName + Assembly, typeof(Greeting).FullName + Assembly));

            WorkItem workItem = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(this.container, this.directory);
            workItem.Run();

            // The root controller configures and starts before the named controller starts;
            // DependencyController has no Configure override, so it writes no configure entry.
            Assert.Equal(new[] { "root configure", "root start", "dependency start" }, this.journal.Entries);
            // The unnamed controller registration is a singleton, so this resolves the
            // RootController that ran, whose WorkItem is this work item.
            Assert.Same(workItem, workItem.Container.Resolve<IWorkItemController>().WorkItem);
            Assert.IsType<Greeting>(workItem.GetInstance<IGreeting>());
            // The IGreeting mapping from the file lives in the work item's container only, not in
            // the program container it was created from.
            Assert.False(this.container.IsTypeRegistered<IGreeting>());
        }

        [Fact]
        public void WorkItemConfiguredFromCodeRunsWithoutAConfigurationFile()
        {
            WorkItem workItem = WorkItemFactory.CreateRoot<CodeConfigurator>(this.container, this.directory);
            workItem.Run();

            Assert.Equal(new[] { "dependency start" }, this.journal.Entries);
        }

        [Fact]
        public void ProgramWideConfiguratorsConfigureEveryNewWorkItem()
        {
            // Registered under a name in the program container before the work item is created;
            // the work item needs no Run for the configurator to have applied.
            this.container.RegisterSingleton<IConfigure<WorkItem>, GreetingConfigure>("greeting");

            WorkItem workItem = WorkItemFactory.CreateRoot<CodeConfigurator>(this.container, this.directory);

            Assert.IsType<Greeting>(workItem.GetInstance<IGreeting>());
        }

        [Fact]
        public void InstanceCreatedForAControllerReceivesThatController()
        {
            this.WriteWorkItemConfig(Register(typeof(IGreeting).FullName + Assembly, typeof(Greeting).FullName + Assembly));
            WorkItem workItem = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(this.container, this.directory);
            // Built directly rather than resolved, so only With can hand this instance to the
            // screen model.
            var controller = new DependencyController(workItem, this.journal);

            // With supplies the controller as the IController for this resolution, while IGreeting
            // comes from the configuration file.
            ScreenModel screen = workItem.With<IController>(controller).GetInstance<ScreenModel>();

            Assert.Same(controller, screen.Controller);
        }

        [Fact]
        public void WorkItemIsKeptWhileAControllerRefusesDisposalAndDisposesItsControllers()
        {
            this.WriteWorkItemConfig(Register(Controller, typeof(RootController).FullName + Assembly));
            WorkItem workItem = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(this.container, this.directory);
            workItem.Run();
            // The singleton lifetime returns the RootController instance that ran.
            var controller = (RootController)workItem.Container.Resolve<IWorkItemController>();

            // The work item reports that it cannot be disposed, yet Dispose below still disposes
            // its controller.
            Assert.False(workItem.CanDispose());
            workItem.Dispose();

            Assert.True(controller.Disposed);
        }

        [Fact]
        public void EventPublishedByAWorkItemControllerReachesSubscribersOfTheProgram()
        {
            // The broker is registered in the program container before the work item exists, so
            // the controller's Configure resolves the same broker the subscriber registers with.
            this.container.RegisterSingleton<IEventBroker, EventBroker>();
            object sender = null;
            this.container.Resolve<IEventBroker>().RegisterSubscriber("http://example.test/started", (s, e) => sender = s);
            this.WriteWorkItemConfig(Register(Controller, typeof(PublishingController).FullName + Assembly));

            WorkItem workItem = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(this.container, this.directory);
            workItem.Run();

            // The captured sender is the controller itself, and its WorkItem is the work item that
            // ran it.
            Assert.IsType<PublishingController>(sender);
            Assert.Same(workItem, ((IController)sender).WorkItem);
        }
    }
}
