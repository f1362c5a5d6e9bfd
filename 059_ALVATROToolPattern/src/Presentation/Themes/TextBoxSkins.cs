/*
 * URI-shaped string constant naming the default single-line text box skin.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public class TextBoxSkins
    {
        public const string DefaultSingleLineTextBox = "http://zallanex-electric.com/2011/skins/TextBox/DefaultSingleLine";
    }
}
