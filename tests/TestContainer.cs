using System;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;

/// <summary>
/// The program's container without the two extensions of its root that need WPF (dispatcher marshalling and
/// resource dictionaries): Mono has no PresentationFramework. The registry extension that every container
/// carries is put back.
/// </summary>
internal static class TestContainer
{
    public static DependencyContainer Create()
    {
        var container = new DependencyContainer();
        container.RemoveAllExtensions();
        Type registry = typeof(DependencyContainer).Assembly.GetType("ALVATRO.ToolPattern.Unity.UnityRegistryBehaviorExtension", true);
        container.AddExtension((UnityContainerExtension)Activator.CreateInstance(registry, true));
        return container;
    }
}
