using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Threading;
using System.Xml.Linq;
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Modularity.Configuration;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.App;
using CommonServiceLocator;
using MELSALIO.PSxBuilder.Utilities;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.Workbench.Tests
{
    /// <summary>
    /// The program's configuration (the start part's App.config, which is this test's configuration) run through the
    /// start's registrations and the bootstrap to its end, without a window, with the real extensibility manager over
    /// the program's extension points. Mono has no WPF: the bootstraps whose Configure needs it are left out of the
    /// list (<see cref="WpfBootstraps"/>), and the manager is made without its constructor, which reads the WPF
    /// application (<see cref="ExtensibilityManagerWithoutWpf"/>).
    /// </summary>
    [Collection("The program (service locator)")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Clipboard: its Win32 hook. Printing: its views. Workbench: region adapters for WPF controls and the
        /// application's resource dictionaries. (Shell: the main window and its views; see <see cref="ShellInitializer"/>.)
        /// </summary>
        private static readonly string[] WpfBootstraps =
        {
            "ALVATRO.Framework.Clipboard.Hosting.DefaultBootstrap",
            "ALVATRO.Framework.Printing.Hosting.DefaultBootstrap",
            "ALVATRO.Workbench.Hosting.DefaultBootstrap",
        };

        private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "workbench-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string configuration = Path.Combine(Path.GetTempPath(), "workbench-tests-" + Guid.NewGuid().ToString("N") + ".config");

        private static string ProgramConfiguration => AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

        public void Dispose()
        {
            File.Delete(this.configuration);
            if (Directory.Exists(this.dataDirectory))
            {
                Directory.Delete(this.dataDirectory, true);
            }
        }

        /// <summary>
        /// The program's configuration without the bootstraps that need WPF; the shell's initializer keeps its place
        /// (<see cref="ShellInitializer"/>).
        /// </summary>
        private FileConfigurationAccessor ConfigurationWithoutWpf()
        {
            XDocument document = XDocument.Load(ProgramConfiguration);
            document.Root.Element("bootstrap").Elements("add")
                .Single(add => ((string)add.Attribute("type")).StartsWith("ALVATRO.Workbench.Shell.Hosting.DefaultBootstrap,", StringComparison.Ordinal))
                .SetAttributeValue("type", typeof(ShellInitializer).AssemblyQualifiedName);
            document.Root.Element("bootstrap").Elements("add")
                .Where(add => WpfBootstraps.Any(type => ((string)add.Attribute("type")).StartsWith(type + ",", StringComparison.Ordinal)))
                .Remove();
            document.Save(this.configuration);
            return new FileConfigurationAccessor(this.configuration);
        }

        private DependencyContainer Started(List<double> progress = null)
        {
            DependencyContainer container = TestContainer.Create();
            container.RegisterInstance<IConfigurationAccessor>(this.ConfigurationWithoutWpf());
            container.RegisterSingleton(typeof(ExtensibilityManager), ExtensibilityManagerWithoutWpf);

            ProgramServices.Register(container);
            Assert.IsType<ProgramEnvironment>(container.Resolve<IEnvironment>());
            // The program keeps its parameters in the system's common data folder (/usr/share under Mono): the tests
            // keep them in a folder of their own.
            container.RegisterInstance<IEnvironment>(new TestEnvironment(this.dataDirectory));

            Bootstrap.Run(container, progress == null ? (Action<double>)null : progress.Add);
            return container;
        }

        /// <summary>
        /// The started program with what the workbench's bootstrap (064, whose Configure needs WPF) registers for work
        /// items: the program's presentation conductor (on the UI thread's dispatcher) and the configuration of every
        /// new work item.
        /// </summary>
        private DependencyContainer StartedWithWorkItems()
        {
            DependencyContainer container = this.Started();
            container.RegisterInstance(Dispatcher.CurrentDispatcher);
            container.RegisterSingleton<IPresentationConductor, PresentationConductor>();
            container.RegisterSingleton(typeof(IConfigure<WorkItem>), Type.GetType("ALVATRO.Workbench.Hosting.DefaultBootstrap+WorkItemConfigure, ALVATRO.Workbench.Hosting", true));
            return container;
        }

        /// <summary>
        /// A copy of a module's folder of the program (its assembly, module file and work-item file) whose work-item
        /// file keeps the registrations that <paramref name="keep"/> selects, without the screens' views: those of types
        /// that need WPF cannot be configured under Mono.
        /// </summary>
        private string ModuleFolder(string name, Func<string, bool> keep)
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules", name);
            string folder = Directory.CreateDirectory(Path.Combine(this.dataDirectory, name)).FullName;
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }

            XDocument workItem = XDocument.Load(Path.Combine(source, WorkItemConfigurator.DefaultConfigFileName));
            workItem.Descendants("register").Where(register => !keep((string)register.Attribute("type"))).Remove();
            // The views, injected into the screens' View property, are WPF controls.
            workItem.Descendants("property").Where(property => (string)property.Attribute("name") == "View").Remove();
            workItem.Save(Path.Combine(folder, WorkItemConfigurator.DefaultConfigFileName));
            return folder;
        }

        /// <summary>
        /// The names of the resources that an assembly of the program's folder holds for WPF's pack URIs (its
        /// <c>.g.resources</c>, read without WPF).
        /// </summary>
        private static ISet<string> ComponentResources(string assemblyName)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName + ".dll"));
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assemblyName + ".g.resources")))
            {
                return new HashSet<string>(reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
            }
        }

        /// <summary>
        /// The host of the module in <paramref name="folder"/>, made as the module manager makes it from its module file.
        /// </summary>
        private static ModuleHost HostOf(string folder, IUnityContainer container) =>
            new ModuleHost(new ModuleManifest(new FileConfigurationAccessor(folder, "module.config").GetSection<ModuleSection>("module", true), folder, folder), container);

        private static string ScreensOf(string tool) => "http://zallanex-electric.com/2014/modules/" + tool + "/screens";

        /// <summary>
        /// The shell's bootstrap in the list, without its Configure (the main window and its views need WPF).
        /// </summary>
        private sealed class ShellInitializer : IBootstrap, IInitialize<IUnityContainer>
        {
            private readonly object shell = Activator.CreateInstance(Type.GetType("ALVATRO.Workbench.Shell.Hosting.DefaultBootstrap, ALVATRO.Workbench.Shell", true), true);

            public string ComponentName => "Shell";

            public void Configure(IUnityContainer container)
            {
            }

            public void Initialize(IUnityContainer container) => ((IInitialize<IUnityContainer>)this.shell).Initialize(container);
        }

        /// <summary>
        /// The manager as its constructor makes it where there is no WPF application (no dispatcher: calls are
        /// serialized by a lock).
        /// </summary>
        private static object ExtensibilityManagerWithoutWpf()
        {
            var manager = FormatterServices.GetUninitializedObject(typeof(ExtensibilityManager));
            var aggregate = new AggregateCatalog();
            Type composition = typeof(ExtensibilityManager).GetNestedType("ExtensibilityContainer", BindingFlags.NonPublic);
            typeof(ExtensibilityManager).GetField("aggregate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, aggregate);
            typeof(ExtensibilityManager).GetField("container", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(manager, Activator.CreateInstance(composition, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { aggregate }, null));
            return manager;
        }

        [Fact]
        public void TheProgramsConfigurationBootstrapsToTheEnd()
        {
            var progress = new List<double>();
            DependencyContainer container = this.Started(progress);

            Assert.Equal(100.0, progress.Last());
            Assert.Same(container, ServiceLocator.Current);
            Assert.IsType<ALVATRO.Workbench.Hosting.Security.SecurityManager>(container.Resolve<ALVATRO.ToolPattern.Security.ISecurityManager>());
            Assert.Contains(container.Resolve<ILocalizationProvider>().SupportedCultures, culture => culture.Name == "en");
            // The licence launch counter that the free licence dialog reads is a parameter of the program.
            Assert.Equal(0, container.Resolve<IParametersService>().GetValue<int>("http://zallanex-electric.com/parameters/workbench/licensing/launch"));
        }

        [Fact]
        public void TheModuleCatalogListsEveryModuleFileOfTheProgram()
        {
            // The program started from another folder than its own.
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            IModuleCatalog catalog;
            try
            {
                catalog = this.Started().Resolve<IModuleCatalog>();
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }

            string[] files = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules"), "module.config", SearchOption.AllDirectories);
            Assert.NotEmpty(files);
            Assert.Equal(files.Length, catalog.Modules.Count());
            Assert.Contains(catalog.Modules, module => module.ModuleManifest.Id == "http://zallanex-electric.com/workbench/modules/about" && module.Status == ModuleStatus.Uninitialized);
        }

        /// <summary>
        /// The ids under which the PSx Builder tool (022), the Configuration (019), Project Management (027),
        /// Quotation (028) and Selection Tool (032) modules run the others: a module declared under another id is
        /// never run.
        /// </summary>
        [Fact]
        public void EveryModuleIdThatAToolRunsIsInTheCatalog()
        {
            string[] ids =
            {
                "http://zallanex-electric.com/2014/modules/MELSALIO.SelectionTool",
                "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.ProjectManagement",
                "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Configuration",
                "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Quotation",
                "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.PlantEdition",
                "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.ControlUnitConfiguration",
                "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.ProductSelector",
                "http://vendor.example/2014/modules/MELSALIO.PSxBuilder.ProjectInformation",
                "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Report",
                "http://zallanex-electric.com/2014/modules/MELSALIO.Common.BillOfMaterial",
            };
            IModuleCatalog catalog = this.Started().Resolve<IModuleCatalog>();

            Assert.All(ids, id => Assert.True(catalog[id] != null && catalog[id].ModuleManifest.OnDemand, id));
        }

        /// <summary>
        /// What the workbench (064) and shell (065) bootstraps resolve at start beyond the services above (its culture
        /// controller takes them, and a personalization service that holds the WPF application): the points the
        /// resources manager and the main window take (declared; their values are WPF objects), and the texts the main
        /// window and its toolbar read, which the shell's initializer maps once every bootstrap is configured.
        /// </summary>
        [Fact]
        public void TheWorkbenchAndTheShellFindWhatTheyResolveAtStart()
        {
            DependencyContainer container = this.Started();

            ExportProvider extensionPoints = container.Resolve<ExportProvider>();
            Assert.All(
                new[] { "http://zallanex-electric.com/workbench/resources/application", "http://zallanex-electric.com/workbench/shell/toolbar", "http://vendor.example/workbench/shell/projectmanager" },
                point => Assert.Single(extensionPoints.GetExports<IExtensionPoint>(point)));

            IResourceService resources = container.Resolve<IResourceService>();
            IResourceManager commands = resources.GetResourceManager("http://zallanex-electric.com/workbench/localization/ShellCommandsResources");
            Assert.Equal("F11", commands.GetString("ToggleModeCommandShortcut", CultureInfo.InvariantCulture));
            Assert.Equal("Escape", commands.GetString("ReturnFromFullScreenCommandShortcut", CultureInfo.InvariantCulture));
            // The buttons that the program's toolbar lists.
            IResourceManager toolBar = resources.GetResourceManager("http://zallanex-electric.com/workbench/localization/toolbar");
            Assert.All(new[] { "New", "Open", "Save", "Print", "FullScreen" }, name => Assert.NotNull(toolBar.GetString(name, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The theme that the start merges into the application's resources (App.config's application resources
        /// extension, 066): each dictionary that its Resources.xaml merges by pack URI is a resource of its assembly.
        /// </summary>
        [Fact]
        public void EveryDictionaryThatTheThemeMergesIsInItsAssembly()
        {
            XDocument theme = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Themes", "Zallanex", "Resources.xaml"));
            string[] sources = theme.Descendants().Select(element => (string)element.Attribute("Source")).Where(source => source != null && source.Contains(";component/")).ToArray();

            Assert.NotEmpty(sources);
            Assert.All(sources, source => Assert.Contains(
                Path.ChangeExtension(source.Substring(source.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length), ".baml").ToLowerInvariant(),
                ComponentResources(source.Substring(1, source.IndexOf(';') - 1))));
        }

        /// <summary>
        /// The feedback zone (001), run as the module manager runs it (its work-item file without its registrations, whose
        /// lists and screens hold WPF types): while it runs, its work item serves the lists' texts under 035's key through
        /// the program's resource service; the icons that its lists load by pack URI are in 038, in the program's folder.
        /// </summary>
        [Fact]
        public void TheFeedbackZoneServesItsTextsAndItsIconsAreInTheProgramsFolder()
        {
            DependencyContainer container = this.StartedWithWorkItems();
            string folder = this.ModuleFolder("FeedbackZone", type => false);
            var host = HostOf(folder, container);

            host.InitializeModule();
            IResourceManager texts = container.Resolve<IResourceService>().GetResourceManager("http://zallanex-electric.com/workbench/localization/FeedbackZoneResources");

            Assert.Equal("3 Error(s)", string.Format(CultureInfo.InvariantCulture, texts.GetString("NbErrorsMsg", CultureInfo.InvariantCulture), 3));
            Assert.Subset(ComponentResources("JaldaVex.Workbench.Resources"), new HashSet<string> { "resources/misc/eventlogerror.png_", "resources/misc/eventlogwarn.png_", "resources/misc/eventloginfo.png_" });
            host.DisposeModule();
        }

        /// <summary>
        /// The screen controller of each navigating tool (019, 027, 028, 032) as its work-item file registers it (the
        /// file's other registrations open the tool in WPF's shell): built with the tool's own extension point, which
        /// the program declares, and the region of the tool's view that shows the screens.
        /// </summary>
        [Fact]
        public void EachToolsScreenControllerTakesItsExtensionPointAndRegion()
        {
            DependencyContainer container = this.StartedWithWorkItems();
            // The shell is a WPF window, none under Mono: the controller keeps it for its start.
            container.RegisterType<IShell>(new InjectionNullReferenceBuild());
            var tools = new Dictionary<string, string>
            {
                { "Configuration", "MELSALIO.PSxBuilder.Configuration" },
                { "ProjectManagement", "MELSALIO.PSxBuilder.ProjectManagement" },
                { "Quotation", "MELSALIO.PSxBuilder.Quotation" },
                { "SelectionTool", "MELSALIO.SelectionTool" },
            };

            foreach (KeyValuePair<string, string> tool in tools)
            {
                string folder = this.ModuleFolder(tool.Key, type => type.StartsWith(typeof(ExtensibilityScreenController).FullName + ",", StringComparison.Ordinal));
                var controller = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(container, folder).GetInstance<ExtensibilityScreenController>();

                var screens = (IExtensionPoint<ViewModel>)typeof(ExtensibilityScreenController)
                    .GetField("viewModelExtensionPoint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
                Assert.Equal(ScreensOf(tool.Value), screens.ContractName);
                Assert.Equal(tool.Key + "Region", controller.RegionName);
            }
        }

        /// <summary>
        /// Each sub-module, run as the module manager runs it (its host, module file and root work item configured from
        /// its work-item file, without the root controller and its tool metadata, which open a view port in WPF's
        /// shell), lists its screen under the extension point of the tool that runs it while it runs, and withdraws it
        /// when it stops. (The screens themselves are not created: their base view model holds a WPF type.) So does the PSx
        /// Builder tool (022) with its Save As button on the shell toolbar (a WPF command, not created either).
        /// </summary>
        [Fact]
        public void ASubModuleListsItsScreenUnderItsToolsPointWhileItRuns()
        {
            DependencyContainer container = this.StartedWithWorkItems();
            ExportProvider extensionPoints = container.Resolve<ExportProvider>();
            // The extensions of a tool's point (beside the point itself), left uncreated.
            Func<string, int> listed = point => extensionPoints.GetExports<object, IDictionary<string, object>>(point)
                .Count(export => AttributedModelServices.GetTypeIdentity(typeof(object)).Equals(export.Metadata["ExportTypeIdentity"]));
            var modules = new Dictionary<string, string>
            {
                { "PlantEdition", ScreensOf("MELSALIO.PSxBuilder.Configuration") },
                { "ProjectInformation", ScreensOf("MELSALIO.PSxBuilder.ProjectManagement") },
                { "BillOfMaterial", ScreensOf("MELSALIO.PSxBuilder.Quotation") },
                { "Report", ScreensOf("MELSALIO.PSxBuilder.Quotation") },
                { "PSxBuilder", "http://zallanex-electric.com/workbench/shell/toolbar" },
            };

            foreach (KeyValuePair<string, string> module in modules)
            {
                string folder = this.ModuleFolder(module.Key, type => !type.StartsWith(typeof(IWorkItemController).FullName + ",", StringComparison.Ordinal) && !type.Contains(".ToolMetadata,") && !type.StartsWith("System.Object,", StringComparison.Ordinal));
                var host = HostOf(folder, container);

                int before = listed(module.Value);
                host.InitializeModule();
                Assert.Equal(before + 1, listed(module.Value));
                host.DisposeModule();
                Assert.Equal(before, listed(module.Value));
            }
        }
    }
}
