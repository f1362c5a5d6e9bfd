using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel
{
    /// <summary>
    ///     View model of the list of device profiles placed on a bus.
    /// </summary>
    public class DeviceListViewModel : ChildViewModel<IConfPackageList, DeviceBusViewModel>, IDataErrorInfo
    {
        #region Private Fields

        /// <summary>
        /// this is the generic logger behind the application
        /// </summary>
        private static ILogger logger = ApplicationContext.Logger;

        /// <summary>
        ///     this is the command that manages the add of a device profile to the current bus
        /// </summary>
        private ICommand _AddDeviceProfileCommand;

        /// <summary>
        ///     this is the command that manages the edition of the selected device profile
        /// </summary>
        private ICommand _EditDeviceProfileCommand;

        /// <summary>
        ///     the profile currently edited
        /// </summary>
        private IProfile _editedProfile;

        /// <summary>
        ///     the list of available device profiles, shared by all the buses
        /// </summary>
        private static List<IProfile> _AvailableDeviceProfileList = new List<IProfile>();

        /// <summary>
        ///     this is the command that manages the creation of a new device profile
        /// </summary>
        private ICommand _NewDeviceProfileCommand;

        /// <summary>
        ///     the currently selected device profile
        /// </summary>
        private IProfile _SelectedDeviceProfile;

        /// <summary>
        ///     this is the command that manages the deletion of the selected device profile
        /// </summary>
        private ICommand _RemoveDeviceProfileCommand;

        /// <summary>
        ///     this is the command that removes a device from the list of the current bus
        /// </summary>
        private GenericRelayCommand<DeviceProfileViewModel> _removeProfileFromListCommand;

        /// <summary>
        /// The device selector settings define the behavior of the selector screens
        /// </summary>
        private ISelectorSettings _deviceSelectorSettings;

        /// <summary>
        ///     define the list of IProfileViewMdel selected
        /// </summary>
        private ObservableCollection<DeviceProfileViewModel> _selectedList;

        #endregion

        #region Event

        /// <summary>
        /// Define the delegate used to communicate with other object in order to update list
        /// </summary>
        /// <param name="sender">In : the list sending the event</param>
        public delegate void TriggerRefreshProfileListHandler(object sender);

        /// <summary>
        /// Define an event used to refresh list of product.
        /// Raised when the list of available device profiles has been updated.
        /// </summary>
        public static event TriggerRefreshProfileListHandler RefreshProfileListEvent;

        #endregion


        #region Ctor

        /// <summary>
        /// Default CTOR of DeviceListViewModel.
        /// </summary>
        /// <param name="parent">The device viewmodel parent.</param>
        /// <param name="model">The list of profile used to add device on bus.</param>
        public DeviceListViewModel(DeviceBusViewModel parent, IConfPackageList model)
        {
            // init device selector manager to descriptor
            _deviceSelectorSettings = ObjectExtensions.Copy(ProductSelectorManager.Instance.GetDefaultSettings());
            // The settings object is a copy of the default one, so these overrides stay local to
            // this screen and leave the shared defaults untouched.
            _deviceSelectorSettings.CanEditPackageQuantity = false;
            _deviceSelectorSettings.CanEditSubPackageQuantity = true;
            _deviceSelectorSettings.CanDeleteSubPackage = true;

            // Both handlers are static or singleton subscriptions, so every instance built stays
            // referenced by them for the life of the application and keeps receiving refresh and
            // delete notifications.
            RefreshProfileListEvent += OnRefreshProfileList;
            ProfileManager.Instance.DeleteEvent +=
                OnProfileDeleted;
            // The available list is static and shared by all buses; reloading it here also raises
            // RefreshProfileListEvent, which notifies every existing DeviceListViewModel, this one
            // included since it has just subscribed.
            UpdateDeviceProfileList();
            // May be null when the catalogue returns no device profile; every command predicate
            // below checks for null first.
            SelectedDeviceProfile = _AvailableDeviceProfileList.FirstOrDefault();


            _selectedList = new ObservableCollection<DeviceProfileViewModel>();

            // The placeholder name "<No profile available>" marks an entry that is not a real
            // profile, so adding, editing or deleting it is blocked.
            _AddDeviceProfileCommand = new RelayCommandWithNoParam(AddDeviceProfileCommandExecute,
                () => SelectedDeviceProfile != null && SelectedDeviceProfile.Name != "<No profile available>");

            _NewDeviceProfileCommand =
                new RelayCommandWithNoParam(
                    NewDeviceProfileCommandExecute);

            _EditDeviceProfileCommand = new RelayCommandWithNoParam(EditDeviceProfileCommandExecute,
                () => SelectedDeviceProfile != null && SelectedDeviceProfile.Name != "<No profile available>");

            // Deleting is refused while only one profile remains, so the catalogue can never be
            // emptied through this screen.
            _RemoveDeviceProfileCommand = new RelayCommandWithNoParam(RemoveDeviceProfileCommandExecute,
                () => SelectedDeviceProfile != null &&
                      SelectedDeviceProfile.Name != "<No profile available>" &&
                      _AvailableDeviceProfileList.Count > 1); // can't desactivate all profil.

            // A device whose profile was not found in the catalogue when added cannot be removed
            // through this command.
            _removeProfileFromListCommand = new GenericRelayCommand<DeviceProfileViewModel>(
                param => RemoveProfileFromListCommandExecute(param),
                param => param != null ? param.DoesProfileExist : false);

            // Attach Parent DataModel
            this.AttachParent(parent);

            // if there is no model to attach, create one
            if (model != null)
            {
                // AttachModel runs OnModelAttached, which fills SelectedList, so _selectedList
                // must already exist at this point.
                this.AttachModel(model);
            }
            else
            {
                this.AttachModel(new Conf_PackageList());
            }
        }

        #endregion


        #region public Properties

        /// <summary>
        /// Define the device selector settings (used to customize the selectors screens)
        /// </summary>
        public ISelectorSettings DeviceSelectorSettings
        {
            get { return _deviceSelectorSettings; }
        }

        /// <summary>
        ///     Define the list of available device profile
        /// </summary>
        public List<IProfile> AvailableDeviceProfileList
        {
            get
            {
                // The getter resynchronises the selection by name because the shared list may have
                // been reloaded with new profile instances; when the name is gone, the selection
                // falls back to the first entry, or to null when the list is empty.
                if (_SelectedDeviceProfile == null ||
                    _AvailableDeviceProfileList.All(dp => dp.Name != _SelectedDeviceProfile.Name))
                {
                    SelectedDeviceProfile = _AvailableDeviceProfileList.FirstOrDefault();
                }
                else
                {
                    // Replaces the held reference with the instance of the same name from the
                    // current list, so the view's selection matches an item it actually shows.
                    SelectedDeviceProfile =
                        _AvailableDeviceProfileList.FirstOrDefault(p => p.Name == _SelectedDeviceProfile.Name);
                }

                return _AvailableDeviceProfileList;
            }
        }

        /// <summary>
        ///     Define the currently selected device profile
        /// </summary>
        public IProfile SelectedDeviceProfile
        {
            get
            {
                return _SelectedDeviceProfile;
            }
            set
            {
                _SelectedDeviceProfile = value;
            }
        }

        /// <summary>
        ///     Command adding the selected device profile to the bus
        /// </summary>
        public ICommand AddDeviceProfileCommand
        {
            get { return _AddDeviceProfileCommand; }
        }

        /// <summary>
        ///     Command creating a new device profile
        /// </summary>
        public ICommand NewDeviceProfileCommand
        {
            get { return _NewDeviceProfileCommand; }
        }

        /// <summary>
        ///     Command editing the selected device profile
        /// </summary>
        public ICommand EditDeviceProfileCommand
        {
            get { return _EditDeviceProfileCommand; }
        }

        /// <summary>
        ///     Command deleting the selected device profile
        /// </summary>
        public ICommand RemoveDeviceProfileCommand
        {
            get { return _RemoveDeviceProfileCommand; }
        }

        /// <summary>
        ///     Command removing a device from the list of the bus
        /// </summary>
        public GenericRelayCommand<DeviceProfileViewModel> RemoveProfileCommand
        {
            get { return _removeProfileFromListCommand; }
        }

        /// <summary>
        ///     expose the current configuration
        /// </summary>
        public IConfigurationBuilder Configuration
        {
            get { return Parent.Configuration; }
        }

        /// <summary>
        ///     expose the type of the bus to the view.
        /// </summary>
        public BusTypeEnum Type
        {
            get
            {
                // A missing owner bus yields NotSet instead of an exception, so the view can
                // still bind while the parent is not attached.
                if (Parent == null || Parent.Model == null)
                {
                    logger.Error("the Bus owner of that profile list is null.");
                    return BusTypeEnum.NotSet;
                }

                return Parent.Model.EnumType;
            }
        }

        /// <summary>
        ///     define the list of IProfileViewMdel selected
        /// </summary>
        public ObservableCollection<DeviceProfileViewModel> SelectedList
        {
            get { return _selectedList; }
        }

        #endregion


        #region Private Functions

        /// <summary>
        /// Called when profile deleted event received
        /// </summary>
        /// <param name="sender">
        ///     In : Catalog Controller from which event originated.
        /// </param>
        /// <param name="e">
        ///     In : args containing profile deleted.
        /// </param>
        private void OnProfileDeleted(object sender, DeleteProfileEventArgs e)
        {
            // Deletions in other catalogue families are ignored; only profiles of the "Device"
            // family concern this list.
            if (e == null || e.Profile == null || e.Profile.CatalogFamily != "Device")
            {
                return;
            }
            // Go through the list of selected device profiles and remove profile that has been deleted
            foreach (var deviceProfileViewModel in _selectedList.ToArray())
            {
                if (deviceProfileViewModel.Name == e.Profile.Name)
                {
                    // Every matching entry is removed from both the list and the bus of the
                    // configuration, so no device keeps pointing at a deleted profile.
                    RemoveProfileFromListCommandExecute(deviceProfileViewModel);
                }
            }
            // Update list of available profiles
            UpdateDeviceProfileList();
            // Update the selected device profile
            if (_SelectedDeviceProfile == null || _AvailableDeviceProfileList.All(dp => dp.Name != _SelectedDeviceProfile.Name))
            {
                SelectedDeviceProfile = _AvailableDeviceProfileList.FirstOrDefault();
            }
            else
            {
                SelectedDeviceProfile =
                    _AvailableDeviceProfileList.FirstOrDefault(p => p.Name == _SelectedDeviceProfile.Name);
            }

            RaisePropertyChanged("SelectedList");
            RaisePropertyChanged("AvailableDeviceProfileList");
        }

        /// <summary>
        /// Called when RefreshProfileList event received
        /// </summary>
        /// <param name="sender">
        ///     In : Object requesting the profile list refresh.
        /// </param>
        private void OnRefreshProfileList(object sender)
        {
            // Only raises the notification; the static list is already reloaded by whoever raised
            // the event, and the view rereads it through the getter, which also fixes the
            // selection.
            RaisePropertyChanged("AvailableDeviceProfileList");
        }


        /// <summary>
        ///     link events and viewmodel with the dataModel
        /// </summary>
        /// <param name="model">In : model to attach.</param>
        protected override void OnModelAttached(IConfPackageList model)
        {
            // Call base
            base.OnModelAttached(model);

            // A model without a device list leaves SelectedList empty rather than failing.
            if (model.DeviceList == null) return;
            foreach (IConfPackage device in model.DeviceList)
            {
                DeviceProfileViewModel deviceProfileViewModel = new DeviceProfileViewModel(this, device);
                SelectedList.Add(deviceProfileViewModel);
            }
        }
        #endregion


        #region Implementation of IDataErrorInfo

        /// <summary>
        ///     return the error message investigated by the validation model
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                BusValidationError validationError = new BusValidationError();

                switch (propertyName)
                {
                    case "SelectedList":
                        // Reports an error only when the list or the model's device list is null;
                        // an empty but present list passes.
                        if ((SelectedList != null) && (Model.DeviceList != null))
                            return string.Empty;
                        else
                            return
                                "Device list is empty.";
                }

                return string.Empty;
            }
        }

        /// <summary>
        ///     return errors listed in the validation model
        /// </summary>
        public string Error
        {
            // "Value" matches no case, so this always returns an empty string.
            get { return this["Value"]; }
        }

        /// <summary>
        ///  Force validation for current control.
        ///  So if alone is true it will just valid this control.
        ///  Else it will valid all control of application.
        /// </summary>
        /// <param name="alone"></param>
        internal void Validate(bool alone = false)
        {
            /* Case on validate only this control */
            if (alone == true)
            {
                /* Check if device list has a change to had an error -> refresh property */
                foreach (DeviceProfileViewModel profile in this.SelectedList)
                {
                    // Only re-raises Quantity so the binding asks the indexer again and the device
                    // count is re-validated; no value changes.
                    profile.UpdateQuantity();
                }
            }
            /* Case on validate all control */
            else
            {
                /* Validate Device list of all buses */
                foreach (DeviceBusViewModel bus in this.Parent.Parent.Buses)
                {
                    if (bus.DeviceProfilList != null)
                    {
                        if (bus.DeviceProfilList.SelectedList != null)
                        {
                            /* Validate device list of current bus */
                            bus.DeviceProfilList.Validate(alone: true);
                        }
                    }
                }
            }
        }
        #endregion


        #region Commands

        /// <summary>
        /// Ask to update the profile list which will be available on selector.
        /// </summary>
        private void UpdateDeviceProfileList()
        {
            // Reassigns the static field, so the new list is seen by every bus, then notifies all
            // instances through the static event.
            _AvailableDeviceProfileList = ProfileManager.Instance.GetProfileList("Device", true);
            if (RefreshProfileListEvent != null)
            {
                RefreshProfileListEvent(this);
            }
        }

        /// <summary>
        ///     store the given profile as the edited one and return it
        /// </summary>
        /// <returns></returns>
        private IProfile OpenProductSelector(IProfile profile)
        {
            _editedProfile = profile;

            return _editedProfile;
        }

        /// <summary>
        ///     identify the function to be executed when adding a device profile to the current bus
        /// </summary>
        private void AddDeviceProfileCommandExecute()
        {
            // Check if profile is not already option selected
            if (!SelectedList.Any(p => p.Name == SelectedDeviceProfile.Name))
            {
                DeviceProfileViewModel deviceProfile = new DeviceProfileViewModel(this, new Conf_Package())
                {
                    Name = SelectedDeviceProfile.Name,
                    DoesProfileExist = ProfileManager.Instance.ProfileExists(SelectedDeviceProfile.Name, "Device", ProfileLocationEnum.All)
                };
                SelectedList.Add(deviceProfile);

                // The configuration is updated after the view list, so both hold the same package
                // model instance.
                this.Configuration.AddDeviceToBus(this.Parent.Model, deviceProfile.Model);

                RaisePropertyChanged("SelectedList");
            }
        }

        /// <summary>
        ///     identify the function to be executed when creating a new device profile
        /// </summary>
        private void NewDeviceProfileCommandExecute()
        {
            // OpenProductSelector only returns what it is given, so with null this method returns
            // at once.
            IProfile profileCreated = OpenProductSelector(null);
            if (profileCreated == null || string.IsNullOrEmpty(profileCreated.Name))
            {
                return;
            }

            UpdateDeviceProfileList();

            this.SelectedDeviceProfile = profileCreated;
        }

        /// <summary>
        ///     identify the function to be executed when editing a device profile
        /// </summary>
        private void EditDeviceProfileCommandExecute()
        {
            IProfile profile = OpenProductSelector(this.SelectedDeviceProfile);
            if (profile == null || string.IsNullOrEmpty(profile.Name))
            {
                return;
            }

            UpdateDeviceProfileList();

            this.SelectedDeviceProfile = profile;
        }

        private void RemoveDeviceProfileCommandExecute()
        {
            if (this.SelectedDeviceProfile != null)
            {
                ProfileManager.Instance.Delete(this.SelectedDeviceProfile);

                // The deletion is also reported through DeleteEvent, where OnProfileDeleted
                // removes the profile's devices from every bus list.
                UpdateDeviceProfileList();

                // The selection falls back to the first remaining profile; the delete command
                // needs at least two profiles, so one always remains.
                this.SelectedDeviceProfile = _AvailableDeviceProfileList.FirstOrDefault();
                this.RaisePropertyChanged("SelectedDeviceProfile");
            }
        }

        /// <summary>
        ///     identify the function to be executed when removing a device from the list:
        ///     the device is removed from the list and from the bus of the configuration
        /// </summary>
        private void RemoveProfileFromListCommandExecute(DeviceProfileViewModel viewModelToRemove)
        {
            // Ignores a view model that is not in this list, so a repeated or stale remove does
            // not touch the configuration.
            if (SelectedList.Contains(viewModelToRemove))
            {
                SelectedList.Remove(viewModelToRemove);
                ProfileManager.Instance.RenameEvent -= viewModelToRemove.OnRenameProfileEvent;
                Configuration.RemoveDeviceFromBus(Parent.Model, viewModelToRemove.Model);
            }
        }

        #endregion

    }
}
