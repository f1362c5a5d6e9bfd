/*
 * Registers the aspects component in a Unity container. The interception manager becomes a
 * container-wide singleton whose constructor receives the resolved parameters service, and it is
 * then resolved once and initialized while the container is being configured.
 */
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Unity;
namespace ALVATRO.ToolPattern.Aspects.Hosting
{
	internal class DefaultBootstrap :ALVATRO.ToolPattern.Hosting.IBootstrap,ALVATRO.ToolPattern.Configuration.IConfigure<Microsoft.Practices.Unity.IUnityContainer>
	{
		public string ComponentName
		{
			get
			{
				return "Aspects";
			}
		}
		void ALVATRO.ToolPattern.Configuration.IConfigure<Microsoft.Practices.Unity.IUnityContainer>.Configure(Microsoft.Practices.Unity.IUnityContainer container)
		{
			ALVATRO.ToolPattern.Requires.NotNull<IUnityContainer>(container, "container");
			ALVATRO.ToolPattern.Aspects.Hosting.DefaultBootstrap.Configure(container);
		}
		private static void Configure(Microsoft.Practices.Unity.IUnityContainer container)
		{
			// The single-argument InjectionConstructor selects the constructor that takes only the
			// parameters service, so the manager uses its built-in parameter name and
			// PolicySet.Default.
			container.RegisterSingleton<ALVATRO.ToolPattern.Aspects.IInterceptionManager, ALVATRO.ToolPattern.Aspects.InterceptionManager>(new Microsoft.Practices.Unity.InjectionMember[]
			{
				new Microsoft.Practices.Unity.InjectionConstructor(new object[]
				{
					new Microsoft.Practices.Unity.ResolvedParameter<ALVATRO.ToolPattern.Parameters.IParametersService>()
				})
			});
			// Resolving the manager here creates the singleton during configuration instead of on
			// first use, so Initialize runs at startup.
			container.Resolve<ALVATRO.ToolPattern.Aspects.IInterceptionManager>(new Microsoft.Practices.Unity.ResolverOverride[0]).Initialize();
		}
	}
}
