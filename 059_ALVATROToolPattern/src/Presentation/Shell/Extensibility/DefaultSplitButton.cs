/*
 * Split-button base whose tooltip comes from the localization provider. The first two constructors
 * fetch it by key and name through a checked helper before the base constructor runs. The third
 * also takes the command the button invokes.
 */
using System.Windows.Input;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class DefaultSplitButton : ToolBarSplitButton
    {
        /// <summary>
        /// Key used by the constructor that receives only a resource name.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/workbench/localization/toolbar";

        protected DefaultSplitButton(ILocalizationProvider provider, string resourceKey, string resourceName, string shapeResource, int order)
            : base(Provide(provider, resourceKey, resourceName), shapeResource, order)
        {
        }

        protected DefaultSplitButton(ILocalizationProvider provider, string resourceName, string shapeResource, int order)
            : this(provider, ResourceKey, resourceName, shapeResource, order)
        {
        }

        /// <summary>
        /// Variant for a button bound to a command; the tooltip resource name selects the entry
        /// looked up under the given key.
        /// </summary>
        protected DefaultSplitButton(ICommand command, ILocalizationProvider provider, string resourceKey, string tooltipResourceName, string shapeResource, int order)
            : base(command, provider.GetLocalizedData(resourceKey, tooltipResourceName), shapeResource, order)
        {
            provider.GetLocalizedData(resourceKey, tooltipResourceName);
        }

        /// <summary>
        /// Runs in the base-constructor argument list, so it checks the provider before using it.
        /// </summary>
        private static ILocalizedData Provide(ILocalizationProvider provider, string resourceKey, string resourceName)
        {
            Requires.NotNull(provider, "provider");
            return provider.GetLocalizedData(resourceKey, resourceName);
        }
    }
}
