/*
 * Commands the Broken licence screen calls: exit, or check again.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Broken
{
    public interface IBrokenController : IController
    {
        void Exit();
        void Check();
    }
}
