namespace ALVATRO.ToolPattern.Presentation.Shell
{
    /// <summary>
    /// Shared region name keys; a rename breaks every lookup that uses the old string.
    /// </summary>
    public static class RegionNames
    {
        // Default regions for ExtensionAware
        public const string Menu = "Menu";
        public const string Tool = "Tool";
        public const string Main = "Main";
        public const string Status = "Status";
        public const string Notification = "Notification";

        // Other regions within Workbench shell
        public const string Navigation = "Navigation";
    }
}
