/*
 * URI-shaped string constants naming the default button skin and the title-bar close button skin.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains button skins
    /// </summary>
    public class ButtonSkins
    {
        public const string DefaultButton = "http://zallanex-electric.com/2011/skins/Button/Default";
        public const string TitleBarClose = "http://zallanex-electric.com/2011/skins/Button/TitleBarClose";
    }
}
