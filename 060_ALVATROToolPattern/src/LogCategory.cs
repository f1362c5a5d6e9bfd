/*
 * Reserved log category identifiers as uint values from 0 to 14, the same unsigned type as the Id
 * of ILogCategorySettings.
 */
namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Predefined and reserved log categories.
    /// </summary>
    public enum LogCategory : uint
    {
        Default = 0u,

        Skins = 1u,

        Workbench = 2u,

        FileStorage = 3u,

        Printing = 4u,

        Parameters = 5u,

        Modularity = 6u,

        Help = 7u,

        DataAccess = 8u,

        Troubleshooting = 9u,

        LogConsole = 10u,

        Reporting = 11u,

        ServiceModel = 12u,

        Localization = 13u,

        Licensing = 14u
    }
}
