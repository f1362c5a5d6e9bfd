namespace ALVATRO.ToolPattern.Presentation.Themes 
{   
    /// <summary>
    /// Contains numeric editor skins
    /// </summary>
    public class XamNumericEditorSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultXamNumericEditor = "http://zallanex-electric.com/2011/skins/XamNumericEditor/Default";
    }
}
