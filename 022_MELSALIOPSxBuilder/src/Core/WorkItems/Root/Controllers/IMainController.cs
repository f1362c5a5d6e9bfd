using ALVATRO.ToolPattern.Controllers;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// The controller of the main view model.
    /// </summary>
    public interface IMainController : IController
    {
    }
}
