/*
 * Toolbar button bound to ShellCommands.Undo; it forwards the provider, "Undo" twice and 70 to
 * DefaultButton and keeps no state of its own.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class UndoButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Undo; } }

        public UndoButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Undo", "Undo", 70) { }
    }
}
