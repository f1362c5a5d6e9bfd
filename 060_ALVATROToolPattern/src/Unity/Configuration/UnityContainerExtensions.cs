using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
  /// <summary>
  ///   Provides extensions for unity container 
  /// </summary>
  /// <remarks>
  ///   This class contains all the extensions for Unity Container. It enables easy configuration of unity container by
  ///   configuration sections.
  /// </remarks>
  public static class UnityContainerExtensions
  {
    /// <summary>
    ///   Configures container with specified section of configuration.
    /// </summary>
    /// <param name="container"></param>
    /// <param name="section"></param>
    /// <param name="name"></param>
    public static IUnityContainer Configure (this IUnityContainer container, UnityConfigurationSection section, string name)
    {
      // The section is required here, but a null name selects the default (unnamed) container
      // because it is passed on as an empty string.
      Requires.NotNull (section, "section");

      // Registrations from the named container element are applied to the given container, which
      // is returned so calls can be chained.
      section.Configure (container, name ?? string.Empty);

      return container;
    }

    /// <summary>
    ///   Configures the container with default container.
    /// </summary>
    /// <param name="container"></param>
    /// <param name="section"></param>
    public static IUnityContainer Configure (this IUnityContainer container, UnityConfigurationSection section)
    {
      // A null name configures the default container.
      return Configure (container, section, null);
    }

    /// <summary>
    ///   Configures container based on configuration from configuration accessor, for name and configures default container
    ///   if name is not specified.
    /// </summary>
    /// <param name="container"></param>
    /// <param name="accessor"></param>
    /// <param name="name"></param>
    public static IUnityContainer Configure (this IUnityContainer container, IConfigurationAccessor accessor, string name)
    {
      Requires.NotNull (accessor, "accessor");

      // The "unity" section is requested with the flag set to true, so it is treated as required
      // rather than optional.
      return Configure (container, accessor.GetSection<UnityConfigurationSection>("unity", true), name);
    }

    /// <summary>
    ///   Configures default container based on configuration from configuration accessor.
    /// </summary>
    /// <param name="container"></param>
    /// <param name="accessor"></param>
    public static IUnityContainer Configure (this IUnityContainer container, IConfigurationAccessor accessor)
    {
      // Delegates with a null name, so the default container of the "unity" section is configured.
      return Configure (container, accessor, null);
    }
  }
}
