/*
 * Defines the toolbar's About button. Its header and tooltip are looked up from the localization
 * provider under one fixed About resource key. Clicking it runs the shell's About command, and its
 * icon is the application's "Help" resource.
 */
using System.Windows;
using System.Windows.Input;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
using CommonServiceLocator;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class AboutButtonMenuItem : OrderedToolBarMenuButtonItem
    {
        private const string AboutResourceKey = "http://zallanex-electric.com/workbench/localization/About";

        /// <summary>
        /// Both strings are resolved by Provide while the base constructor's arguments are
        /// evaluated, so a null provider throws before the base runs.
        /// </summary>
        public AboutButtonMenuItem(ILocalizationProvider provider, IServiceLocator serviceLocator) : base(Provide(provider, "AboutMenuItemHeader"), Provide(provider, "AboutMenuItemTooltip"), int.MaxValue)
        {
        }

        /// <summary>
        /// Command 
        /// </summary>
        public override ICommand Command
        {
            get { return ShellCommands.About; }
        }

        /// <summary>
        /// The icon to represent the button (might just be a string).
        /// </summary>
        public override object Icon
        {
            // Looked up on every read from the current application's resource dictionary; a
            // missing "Help" key yields null.
            get { return Application.Current.Resources["Help"]; }
        }

        /// <summary>
        /// Combines the shared About resource key with the given name, such as
        /// "AboutMenuItemHeader", to fetch one localized entry.
        /// </summary>
        internal static ILocalizedData Provide(ILocalizationProvider provider, string resourceName)
        {
            Requires.NotNull(provider, "provider");

            return provider.GetLocalizedData(AboutResourceKey, resourceName);
        }
    }
}
