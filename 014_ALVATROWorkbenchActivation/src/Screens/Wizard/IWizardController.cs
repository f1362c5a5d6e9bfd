/*
 * Single callback the wizard screen raises once it is closed.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Activation.Screens.Wizard
{
    public interface IWizardController : IController
    {
        void Closed();
    }
}
