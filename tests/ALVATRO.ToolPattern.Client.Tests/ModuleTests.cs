/*
 * Loads a module from a temporary directory holding a work item configuration file. The fact
 * checks that initializing the module context has several effects. The file's Unity registration
 * supplies the root work item's controller, and that controller is started. The registered module
 * configurator is called with the module. The root work item's container is a child of the
 * module's container. The context cannot be disposed while the controller refuses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Extensibility.Configuration;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Client.Tests
{
    public class ModuleTests : IDisposable
    {
        /// <summary>
        /// A unique directory per instance, created in the constructor and deleted with its
        /// contents in Dispose.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly DependencyContainer container = TestContainer.Create();

        public ModuleTests()
        {
            Directory.CreateDirectory(this.directory);
        }

        public void Dispose()
        {
            // The container is disposed first, then the directory holding the file it was
            // configured from is deleted.
            this.container.Dispose();
            Directory.Delete(this.directory, true);
        }

        public class ToolModule : Module
        {
            public ToolModule(ModuleContext context)
                : base(context)
            {
            }

            public WorkItem Root
            {
                // Exposes the protected root work item, so the fact can reach its container.
                get { return this.RootWorkItem; }
            }
        }

        public class ToolController : WorkItemController
        {
            public ToolController(WorkItem workItem)
                : base(workItem)
            {
            }

            public bool Started { get; private set; }

            /// <summary>
            /// Records that the work item started this controller.
            /// </summary>
            protected override void Start()
            {
                this.Started = true;
            }

            public override bool CanDispose()
            {
                // Refuses disposal; the last assertion expects the module context to reflect this
                // refusal.
                return false;
            }
        }

        /// <summary>Counts the modules it configures, as the workbench's module configurators would register services.</summary>
        public class CountingConfigure : IConfigure<ModuleBase>
        {
            /// <summary>
            /// Each configured module is added once per Configure call, so the expected list shows
            /// exactly one call.
            /// </summary>
            public List<ModuleBase> Modules { get; } = new List<ModuleBase>();

            public void Configure(ModuleBase component)
            {
                this.Modules.Add(component);
            }
        }

        private class Manifest : IModuleManifest
        {
            public string Id => "http://example.test/modules/tool";
            public string Name => "Tool";
            public string Vendor => string.Empty;
            public string Description => string.Empty;
            public string Version => "1.0";
            public bool OnDemand => false;
            public bool AsyncBoot => false;
            /// <summary>
            /// Settable, so the manifest can point at the temporary directory where the work item
            /// file lives.
            /// </summary>
            public string BaseDirectory { get; set; }
            public string SourceUrl => string.Empty;
            public IDictionary<string, string> Headers { get; } = new Dictionary<string, string>();
            public ICollection<string> Dependencies { get; } = new List<string>();
        }

        /// <summary>The part of the module host a module sees: its manifest and the module built in the module's container.</summary>
        private class Host : IModuleHost
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public event EventHandler<ModuleStatusChangedEventArgs> StatusChanged;

            public ModuleContext ModuleContext { get; set; }
            public IModuleManifest ModuleManifest { get; set; }
            public IModule Module { get; set; }
            /// <summary>
            /// Fixed values, since the fact never reads the host's status or error.
            /// </summary>
            public ModuleStatus Status => ModuleStatus.Unknown;
            public ModuleErrorInfo ErrorInfo => null;

            public void Dispose()
            {
            }
        }

        [Fact]
        public void ModuleStartsItsRootWorkItemFromTheWorkItemFileOfItsDirectory()
        {
            // The file's Unity section maps the controller interface to ToolController as a
            // singleton. Resolving it later therefore returns the instance that was started.
            File.WriteAllText(Path.Combine(this.directory, WorkItemConfigurator.DefaultConfigFileName),
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"unity\" type=\"Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, Microsoft.Practices.Unity\" />" +
                "</configSections><unity><container>" +
                "<register type=\"ALVATRO.ToolPattern.WorkItems.IWorkItemController, ALVATRO.ToolPattern.Client\" mapTo=\"" +
                typeof(ToolController).FullName + ", ALVATRO.ToolPattern.Client.Tests\"><lifetime type=\"singleton\" /></register>" +
                "</container></unity></configuration>");
            var configure = new CountingConfigure();
            // Registered in the parent container; the fact expects a single call with the module.
            this.container.RegisterInstance<IConfigure<ModuleBase>>(configure);
            // The extensions of the work item's file join the program's extension points (none here).
            this.container.RegisterInstance<IExtensibilityManager>(new TestExtensibilityManager());
            // Reads extensibility settings from the same work item file in the module directory.
            this.container.RegisterInstance<IExtensibilityConfiguration>(new ExtensibilityConfiguration(
                new FileConfigurationAccessor(this.directory, WorkItemConfigurator.DefaultConfigFileName), this.container));
            // The module's own container; the fact expects the root work item's container to be
            // created as its child.
            var moduleContainer = this.container.CreateChildContainer();
            var host = new Host { ModuleManifest = new Manifest { BaseDirectory = this.directory } };
            var context = new ModuleContext(host, moduleContainer);
            var module = new ToolModule(context);
            // Set after construction because the module needs the context, and the context needs
            // the host.
            host.Module = module;

            // This single call does all the work the assertions below check.
            context.Initialize();

            var controller = (ToolController)module.Root.Container.Resolve<IWorkItemController>();
            Assert.True(controller.Started);
            Assert.Equal(new ModuleBase[] { module }, configure.Modules);
            Assert.Same(moduleContainer, module.Root.Container.Parent);
            // The context's answer follows the controller's refusal.
            Assert.False(context.CanDispose());
        }
    }
}
