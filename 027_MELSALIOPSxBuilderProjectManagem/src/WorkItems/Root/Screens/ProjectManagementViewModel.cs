/*
 * Navigation view model for the project management screen, built from its screen controller, model
 * and work item. Its constructor also creates the ALVATRO view model, which registers this
 * instance with the navigation service.
 */
using MELSALIO.PSxBuilder.Utilities;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens
{
    public partial class ProjectManagementViewModel : NavigationViewModel<ProjectManagementModel>
    {
        public ProjectManagementViewModel(
            SingleScreenController controller,
            ProjectManagementModel modelView,
            WorkItem workItem)
            : base(controller, modelView, workItem)
        {
            // Passing this lets the ALVATRO view model store it as its parent and register it
            // under the project information view model name.
            _ProjectManagementViewModel = new ALVATROProjectManagementViewModel(this);
        }
    }
}
