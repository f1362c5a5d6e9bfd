/*
 * ALVATRO-hosted variant of the project management view model that works through a parent
 * ProjectManagementViewModel. During base construction it stores that parent and registers it with
 * the navigation service under the project information name. Navigation requests go to the parent
 * first and then to the base handling.
 */
using MELSALIO.PSxBuilder.Interface.Helpers;
using MELSALIO.PSxBuilder.Utilities.Services;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// ProjectManagementViewModel used for the ALVATRO application
    /// </summary>
    public class ALVATROProjectManagementViewModel : ProjectManagementViewModelBase
    {
        #region constructors

        public ALVATROProjectManagementViewModel(ProjectManagementViewModel parentViewModel)
            : base(parentViewModel)
        {

        }
        #endregion

        protected override void Init(object parentViewModel)
        {
            // The as cast leaves the field null when the argument is not a
            // ProjectManagementViewModel.
            _ParentViewModel = parentViewModel as ProjectManagementViewModel;
        }

        protected override void InitProjectInformationView()
        {
            // Add project information on the navigation Service
            NavigationService.Instance.AddViewModel(Constants.BuilderViewModel_ProjectInformationViewModel, _ParentViewModel);
        }

        #region properties

        #region commands
        public override void Navigate(string viewModelName)
        {
            // The parent does the actual navigation; the base Navigate in
            // ProjectManagementViewModelBase has an empty body.
            _ParentViewModel.Navigate(viewModelName);
            base.Navigate(viewModelName);
        }
        #endregion

        #endregion
    }
}
