/*
 * Exercises the framework's bootstrap and the services it leaves in a dependency container, using
 * the test configuration and a temporary data directory. xUnit creates a new instance for each
 * test, so each test gets its own directory. Most tests build a container through Bootstrapped,
 * which registers a test environment over that directory and a test extensibility manager before
 * running the bootstrap. They then resolve one service, such as logging, parameters, the module
 * catalog or encryption, and check it. Persistence tests bootstrap twice, so the second container
 * reads what the first wrote to the shared directory, and Dispose deletes that directory with
 * everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ALVATRO.Framework.Configuration;
using ALVATRO.Framework.Logging;
using ALVATRO.Framework.Logging.Formatting;
using ALVATRO.Framework.Modularity;
using ALVATRO.Framework.Parameters.Repositories;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Service;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Parameters.Exceptions;
using ALVATRO.ToolPattern.Security.DataProtection;
using ALVATRO.ToolPattern.Unity;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.Framework.Tests
{
    /// <summary>
    /// Runs the program's bootstrap over the test configuration (App.config): the framework parts that run
    /// without WPF, in the program's order.
    /// </summary>
    public class BootstrapTests : IDisposable
    {
        /// <summary>
        /// Parameter name used by the parameter tests. The configured default for it is 800, as the
        /// fallback tests assert.
        /// </summary>
        private const string Width = "http://vendor.example/parameters/test/width";
        /// <summary>
        /// Unique for each instance, so stored parameters and generated config files never leak
        /// between tests. ConfigFile creates it when needed, and Dispose removes it.
        /// </summary>
        private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "framework-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// When progress is given, each value the bootstrap reports is appended to it. With null,
        /// Run receives a null callback rather than a do-nothing delegate.
        /// </summary>
        private DependencyContainer Bootstrapped(List<double> progress = null)
        {
            DependencyContainer container = TestContainer.Create();
            // Registered by the workbench and the extensibility part in the program; both need WPF there.
            container.RegisterInstance<IEnvironment>(new TestEnvironment(this.dataDirectory));
            container.RegisterInstance<IExtensibilityManager>(new TestExtensibilityManager());

            // The cast gives both branches of the conditional a common type. The method group
            // progress.Add then converts to Action<double>.
            Bootstrap.Run(container, progress == null ? (Action<double>)null : progress.Add);
            return container;
        }

        /// <summary>
        /// The Exists check covers tests that never wrote anything to the directory. The recursive
        /// delete removes the parameter storage file and every generated config file.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(this.dataDirectory))
            {
                Directory.Delete(this.dataDirectory, true);
            }
        }

        [Fact]
        public void RunConfiguresEveryListedComponentAndLeavesItsServicesResolvable()
        {
            var progress = new List<double>();
            DependencyContainer container = this.Bootstrapped(progress);

            // The expected sequence is five equal steps of 20, ending at 100.
            Assert.Equal(new[] { 20.0, 40.0, 60.0, 80.0, 100.0 }, progress);
            // Run leaves this container as the global service locator. The configuration accessor
            // it registers is the application-wide one.
            Assert.Same(container, ServiceLocator.Current);
            Assert.Same(ApplicationConfigurationAccessor.Current, container.Resolve<IConfigurationAccessor>());
            // Resolving twice and comparing identity checks that the broker and the configuration
            // service are single instances. For logging, only the concrete type is checked.
            Assert.Same(container.Resolve<IEventBroker>(), container.Resolve<IEventBroker>());
            Assert.IsType<LoggingService>(container.Resolve<ILoggingService>());
            Assert.Same(container.Resolve<IConfigurationService>(), container.Resolve<IConfigurationService>());
            Assert.NotNull(container.Resolve<IParametersService>());
            Assert.NotNull(container.Resolve<IEncryptionService>());
            // The manager takes the concrete catalog: it must be the registered (and initialized) singleton.
            Assert.Same(container.Resolve<IModuleCatalog>(), container.Resolve<IModuleManager>().Catalog);
        }

        [Fact]
        public void RunRefusesAListedTypeThatIsNoBootstrapBeforeConfiguringAnyComponent()
        {
            DependencyContainer container = TestContainer.Create();
            // The container's configuration accessor is replaced by a file that lists a type which
            // is not a bootstrap, so Run must refuse it.
            container.RegisterInstance<IConfigurationAccessor>(new FileConfigurationAccessor(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configurations", "not-a-bootstrap.config")));

            Assert.Throws<ArgumentException>(() => Bootstrap.Run(container, null));
            // No logging service is registered, so the list was checked before any component was
            // configured.
            Assert.False(container.IsTypeRegistered<ILoggingService>());
        }

        [Fact]
        public void LoggingWritesThroughLog4NetToTheConfiguredFile()
        {
            DependencyContainer container = this.Bootstrapped();
            // The GUID makes the message unique, so finding it in the shared log file cannot match
            // output from an earlier test or run.
            string message = "written by the framework tests " + Guid.NewGuid();

            container.Resolve<ILoggingService>().Write(new LogRecord { LogSource = "Tests", Level = LogLevel.Warning, Message = message });

            // The log file location is fixed by the test configuration, under the test output
            // directory.
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "framework-tests.log"));
            // The adapter maps the program's levels onto log4net levels of its own, shown as level-1 to level-6.
            Assert.Contains("level-4 Tests " + message, log);
        }

        [Fact]
        public void LoggingWritesThroughTheLoggerOfTheCategoryThatWasChecked()
        {
            ILoggingService logging = this.Bootstrapped().Resolve<ILoggingService>();
            // A random source name gives a logger that no other test touches, so turning it off
            // affects only this test.
            string source = "Source" + Guid.NewGuid().ToString("N");
            string message = "written for its category " + Guid.NewGuid();
            Assert.True(logging.IsEnabledFor(LogLevel.Warning, "Tests"));
            // A logger named after the source is turned off; the category's logger was checked and writes.
            ((log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(typeof(LoggingService).Assembly, source).Logger).Level = log4net.Core.Level.Off;

            // The record carries both the disabled source and the enabled category. The assert
            // shows the line is written, labelled with the source name.
            logging.Write(new LogRecord { LogSource = source, Category = "Tests", Level = LogLevel.Warning, Message = message });

            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "framework-tests.log"));
            Assert.Contains("level-4 " + source + " " + message, log);
        }

        [Fact]
        public void TheDelimitedTextFormatterReadsBackValuesThatHoldTheDelimiter()
        {
            var formatter = new DelimitedTextFormatter();
            // Both the message and a parameter contain a semicolon. The round trip passes only if
            // serializing keeps those characters apart from the field separators.
            string text = formatter.Serialize(new LogRecord { Category = "Tests", Message = "Saved; closing", MessageId = "id", MessageParams = new object[] { "a;b" } });

            ILogRecord record = formatter.Deserialize(text);

            Assert.Equal("Saved; closing", record.Message);
            Assert.Equal("id", record.MessageId);
            Assert.Equal(new object[] { "a;b" }, record.MessageParams);
        }

        [Fact]
        public void ParametersAreSavedToTheStorageFileAndReadBack()
        {
            // The value goes explicitly to the User scope.
            this.Bootstrapped().Resolve<IParametersService>().SetValue(Width, "User", 1024);

            // The file name comes from FileParametersProvider, inside the environment's data
            // directory. The scope element with name User shows that the scope was written.
            string storage = Path.Combine(this.dataDirectory, FileParametersProvider.ParametersFileName);
            Assert.Contains("scope name=\"User\"", File.ReadAllText(storage));

            // A new program reads the value from the file.
            bool isDefault;
            // The second container shares the data directory, so the value can only come from the
            // file. isDefault being false confirms it is not the configured default.
            Assert.Equal(1024, this.Bootstrapped().Resolve<IParametersService>().GetValue<int>(Width, "User", out isDefault));
            Assert.False(isDefault);
        }

        [Fact]
        public void ParametersFollowTheScopePriorityAndFallBackToTheDefault()
        {
            IParametersService parameters = this.Bootstrapped().Resolve<IParametersService>();

            // Nothing is stored yet, so the configured default of 800 is returned.
            Assert.Equal(800, parameters.GetValue<int>(Width));

            // Only Machine holds a value now, so the unscoped read returns 640.
            parameters.SetValue(Width, "Machine", 640);
            Assert.Equal(640, parameters.GetValue<int>(Width));

            // The first scope of the strategy wins over the later ones.
            parameters.SetValue(Width, 1280);
            Assert.Equal(1280, parameters.GetValue<int>(Width));
            // Naming a scope bypasses the priority order and returns that scope's own value, which
            // the later unscoped write left at 640.
            Assert.Equal(640, parameters.GetValue<int>(Width, "Machine"));
        }

        [Fact]
        public void ParametersRefuseValuesOfAnotherTypeAndUnknownNames()
        {
            IParametersService parameters = this.Bootstrapped().Resolve<IParametersService>();

            // Width holds integers, so a string value is refused with a type validation error
            // rather than stored.
            Assert.Throws<ParameterTypeValidationException>(() => parameters.SetValue(Width, "wide"));
            // A name the configuration does not declare is refused with
            // ParameterNotFoundException.
            Assert.Throws<ParameterNotFoundException>(() => parameters.GetValue("http://vendor.example/parameters/test/unknown"));
        }

        [Fact]
        public void TheModuleCatalogReadsTheModuleFilesAndLinksTheirDependencies()
        {
            IModuleCatalog catalog = this.Bootstrapped().Resolve<IModuleCatalog>();

            // The ids are sorted before comparing, because the order of Modules is not part of the
            // check.
            Assert.Equal(new[] { "test/core", "test/tools" }, catalog.Modules.Select(m => m.ModuleManifest.Id).OrderBy(id => id));
            // Reading the module files starts no module; both stay Uninitialized.
            Assert.Equal(ModuleStatus.Uninitialized, catalog["test/core"].Status);
            Assert.Equal(ModuleStatus.Uninitialized, catalog["test/tools"].Status);
            Assert.Equal(new[] { "test/core" }, catalog["test/tools"].ModuleManifest.Dependencies);
            Assert.Equal("Tools", catalog["test/tools"].ModuleManifest.Name);
        }

        [Fact]
        public void TheModuleCatalogFlagsTwoModulesThatDependOnEachOtherAsCyclic()
        {
            // a depends on b and b depends on a, and both entries go into one modularity section.
            ModuleCatalog catalog = this.InitializedCatalog(this.ModuleFile("a", "b") + this.ModuleFile("b", "a"));

            // The ?. turns a missing ErrorInfo into a null that fails the assert, instead of a
            // NullReferenceException.
            Assert.Equal(ModuleError.CyclicDependency, catalog["a"].ErrorInfo?.ErrorCode);
            Assert.Equal(ModuleError.CyclicDependency, catalog["b"].ErrorInfo?.ErrorCode);
            Assert.Equal("Module a has a cyclic dependency.", catalog["a"].ErrorInfo?.Exception.Message);
        }

        [Fact]
        public void TheModuleCatalogFlagsAModuleWhoseDependencyIsInError()
        {
            // b depends on a module that is not in the catalog, so b is in error and c, which needs b, cannot start.
            ModuleCatalog catalog = this.InitializedCatalog(this.ModuleFile("c", "b") + this.ModuleFile("b", "missing"));

            Assert.Equal(ModuleError.DependencyNotFound, catalog["b"].ErrorInfo?.ErrorCode);
            // c gets Invalid rather than DependencyNotFound, because its dependency b exists but
            // is itself in error.
            Assert.Equal(ModuleError.Invalid, catalog["c"].ErrorInfo?.ErrorCode);
            Assert.Equal("Module c depends on a module in error.", catalog["c"].ErrorInfo?.Exception.Message);
        }

        [Fact]
        public void TheModuleCatalogKeepsTheFirstModuleWhenAnotherFileHasTheSameId()
        {
            IModuleCatalog catalog = this.Bootstrapped().Resolve<IModuleCatalog>();
            // The host instance is kept so the test can check that adding the duplicate neither
            // replaces it nor changes its status.
            IModuleHost core = catalog["test/core"];

            // The added file declares the same id, test/core, with another name and type. The
            // catalog keeps the first host.
            catalog.Add(this.ConfigFile("core", "module", "ALVATRO.ToolPattern.Modularity.Configuration.ModuleSection, ALVATRO.ToolPattern.Common",
                "<module id=\"test/core\" name=\"Copy\" version=\"1.0.0.0\" type=\"Test.CoreModule, Test.Core\" />"));

            Assert.Same(core, catalog["test/core"]);
            Assert.Equal(ModuleStatus.Uninitialized, core.Status);
        }

        /// <summary>Builds the real module catalog over a modularity section holding the given module entries, and initializes it.</summary>
        private ModuleCatalog InitializedCatalog(string modules)
        {
            // The catalog is built apart from the one Run registers and reads only the given
            // entries, so test/core and test/tools never mix in.
            DependencyContainer container = this.Bootstrapped();
            string catalogFile = this.ConfigFile("catalog", "modularity", "ALVATRO.Framework.Modularity.Configuration.ModularitySection, ALVATRO.Framework.Modularity",
                "<modularity><modules>" + modules + "</modules></modularity>");

            // Once this returns, the dependency error codes that the cyclic and missing-dependency
            // tests assert have been set.
            var catalog = new ModuleCatalog(new FileConfigurationAccessor(catalogFile), container);
            catalog.Initialize();
            return catalog;
        }

        /// <summary>Writes a module file with one dependency and returns its entry for a modularity section.</summary>
        private string ModuleFile(string id, string dependency)
        {
            // The id is also used as the module name and as the file name, so two calls with the
            // same id overwrite the same file.
            string file = this.ConfigFile(id, "module", "ALVATRO.ToolPattern.Modularity.Configuration.ModuleSection, ALVATRO.ToolPattern.Common",
                "<module id=\"" + id + "\" name=\"" + id + "\" version=\"1.0.0.0\" type=\"Test.Module, Test\"><dependencies><add moduleId=\"" + dependency + "\" /></dependencies></module>");
            // The entry refers to the written file by its full path.
            return "<add file=\"" + file + "\" />";
        }

        /// <summary>
        /// Writes a minimal .config that declares one custom section of the given type, followed by
        /// that section's XML. The name becomes the file name, so reusing a name overwrites the
        /// earlier file.
        /// </summary>
        private string ConfigFile(string name, string section, string type, string content)
        {
            // The directory may not exist yet if nothing has written to it. CreateDirectory does
            // nothing when it already exists.
            Directory.CreateDirectory(this.dataDirectory);
            string file = Path.Combine(this.dataDirectory, name + ".config");
            File.WriteAllText(file, "<configuration><configSections><section name=\"" + section + "\" type=\"" + type + "\" /></configSections>" + content + "</configuration>");
            return file;
        }

        [Fact]
        public void EncryptionRoundTrips()
        {
            IEncryptionService encryption = this.Bootstrapped().Resolve<IEncryptionService>();
            byte[] data = Encoding.UTF8.GetBytes("a value to protect");

            byte[] encrypted = encryption.Encrypt(data);

            // The ciphertext must differ from the input and decrypt back to it byte for byte.
            Assert.NotEqual(data, encrypted);
            Assert.Equal(data, encryption.Decrypt(encrypted));
        }

        [Fact]
        public void AResetParameterStaysResetForTheNextProgram()
        {
            IParametersService parameters = this.Bootstrapped().Resolve<IParametersService>();
            parameters.SetValue(Width, "User", 1024);

            // After the reset, a new container reading the same storage file sees the default 800
            // again, so the reset itself was persisted.
            parameters.ResetValue(Width, "User");

            Assert.Equal(800, this.Bootstrapped().Resolve<IParametersService>().GetValue<int>(Width));
        }
    }
}
