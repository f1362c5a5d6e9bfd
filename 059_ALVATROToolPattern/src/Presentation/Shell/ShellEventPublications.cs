/*
 * Constant URI-style topic strings identifying the shell closing, closed and started events.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell
{
    public static class ShellEventPublications
    {
        public const string ShellClosing = "http://zallanex-electric.com/workbench/shell/closing";

        public const string ShellClosed = "http://vendor.example/workbench/shell/closed";

        public const string ShellStarted = "http://zallanex-electric.com/workbench/shell/started";
    }
}
