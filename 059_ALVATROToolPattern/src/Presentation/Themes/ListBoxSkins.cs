namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains list box skins
    /// </summary>
   public class ListBoxSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultListBox = "http://zallanex-electric.com/2011/skins/ListBox/Default";
    }
}
