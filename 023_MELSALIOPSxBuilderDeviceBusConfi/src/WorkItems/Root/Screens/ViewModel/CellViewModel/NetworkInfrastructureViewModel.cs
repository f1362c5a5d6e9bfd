/*
 * Backs one network-infrastructure cell of the device bus screen: it keeps a profile selection for
 * its IConfPackage model, writes the chosen profile's name into that model and totals the selected
 * profile's products by family. The list of available network profiles is static and shared by all
 * cells; reloading it from ProfileManager raises the static RefreshProfileListEvent, so every
 * subscribed cell re-announces the list, and reading the list re-resolves each cell's selection by
 * name. Deleting or renaming a Network profile in ProfileManager triggers a reload, and
 * IDataErrorInfo validates only the selection. Handlers attached in the constructor stay attached
 * until ReleaseSharedEvents runs.
 */
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using System.Collections.ObjectModel;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel
{
    public class NetworkInfrastructureViewModel : ChildViewModel<IConfPackage, DeviceBusViewModel>, IDataErrorInfo
    {
        #region Trigger

        public delegate void TriggerRefreshProfileListHandler(object sender);

        /// <summary>
        /// Static, so one raise reaches every cell still subscribed. Each cell subscribes in its
        /// constructor and leaves in ReleaseSharedEvents.
        /// </summary>
        public static event TriggerRefreshProfileListHandler RefreshProfileListEvent;
        #endregion

        #region Properties

        /// <summary>
        /// Shared by all instances. UpdateNetworkProfileList in any cell replaces the list for
        /// every cell, which is why the change is broadcast through the static event.
        /// </summary>
        private static List<IProfile> _AvailableNetworkProfileList = new List<IProfile>();

        /// <summary>
        /// Holds one row per product family in the selected profile. It is cleared and refilled in
        /// place, so bindings keep the same collection.
        /// </summary>
        private ObservableCollection<SubProfileViewModel> _NetworkProfileSummary = new ObservableCollection<SubProfileViewModel>();

        private IProfile _SelectedNetworkProfile;
      
        private ICommand _NewNetworkProfileCommand;
        private ICommand _EditNetworkProfileCommand;
        private ICommand _RemoveNetworkProfileCommand;
        #endregion

        private IProfile _editedProfile;

        private IProductSelectorManager _productSelectorManager;

        private static ISelectorSettings _ProductSelectorSettingsForNetworkInfrastructure;


        #region ctor

        public NetworkInfrastructureViewModel(DeviceBusViewModel parent, IConfPackage model)
        {
            _productSelectorManager = ProfileManager.Instance.ProductSelector;
            RefreshProfileListEvent += OnRefreshProfileList;

            ProfileManager.Instance.DeleteEvent += OnDeleteProfileEvent;
            ProfileManager.Instance.RenameEvent += OnRenameProfileEvent;

            _NewNetworkProfileCommand = new RelayCommandWithNoParam(NewNetworkProfileCommandExecute);
            _EditNetworkProfileCommand = new RelayCommandWithNoParam(EditNetworkProfileCommandExecute, () => SelectedNetworkProfile.Name != Resources.Constants.NO_NETWORK_HARDWARE);
            // Enabled only while the shared list has more than one profile and the selection is
            // not the no-hardware entry; with only the no-hardware profile listed, removal stays
            // disabled.
            _RemoveNetworkProfileCommand = new RelayCommandWithNoParam(RemoveNetworkProfileCommandExecute, () => _AvailableNetworkProfileList.Count > 1 && SelectedNetworkProfile.Name != Resources.Constants.NO_NETWORK_HARDWARE);

            AttachParent(parent);

            if (model != null)
            {
                AttachModel(model);
            }
            else
            {
                // Without a model the cell gets a fresh Conf_Package, so the setter always has a
                // Model to write ProfileName into.
                AttachModel(new Conf_Package());
            }

            // The list is loaded before any selection is made, because the name lookups below
            // search it. The reload also notifies every live cell.
            UpdateNetworkProfileList();

            if (model != null && !string.IsNullOrEmpty(model.ProfileName))
            {
                // A stored name missing from the list gives null, which the setter ignores, so the
                // fallback below applies.
                SelectedNetworkProfile = _AvailableNetworkProfileList.FirstOrDefault(p => p.Name == model.ProfileName);
            }

            if (SelectedNetworkProfile == null)
            {
                // Example: a model naming an unknown profile ends up selecting the no-hardware
                // profile, and the setter writes that profile's name back into Model.ProfileName.
                SelectedNetworkProfile = _AvailableNetworkProfileList.FirstOrDefault(p => p.Name == Resources.Constants.NO_NETWORK_HARDWARE);
            }
            // Raised here because the setter announces only NetworkProfileSummary, not
            // SelectedNetworkProfile.
            RaisePropertyChanged("SelectedNetworkProfile");
        }

        #endregion

        public List<IProfile> AvailableNetworkProfileList
        {
            get
            {
                // Reading the list also re-resolves the selection. If the selected name is gone
                // after a reload, the selection falls back to the no-hardware entry. Otherwise it
                // is swapped for the same-named object from the new list.
                if (_SelectedNetworkProfile == null || !_AvailableNetworkProfileList.Any(dp => dp.Name == _SelectedNetworkProfile.Name))
                {
                    SelectedNetworkProfile = _AvailableNetworkProfileList.FirstOrDefault(p => p.Name == Resources.Constants.NO_NETWORK_HARDWARE);
                }
                else
                {
                    SelectedNetworkProfile = _AvailableNetworkProfileList.FirstOrDefault(p => p.Name == _SelectedNetworkProfile.Name);
                }
                return _AvailableNetworkProfileList;
            }
        }

        public IProfile SelectedNetworkProfile
        {
            get
            {
                return _SelectedNetworkProfile;
            }
            set
            {
                // Null is ignored, so a lookup that finds nothing leaves the current selection,
                // model name and summary unchanged.
                if (value == null)
                {
                    return;
                }
                _SelectedNetworkProfile = value;
                // Keeps the model in step with the selection: Model.ProfileName always holds the
                // name of the last non-null profile assigned.
                Model.ProfileName = _SelectedNetworkProfile.Name;
                UpdateNetworkProfileSummary();
                RaisePropertyChanged("NetworkProfileSummary");
            }
        }

        public ICommand NewNetworkProfileCommand
        {
            get { return _NewNetworkProfileCommand; }
        }

        public ICommand EditNetworkProfileCommand
        {
            get { return _EditNetworkProfileCommand; }
        }

        public ICommand RemoveNetworkProfileCommand
        {
            get { return _RemoveNetworkProfileCommand; }
        }
        
        public ObservableCollection<SubProfileViewModel> NetworkProfileSummary
        {
            get { return _NetworkProfileSummary; }
        }

        public void UpdateNetworkProfileSummary()
        {
            // Rows are keyed by IProduct.Family. A family that appears several times, at top level
            // or as a sub-item, accumulates into a single row.
            _NetworkProfileSummary.Clear();
            if (SelectedNetworkProfile != null)
            {
                foreach (var package in SelectedNetworkProfile.Items)
                {
                    var current = _NetworkProfileSummary.FirstOrDefault(type => type.ProductTypeLabel == package.Cast<IProduct>().Family);
                    if (current == null)
                    {
                        // A top-level item counts its own Quantity. For example, two items of one
                        // family with quantities 2 and 1 give a row with Count 3.
                        _NetworkProfileSummary.Add(new SubProfileViewModel { ProductTypeLabel = package.Cast<IProduct>().Family, Count = package.Quantity });
                    }
                    else
                    {
                        current.Count += package.Quantity;
                    }
                    

                    foreach (var subPackage in package.Items)
                    {
                        var subCurrent = _NetworkProfileSummary.FirstOrDefault(type => type.ProductTypeLabel == subPackage.Cast<IProduct>().Family);
                        if (subCurrent == null)
                        {
                            // Sub-items are multiplied by their parent's quantity. For example, a
                            // parent of quantity 2 holding a sub-item of quantity 3 adds 6 to that
                            // sub-item's family.
                            _NetworkProfileSummary.Add(new SubProfileViewModel { ProductTypeLabel = subPackage.Cast<IProduct>().Family, Count = package.Quantity * subPackage.Quantity });
                        }
                        else
                        {
                            subCurrent.Count += package.Quantity * subPackage.Quantity;
                        }
                    }
                }
            }
        }

        #region Catalog

        /// <summary>
        /// Leaves the events the constructor joined, so a discarded cell is no longer kept alive
        /// or notified.
        /// </summary>
        internal void ReleaseSharedEvents()
        {
            // Removing a handler that is not attached does nothing, so a second call has no
            // effect.
            RefreshProfileListEvent -= OnRefreshProfileList;
            ProfileManager.Instance.DeleteEvent -= OnDeleteProfileEvent;
            ProfileManager.Instance.RenameEvent -= OnRenameProfileEvent;
        }

        private void OnRefreshProfileList(object sender)
        {
            // Any binding then reads the getter again, which also re-resolves this cell's
            // selection against the new shared list.
            RaisePropertyChanged("AvailableNetworkProfileList");
        }

        private void OnDeleteProfileEvent(object sender, DeleteProfileEventArgs e)
        {
            // Only profiles of the Network catalog family concern this cell.
            if (e.Profile.CatalogFamily != "Network") return;

            if (_AvailableNetworkProfileList.Any(p => p.Name == e.Profile.Name))
            {
                // The reload notifies every cell. When a cell's list is read again, a deleted
                // selection falls back to the no-hardware entry.
                UpdateNetworkProfileList();
                RaisePropertyChanged("NetworkProfileSummary");
            }
        }

        private void OnRenameProfileEvent(object sender, RenameProfileEventArgs e)
        {
            if (e.newProfile.CatalogFamily != "Network") return;

            // The name is captured before the reload, because the refresh it triggers can lead the
            // list getter to move the selection off the old name.
            string selectedName = SelectedNetworkProfile != null ? SelectedNetworkProfile.Name : null;
            if (_AvailableNetworkProfileList.Any(p => p.Name == e.oldName))
            {
                UpdateNetworkProfileList();
            }
            // A cell that had the old name selected, or had no selection, follows the profile to
            // its new name. If the new name is not in the list, the setter receives null and
            // nothing changes.
            if (selectedName == e.oldName || SelectedNetworkProfile == null)
            {
                SelectedNetworkProfile = _AvailableNetworkProfileList.FirstOrDefault(p => p.Name == e.newProfile.Name);
            }
        }

        private void UpdateNetworkProfileList()
        {
            _AvailableNetworkProfileList = ProfileManager.Instance.GetProfileList("Network", true, ProfileLocationEnum.All);
            // Raised to every subscribed cell, including this one, so all of them re-announce the
            // shared list.
            if (RefreshProfileListEvent != null) RefreshProfileListEvent(this);
        }

        private IProfile OpenProductSelector(IProfile profile)
        {
            // Records the profile and returns it unchanged.
            _editedProfile = profile;

            return _editedProfile;
        }

        private void NewNetworkProfileCommandExecute()
        {
            var newProfile = OpenProductSelector(null);

            // Stops when no profile or an unnamed profile is returned. Otherwise it reloads the
            // shared list and then selects the result.
            if (newProfile == null) return;

            if (string.IsNullOrEmpty(newProfile.Name))
            {
                return;
            }

            UpdateNetworkProfileList();
            SelectedNetworkProfile = newProfile;
        }

        private void EditNetworkProfileCommandExecute()
        {
            var editedProfile = OpenProductSelector(SelectedNetworkProfile);

            // Same flow as the new-profile command: it stops on a null or unnamed result,
            // otherwise it reloads and reselects.
            if (editedProfile == null) return;

            if (string.IsNullOrEmpty(editedProfile.Name))
            {
                return;
            }
            
            UpdateNetworkProfileList();
            SelectedNetworkProfile = editedProfile;
        }


        private void RemoveNetworkProfileCommandExecute()
        {
            if (SelectedNetworkProfile != null)
            {
                ProfileManager.Instance.Delete(SelectedNetworkProfile, null);
                UpdateNetworkProfileList();
                // Selects the first profile of the reloaded list. If the list is empty,
                // FirstOrDefault gives null and the setter keeps the previous selection.
                SelectedNetworkProfile = _AvailableNetworkProfileList.FirstOrDefault();
                // The setter announces only the summary, so the selection change is raised here.
                RaisePropertyChanged("SelectedNetworkProfile");
            }
        }

        #endregion

        #region IDataErrorInfo Members
        public string this[string propertyName]
        {
            get
            {
                IBusValidationError result = new BusValidationError();

                switch (propertyName)
                {
                    case "SelectedNetworkProfile":
                        // The no-hardware entry is always valid, and no bus model check is made
                        // for it.
                        if (SelectedNetworkProfile.Name == Resources.Constants.NO_NETWORK_HARDWARE)
                        {
                            return String.Empty;
                        }
                        // The IConfPackage model is checked against the Network family by
                        // BusModel. Any messages it returns are shown as the error text.
                        result = BusModel.ValidateProfileExist(Model, "Network");
                        if (!result.Result)
                        {
                            return result.Messages;
                        }
                        return String.Empty;

                    default:
                        return String.Empty;
                }
            }

        }

        /// <summary>
        /// "Value" falls to the default case, so Error is always empty, and errors surface only
        /// through the SelectedNetworkProfile key.
        /// </summary>
        public string Error { get { return this["Value"]; } }

        #endregion

        

    }


}
