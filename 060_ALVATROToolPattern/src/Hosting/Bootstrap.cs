using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Unity;
using CommonServiceLocator;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Hosting
{
    /// <summary>
    /// Configures the program's container: sets the service locator and the UI dispatcher, registers the base
    /// services, then runs the bootstrap components that the <c>bootstrap</c> section lists, in its order; the
    /// components that also initialize (<see cref="IInitialize{T}"/>) do so once all are configured, in the same order.
    /// </summary>
    public static class Bootstrap
    {
        /// <summary>
        /// The name of the configuration section listing the bootstrap components.
        /// </summary>
        public const string SectionName = "bootstrap";

        /// <summary>
        /// Configures <paramref name="container"/>; <paramref name="progress"/> (optional) receives the percentage
        /// of components configured after each one.
        /// </summary>
        public static void Run(IUnityContainer container, Action<double> progress)
        {
            Requires.NotNull(container, "container");

            RegisterBaseServices(container);

            IList<IBootstrap> components = CreateComponents(container.Resolve<IConfigurationAccessor>());
            for (int i = 0; i < components.Count; i++)
            {
                components[i].Configure(container);

                if (progress != null)
                {
                    progress((i + 1) * 100.0 / components.Count);
                }
            }

            foreach (IInitialize<IUnityContainer> component in components.OfType<IInitialize<IUnityContainer>>())
            {
                component.Initialize(container);
            }
        }

        private static void RegisterBaseServices(IUnityContainer container)
        {
            // A host may have registered its own; the program's container (a DependencyContainer) is its own
            // service locator.
            if (!container.IsTypeRegistered<IServiceLocator>())
            {
                container.RegisterInstance<IServiceLocator>(container as IServiceLocator ?? new ALVATROUnityServiceLocator(container));
            }

            IServiceLocator serviceLocator = container.Resolve<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            // The application registers its dispatcher before the bootstrap runs on a pool thread.
            if (container.IsTypeRegistered<Dispatcher>())
            {
                UIDispatcher.Current = container.Resolve<Dispatcher>();
            }

            if (!container.IsTypeRegistered<IConfigurationAccessor>())
            {
                container.RegisterInstance<IConfigurationAccessor>(ApplicationConfigurationAccessor.Current);
            }

            if (!container.IsTypeRegistered<IEventBroker>())
            {
                container.RegisterSingleton<IEventBroker, EventBroker>();
            }
        }

        private static IList<IBootstrap> CreateComponents(IConfigurationAccessor configurationAccessor)
        {
            BootstrapSection section = configurationAccessor.GetSection<BootstrapSection>(SectionName, true);

            return section.Components
                .Cast<BootstrapComponentElement>()
                .Select(element => CreateComponent(element.TypeName))
                .ToList();
        }

        private static IBootstrap CreateComponent(string typeName)
        {
            Type type = (Type)Converters.TypeName.ConvertFrom(typeName);
            Requires.Assignable(type, typeof(IBootstrap), "type");

            // The components are internal classes with an implicit constructor.
            return (IBootstrap)Activator.CreateInstance(type, true);
        }
    }
}
