/*
 * Registers the printing services, views, view models, controllers and commands with a Unity
 * container, then adds configuration and localization extensions to it. Configure registers a
 * singleton print manager, two views and their view models, two controllers, and the print and
 * print preview commands. Initialize resolves the extensibility manager, so the container must
 * already hold an IExtensibilityManager registration. It then registers a catalog that ties the
 * parameters configuration and the resource provider to their contracts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Parameters.Configuration;
using ALVATRO.ToolPattern.Printing;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.Framework.Printing.Presentation;
using ALVATRO.Framework.Printing.Presentation.Commands;

namespace ALVATRO.Framework.Printing.Hosting
{
    // DefaultBootstrap performs the Printing library bootstrap operations
    // by providing Configure and Initialize methods for the Unity container.
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>, IInitialize<IUnityContainer>
    {
        /// <summary>
        /// Key under which Initialize exposes the parameters configuration built from this
        /// assembly.
        /// </summary>
        private const String ContractName = "http://vendor.example/workbench/parameters/configuration";
        #region IBootstrap Members

        public String ComponentName => "Printing";

        #endregion

        #region IConfigure<UnityContainer> Members

        /// <summary>
        /// Explicit implementation that checks the container for null before delegating to the
        /// static method.
        /// </summary>
        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, nameof(container));
            Configure(container);
        }

        private static void Configure(IUnityContainer container)
        {
            // print manager
            container.RegisterSingleton<IPrintManager, PrintManager>();

            // PrintPreview
            container.RegisterType<Object, PrintPreviewView>("PrintPreview");
            // The View property is filled by resolving the Object registered as "PrintPreview", so
            // this name must match the registration above it.
            container.RegisterType<PrintPreviewViewModel>(new InjectionProperty("View", new ResolvedParameter<Object>("PrintPreview")));

            // PageSetup
            container.RegisterType<Object, PageSetupView>("PageSetupView");
            // The same pattern as the print preview: "PageSetupView" must match the preceding
            // Object registration name.
            container.RegisterType<PageSetupViewModel>(new InjectionProperty("View", new ResolvedParameter<Object>("PageSetupView")));

            container.RegisterType<IPageSetupController, PageSetupController>();
            container.RegisterType<IPrintPreviewController, PrintPreviewController>();

            container.RegisterType<IRoutedCommandModel, PrintCommand>("ApplicationPrintCommand");
            // The remapping reuses the name of the PrintCommand registration, so both lines must
            // change together.
            container.RegisterRemapping<ICommandModel, IRoutedCommandModel>("ApplicationPrintCommand");
            container.RegisterType<IRoutedCommandModel, PrintPreviewCommand>("ApplicationPrintPreviewCommand");
            container.RegisterRemapping<ICommandModel, IRoutedCommandModel>("ApplicationPrintPreviewCommand");
        }
        #endregion

        #region IInitialize<UnityContainer> Members


        void IInitialize<IUnityContainer>.Initialize(IUnityContainer container)
        {
            Requires.NotNull(container, nameof(container));
            Initialize(container);
        }

        private static void Initialize(IUnityContainer container)
        {
            // Resolve fails if no IExtensibilityManager is registered in the container.
            var extensibilityManager = container.Resolve<IExtensibilityManager>();
            var resourceProvider = new ResourceProvider(new ResourceConfiguration());
            var parametersConfiguration = new ParametersConfiguration(new AssemblyConfigurationAccessor(typeof(DefaultBootstrap).Assembly));
            // Each factory lambda returns the single instance captured above, so repeated requests
            // share one object.
            extensibilityManager.Register(new ExtensionCatalog(
                        new ExtensionDefinition(ContractName, () => parametersConfiguration),
                        new ExtensionDefinition("http://zallanex-electric.com/presentation/localization", () => resourceProvider)));
        }
        #endregion

        class ResourceConfiguration : IResourceConfiguration
        {
            /// <summary>
            /// Because of yield, each enumeration builds new adapters; each mapping ties a key to
            /// one view's resources.
            /// </summary>
            public IEnumerable<ResourceMapping> CreateResourceMappings()
            {
                yield return new ResourceMapping("http://zallanex-electric.com/framework/printing/presentation/pagesetup", new ResourceManagerAdapter(typeof(PageSetupViewResources)));
                yield return new ResourceMapping("http://zallanex-electric.com/framework/printing/presentation/printpreview", new ResourceManagerAdapter(typeof(PrintPreviewViewResources)));
            }
        }
    }
}
