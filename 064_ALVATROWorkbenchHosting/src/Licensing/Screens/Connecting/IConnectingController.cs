/*
 * Callback the Connecting screen uses to cancel a pending connectivity check.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connecting
{
    public interface IConnectingController : IController
    {
        void Cancel();
    }
}
