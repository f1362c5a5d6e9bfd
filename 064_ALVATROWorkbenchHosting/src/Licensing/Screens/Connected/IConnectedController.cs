/*
 * Callback for the Connected screen; FreeController retries registration when connected.
 */
using System;
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connected
{
    public interface IConnectedController : IController
    {
        void Submit(Boolean connected);
    }
}
