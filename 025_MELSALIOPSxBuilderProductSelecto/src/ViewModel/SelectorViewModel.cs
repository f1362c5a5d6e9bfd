using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.Common.Interface.Catalog;
using Event = MELSALIO.Common.Utilities.Event;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;


namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    public class SelectorViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved once per process when the type is first used, so every instance shares the same
        /// environment paths.
        /// </summary>
        private static readonly IEnvironment Env = ApplicationContext.Environment;

        /// <summary>
        /// Static, so every new selector replaces the shared settings entry rather than keeping its
        /// own.
        /// </summary>
        private static readonly Dictionary<ScreenList, IViewModelBase> ViewModelDictionary =
            new Dictionary<ScreenList, IViewModelBase>();

        #region Constructor(s)

        public SelectorViewModel()
        {
            _applyEvent = new Event()
            {
                Type = EventType.Action,
                ModuleName = Constants.ProductSelector_MODULE_NAME,
                Family = "Apply"
            };

            _cancelEvent = new Event()
            {
                Type = EventType.Action,
                ModuleName = Constants.ProductSelector_MODULE_NAME,
                Family = "Cancel"
            };

            _itemPackageSelectionChangedDelegate = new ItemPackageDelegate(OnItemPackageSelected);
            _itemPackageDeletedDelegate = new ItemPackageDelegate(OnItemPackageDeleted);
        }

        private void OnItemPackageSelected(ItemPackageViewModel viewModel)
        {
            // A null selection means nothing is selected in the profile, so the view returns to
            // the first tab; this throws if no tabs were loaded.
            if (viewModel == null)
            {
                ExecuteNavigate(_tabViewModelList.First() as GenericProductViewModel);
                return;
            }

            // if the selected item (product/package) transmitted by the profil IHM view model
            // have the same family as the IHM view model (tab) currently selected
            if (CurrentTabSelectionViewModel.TabName == viewModel.Data.Family)
            {
                // the product list IHM view model currently selected will be load with the selected item package
                CurrentTabSelectionViewModel.LoadProduct(viewModel.Data.Filter);
                // The summary is filled with the same filter the tab was loaded with, so both stay
                // in step.
                CurrentTabSelectionViewModel.SummaryViewModel.SetModel(viewModel.Data.Filter, true);
            }
            else
            {
                // the product list IHM view model currently selected will not be load with the selected item package
                CurrentTabSelectionViewModel.LoadProduct(null);
            }
        }

        private void OnItemPackageDeleted(ItemPackageViewModel viewModel)
        {
            CurrentTabSelectionViewModel.LoadProduct(null);
        }

        #endregion

        #region Public Properties

        #region NavigationBarVisibility

        public Visibility NavigationBarVisibility
        {
            get
            {
                if (ProductSelectorManager.Instance.CatalogSettings.DisplayNavigationBar)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        #endregion

        #region CurrentTabSelectionViewModel

        private ITabViewModel _currentTabSelectionViewModel;

        public ITabViewModel CurrentTabSelectionViewModel
        {
            get { return _currentTabSelectionViewModel; }
            set
            {
                // Reassigning the same tab is a no-op, so no IsSelected toggle or notification
                // fires.
                if (_currentTabSelectionViewModel == value)
                {
                    return;
                }

                // Switching of the displaying of views tab/IHM
                if (_currentTabSelectionViewModel != null)
                {
                    _currentTabSelectionViewModel.IsSelected = false;
                }

                // the IHM view model will be switched for the new current IHM view model
                _currentTabSelectionViewModel = value;

                // Assigning null throws here; callers must pass a real tab.
                _currentTabSelectionViewModel.IsSelected = true;

                OnPropertyChanged("CurrentTabSelectionViewModel");
            }
        }

        #endregion

        #region ProfileViewModel

        private ProfileViewModel _profileViewModel;

        public ProfileViewModel ProfileViewModel
        {
            get { return _profileViewModel; }
        }

        #endregion

        #region TabViewModelList

        private List<ITabViewModel> _tabViewModelList;

        public IEnumerable<ITabViewModel> TabViewModelList
        {
            get
            {
                if (_tabViewModelList == null)
                {
                    return null;
                }

                // Tabs are exposed in reverse of catalog order; the stored list keeps catalog
                // order, and First() elsewhere still means the first catalog table.
                return _tabViewModelList.AsEnumerable().Reverse();
            }
        }

        #endregion

        #region Profile

        private IProfile _profile;

        public IProfile Profile
        {
            get { return ProductSelectorManager.Instance.Profile; }
            set
            {
                // The assigned value itself is not used: any non-null value reloads the manager's
                // current profile, and null is ignored.
                if (value == null)
                {
                    return;
                }

                OnProfileSelected(ProductSelectorManager.Instance.Profile);
            }
        }

        #endregion

        #region Apply & Cancel BtnCommand

        private ICommand _applyCommand;
        private ICommand _cancelCommand;

        public ICommand ApplyCommand
        {
            get { return _applyCommand ?? (_applyCommand = new RelayCommandBase(ExecuteApplyCommand, CanApply)); }
        }
        private readonly IEvent _applyEvent;

        private bool CanApply(object parameter)
        {
            return true;
        }

        private void ExecuteApplyCommand(object param)
        {
            // Check if profile can be saved or not
            // -> if active name profile
            // -> and if there is no name in the textblock profile
            if (ProductSelectorManager.Instance.Settings.CanEditProfileName &&
                ProductSelectorManager.Instance.Settings.ShowProfileName &&
                string.IsNullOrWhiteSpace(ProfileViewModel.ProfileName))
            {
                MessageBox.Show(PSxBuilder.Resources.Translations_EN.ProductSelector_PROFILE_NOT_NAMED, "Profile",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            ApplicationContext.EventManager.Raise(_applyEvent);
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommandBase(ExecuteCancelCommand)); }
        }
        private readonly IEvent _cancelEvent;

        private void ExecuteCancelCommand(object param)
        {
            // Null is ignored by the Profile setter, so this line leaves the loaded profile as it
            // is before the cancel event is raised.
            Profile = null;
            ApplicationContext.EventManager.Raise(_cancelEvent);
        }

        #endregion

        #region NavigateBtnCommand

        private ICommand _navigateCommand;

        public ICommand NavigateCommand
        {
            get
            {
                return _navigateCommand ??
                       (_navigateCommand =
                           new GenericRelayCommand<GenericProductViewModel>(ExecuteNavigate, CanNavigate));
            }
        }

        public void ExecuteNavigate(GenericProductViewModel param)
        {
            ChangeViewModel(param);
        }

        public bool CanNavigate(GenericProductViewModel parameter)
        {
            // if the allow navigattion setting not isn't checked
            if (!ProductSelectorManager.Instance.CatalogSettings.AllowNavigation)
            {
                return false;
            }

            return true;
        }

        #endregion

        #endregion

        #region Properties

        private string _catalogFamily;
        private string _catalogName;
        private ICatalog _currentCatalog;

        #endregion

        #region Methods

        #region Delegate

        private void OnProductSelectionChangedDelegate(Product selectedProduct)
        {
            AddProduct(selectedProduct);
        }

        #endregion

        #region Navigation

        private void UpdateTabOnSubProfileSelection(object sender, EventArgs e)
        {
            var navigationTab = (INavigationTab) CurrentTabSelectionViewModel;
            ((ITabViewModel) navigationTab).LoadProduct(null);
        }

        private void AllSubProfilesWereDeleted(object sender, bool e)
        {
            var navigationTab = (INavigationTab) CurrentTabSelectionViewModel;
            ((ITabViewModel) navigationTab).LoadProduct(null);
        }

        #endregion

        private void ChangeViewModel(ITabViewModel viewModel)
        {
            CurrentTabSelectionViewModel = viewModel;
            CurrentTabSelectionViewModel.LoadProduct(null);
        }

        private void LoadCatalog(CatalogModel catalog)
        {
            // Any failure while loading the catalog is swallowed, leaving the previous tabs in
            // place.
            try
            {
                LoadCatalog(catalog.Name);
            }
            catch (Exception)
            {
            }
        }

        #region Send Messages

        #region Receive Messages

        private void SelectProductMessageReceived(IDynamicPropertyList product)
        {
            AddProduct(product);
        }

        private IItemPackage GetSelectedItemPackage()
        {
            if ((_profileViewModel == null) || (_profileViewModel.SelectedItemPackageViewModel == null))
            {
                return null;
            }

            return _profileViewModel.SelectedItemPackageViewModel.Data;
        }

        public bool CopyDefaultProfiles()
        {
            var sourcePath = Path.Combine(Env.ResourcesPath, "Profil");
            var targetPath = Path.Combine(Env.ProjectFolder, "Profil");

            // Defaults are copied only when the project has no profile folder yet, so existing
            // project profiles are never overwritten; the result is always true.
            if (!Directory.Exists(targetPath))
            {
                FileTools.Copy(sourcePath, targetPath, true);
            }

            return true;
        }

        public void Reset()
        {
            // Throws if no catalog has been loaded, because TabViewModelList is then null.
            foreach (var tab in TabViewModelList)
            {
                tab.SummaryViewModel.DeleteAllFilters(null);
                tab.CriteriaSelectionViewModel.DeleteAllFilters(null);
            }
        }

        #endregion

        #endregion

        public void LoadCatalog(string catalogName)
        {
            _currentCatalog = CatalogManager.Instance.GetCatalog(catalogName);

            // click on the tabItem --> display the product list
            if (_currentCatalog.VisibleTableList != null && _currentCatalog.VisibleTableList.Count > 0)
            {
                IEnumerable<string> visibleTableNames = _currentCatalog.VisibleTableList;

                // One product tab per visible table; each reports picks through AddProduct and
                // reads the current profile selection.
                var visibleList = visibleTableNames.Select((string tableName)=> { return new GenericProductViewModel(tableName, new ProductSelectionChangedDelegate(SelectProductMessageReceived), new GetSelectedItemPackageDelegate(GetSelectedItemPackage)); }).Cast<IViewModelBase>().ToList();

                AddNavigationTabList(visibleList);
            }

            if (CurrentTabSelectionViewModel == null)
            {
                return;
            }

            CurrentTabSelectionViewModel.LoadProduct(null);
        }

        /// <summary>
        /// A profile project has been selected, update all the profile related elements of the HMI
        /// </summary>
        /// <param name="profile"></param>
        public bool OnProfileSelected(IProfile profile)
        {
            if (profile == null)
            {
                return false;
            }

            // The old profile view model is disposed before the new one replaces it.
            if (_profileViewModel != null)
            {
                _profileViewModel.Dispose();
            }

            _profileViewModel = new ProfileViewModel(profile, _itemPackageSelectionChangedDelegate,
                _itemPackageDeletedDelegate);
            _profile = profile;

            // Loading of the associate catalog
            LoadCatalog(profile.CatalogName);

            OnPropertyChanged("ProfileViewModel");

            // If there is one item the profile
            if (profile.Items.Any())
            {
                // The first device is selected in the profile view model 
                OnItemPackageSelected(_profileViewModel.SelectedItemPackageViewModel =
                    _profileViewModel.ItemPackageViewModels.First());
            }

            return true;

        }

        public void AddProduct(IDynamicPropertyList product, int qty = 1, bool checkProfile = true)
        {
            // Matching is by reference to the same product object, not by equal values.
            var itemPackageViewModel =
                _profileViewModel.ItemPackageViewModels.FirstOrDefault(viewModel => viewModel.Data.Item == product);
            // A product already in the profile only has its quantity raised by one when several
            // profiles are allowed; qty is ignored in that case.
            if (ProductSelectorManager.Instance.CatalogSettings.AllowMultipleProfile && itemPackageViewModel != null)
            {
                itemPackageViewModel.Data.Quantity++;
                itemPackageViewModel.Update();
                _profileViewModel.SelectItem(itemPackageViewModel.Data);
                return;
            }

            var packageItem = new ItemPackage
            {
                Item = product,
                Quantity = qty,
                CatalogFamily = _profile.CatalogFamily,
                CatalogName = _profile.CatalogName,
                Family = CurrentTabSelectionViewModel.TabName,

                Filter = CurrentTabSelectionViewModel.CurrentFilter
            };

            // if no device is selected
            if (_profileViewModel.SelectedItemPackageViewModel == null)
           {
                // If the first selected device is not compatible with the list of device of the current catalog, do nothing (this is case when select first item commes from options IHM model view)
                if (product.GetType().Name == _tabViewModelList.First().TabName)
                {

                    // Clear the profile list (only one device allowed)
                    // if we allow only one item in the profile list delete the profile otherwise we allow all element in the profile 
                    if (!ProductSelectorManager.Instance.CatalogSettings.AllowMultipleProfile)
                    {
                        _profile.Clear();
                    }
                    _profile.AddPackage(packageItem);

                    // Data in the profile IHM view model is refreshed
                    _profileViewModel.Update();

                    // Selection of the new added device
                    _profileViewModel.SelectItem(packageItem);
                }
            }
            else
            {
                // if the select item (product/package) in profile view is the item package selected 
                // want to add is the same family as the selected item package (Filter box)
                if (_profileViewModel.SelectedItemPackageViewModel.Data.Family == packageItem.Family)
                {
                    // A product/package with the same family of the selected item package  can not been added
                    if (!ProductSelectorManager.Instance.CatalogSettings.AllowMultipleProfile)
                    {
                        _profileViewModel.SelectedItemPackageViewModel.Data.Item = product;
                        _profileViewModel.SelectedItemPackageViewModel.Data.Filter =
                            CurrentTabSelectionViewModel.CurrentFilter;
                        _profileViewModel.SelectedItemPackageViewModel.Update();
                    }
                    else
                    {
                        _profile.AddPackage(packageItem);
                        _profileViewModel.Update();
                        _profileViewModel.SelectItem(packageItem);
                    }
                }
                // if the select item (product/package) in profile view is an item package 
                // with a different family as the product/package wants to add
                else
                {
                    // Insert the product/package in the first item package list (subprofil) of the selected item package
                    // It's an IDynamicPackageList insert
                    _profileViewModel.SelectedItemPackageViewModel.Data.AddPackage(packageItem);
                    _profileViewModel.SelectedItemPackageViewModel.Update();
                }
            }
        }

        public bool ChangeSelectorTab(string tabName)
        {
            // With navigation enabled, the request succeeds without switching tabs.
            if (ProductSelectorManager.Instance.CatalogSettings.AllowNavigation)
            {
                //We don't want to go to the first tab anyway.
                return true;
            }

            ITabViewModel tab = _tabViewModelList.FirstOrDefault(t => t.TabName == tabName);
            if (tab == null)
            {
                return false;
            }

            ChangeViewModel(tab);
            return true;
        }

        public void AddNavigationTabList(List<IViewModelBase> list)
        {
            // Every entry must be an ITabViewModel or the cast throws; the first entry becomes the
            // current tab, or none if the list is empty.
            _tabViewModelList = list.Cast<ITabViewModel>().ToList();
            OnPropertyChanged("TabViewModelList");
            CurrentTabSelectionViewModel = _tabViewModelList.FirstOrDefault();
        }

        #endregion

        #region Enum

        public enum ScreenList
        {
            DEVICE_VIEW,
            OPTION_VIEW,
            ACCESSORY_VIEW,
            PROFILE_VIEW,
            SETTINGS_VIEW,
            NEW_PROFILE_VIEW,
            MESSAGES_VIEW,
            SUB_PROFILE_VIEW
        }

        public enum ScreenState
        {
            HOME,
            EDIT_PROFILE_TAB_CHANGE,
            EXIT
        }

        public enum ScreenTrigger
        {
            GO_TO_HOME,
            CHANGE_NAVIGATION_TAB,
            EXIT,
            APPLY,
            CANCEL
        }

        #endregion

        #region delegate commands

        private ItemPackageDelegate _itemPackageSelectionChangedDelegate;
        private ItemPackageDelegate _itemPackageDeletedDelegate;

        #endregion
    }
}
