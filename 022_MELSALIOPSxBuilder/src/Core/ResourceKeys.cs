/*
 * Holds a shared resource key string that the toolbar buttons hand to their base class.
 */
namespace MELSALIO.PSxBuilder.Core
{
    public static class ResourceKeys
    {
        public const string PSXBuildeResKey = "http://Zallanex-Electric/PSXBuilder/Toolbars";
    }
}
