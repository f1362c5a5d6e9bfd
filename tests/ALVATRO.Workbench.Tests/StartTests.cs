using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.Workbench.App;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.Workbench.Tests
{
    /// <summary>
    /// The program's configuration (the start part's App.config, which is this test's configuration) run through the
    /// start's registrations and the bootstrap to its end, without a window. Mono has no WPF: the bootstraps whose
    /// Configure needs it are left out of the list (<see cref="WpfBootstraps"/>), and the extensibility manager that
    /// one of them registers (its constructor asks for the WPF application) is a test double.
    /// </summary>
    [Collection("The program (service locator)")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Extensibility: the manager's constructor reads System.Windows.Application. Workbench: region adapters for
        /// WPF controls and the application's resource dictionaries. Shell: the main window and its views.
        /// </summary>
        private static readonly string[] WpfBootstraps =
        {
            "ALVATRO.ToolPattern.Extensibility.Hosting.DefaultBootstrap",
            "ALVATRO.Framework.Clipboard.Hosting.DefaultBootstrap",
            "ALVATRO.Framework.Printing.Hosting.DefaultBootstrap",
            "ALVATRO.Workbench.Hosting.DefaultBootstrap",
            "ALVATRO.Workbench.Shell.Hosting.DefaultBootstrap",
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
        /// The program's configuration without the bootstraps that need WPF.
        /// </summary>
        private FileConfigurationAccessor ConfigurationWithoutWpf()
        {
            XDocument document = XDocument.Load(ProgramConfiguration);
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
            container.RegisterInstance<IExtensibilityManager>(new TestExtensibilityManager());

            ProgramServices.Register(container);
            Assert.IsType<ProgramEnvironment>(container.Resolve<IEnvironment>());
            // The program keeps its parameters in the system's common data folder (/usr/share under Mono): the tests
            // keep them in a folder of their own.
            container.RegisterInstance<IEnvironment>(new TestEnvironment(this.dataDirectory));

            Bootstrap.Run(container, progress == null ? (Action<double>)null : progress.Add);
            return container;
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
            IModuleCatalog catalog = this.Started().Resolve<IModuleCatalog>();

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
    }
}
