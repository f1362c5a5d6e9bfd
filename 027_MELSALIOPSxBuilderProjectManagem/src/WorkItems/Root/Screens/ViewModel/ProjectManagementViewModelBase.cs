/*
 * Abstract base for the project management view models. Its static constructor captures the
 * configuration builder singleton. Each instance captures the application environment and then
 * calls the subclass hooks Init and InitProjectInformationView. Navigation runs through the
 * virtual Navigate, reached from NavigateCommand or OnNavigationRequested, and subclasses override
 * it.
 */
namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens.ViewModel
{
    using System;
    using System.Windows.Input;

    using MELSALIO.Common.Interface.Helper;
    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.ConfigurationBuilder;
    using MELSALIO.PSxBuilder.Interface;
    using MELSALIO.PSxBuilder.Resources;
    using MELSALIO.PSxBuilder.Utilities;
    using MELSALIO.PSxBuilder.Utilities.Services;

    using ALVATRO.Framework.Modularity;
    using ALVATRO.ToolPattern.Modularity;
    using ALVATRO.ToolPattern.Presentation.UIComposition;

    /// <summary>
    /// The Project Management ViewModel base
    /// </summary>
    public abstract partial class ProjectManagementViewModelBase : GenericViewModel<object>
    {
        static ProjectManagementViewModelBase()
        {
            // Runs once, before the first instance is created or a static member is used, so every
            // instance shares the same builder.
            Builder = ConfigurationBuilder.Instance;
        }

        /// <summary>
        /// Virtual calls made from this constructor reach the subclass overrides before the
        /// subclass constructor body runs.
        /// </summary>
        public ProjectManagementViewModelBase(object parentViewModel = null)
        {
            _env = ApplicationContext.Environment;
            // Init must run first: the ALVATRO subclass sets its parent in Init and then registers
            // that parent in InitProjectInformationView.
            Init(parentViewModel);
            InitProjectInformationView();
        }

        /// <summary>
        /// Handle navigation event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="argument"></param>
        protected virtual void OnNavigationRequested(object sender, NavigationRequestedEventArgs argument)
        {
            Navigate(argument.TargetViewModelName);
        }

        #region properties

        #region commands
        public virtual void Navigate(string viewModelName)
        {
        }

        public virtual bool CanNavigate(string viewModelName)
        {
            // Always true, so NavigateCommand is enabled for every name unless a subclass
            // overrides this.
            return true;
        }

        public ICommand NavigateCommand
        {
            get
            {
                // Each get builds a new command that wraps the virtual Navigate and CanNavigate,
                // so subclass overrides are the ones invoked.
                return new GenericRelayCommand<string>(Navigate, CanNavigate);
            }
        }
        #endregion

        #endregion
    }
}
