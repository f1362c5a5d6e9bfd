namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens.ViewModel
{
    using System.Collections.Generic;

    using MELSALIO.Common.Interface.Application;
    using MELSALIO.Common.Interface.Helper;
    using MELSALIO.PSxBuilder.ConfigurationBuilder;

    /// <summary>
    /// The members the project management view models use: the configuration builder, the environment, the parent
    /// view model, the views by name and the current view, and the two steps the constructor runs.
    /// </summary>
    public abstract partial class ProjectManagementViewModelBase
    {
        protected static ConfigurationBuilder Builder;

        protected IEnvironment _env;

        protected ProjectManagementViewModel _ParentViewModel;

        protected Dictionary<string, IObservableObject> ViewNameViewModelTypeDictionary;

        protected IGenericViewModel _currentViewModel;

        /// <summary>
        /// Takes the parent view model (null when standalone).
        /// </summary>
        protected abstract void Init(object parentViewModel = null);

        /// <summary>
        /// Makes the project information view reachable; nothing to do unless a subclass adds it.
        /// </summary>
        protected virtual void InitProjectInformationView()
        {
        }
    }
}
