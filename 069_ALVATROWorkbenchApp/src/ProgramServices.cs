using ALVATRO.Framework.Localization;
using ALVATRO.Framework.Localization.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;

namespace ALVATRO.Workbench.App
{
    /// <summary>
    /// The services that no bootstrap component registers and the program's parts resolve: the program's
    /// environment, the localization provider and the workbench's security manager (SecAuth4s).
    /// </summary>
    public static class ProgramServices
    {
        public static void Register(IUnityContainer container)
        {
            ALVATRO.ToolPattern.Requires.NotNull(container, "container");

            container.RegisterInstance<IEnvironment>(new ProgramEnvironment());

            container.RegisterSingleton<ILocalizationConfiguration, LocalizationConfiguration>();
            container.RegisterSingleton<ILocalizationProvider, LocalizationProvider>();

            // 053's bootstrap registers its own, older contract (ALVATRO.Framework.Security.ISecurityManager); the
            // workbench, the parameters and the shell resolve this one.
            container.RegisterSingleton<ALVATRO.ToolPattern.Security.ISecurityManager, ALVATRO.Workbench.Hosting.Security.SecurityManager>();
        }
    }
}
