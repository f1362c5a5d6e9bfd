/*
 * Toolbar button bound to ShellCommands.Open; the constructor only forwards the provider, "Open"
 * twice and 20 to DefaultButton, which does the rest.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class OpenButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Open; } }

        public OpenButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Open", "Open", 20) { }
    }
}
