/*
 * URI-shaped string constants naming two window skins, one for dialogs and one for message
 * dialogs.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains window skins
    /// </summary>
    public class WindowSkins
    {
        public const string Dialog = "http://zallanex-electric.com/2011/skins/Window/Dialog";
        public const string MessageDialog = "http://zallanex-electric.com/2011/skins/Window/MessageDialog";
    }
}
