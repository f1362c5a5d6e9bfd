/*
 * Toolbar button bound to ShellCommands.Export, which returns the same static command object on
 * every read; DefaultButton receives the provider, "Export" twice and the number 50.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class ExportButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Export; } }

        public ExportButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Export", "Export", 50) { }
    }
}
