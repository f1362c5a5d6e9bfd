/*
 * Callbacks from the request screen: cancel, go back, or mail.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Activation.Screens.Request
{
    public interface IRequestController : IController
    {
        void Canceled();
        void Back();
        void Mail();
    }
}
