using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// The view model for the profile selection.
    /// </summary>
    public class ProfileSelectionViewModel : ViewModelBase<ProfileListModel>
    {
        #region Fields

        private IProfile _selectedProfile;

        private ObservableCollection<IProfile> _profileList;
        private ProfileDetailsViewModel        _detailsViewModel;

        private CommandHelper<object> _addProfileCommand;
        private CommandHelper<object> _deleteProfileCommand;
        private CommandHelper<object> _editProfileCommand;

        #endregion

        #region Constructor

        public ProfileSelectionViewModel(ProfileListModel dataModel)
            : base(dataModel)
        {
            _profileList     = new ObservableCollection<IProfile>();
            _detailsViewModel = new ProfileDetailsViewModel();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Updates the profile list.
        /// </summary>
        public override void Update()
        {
            // The list is rebuilt in place rather than replaced, so views bound to ProfileList
            // keep the same collection instance and see the refresh through its change
            // notifications.
            _profileList.Clear();
            List<string> profileNames = ProfileManager.Instance.GetProfileNameListFromCatalogType("", ProfileLocationEnum.STANDARD);
            foreach (string name in profileNames)
            {
                // A profile that fails to load is skipped, so one unreadable entry cannot stop the
                // rest of the list from being shown.
                try
                {
                    IProfile profile = ProfileManager.Instance.GetProfile(name,"", false, ProfileLocationEnum.STANDARD);
                    // A null result is skipped as well, so the list only ever holds loaded
                    // profiles and may end up shorter than the name list, or empty.
                    if (profile != null)
                    {
                        ProfileList.Add(profile);
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected profile.
        /// </summary>
        /// <value>
        /// The selected profile.
        /// </value>
        public IProfile SelectedProfile
        {
            get
            {
                return _selectedProfile;
            }
            set
            {
                _selectedProfile = value;
                // A null property name raises change notification for every property, which is
                // what refreshes CanDelete and CanEdit, since they derive from the selection and
                // raise nothing themselves.
                OnPropertyChanged(null);
                // The details pane follows the selection, including being cleared when the
                // selection becomes null.
                DetailsViewModel.Profile = value;
            }
        }

        /// <summary>
        /// Gets or sets the profile list.
        /// </summary>
        /// <value>
        /// The profile list.
        /// </value>
        public ObservableCollection<IProfile> ProfileList
        {
            get
            {
                return _profileList;
            }
            set
            {
                _profileList = value;
                OnPropertyChanged("ProfileList");
            }
        }

        /// <summary>
        ///     Gets or sets the profile details.
        /// </summary>
        /// <value>The profile details.</value>
        public ProfileDetailsViewModel DetailsViewModel
        {
            get
            {
                return _detailsViewModel;
            }
            set
            {
                _detailsViewModel = value;
                OnPropertyChanged("DetailsViewModel");
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance can delete.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance can delete; otherwise, <c>false</c>.
        /// </value>
        public bool CanDelete
        {
            get
            {
                return !(SelectedProfile == null);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance can edit.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance can edit; otherwise, <c>false</c>.
        /// </value>
        public bool CanEdit
        {
            get
            {
                return !(SelectedProfile == null);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance can save.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </value>
        public bool CanSave
        {
            get
            {
                // True only while at least one profile is listed; an empty list gives false.
                return this.ProfileList.Count > 0;
            }
        }

        #endregion

        #region Command Properties
        
        /// <summary>
        ///     Gets the add profile command.
        /// </summary>
        public CommandHelper<object> AddProfileCommand
        {
            get
            {
                // Each command is created on first access and then reused, so bindings always
                // receive the same instance.
                return _addProfileCommand ?? (_addProfileCommand = new CommandHelper<object>(ExecuteAddProfile));
            }
        }
        
        /// <summary>
        ///     Gets the delete profile command.
        /// </summary>
        public CommandHelper<object> DeleteProfileCommand
        {
            get
            {
                return _deleteProfileCommand ?? (_deleteProfileCommand = new CommandHelper<object>(ExecuteDeleteProfile));
            }
        }
        
        /// <summary>
        ///     Gets the edit profile command.
        /// </summary>
        public CommandHelper<object> EditProfileCommand
        {
            get
            {
                return _editProfileCommand ?? (_editProfileCommand = new CommandHelper<object>(ExecuteEditProfile));
            }
        }

        #endregion

        #region Command handlers

        private void ExecuteAddProfile(object param)
        {
            // Clearing the catalog name and family starts the selector without a preset catalog,
            // unlike Edit, which passes the selected profile's catalog.
            ProductSelectorManager.Instance.CurrentCatalogName   = null;
            ProductSelectorManager.Instance.CurrentCatalogFamily = "";
            ProductSelectorManager.Instance.ShowSelector();

        }

        private void ExecuteEditProfile(object param)
        {
            // Edit does nothing without a selection, so the selector is never opened with a null
            // profile.
            if (SelectedProfile == null)
            {
                return;
            }

            ProductSelectorManager.Instance.Profile = SelectedProfile;
            ProductSelectorManager.Instance.CurrentCatalogName = SelectedProfile.CatalogName;
            ProductSelectorManager.Instance.ShowSelector();
        }

        private void ExecuteDeleteProfile(object param)
        {
            if (SelectedProfile != null)
            {
                ProfileManager.Instance.Delete(SelectedProfile,null);
                // The profile is deleted from the store before it is dropped from the list, so the
                // two stay in step when the delete call returns normally.
                ProfileList.Remove(SelectedProfile);
            }
            // After a delete the selection moves to the first remaining profile, or to null when
            // the list is now empty, which disables Edit and Delete.
            SelectedProfile = ProfileList.FirstOrDefault();
            // Notifies all properties again so CanSave reflects the new list count, which the
            // SelectedProfile setter alone does not cover.
            OnPropertyChanged(null);
        }
        #endregion
    }
}
