/*
 * Toolbar button bound to ShellCommands.Import; it hands DefaultButton the provider, "Import" as
 * both strings and 40, between Save's 30 and Export's 50.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class ImportButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Import; } }

        public ImportButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Import", "Import", 40) { }
    }
}
