/*
 * Menu item that opens the about box. The static constructor builds one routed command and wraps
 * it once in a shared command object. Each instance attaches its handlers to that shared object.
 * Running the command asks the stored service locator for an about manager and shows it. Header
 * and tooltip come from localized texts, and the icon comes from an application resource.
 */
namespace ALVATRO.Modules.About
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using ALVATRO.ToolPattern.Client.About;
    using ALVATRO.ToolPattern.Extensibility;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using CommonServiceLocator;
    using System.Collections.Generic;
    using System.Windows.Ink;

    public class AboutButtonMenuItem : ToolBarMenuButtonMenuItem
    {
        private List<string> EulaCulture = new List<string>() { "en", "de", "fr" , "es" , "it", "ja", "zh" , "pt"};
        private string EulaPath = "Eula"; 

        /// <summary>
        /// Created once for the type, so every instance's Command returns this same object.
        /// </summary>
        private static readonly RoutedCommand aboutButtonItemRoutedCommand;
        /// <summary>
        /// Static, so each new instance's constructor replaces the locator the execute handler
        /// uses.
        /// </summary>
        private static IServiceLocator serviceLocator;

		public static AlvatroRoutedCommand AboutButtonItemALVATROCommand;

		static AboutButtonMenuItem()
		{
			aboutButtonItemRoutedCommand = new RoutedCommand("MyAboutButtonItem", typeof(ToolBarMenuButtonItem));
			AboutButtonItemALVATROCommand = new AlvatroRoutedCommand(aboutButtonItemRoutedCommand);
		}

		public override ICommand Command
		{
			get { return aboutButtonItemRoutedCommand; }
		}

		public override object Icon
		{
			// Builds a new image on each read from the Drawing of the Shape_AboutButton brush;
			// FindResource throws if that key is not found.
			get { return new DrawingImage(((DrawingBrush)Application.Current.FindResource("Shape_AboutButton")).Drawing); }
		}

        
		public AboutButtonMenuItem(ILocalizationProvider provider, IServiceLocator sl) : base(ProviderHelper.Provide(provider, "AboutMenuItemHeader"), ProviderHelper.Provide(provider, "AboutMenuItemTooltip"))
		{
			AboutButtonItemALVATROCommand.ExecutedEvent += new ExecutedRoutedEventHandler(AboutButtonItemCommand_ExecutedEvent);
			AboutButtonItemALVATROCommand.CanExecuteEvent += new CanExecuteRoutedEventHandler(AboutButtonItemCommand_CanExecuteEvent);

            serviceLocator = sl;
		}
        		
        private void AboutButtonItemCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
		{
			// The item is always enabled.
			e.CanExecute = true;
		}

		private void AboutButtonItemCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
		{
            IAboutManager aboutManager = serviceLocator.GetInstance<IAboutManager>();
			// If the locator gives back no manager, nothing is shown.
			if (aboutManager != null)
			{
				aboutManager.Show();
			}

			// Raised after each run so bound controls query CanExecute again.
			AboutButtonItemALVATROCommand.RaiseCanExecuteChanged();
		}
	}
}
