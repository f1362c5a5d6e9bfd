/*
 * Registers the extensibility services in a Unity container. The configuration and the manager are
 * registered as singletons; the manager is then resolved, given the catalog built from the
 * configuration, and registered as the container's ExportProvider. Because the catalog is
 * registered before the manager is exposed, anything that later resolves ExportProvider sees the
 * configured extension points and extensions.
 */
using System.ComponentModel.Composition.Hosting;
using System.Reflection;

using Microsoft.Practices.Unity;

using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Extensibility.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.ToolPattern.Extensibility.Hosting
{
	[Obfuscation(Exclude=false, ApplyToMembers=false, Feature="-rename")]
	internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
	{
		public string ComponentName
		{
			get { return "Extensibility"; }
		}

		void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
		{
			Requires.NotNull(container, "container");
			Configure(container);
		}

		private static void Configure(IUnityContainer container)
		{
			container.RegisterSingleton<IExtensibilityConfiguration, ExtensibilityConfiguration>();
			container.RegisterSingleton<IExtensibilityManager, ExtensibilityManager>();

			var extManager = container.Resolve<ExtensibilityManager>();
			extManager.Register(container.Resolve<IExtensibilityConfiguration>().CreateCatalog());

			container.RegisterInstance<ExportProvider>(extManager);
		}
	}
}
