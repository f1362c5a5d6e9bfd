using ALVATRO.ToolPattern.Controllers;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// The PSx Builder screen controller, as its state machine knows it.
    /// </summary>
    public interface IPSxBuilderScreenController : IController
    {
    }
}
