namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains text editor skins
    /// </summary>
    public class XamTextEditorSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultXamTextEditor = "http://zallanex-electric.com/2011/skins/XamTextEditor/Default";

    }
}
