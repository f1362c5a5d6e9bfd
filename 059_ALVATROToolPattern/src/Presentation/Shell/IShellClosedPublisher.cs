/*
 * Exposes a ShellClosed event whose handlers receive plain EventArgs.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;

    public interface IShellClosedPublisher
    {
        event EventHandler<EventArgs> ShellClosed;
    }
}
