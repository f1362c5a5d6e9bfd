/*
 * Base for toolbar buttons whose tooltip is looked up through a localization provider instead of
 * being passed in ready-made. Each constructor resolves the localized data by resource key and
 * name before the base constructor runs, so the provider is only used during construction and
 * isn't kept.
 */
using System.Windows;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class DefaultButton : ToolBarButton
    {
        /// <summary>
        /// Default resource key, used by the shorter constructor when a subclass gives only a
        /// resource name.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        protected DefaultButton(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, int order)
            : base(Provide(provider, resourceKey, resourceName), shapeResource, order)
        {
        }

        protected DefaultButton(ILocalizationProvider provider, string resourceName, string shapeResource, int order)
            : this(provider, ResourceKey, resourceName, shapeResource, order)
        {
        }

        /// <summary>
        /// Runs inside the base-constructor argument list, which is why the provider check lives
        /// here and not in a constructor body.
        /// </summary>
        private static ILocalizedData Provide(ILocalizationProvider provider, string resourceKey, string resourceName)
        {
            Requires.NotNull(provider, "provider");
            return provider.GetLocalizedData(resourceKey, resourceName);
        }
    }
}
