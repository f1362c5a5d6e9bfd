/*
 * Menu-button counterpart of the default toolbar button: the tooltip is fetched from the
 * localization provider by key and name during construction, then handed to the menu-button base
 * with the shape resource and order.
 */
using System.Windows;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class DefaultMenuButton : ToolBarMenuButton
    {
        /// <summary>
        /// Key used when a subclass passes only a resource name.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        protected DefaultMenuButton(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, int order)
            : base(Provide(provider, resourceKey, resourceName), shapeResource, order)
        {
        }

        protected DefaultMenuButton(ILocalizationProvider provider, string resourceName, string shapeResource, int order)
            : this(provider, ResourceKey, resourceName, shapeResource, order)
        {
        }

        /// <summary>
        /// Called from the base-constructor argument list, so the provider has to be checked here,
        /// before the lookup.
        /// </summary>
        private static ILocalizedData Provide(ILocalizationProvider provider, string resourceKey, string resourceName)
        {
            Requires.NotNull(provider, "provider");
            return provider.GetLocalizedData(resourceKey, resourceName);
        }
    }
}
