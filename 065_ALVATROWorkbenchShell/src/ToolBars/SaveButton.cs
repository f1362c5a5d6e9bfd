/*
 * Toolbar button bound to ShellCommands.Save; its constructor forwards the provider, "Save" for
 * both strings and the number 30 to DefaultButton, and it adds no state.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class SaveButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Save; } }

        public SaveButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Save", "Save", 30) { }
    }
}
