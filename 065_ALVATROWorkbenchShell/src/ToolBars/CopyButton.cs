/*
 * Toolbar button that exposes the shared ShellCommands.Copy command; the rest, including what the
 * two "Copy" strings and the number 100 control, is handled by DefaultButton.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class CopyButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Copy; } }

        public CopyButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Copy", "Copy", 100) { }
    }
}
