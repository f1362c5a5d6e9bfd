using System;
using CommonServiceLocator;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Typed access to services: from the program's service locator, or from a given service provider.
    /// </summary>
    public static class ServiceProvider
    {
        public static T GetService<T>()
        {
            return ServiceLocator.Current.GetInstance<T>();
        }

        public static T GetService<T>(IServiceProvider serviceProvider)
        {
            Requires.NotNull(serviceProvider, "serviceProvider");
            return (T)serviceProvider.GetService(typeof(T));
        }
    }
}
