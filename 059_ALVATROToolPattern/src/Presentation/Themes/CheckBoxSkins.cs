namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains check boxe skins
    /// </summary>
    public class CheckBoxSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultCheckBox = "http://zallanex-electric.com/2011/skins/CheckBox/Default";
    }
}
