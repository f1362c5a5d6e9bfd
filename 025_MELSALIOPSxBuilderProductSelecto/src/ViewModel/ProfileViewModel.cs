/*
 * Wraps an IProfile for the product selector screen and exposes display and edit flags read from
 * ProductSelectorManager settings, profile-name validation through IDataErrorInfo, and two
 * commands. The update command loads the saved profile with the current name, merges this view
 * model's packages into it through MakeProfile and saves the result. The details command publishes
 * the chosen product through RequestedProduct and AreProductDetailsRequested. Sub-package view
 * models take their delete, quantity and description flags from the same settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    public class ProfileViewModel : ItemPackageListViewModel<IProfile>, IDataErrorInfo
    {
        private static readonly IEnvironment _environment = ApplicationContext.Environment;
        /// <summary>
        /// Built once when the type is initialized, from the saved applications directory, the
        /// profile directory and a "PACAccessories" subfolder.
        /// </summary>
        private static readonly string _defaultAccessoryPath = Path.Combine(_environment.SavedApplicationsDirectoryPath, ProfileManager.PROFILE_DIRECTORY_PATH, "PACAccessories");

        public event EventHandler<bool> ProductDeleted;

        public event EventHandler SelectionChanged;

        #region Constructors

        public ProfileViewModel(IProfile model, ItemPackageDelegate selectionChangedDelegate, ItemPackageDelegate itemDeletedDelegate) : base(model, selectionChangedDelegate, itemDeletedDelegate)
        {
            _updateProfileCommand = new RelayCommandWithNoParam(UpdateCurrentSelectedProfile);
            _requestProductDetailsCommand = new GenericRelayCommand<IDynamicPropertyList>(OnDisplayProductDetails);
        }

        #endregion

        protected override ItemPackageViewModel CreateSubItemPackageViewModel(IItemPackage model)
        {
            // A package can be deleted only when multiple profiles are allowed and package
            // deletion is enabled. Its quantity is editable only when editing is enabled and
            // profile quantities are displayed. No selection delegate is passed, so sub-packages
            // do not report selection changes.
            return new ItemPackageViewModel(model, null, SubItemDeletedDelegate) { CanDelete = ProductSelectorManager.Instance.CatalogSettings.AllowMultipleProfile && ProductSelectorManager.Instance.Settings.CanDeletePackage, CanEditQuantity = ProductSelectorManager.Instance.Settings.CanEditPackageQuantity && ProductSelectorManager.Instance.CatalogSettings.DisplayProfileQuantity, ShowDescription = !ProductSelectorManager.Instance.CatalogSettings.HideReference };
        }

        #region Commands

        private ICommand _updateProfileCommand;
        private ICommand _requestProductDetailsCommand;

        public ICommand RequestProductDetailsCommand
        {
            get
            {
                return _requestProductDetailsCommand;
            }
        }

        #endregion
        
        public bool IsMultiple
        {
            get
            {
                return ProductSelectorManager.Instance.CatalogSettings.AllowMultipleProfile;
            }
        }

        public string ProfileName
        {
            get
            {
                return Data.Name;
            }
            set
            {
                Data.Name = value;
            }
        }

        public bool CanEditProfileName
        {
            get
            {
                return ProductSelectorManager.Instance.Settings.CanEditProfileName;
            }
        }

        public bool ShowProfileName
        {
            get
            {
                return ProductSelectorManager.Instance.Settings.ShowProfileName;
            }
        }

        public bool ShowUpdateProfileButton
        {
            get
            {
                return ProductSelectorManager.Instance.Settings.ShowUpdateProfileButton;
            }
        }

        public bool ShowHeader
        {
            get
            {
                // The header appears if either the name or the update button is shown, and is
                // hidden only when both are off.
                return ShowProfileName || ShowUpdateProfileButton;
            }
        }

        private IProduct _requestedProduct;
        public IProduct RequestedProduct
        {
            get
            {
                return _requestedProduct;
            }
            set
            {
                _requestedProduct = value;
                OnPropertyChanged("RequestedProduct");
            }
        }

        private bool _areProductDetailsRequested;
        public bool AreProductDetailsRequested
        {
            get
            {
                return _areProductDetailsRequested;
            }
            set
            {
                _areProductDetailsRequested = value;
                OnPropertyChanged("AreProductDetailsRequested");
            }
        }

        public ICommand UpdateProfileCommand
        {
            get
            {
                return _updateProfileCommand;
            }
        }

        #region IDataErrorInfo implementation

        public string Error
        {
            get
            {
                return Resources.Translations_EN.ProductSelector_INVALID_PROFILE_NAME;
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Only "ProfileName" is validated. Every other column, and any name that CheckName
                // accepts, returns null, which means no error.
                switch (columnName)
                {
                    case "ProfileName":
                        if (!ProfileModel.CheckName(ProfileName))
                        {
                            return Error;
                        }
                        break;
                }
                return null;
            }
        }

        #endregion
        
        private void OnDisplayProductDetails(IDynamicPropertyList product)
        {
            // Arguments that are not IProduct, including null, are ignored without changing any
            // state.
            if (!(product is IProduct))
            {
                return;
            }

            // Resetting to false first makes the flag raise a change notification even if it was
            // already true. A view that waits for the false-to-true change therefore reacts when
            // the same product is requested again.
            AreProductDetailsRequested = false;
            RequestedProduct = (IProduct)product;
            AreProductDetailsRequested = true;
        }

        void UpdateCurrentSelectedProfile()
        {
            IProfile prof =  null;

            // A null or empty name returns without loading or saving anything.
            if (string.IsNullOrEmpty(ProfileName))
            {
                return;
            }

            // If no saved profile is found, MakeProfile receives null and returns Data, so the
            // current profile itself is saved.
            prof = ProfileManager.Instance.GetProfile(ProfileName, "", false, ProfileLocationEnum.Saved);
            ProfileManager.Instance.Save(this.MakeProfile(prof));

            prof = ProfileManager.Instance.GetProfile(ProfileName, "PACAccessories", true, ProfileLocationEnum.Saved);
        }

        /// <summary>
        /// With a target profile, this view model's packages replace the target's packages that
        /// have the same Reference, and packages with no match are then added. The target is
        /// changed in place and returned. For example, if the target holds A and B and Data holds B
        /// and C, the target loses its B and gains Data's B and C.
        /// </summary>
        public IProfile MakeProfile(IProfile profileToMerge = null)
        {
            if (profileToMerge == null)
            {
                return Data;
            }

            // The loop runs over a copy, so RemovePackage and AddPackage on profileToMerge do not
            // change the sequence being enumerated.
            List<IItemPackage> modifProdcutsItem = profileToMerge.Items.ToList();
            List<IItemPackage> myProductItem = Data.Items.ToList();

            foreach (IItemPackage itPack in modifProdcutsItem)
            {
                // For duplicate references this always finds the first match in the snapshot, not
                // necessarily itPack.
                IItemPackage existingItem = modifProdcutsItem.FirstOrDefault(i => i.Reference == itPack.Reference);
                IItemPackage myProductItemPackage = myProductItem.FirstOrDefault(i => i.Reference == itPack.Reference);
                if (myProductItemPackage != null)
                {
                    // Blank catalog name and family on the incoming package are filled from the
                    // target profile before it is added.
                    if(string.IsNullOrEmpty(myProductItemPackage.CatalogName))
                    {
                        myProductItemPackage.CatalogName = profileToMerge.CatalogName;
                    }

                    if (string.IsNullOrEmpty(myProductItemPackage.Family))
                    {
                        myProductItemPackage.Family = profileToMerge.CatalogFamily;
                    }

                    if(existingItem != null)
                    {
                        profileToMerge.RemovePackage(existingItem);
                    }

                    profileToMerge.AddPackage(myProductItemPackage);
                    // The package is removed from the working list so that the later loop adds
                    // only unmatched packages, and a second target entry with the same reference
                    // cannot match it again.
                    myProductItem.Remove(myProductItemPackage);
                } 
            }

            if (myProductItem.Any())
            {
                foreach(IItemPackage pack in myProductItem)
                {
                    profileToMerge.AddPackage(pack);
                }
            }

            return profileToMerge;
        }
    }
}
