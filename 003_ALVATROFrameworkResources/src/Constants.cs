/*
 * Holds nested constants; the localization one identifies the extension point from which resource
 * providers are injected.
 */
namespace ALVATRO.Framework.Resources
{
    static class Constants
    {
        internal static class Localization
        {
            internal static class Extensibility
            {
                internal const string ResourceProvider = "http://zallanex-electric.com/presentation/localization";
            }
        }
    }
}
