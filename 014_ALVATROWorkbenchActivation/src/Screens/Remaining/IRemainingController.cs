/*
 * Callbacks from the remaining-time screen: go on to activation, or continue.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Activation.Screens.Remaining
{
    public interface IRemainingController : IController
    {
        void Activate();
        void Continue();
    }
}
