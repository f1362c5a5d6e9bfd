/*
 * Toolbar menu button whose items come from an extension point. When that point is recomposed, it
 * raises a change notice for Items so bound views read the list again.
 */
namespace ALVATRO.Modules.About
{
	using System.Collections.Generic;
	using ALVATRO.ToolPattern.ComponentModel;
	using ALVATRO.ToolPattern.Extensibility;
	using ALVATRO.ToolPattern.Localization;
	using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
	using ALVATRO.Workbench.Shell.ToolBars;
	using DefaultMenuButton = ALVATRO.Workbench.Shell.ToolBars.DefaultMenuButton;

	public class HelpMenuButton : DefaultMenuButton
    {
        private readonly IExtensionPoint<ToolBarMenuButtonItem> menuItems;

        public override IEnumerable<ToolBarMenuButtonItem> Items
        {
            // Copies the current extensions into a new list on each read, so callers get a
            // snapshot that later recomposition does not alter.
            get { return new List<ToolBarMenuButtonItem>(this.menuItems); }
        }

        public HelpMenuButton(IExtensionPoint<ToolBarMenuButtonItem> menuItems, ILocalizationProvider provider) : base(provider, "http://Zallanex-Electric/About/Toolbars", "HelpMenuTooltip", "Shape_WiredCmdHelp", 1000)
        {
            ALVATRO.ToolPattern.Requires.NotNull(menuItems, Resources.Toolbars.HelpMenuItems);

            this.menuItems = menuItems;
            this.menuItems.Recomposed += this.OnToolsRecomposed;
        }

        private void OnToolsRecomposed(object sender, RecomposeEventArgs<ToolBarMenuButtonItem> e)
        {
            OnPropertyChanged("Items");
        }
    }
}
