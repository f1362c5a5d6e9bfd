/*
 * URI-shaped string constant naming the pin toggle button skin.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public class ToggleButtonSkins
    {
        public const string PinButton = "http://zallanex-electric.com/2011/skins/ToggleButton/PinButton";
    }
}
