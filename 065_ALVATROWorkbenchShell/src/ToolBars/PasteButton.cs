/*
 * Toolbar button bound to ShellCommands.Paste; it forwards the provider, "Paste" twice and 110 to
 * DefaultButton and keeps no state of its own beyond what the base holds.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class PasteButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Paste; } }

        public PasteButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Paste", "Paste", 110) { }
    }
}
