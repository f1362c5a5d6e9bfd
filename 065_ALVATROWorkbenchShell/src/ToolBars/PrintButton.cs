/*
 * Toolbar button bound to ShellCommands.Print with "Print" twice and 60; PrintMenuButton passes
 * the same 60 and reuses this command in its own nested item.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class PrintButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Print; } }

        public PrintButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Print", "Print", 60) { }
    }
}
