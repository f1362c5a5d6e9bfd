namespace MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens.ViewModel
{
    using System;
    using MELSALIO.PSxBuilder.Interface.Helpers;
    using MELSALIO.PSxBuilder.Interface.Plant;
    using MELSALIO.PSxBuilder.Interface.Plant.Event;
    using MELSALIO.PSxBuilder.Resources;
    using MELSALIO.PSxBuilder.Utilities;
    using MELSALIO.PSxBuilder.Utilities.Services;

    /// <summary> Represents a view model of the ALVATRO configurator.</summary>
    public class ALVATROConfigurationViewModel : ConfigurationViewModelBase
    {
        /// <summary>
        /// Set in Init during the base constructor. It is null if the parent passed in is null.
        /// </summary>
        private ConfigurationViewModel _ParentViewModel;

        /// <summary>Initializes a new instance of the <see cref="ALVATROConfigurationViewModel"/> class.</summary>
        /// <param name="parentViewModel">The parent View Model.</param>
        public ALVATROConfigurationViewModel(ConfigurationViewModel parentViewModel)
            : base(parentViewModel)
        {
        }

        /// <summary>Initiates the specified parent view model.</summary>
        /// <param name="parentViewModel">The parent view model.</param>
        protected override void Init(object parentViewModel = null)
        {
            _ParentViewModel = parentViewModel as ConfigurationViewModel;

            // The static builder's event keeps a reference to this instance for as long as the
            // subscription exists.
            ConfBuilder.ConfigurationChanged += OnPlantLoaded;
        }
        protected void OnPlantLoaded(Object sender, IConfigurationImpactEventArgs e)
        {
            // A null or empty screen name means the change asks for no navigation.
            if (!string.IsNullOrEmpty(e.ScreenToNavigateTo))
            {
                this.Navigate(e.ScreenToNavigateTo);
            }
        }

        /// <summary>
        /// Initializes the plant view.
        /// </summary>
        protected override void InitPlantView()
        {
            // Both screen names map to the same parent view model. Navigation to either one is
            // handled by that parent.
            NavigationService.Instance.AddViewModel(Resources.Constants.BuilderViewModel_PlantEditionViewModel, this._ParentViewModel);
        }

        /// <summary>
        /// Initializes the control unit configuration.
        /// </summary>
        protected override void InitControlUnitConfiguration()
        {
            NavigationService.Instance.AddViewModel(Resources.Constants.BuilderViewModel_ControlUnitConfigurationViewModel, this._ParentViewModel);
        }

        /// <summary> Navigates thought the specified view model.</summary>
        /// <param name="viewModelName">Name of the view model.</param>
        public override void Navigate(string viewModelName)
        {
            // The parent does the actual navigation. The base call does nothing. This throws if
            // the parent is null.
            _ParentViewModel.Navigate(viewModelName);
            base.Navigate(viewModelName);
        }

    }
}
