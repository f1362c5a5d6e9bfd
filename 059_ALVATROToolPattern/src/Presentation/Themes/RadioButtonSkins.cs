/*
 * URI-shaped string constant naming the default radio button skin.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public class RadioButtonSkins
    {
        public const string DefaultRadioButton = "http://zallanex-electric.com/2011/skins/RadionButton/Default";
    }
}
