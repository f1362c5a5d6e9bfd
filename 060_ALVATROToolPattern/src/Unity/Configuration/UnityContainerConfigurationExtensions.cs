/*
 * Loads a Unity configuration section into a container, either from a section passed in directly
 * or from the section named "unity" read through an IConfigurationAccessor. The overloads without
 * a name forward a null name, and each overload returns the container so calls can be chained.
 */
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Unity.Configuration {

    public static class UnityContainerConfigurationExtensions {

        public static IUnityContainer Configure(this IUnityContainer container, UnityConfigurationSection section, string name) {
            Requires.NotNull(section, nameof(section));

            // A null name becomes the empty string, so passing no name configures the section's
            // unnamed container element; the container argument itself is not checked here.
            section.Configure(container, name ?? string.Empty);
            return container;
        }

        public static IUnityContainer Configure(this IUnityContainer container, UnityConfigurationSection section) {
            return container.Configure(section, null);
        }

        public static IUnityContainer Configure(this IUnityContainer container, IConfigurationAccessor accessor, string name) {
            Requires.NotNull(accessor, nameof(accessor));
            // Only the accessor is checked before the section is read, so a null section returned
            // from the accessor fails at the check in the section overload.
            return container.Configure(accessor.GetSection<UnityConfigurationSection>("unity", true), name);
        }

        public static IUnityContainer Configure(this IUnityContainer container, IConfigurationAccessor accessor) {
            return container.Configure(accessor, null);
        }
    }
}
