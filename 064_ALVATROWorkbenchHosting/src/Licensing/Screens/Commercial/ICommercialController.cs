/*
 * Commands the Commercial licence screen calls on its controller: exit, continue, check or
 * activate.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial
{
    public interface ICommercialController : IController
    {
        void Exit();
        void Continue();
        void Check();
        void Activate();
    }
}
