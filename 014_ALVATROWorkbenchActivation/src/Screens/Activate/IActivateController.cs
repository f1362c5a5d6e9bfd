/*
 * Callbacks the activation screen raises: cancel, activate with user details, or request a key.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Activation.Screens.Activate
{
    public interface IActivateController : IController
    {
        void Canceled();
        void Activate(string user, string organization, string serial);
        void Requested();
    }
}
