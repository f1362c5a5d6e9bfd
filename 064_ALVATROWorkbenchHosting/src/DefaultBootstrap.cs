/*
 * Sets up the workbench's root container in a fixed order. It adds the configurators for modules
 * and work items, presentation services, Prism region adapters and behaviors, application
 * resources, and finally the culture controller. The last two are resolved and started during
 * configuration instead of only being registered. The nested configurators add registrations to
 * each module's or work item's own container when those are configured.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Prism;
using Prism.Regions;
using Prism.Regions.Behaviors;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Extensibility.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Parameters.Configuration;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Presentation.ViewModels.Metadata;
using ALVATRO.ToolPattern.Presentation.ViewModels.Regions;
using ALVATRO.ToolPattern.Presentation.Views;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Resources.Configuration;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.Workbench.Hosting
{
   [System.Reflection.Obfuscation(Exclude = false, ApplyToMembers = false, Feature = "-rename")]
   internal class DefaultBootstrap : IBootstrap
   {
      public string ComponentName
      {
         get 
         { 
            return "Workbench"; 
         }
      }

      void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
      {
         Requires.NotNull(container, "container");

         ConfigureComposite(container);
         ConfigurePresentation(container);
         ConfigureRegions(container);
         ConfigureResources(container);
         // ConfigureResources and ConfigureCulture resolve and initialize their services
         // immediately, so they come after the other registrations.
         ConfigureCulture(container);
      }

      private static void ConfigureComposite(IUnityContainer container)
      {
         // Singletons: one configurator instance serves every module and every work item.
         container.RegisterSingleton<IConfigure<ModuleBase>, ModuleConfigure>();
         container.RegisterSingleton<IConfigure<WorkItem>, WorkItemConfigure>();
      }

      private static void ConfigurePresentation(IUnityContainer container)
      {
         // Shares the root command repository instead of creating one per container.
         container.RegisterInstance<ICommandRepository>(CommandRepository.Root);
         container.RegisterSingleton<IPresentationConductor, PresentationConductor>();

         // The factory gets the service locator resolved from this container, plus a fixed list of
         // two extension types, which are registered below as singletons.
         container.RegisterSingleton<IExtensionFactory, ExtensionFactory>(new InjectionConstructor(new LocalResolvedParameter(typeof(IServiceLocator))),
                                                                          new InjectionProperty("ExtensionTypes", new Type[] {typeof(BindingExtension), typeof(RoutedCommandBindingExtension)}));
         container.RegisterSingleton<BindingExtension>();
         container.RegisterSingleton<RoutedCommandBindingExtension>();
         container.RegisterSingleton<IMetadataExtension, MetadataExtension>();

         // Transient: each resolution creates a new RegionsExtension, unlike the singletons around
         // it.
         container.RegisterType<IRegionsExtension, RegionsExtension>();
      }

      private static void ConfigureRegions(IUnityContainer container)
      {
         container.RegisterSingleton<RegionAdapterMappings>();
         container.RegisterSingleton<IRegionBehaviorFactory, RegionBehaviorFactory>();

         // Mappings and adapters are resolved from the container, so their constructor
         // dependencies are injected.
         RegionAdapterMappings regionAdapterMappings = container.Resolve<RegionAdapterMappings>();

         // A Selector is also an ItemsControl. Prism's mapping lookup starts from the control's
         // own type and walks up its base types, so a Selector host gets the Selector adapter.
         regionAdapterMappings.RegisterMapping(typeof(Selector), container.Resolve<SelectorRegionAdapter>());
         regionAdapterMappings.RegisterMapping(typeof(ItemsControl), container.Resolve<ItemsControlRegionAdapter>());
         regionAdapterMappings.RegisterMapping(typeof(ContentControl), container.Resolve<ContentControlRegionAdapter>());

         IRegionBehaviorFactory behaviors = container.Resolve<IRegionBehaviorFactory>();

         // AddIfMissing keeps any behavior already registered under the same key. The custom
         // behavior at the end uses the plain key "RegionAware".
         behaviors.AddIfMissing(AutoPopulateRegionBehavior.BehaviorKey, typeof(AutoPopulateRegionBehavior));
         behaviors.AddIfMissing(BindRegionContextToDependencyObjectBehavior.BehaviorKey, typeof(BindRegionContextToDependencyObjectBehavior));
         behaviors.AddIfMissing(RegionActiveAwareBehavior.BehaviorKey, typeof(RegionActiveAwareBehavior));
         behaviors.AddIfMissing(SyncRegionContextWithHostBehavior.BehaviorKey, typeof(SyncRegionContextWithHostBehavior));
         behaviors.AddIfMissing(RegionManagerRegistrationBehavior.BehaviorKey, typeof(RegionManagerRegistrationBehavior));
         behaviors.AddIfMissing("RegionAware", typeof(RegionAwareRegionBehavior));

         ExceptionExtensions.RegisterFrameworkExceptionType(typeof(ActivationException));
         ExceptionExtensions.RegisterFrameworkExceptionType(typeof(ResolutionFailedException));
      }

      private static void ConfigureResources(IUnityContainer container)
      {
         // Registered as a Tuple<Type, ResourceManager> instance, so consumers resolve the pair by
         // that exact tuple type.
         container.RegisterInstance(Tuple.Create(typeof(ALVATRO.Workbench.Resources.WindowResources), ALVATRO.Workbench.Resources.WindowResources.ResourceManager));

         // The dictionaries come from the extension point at the application resources identifier.
         // Application resolves to the instance registered in WorkbenchApplication.OnStartup.
         container.RegisterSingleton<IResourcesManager, ResourcesManager>(new InjectionConstructor(new ExtensionPointInjectionValue(typeof(IExtensionPoint<ResourceDictionary>), typeof(ResourceDictionary), "http://zallanex-electric.com/workbench/resources/application"),
                                                                                                   new ResolvedParameter<Application>()));

         // Initialized immediately, so the contributed dictionaries are merged into the
         // application's resources during configuration.
         container.Resolve<IResourcesManager>().Initialize();
      }

      private static void ConfigureCulture(IUnityContainer container)
      {
         // Singleton, so the instance initialized here, which holds the event subscriptions, is
         // the one every later resolution returns.
         container.RegisterSingleton<CurrentCultureController>();
         container.Resolve<CurrentCultureController>().Initialize();
      }

      private class ModuleConfigure : IConfigure<ModuleBase>
      {
         public void Configure(ModuleBase module)
         {
            Requires.NotNull(module, "module");

            // Registrations go into the module's own container, fetched through ServiceProvider,
            // not into the root.
            Configure(ServiceProvider.GetService<IUnityContainer>(module));
         }
         private void Configure(IUnityContainer container)
         {
            Requires.NotNull(container, "container");

            // Each module container gets its own resource, parameters and extensibility
            // configuration singletons.
            container.RegisterSingleton<IResourceProvider, ResourceProvider>();
            container.RegisterSingleton<IResourceConfiguration, ResourceConfiguration>();
            container.RegisterSingleton<IParametersConfiguration, ParametersConfiguration>();
            container.RegisterSingleton<IExtensibilityConfiguration, ExtensibilityConfiguration>();
         }
      }
      /// <summary>
      /// Same as for modules but per work item, with its own presentation conductor and no
      /// parameters configuration. Its extensibility and resource configurations read the work item's file
      /// in its base directory (a module's WorkItem.config), whose extensions the work item resolves.
      /// </summary>
      private class WorkItemConfigure : IConfigure<WorkItem>
      {
         public void Configure(WorkItem workItem)
         {
            Requires.NotNull(workItem, "workItem");

            Configure(workItem.Container, workItem.BaseDirectory);
         }
         private void Configure(IUnityContainer container, string baseDirectory)
         {
            Requires.NotNull(container, "container");

            // One accessor instance is passed to both the resource and the extensibility
            // configuration.
            var configuration = new FileConfigurationAccessor(baseDirectory, WorkItemConfigurator.DefaultConfigFileName);
            container.RegisterSingleton<IResourceProvider, ResourceProvider>();
            container.RegisterSingleton<IResourceConfiguration, ResourceConfiguration>(new InjectionConstructor(configuration));
            // The service locator is resolved from the work item's container at construction.
            container.RegisterSingleton<IExtensibilityConfiguration, ExtensibilityConfiguration>(new InjectionConstructor(configuration, new ResolvedParameter<IServiceLocator>()));
            container.RegisterSingleton<IPresentationConductor, PresentationConductor>();
         }
      }
   }
}
