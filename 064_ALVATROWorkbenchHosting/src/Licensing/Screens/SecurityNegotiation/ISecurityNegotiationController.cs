/*
 * Command offered after a security negotiation failure: open date settings.
 */
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.SecurityNegotiation
{
    public interface ISecurityNegotiationController : IController
    {
        void ChangeDate();
    }
}
