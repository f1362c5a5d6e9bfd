/*
 * Toolbar button bound to ShellCommands.ToggleFullScreen; unlike most buttons here, its two base
 * strings differ ("FullScreen" and "EnterFullScreen"), and it passes 140 to DefaultButton.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class FullScreenButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.ToggleFullScreen; } }

        public FullScreenButton([NotNull] ILocalizationProvider provider)
            : base(provider, "FullScreen", "EnterFullScreen", 140) { }
    }
}
