/*
 * Holds a string key for the wait cursor.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public static class CursorKeys
    {
        public const string Wait = "http://vendor.example/2011/skins/Cursor/Wait";
    }
}
