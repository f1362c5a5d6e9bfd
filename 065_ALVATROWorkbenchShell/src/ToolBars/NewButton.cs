/*
 * Toolbar button bound to ShellCommands.New; it passes "New" twice and 10, the smallest number
 * among the toolbar buttons here, to DefaultButton.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class NewButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.New; } }

        public NewButton([NotNull] ILocalizationProvider provider)
            : base(provider, "New", "New", 10) { }
    }
}
