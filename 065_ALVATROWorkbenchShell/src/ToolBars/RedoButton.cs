/*
 * Toolbar button bound to ShellCommands.Redo; it passes the provider, "Redo" twice and 80 to
 * DefaultButton, between Undo at 70 and Cut at 90.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class RedoButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Redo; } }

        public RedoButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Redo", "Redo", 80) { }
    }
}
