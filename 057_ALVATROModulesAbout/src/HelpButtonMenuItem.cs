/*
 * Help menu item that opens a PDF manual from a fixed relative path. The static constructor builds
 * two shared commands. One wraps this item's own routed command and the other wraps the shell's
 * Help command. Each instance hooks the same always-enabled can-execute handler and the same
 * execute handler to both, so the menu item and the shell's help command open the same file.
 */
namespace ALVATRO.Modules.About
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using ALVATRO.ToolPattern.Extensibility;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using System.IO;
    using System.Diagnostics;

    public class HelpButtonMenuItem : ToolBarMenuButtonMenuItem
    {

        private static readonly RoutedCommand HelpButtonItemRoutedCommand;
	    public static AlvatroRoutedCommand HelpButtonItemALVATROCommand;
        public static AlvatroRoutedCommand HelpApplicationALVATROCommand;

		static HelpButtonMenuItem()
        {
            HelpButtonItemRoutedCommand = new RoutedCommand("MyHelpButtonItem", typeof(ToolBarMenuButtonItem));
            HelpButtonItemALVATROCommand = new AlvatroRoutedCommand(HelpButtonItemRoutedCommand);
            HelpApplicationALVATROCommand = new AlvatroRoutedCommand(ShellCommands.Help);

        }

        public override ICommand Command
		{
			get { return HelpButtonItemRoutedCommand; }
		}

		public override object Icon
		{
			get { return new DrawingImage(((DrawingBrush)Application.Current.FindResource("Shape_HelpButton")).Drawing); }
		}

		public HelpButtonMenuItem(ILocalizationProvider provider) : base(ProviderHelper.Provide(provider, "HelpMenuItemHeader"), ProviderHelper.Provide(provider, "HelpMenuItemTooltip"))
		{
			HelpButtonItemALVATROCommand.ExecutedEvent += new ExecutedRoutedEventHandler(HelpButtonItemCommand_ExecutedEvent);
			HelpButtonItemALVATROCommand.CanExecuteEvent += new CanExecuteRoutedEventHandler(HelpButtonItemCommand_CanExecuteEvent);
            
            HelpApplicationALVATROCommand.ExecutedEvent += new ExecutedRoutedEventHandler(HelpButtonItemCommand_ExecutedEvent);
            HelpApplicationALVATROCommand.CanExecuteEvent += new CanExecuteRoutedEventHandler(HelpButtonItemCommand_CanExecuteEvent);
		}
        		
        private void HelpButtonItemCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void HelpButtonItemCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
		{
			// The path is relative, so it resolves against the process's current directory; when
			// no file is found there, nothing is opened.
			string pdfPath = "Modules\\About\\Help\\PSx Builder V2.0.pdf";
			if (File.Exists(pdfPath))
			{
				try
				{
					// Any exception from starting the process is caught and ignored, so a failed
					// launch shows no message.
					Process.Start(pdfPath);
				}
				catch
				{
				}
			}

			// Only the item's own command raises CanExecuteChanged, even when the shell's Help
			// command started this run.
			HelpButtonItemALVATROCommand.RaiseCanExecuteChanged();
		}
	}
}
