/*
 * Standalone toolbar button bound to ShellCommands.Help; it passes "Help", "Questionmark" and 150
 * to DefaultButton, the same values HelpMenuButton gives its own base.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class HelpButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Help; } }

        public HelpButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Help", "Questionmark", 150) { }
    }
}
