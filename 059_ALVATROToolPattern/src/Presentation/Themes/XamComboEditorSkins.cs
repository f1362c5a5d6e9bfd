namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains xam combo editor skins
    /// </summary>
    public class XamComboEditorSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultXamComboEditor = "http://zallanex-electric.com/2011/skins/XamComboEditor/Default";
    }
}
