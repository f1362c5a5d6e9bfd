/*
 * Standalone variant of the project management view model that keeps a map from view names to view
 * models and exposes the selected one as CurrentViewModel. Construction builds an empty map in
 * Init and then navigates straight to the project information view.
 */
using MELSALIO.Common.Interface.Helper;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// ProjectManagementViewModel used for the StandAlone ProjectManagement
    /// </summary>
    public class StandaloneProjectManagementViewModel : ProjectManagementViewModelBase
    {
        #region constructors

        public StandaloneProjectManagementViewModel() : base(null)
        {
            // This runs after the base constructor, so the map from Init exists; by now it needs
            // an entry for this name, or the indexer throws KeyNotFoundException.
            Navigate(Constants.BuilderViewModel_ProjectInformationViewModel);
        }
        #endregion

        protected override void Init(object parentViewModel = null)
        {
            this.ViewNameViewModelTypeDictionary = new Dictionary<string, IObservableObject>();
        }

        #region properties

        #region commands

        public IGenericViewModel CurrentViewModel
        {
            get
            {
                return _currentViewModel;
            }
            set
            {
                _currentViewModel = value;
                // Raised on every set, even when the new value equals the old one.
                this.RaisePropertyChanged("CurrentViewModel");
            }
        }
        /// <summary>
        /// on navigate
        /// </summary>
        /// <param name="viewModelName">the view model name to navigate</param>
        public override void Navigate(string viewModelName)
        {
            ProgressService.Instance.Show();
            // An entry that does not implement IGenericViewModel becomes null through the as cast.
            CurrentViewModel = ViewNameViewModelTypeDictionary[viewModelName] as IGenericViewModel;
        }

        #endregion

        #endregion
    }
}
