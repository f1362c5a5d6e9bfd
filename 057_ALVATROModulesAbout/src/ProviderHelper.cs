/*
 * Looks up this module's localized texts by name under one fixed resource key.
 */
namespace ALVATRO.Modules.About
{
    using ALVATRO.ToolPattern.Localization;

    internal static class ProviderHelper
    {
        internal const string ResourceKey = "http://Zallanex-Electric/About/Toolbars";

        internal static ILocalizedData Provide(ILocalizationProvider provider, string resourceName)
    {
        // The provider is checked before the lookup is made.
        ToolPattern.Requires.NotNull<ILocalizationProvider>(provider, "provider");
            return provider.GetLocalizedData(ResourceKey, resourceName);
        }
    }
}
