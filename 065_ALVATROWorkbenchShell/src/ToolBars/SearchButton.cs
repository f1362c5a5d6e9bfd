/*
 * Toolbar button bound to ShellCommands.Search; it forwards the provider, "Search" twice and 120
 * to DefaultButton, which supplies the rest of the button's behaviour.
 */
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class SearchButton : DefaultButton
    {
        public override ICommand Command { get { return ShellCommands.Search; } }

        public SearchButton([NotNull] ILocalizationProvider provider)
            : base(provider, "Search", "Search", 120) { }
    }
}
