using MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens
{
    public partial class ProjectManagementViewModel
    {
        /// <summary>
        /// The inner view model; it registers this view model for project information navigation.
        /// </summary>
        private ALVATROProjectManagementViewModel _ProjectManagementViewModel;
    }
}
