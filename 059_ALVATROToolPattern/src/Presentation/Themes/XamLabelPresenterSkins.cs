namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains xam label presneter skins
    /// </summary>
    public class XamLabelPresenterSkins
    {
        /// <summary>
        /// Style resource key. Assign it as Skin.Name to apply the style.
        /// </summary>
        public const string DefaultXamLabelPresenter = "http://zallanex-electric.com/2011/skins/LabelPresenter/Default";
    }
}
