namespace ALVATRO.ToolPattern.Presentation.Themes
{
    /// <summary>
    /// Contains group box skins
    /// </summary>
    public class GroupBoxSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultGroupBox = "http://zallanex-electric.com/2011/skins/GroupBox/Default";
    }
}
