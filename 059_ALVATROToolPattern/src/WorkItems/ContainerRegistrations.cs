namespace ALVATRO.ToolPattern.WorkItems
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Resolves every registration of a type: the unnamed one (if any) and the named ones, as the
    /// components registered under both forms (configurators, controllers) are meant to be used
    /// together.
    /// </summary>
    internal static class ContainerRegistrations
    {
        internal static bool IsRegistered(IUnityContainer container, Type type, string name)
        {
            return container.Registrations.Any(r => r.RegisteredType == type && r.Name == name);
        }

        internal static IList<T> ResolveEvery<T>(IUnityContainer container)
        {
            List<T> result = new List<T>();
            if (IsRegistered(container, typeof(T), null))
            {
                result.Add(container.Resolve<T>());
            }

            result.AddRange(container.ResolveAll<T>());
            return result;
        }
    }
}
