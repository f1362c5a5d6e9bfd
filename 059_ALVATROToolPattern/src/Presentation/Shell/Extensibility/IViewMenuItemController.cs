/*
 * Controller called with a ViewMenuItem at two points: on creation and on execution.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    using ALVATRO.ToolPattern.Controllers;

    public interface IViewMenuItemController : IController
    {
        void OnCreated(ViewMenuItem item);

        void OnExecuted(ViewMenuItem item);
    }
}
