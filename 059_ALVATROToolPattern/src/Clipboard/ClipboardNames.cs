namespace ALVATRO.ToolPattern.Clipboard
{
    // Provides references to standard clipboard identifiers.
    public static class ClipboardNames
    {
        // The owner URI for clipboard data items.
        public const string ClipboardId = "http://vendor.example/2011/clipboard/";

        // The key for the Workbench specific collection.
        public const string WorkbenchId = "workbench";
    }
}
