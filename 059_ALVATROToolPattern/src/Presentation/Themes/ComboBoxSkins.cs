namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains combo box skins
    /// </summary>
    public class ComboBoxSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultComboBox = "http://zallanex-electric.com/2011/skins/ComboBox/Default";
    }
}
