/*
 * Toolbar button bound to the shared ShellCommands.Cut command; it passes the provider, "Cut"
 * twice and 90 to DefaultButton, where Copy passes 100 and Paste 110.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class CutButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Cut; } }

        public CutButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Cut", "Cut", 90) { }
    }
}
