using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Controllers
{
    // Defines the base contract for controllers.
    public interface IController
    {
        // Gets the controller's root work item.
        WorkItem WorkItem { get; }

        // Executes the controller's default action.
        void Execute();
    }
}
