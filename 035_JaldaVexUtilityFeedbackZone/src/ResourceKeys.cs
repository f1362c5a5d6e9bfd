/*
 * Holds a single constant string used as the key that identifies the feedback zone's localization
 * resources.
 */
namespace JaldaVex.Utility.FeedbackZone
{
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Used in many places")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Design reasons")]
    public static class ResourceKeys
    {
        public const string FeedbackZone = "http://zallanex-electric.com/workbench/localization/FeedbackZoneResources";
    }
}
