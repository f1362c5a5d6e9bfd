/*
 * Print drop-down with two fixed entries, print preview and print, each bound to a shared
 * ShellCommands command. The button subscribes one stored handler to the CanExecuteChanged event
 * of each entry's command. It is enabled whenever at least one of those commands can execute with
 * a null parameter, and Dispose removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class PrintMenuButton : DefaultMenuButton, IDisposable
    {
        private class PrintPreviewButton : DefaultMenuButtonItem
        {
            public override ICommand Command { get { return ShellCommands.PrintPreview; } }
            internal PrintPreviewButton([NotNull] ILocalizationProvider provider)
                : base(provider, "PrintPreview", "PrintPreview") { }
        }

        private class PrintButton : DefaultMenuButtonItem
        {
            public override ICommand Command { get { return ShellCommands.Print; } }
            internal PrintButton([NotNull] ILocalizationProvider provider)
                : base(provider, "Print", "Print") { }
        }

        private readonly ToolBarMenuButtonItem[] items;
        public override IEnumerable<ToolBarMenuButtonItem> Items { get { return items; } }
        public override string AutomationId { get { return "PrintMenu"; } }
        /// <summary>
        /// Kept as one delegate instance so that the handler added in Initialize is the same one
        /// removed in Dispose.
        /// </summary>
        private readonly EventHandler handler;

        public PrintMenuButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Printing", "Print", 60)
        {
            items = new ToolBarMenuButtonItem[] { new PrintPreviewButton(provider), new PrintButton(provider) };
            handler = OnCommandCanExecuteChanged;

            Initialize();
        }

        private void Initialize()
        {
            foreach (var i in items.OfType<ToolBarMenuButtonMenuItem>().Select(i => i.Command))
            {
                // Removing before adding keeps a repeated Initialize from subscribing the handler
                // twice.
                i.CanExecuteChanged -= handler;
                i.CanExecuteChanged += handler;
            }
            // Only items that are ToolBarMenuButtonMenuItem count. Example: if preview is
            // unavailable but print is available, the button is still enabled.
            if (items.OfType<ToolBarMenuButtonMenuItem>().Select(i => i.Command).Any(i => i.CanExecute(null)))
                IsEnabled = true;
            else
                IsEnabled = false;
        }

        /// <summary>
        /// Re-evaluates both commands whenever either raises CanExecuteChanged, using the same rule
        /// as Initialize.
        /// </summary>
        private void OnCommandCanExecuteChanged(object sender, EventArgs e)
        {
            if (items.OfType<ToolBarMenuButtonMenuItem>().Select(i => i.Command).Any(i => i.CanExecute(null)))
                IsEnabled = true;
            else
                IsEnabled = false;
        }

        public void Dispose()
        {
            foreach (var i in items.OfType<ToolBarMenuButtonMenuItem>().Select(i => i.Command))
                i.CanExecuteChanged -= handler;
        }
    }
}
