/*
 * Commands the Free licence screen invokes; FreeController implements them through checkout, email
 * or licence manager activation, registration and skipping.
 */
using System;
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Free
{
    public interface IFreeController : IController
    {
        void Exit();
        void Continue();
        void Check();
        void CreateAccount();
        void Activate(String email);
        void Activate();
        void Register();
        void SkipForever();
    }
}
