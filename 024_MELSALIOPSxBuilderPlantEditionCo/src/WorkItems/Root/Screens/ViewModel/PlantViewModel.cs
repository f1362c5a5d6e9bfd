/*
 * Presents a plant as a grid in which each control unit gets one summary view model and every
 * section row gets a content entry for that summary. The constructor builds a fixed, ordered list
 * of rows, with group header rows followed by their member rows, and subscribes to ModelUpdated
 * notifications. On each notification, OnPlantModelUpdated clears and rebuilds all rows on the UI
 * thread, then pushes per-control-unit statistics to the summaries and to the section entries.
 * Commands create, edit and remove control units through the configuration builder, and the
 * profile properties total the product counts of the selected network and software profiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities.Services;
using IProduct = MELSALIO.Common.Interface.Product.IProduct;

// ReSharper disable once CheckNamespace
namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class PlantViewModel : ViewModelBase<IPlantModel>
    {
        public const int NOT_AVAILABLE_COUNT_VALUE = -1;

        private readonly IConfigurationBuilder _builder;
        private readonly NavigationRequestDelegate _navigationRequestedDelegate;
        /// <summary>
        /// Holds one summary per control unit in the current model; the same instances are the keys
        /// that sections use for their content entries.
        /// </summary>
        private readonly ObservableCollection<ControlUnitSummaryViewModel> _controlUnitViewModels;
        /// <summary>
        /// The order of rows matters: ToggleRowGroupVisibility treats the rows after a group
        /// header, up to the next header, as that group's members.
        /// </summary>
        private readonly ObservableCollection<ISectionViewModel> _configurationSectionViewModels;
        private readonly ICommand _toggleGroupVisibilityCommand;
        private readonly ICommand _removeAllControlUnitsCommand;

        public PlantViewModel(IPlantModel model, NavigationRequestDelegate navigationRequestedDelegate) : base(model)
		{
			_builder = MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;
		    _configurationSectionViewModels = new ObservableCollection<ISectionViewModel>();
            
			_navigationRequestedDelegate = navigationRequestedDelegate;
            _toggleGroupVisibilityCommand = new GenericRelayCommand<SectionGroupViewModel>(ToggleRowGroupVisibility, CanToggleRowGroupVisibility);
            _removeAllControlUnitsCommand = new RelayCommandWithNoParam(RemoveAllControlUnits, CanRemoveAllControlUnits);

            _controlUnitViewModels = new ObservableCollection<ControlUnitSummaryViewModel>();

            // This row is placed before any group header, so a group toggle never hides it.
            SectionViewModel commentSection = new SectionViewModel(Translations_EN.CONTROL_UNIT_COMMENT, string.Empty, typeof(CommentViewModel));
            commentSection.AttachParent(this);
            // Sections that have no model of their own get a placeholder object.
            commentSection.AttachModel(new object());
            _configurationSectionViewModels.Add(commentSection);

            // Group header rows get no parent or model here; they only mark where a collapsible
            // group starts.
            SectionGroupViewModel areaViewModel = new SectionGroupViewModel(Translations_EN.PlantEdition_AREA_SUMMARIES, string.Empty, typeof(AreaSummaryGroupContentViewModel));
            _configurationSectionViewModels.Add(areaViewModel);

            var areaMetaModels = MELSALIO.Common.ProductCatalog.Catalog.CatalogManager.Instance.GetCatalog<MELSALIO.PSxBuilder.ProductCatalog.Catalog.PACCatalog>().GetAreaMetaModels();
            foreach (var areaMetaModel in areaMetaModels)
            {
                string displayName = null;
                // Names other than Local, Remote and Distributed leave displayName null; for
                // example, Remote becomes "Remote area(s)".
                switch (areaMetaModel.Name)
                {
                    case "Local":
                        displayName = "Local area";
                        break;
                    case "Remote":
                    case "Distributed":
                        displayName = areaMetaModel.Name + " area(s)";
                        break;
                }

                var sectionRowViewModel = new SectionViewModel(displayName, areaMetaModel.ShortDescription, typeof(AreaSummaryViewModel));
                sectionRowViewModel.AttachParent(this);
                sectionRowViewModel.AttachModel(areaMetaModel);
                _configurationSectionViewModels.Add(sectionRowViewModel);
            }

            // This second header ends the area group, so the bus and device rows that follow
            // belong to it.
            SectionGroupViewModel deviceViewModel = new SectionGroupViewModel(Translations_EN.PlantEdition_DEVICE_SUMMARIES, string.Empty, typeof(GroupContentViewModel));
            _configurationSectionViewModels.Add(deviceViewModel);

            var busesViewModel = new SectionViewModel(Translations_EN.DEVICES_BUSES, string.Empty, typeof(NetworkBusesSummaryViewModel));
            busesViewModel.AttachParent(this);
            busesViewModel.AttachModel(new object());
            _configurationSectionViewModels.Add(busesViewModel);

            var devicesViewModel = new SectionViewModel(Translations_EN.DEVICES, string.Empty, typeof(DevicesSummaryViewModel));
            devicesViewModel.AttachParent(this);
            devicesViewModel.AttachModel(new object());
            _configurationSectionViewModels.Add(devicesViewModel);

            // ModelUpdated notifications from this module drive OnPlantModelUpdated, which
            // rebuilds every row.
            var eventEnabler = new EventEnabler(new IEventPattern[] { new EventPattern(EventType.Notification, "ModelUpdated", OnPlantModelUpdated, MELSALIO.PSxBuilder.Resources.Constants.PlantEdition_MODULE_NAME) });
            ApplicationContext.EventManager.Subscribe(eventEnabler);

            // Tells bound views to read the profiles; their getters fill in the default profiles
            // when none is set yet.
            OnPropertyChanged("SelectedNetworkProfile");
            OnPropertyChanged("SelectedSoftwareProfile");
        }

		public override void Update()
		{
		}

        /// <summary>
        /// The event data is cast to IPlant without a check, so any other data type throws
        /// InvalidCastException.
        /// </summary>
        private void OnPlantModelUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            IModelEventArgs eventArguments = (IModelEventArgs)theEvent.EventArgs;

            IPlant model = (IPlant)eventArguments.Data;

			// Invoke is synchronous, so the rows are complete before the statistics pass below
			// reads _controlUnitViewModels. Every section's entries are cleared first, then
			// CreateControlUnitViewModel recreates one summary per control unit and also adds its
			// section entries.
			System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (var configurationSectionViewModel in _configurationSectionViewModels)
                {
                    configurationSectionViewModel.RemoveAllContentViewModel();
                }

                _controlUnitViewModels.Clear();

                foreach (var controlUnit in model.ControlUnits)
                {
                    CreateControlUnitViewModel(controlUnit);
                }
            });

            // These are raised after the rebuild so that bound profile and count views re-read the
            // model.
            OnPropertyChanged("SelectedNetworkProfile");
            OnPropertyChanged("NetworkDeviceCounts");
            OnPropertyChanged("SelectedSoftwareProfile");
            OnPropertyChanged("SoftwareCounts");

            //update statistics
            var statisticsByControlUnit = new Dictionary<IControlUnit, IConfigurationStatistics>();
            // Summaries whose control unit has no statistics are left without them; Add throws if
            // two summaries share one control unit.
            foreach (var controlUnitSummaryViewModel in _controlUnitViewModels)
            {
                var controlUnitStatistics = model.GetControlUnitStatistics(controlUnitSummaryViewModel.Model);
                if (controlUnitStatistics != null)
                {
                    controlUnitSummaryViewModel.RefreshStatistics(controlUnitStatistics);
                    statisticsByControlUnit.Add(controlUnitSummaryViewModel.Model, controlUnitStatistics);
                }
            }

            // Section entries are matched to statistics through their summary's model, so an entry
            // is refreshed only if its control unit got statistics in the loop above.
            foreach (var configurationSectionViewModel in _configurationSectionViewModels)
            {
                foreach (var viewModel in configurationSectionViewModel.ContentViewModels.AsEnumerable())
                {
                    IConfigurationStatistics controlUnitStatistics;
                    if (statisticsByControlUnit.TryGetValue(viewModel.Key.Model, out controlUnitStatistics))
                    {
                        viewModel.Value.RefreshStatistics(controlUnitStatistics);
                    }
                }
            }
        }

        #region Visibility Management
        private void ToggleRowGroupVisibility(SectionGroupViewModel groupViewModel)
        {
            // With rows such as [Comment, AreaGroup, Local, Remote, DeviceGroup, Buses, Devices],
            // toggling AreaGroup starts at index 2, flips Local and Remote, and stops at
            // DeviceGroup. Toggling DeviceGroup flips Buses and Devices and stops at the end of
            // the list. A header that is not in the list gives IndexOf -1, so the walk starts at
            // row 0.
            int index = _configurationSectionViewModels.IndexOf(groupViewModel) + 1;

            while (index < _configurationSectionViewModels.Count)
            {
                ISectionViewModel viewModel = _configurationSectionViewModels[index++];

                if (viewModel is SectionGroupViewModel)
                {
                    break;
                }

                // Each row's own flag is flipped rather than set from the header's state, so rows
                // that began with different visibility stay opposite to each other.
                viewModel.IsVisible = !viewModel.IsVisible;
            }

            groupViewModel.IsCollapsed = !groupViewModel.IsCollapsed;
        }

        private bool CanToggleRowGroupVisibility(SectionGroupViewModel groupViewModel)
        {
            return true;
        }
		#endregion Visibility Management

		#region Command related
		/// <summary>
		/// The same summary instance is handed to every section so that each section can key its
		/// entry by it; the summary joins _controlUnitViewModels only after all sections have it.
		/// </summary>
		public void CreateControlUnitViewModel(IControlUnit controlUnit)
		{
			ControlUnitSummaryViewModel controlUnitViewModel = new ControlUnitSummaryViewModel();
			controlUnitViewModel.AttachParent(this);
			controlUnitViewModel.AttachModel(controlUnit);

		    foreach (var configurationSectionViewModel in _configurationSectionViewModels)
		    {
		        configurationSectionViewModel.AddContentViewModel(controlUnitViewModel);	
		    }

		    _controlUnitViewModels.Add(controlUnitViewModel);
		}

        public void RemoveControlUnitViewModel(ControlUnitSummaryViewModel controlUnitSummaryViewModel)
        {
            // Only the summary list changes here; section content entries for this summary are
            // left as they are.
            _controlUnitViewModels.Remove(controlUnitSummaryViewModel);
        }

        public delegate void CallBackFunction();

		/// <summary>
		/// The work is started on a long-running task, but creation runs back on the UI thread
		/// through Dispatcher.Invoke, so the background task itself only waits for the UI thread.
		/// </summary>
		private async void CreateControlUnit()
		{
			NavigationService.Instance.ShowNavigationPopup(); //This line is to display the wait window.
			CallBackFunction workerThreadTask = delegate
			{
				try
				{
					System.Windows.Application.Current.Dispatcher.Invoke(() =>
					{
						var newControlUnit = _builder.CreateControlUnit();
						CreateControlUnitViewModel(newControlUnit);
						// EditControlUnit is async void: it starts its own task and returns, so
						// this lambda does not wait for the navigation.
						EditControlUnit(newControlUnit);
					});
				}
				catch
				{
				}

				// This line runs whether or not the UI work threw, because the catch swallows
				// every exception.
				NavigationService.Instance.HideNavigationPopup(); //This line is to hide the wait window.
			};

		    await Task.Factory.StartNew(() => workerThreadTask(), TaskCreationOptions.LongRunning);
		}

	    /// <summary>
	    /// Selects the control unit in the builder and requests navigation to the control unit
	    /// configuration view from a background task. The popup is hidden here only when that work
	    /// throws; on success it stays shown.
	    /// </summary>
	    private async void EditControlUnit(IControlUnit controlUnit)
	    {
            NavigationService.Instance.ShowNavigationPopup();
            CallBackFunction workerThreadTask = delegate
	        {
	            try
	            {
	                _builder.SelectControlUnit(controlUnit, null);
	                _navigationRequestedDelegate.Invoke(MELSALIO.PSxBuilder.Resources.Constants.BuilderViewModel_ControlUnitConfigurationViewModel);
	            }
	            catch
	            {
	                NavigationService.Instance.HideNavigationPopup();
	            }
	        };

            await Task.Factory.StartNew(() => workerThreadTask(), TaskCreationOptions.LongRunning);
        }
		#endregion Command related

		#region Properties for binding
        public IProfile SelectedSoftwareProfile
	    {
	        get
	        {
	            // When no software profile is set, the getter assigns the default one through the
	            // setter; if that lookup gives null, the setter ignores it and the getter returns
	            // null.
	            if (Data.DataModel.SoftwareConfiguration.Profile == null)
	            {
	                SelectedSoftwareProfile = ProfileManager.Instance.GetProfile(MELSALIO.PSxBuilder.Resources.Constants.AutoConfiguration_DEFAULT_SOFTWARE_PROFILE_NAME, "Software", false);
	            }

	            return Data.DataModel.SoftwareConfiguration.Profile;
	        }
	        set
	        {
	            // Null never clears a profile; it is ignored.
	            if (value == null)
	            {
	                return;
	            }
	            Data.DataModel.SoftwareConfiguration.Profile = value;
	            OnPropertyChanged("SoftwareCounts");
	        }
	    }

        public IProfile SelectedNetworkProfile
	    {
	        get
	        {
                // This is the same lazy default as SelectedSoftwareProfile, using the default
                // control network profile.
                if (Data.DataModel.ControlNetwork.Profile == null)
	            {
	                SelectedNetworkProfile = ProfileManager.Instance.GetProfile(MELSALIO.PSxBuilder.Resources.Constants.AutoConfiguration_DEFAULT_CONTROL_NETWORK_PROFILE_NAME, "Network", false);
	            }

	            return Data.DataModel.ControlNetwork.Profile;
	        }
	        set
	        {
	            if (value == null)
	            {
	                return;
	            }

	            Data.DataModel.ControlNetwork.Profile = value;
	            OnPropertyChanged("NetworkDeviceCounts");
	        }
	    }

        /// <summary>
        /// Totals product quantities per product family. A top-level item adds its Quantity, and
        /// each sub-item adds the parent's Quantity times its own. Example: a family A item with
        /// quantity 2 holding a family B sub-item with quantity 3 gives A=2 and B=6, and a further
        /// family A item with quantity 1 raises A to 3. A null profile gives an empty list.
        /// </summary>
        private IEnumerable<SubProfileViewModel> CreateProfileSummaryViewModels(IProfile profile)
        {
            List<SubProfileViewModel> productCounts = new List<SubProfileViewModel>();

            if (profile != null)
            {
                foreach (var package in profile.Items)
                {
                    // The linear search keeps families in the order they are first seen.
                    SubProfileViewModel productCount = productCounts.FirstOrDefault(type => type.DeviceTypeLabel == package.Cast<IProduct>().Family);
                    if (productCount == null)
                    {
                        productCounts.Add(new SubProfileViewModel()
                        {
                            DeviceTypeLabel = package.Cast<IProduct>().Family,
                            Count = package.Quantity
                        });
                    }
                    else
                    {
                        productCount.Count = productCount.Count + package.Quantity;
                    }

                    foreach (var subPackage in package.Items)
                    {
                        productCount = productCounts.FirstOrDefault(type => type.DeviceTypeLabel == subPackage.Cast<IProduct>().Family);
                        var count = package.Quantity * subPackage.Quantity;
                        if (productCount == null)
                        {
                            productCounts.Add(new SubProfileViewModel()
                            {
                                DeviceTypeLabel = subPackage.Cast<IProduct>().Family,
                                Count = count
                            });
                        }
                        else
                        {
                            productCount.Count = productCount.Count + count;
                        }
                    }
                }
            }

            return productCounts;
        }

	    /// <summary>
	    /// A new list is built on every read, so the count objects are never shared between reads.
	    /// </summary>
	    public IEnumerable<SubProfileViewModel> NetworkDeviceCounts
	    {
            get
            {
	            return CreateProfileSummaryViewModels(SelectedNetworkProfile);
            }
	    }

	    public IEnumerable<SubProfileViewModel> SoftwareCounts
	    {
	        get
	        {
                return CreateProfileSummaryViewModels(SelectedSoftwareProfile);

            }
	    }

        public ObservableCollection<ControlUnitSummaryViewModel> ControlUnitViewModels
		{
			get { return _controlUnitViewModels; }
		}

        public ObservableCollection<ISectionViewModel> ConfigurationSectionViewModels
        {
            get { return _configurationSectionViewModels; }
        }
        #endregion Properties

        #region Commands
        /// <summary>
        /// A new command object is created on each read, unlike the two cached commands below.
        /// </summary>
        public ICommand NewControlUnitCommand
        {
            get { return new RelayCommandWithNoParam(CreateControlUnit); }
        }

		public ICommand EditControlUnitCommand 
		{ 
			get { return new GenericRelayCommand<IControlUnit>(EditControlUnit); }
		}

        public ICommand ToggleRowGroupVisibilityCommand
        {
            get { return _toggleGroupVisibilityCommand; }
        }

        public ICommand RemoveAllControlUnitsCommand
        {
            get { return _removeAllControlUnitsCommand; }
        }

        private void RemoveAllControlUnits()
        {
            // The loop walks a copy, so Remove may change _controlUnitViewModels during the loop
            // without breaking it.
            foreach (var viewModel in _controlUnitViewModels.ToArray())
            {
                viewModel.Remove();
            }
        }

        private bool CanRemoveAllControlUnits()
        {
            // Whether the command is enabled depends on the data model's control unit count, not
            // on the summary list.
            return Data.DataModel.GetControlUnitCount() > 0;
        }
        #endregion Commands
    }
}
