/*
 * View model for a settings panel that edits the display language (shown with flag images), the
 * price-display flag and the active product catalog, and writes the language and price flag to a
 * serialized settings file. Show syncs the catalog list with CatalogManager, reloads the saved
 * values and toggles visibility. Apply saves, calls the application's ChangeCulture, test-loads a
 * newly chosen catalog and, if it loads, sends it through MessengerHelper. Cancel reloads the
 * saved values and hides the panel. oldCatalog holds the last catalog that loaded and was sent;
 * Show restores it and Apply compares against it, while LoadLastCatalog picks the startup catalog
 * and runs the same test-and-send path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    public class SettingsViewModel : ViewModelBase
    {
        #region Field

        /// <summary>
        /// Static, so it is read once from ApplicationContext.Environment before any instance
        /// exists; the instance field initializers just below depend on it being set by then.
        /// </summary>
        private static IEnvironment _env = ApplicationContext.Environment;
        /// <summary>
        /// The flag image paths are built under the resources images folder; the constructor turns
        /// each one into a relative Uri for a BitmapImage.
        /// </summary>
        private readonly string flagEN = Path.Combine(_env.ResourcesPath, Constants.IMAGES_FOLDER, "en.png");
		private readonly string flagFR = Path.Combine(_env.ResourcesPath, Constants.IMAGES_FOLDER, "fr.png");
		private readonly string flagSp = Path.Combine(_env.ResourcesPath, Constants.IMAGES_FOLDER, "sp.png");
		/// <summary>
		/// These keys are the values stored in the settings file's Language; LoadSettings matches
		/// on them and falls back to langEN.
		/// </summary>
		private const string langEN = "En";
        private const string langFR = "Fr";
        private const string langSp = "Sp";
        private SelectorSettings _selectorSettings;
        private string _fileName;

        /// <summary>
        /// The last catalog whose test load reached Done and was sent; it stays null until the
        /// first success.
        /// </summary>
        private CatalogModel oldCatalog;

        private KeyValuePair<string, BitmapImage> _selectedLanguage;
        private Dictionary<string, BitmapImage> _languages;
        private bool _showPrice;
        private double _discount;
        private Visibility _settingsVisibility;
        private ObservableCollection<CatalogModel> _catalogList;
        private CatalogModel _selectedCatalog;
        /// <summary>
        /// Written by the SelectedCatalogState setter, but that property's getter reads the
        /// selected catalog's own State instead of this field.
        /// </summary>
        private CatalogLoadingState _selectedCatalogState;
        private string _exceptionMessage;
        private const string CATALOGFOLDER = "Catalog";
        private const string CATALOGEXTENSION = "*.xlsx";

        private CommandHelper<object> _applyCommand;
        private CommandHelper<object> _cancelCommand;
        private CommandHelper<object> _testCatalogCommand;
        #endregion

        #region Methods

        /// <summary>
        /// Only the catalog list is refreshed here; the settings themselves are reloaded by Show.
        /// </summary>
        public void InitializeUI()
        {
            GetCatalogs();
        }

        /// <summary>
        /// The order matters. The list is refreshed first, then the saved values are reloaded so
        /// unapplied edits are dropped, and only then is the selection set back to the last applied
        /// catalog. Visibility toggles, so a second call hides the panel.
        /// </summary>
        public void Show()
        {
            InitializeUI();
            LoadSettings();
            if (oldCatalog != null) SelectedCatalog = oldCatalog;
            // Toggle: Collapsed becomes Visible and Visible becomes Collapsed, but the list
            // refresh and settings reload above run on every call.
            SettingsVisibility = SettingsVisibility == Visibility.Visible
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        /// <summary>
        /// Unlike Show, this always collapses, whatever the current state.
        /// </summary>
        public void UnShow()
        {
            SettingsVisibility = Visibility.Collapsed;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so the three language keys must stay distinct.
        /// Settings are not loaded here: _selectorSettings stays null until Show, Cancel or
        /// SetSettings fills it.
        /// </summary>
        public SettingsViewModel()
        {
            Languages = new Dictionary<string, BitmapImage>();
            Languages.Add(langEN, new BitmapImage(new Uri(flagEN, UriKind.Relative)));
            Languages.Add(langFR, new BitmapImage(new Uri(flagFR, UriKind.Relative)));
            Languages.Add(langSp, new BitmapImage(new Uri(flagSp, UriKind.Relative)));

            // The file path is read once; LoadSettings and SaveSettings both use it.
            _fileName = ProductSelectorManager.SettingsFile;
            SettingsVisibility = Visibility.Collapsed;
        }
        #endregion

        #region Property

        public KeyValuePair<string, BitmapImage> SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value;
                OnPropertyChanged("SelectedLanguage");
            }
        }

        public Dictionary<string, BitmapImage> Languages
        {
            get { return _languages; }
            set
            {
                _languages = value;
                OnPropertyChanged("Languages");
            }
        }

        public bool ShowPrice
        {
            get { return _showPrice; }
            set
            {
                _showPrice = value;
                OnPropertyChanged("ShowPrice");
            }
        }

        public double Discount
        {
            get { return _discount; }
            set
            {
                _discount = value;
                OnPropertyChanged("Discount");
            }
        }

        public Visibility SettingsVisibility
        {
            get { return _settingsVisibility; }
            set
            {
                _settingsVisibility = value;
                OnPropertyChanged("SettingsVisibility");
            }
        }

        public ObservableCollection<CatalogModel> CatalogList
        {
            get { return _catalogList; }
            set
            {
                _catalogList = value;
                OnPropertyChanged("CatalogList");
            }
        }

        public CatalogModel SelectedCatalog
        {
            get { return _selectedCatalog; }
            set
            {
                // Setting the current value again returns early, so no notification fires and
                // SelectedCatalogState is not touched.
                if (_selectedCatalog != value)
                {
                    _selectedCatalog = value;
                    if (value != null)
                    {
                        // Assigning the state raises SelectedCatalogState's notification; a null
                        // selection reports Unknown.
                        SelectedCatalogState = value.State;
                    }
                    else
                    {
                        SelectedCatalogState = CatalogLoadingState.Unknown;
                    }
                    OnPropertyChanged("SelectedCatalog");
                }
            }
        }

        public CatalogLoadingState SelectedCatalogState
        {
            get
            {
                // Derived from the model, so a State change made straight on the CatalogModel
                // reaches bindings only when a notification is raised; ExecuteTestCatalog does
                // this with OnPropertyChanged(null).
                if (SelectedCatalog != null)
                {
                    return SelectedCatalog.State;
                }
                return CatalogLoadingState.Unknown;
            }
            set
            {
                _selectedCatalogState = value;
                OnPropertyChanged("SelectedCatalogState");
            }
        }
        public string ExceptionMessage
        {
            get { return _exceptionMessage; }
            set
            {
                _exceptionMessage = value;
                OnPropertyChanged("ExceptionMessage");
            }
        }
        
        #endregion

        #region Commands

        public CommandHelper<object> ApplyCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance.
                return this._applyCommand ?? (this._applyCommand = new CommandHelper<object>(ExecuteApply));
            }
        }

        private void ExecuteApply(object param)
        {
            // Settings are saved and the culture changed before any catalog work, so the language
            // and price choices stick even when the catalog fails to load.
            SaveSettings();

            // The reload happens only when the selection differs from the last successful catalog;
            // applying with the same catalog skips the test and the message. Only a Done result is
            // broadcast and remembered, so after an Error oldCatalog still points to the previous
            // catalog.
            if (oldCatalog != SelectedCatalog)
            {
                ExecuteTestCatalog(null);
                if (SelectedCatalog.State == CatalogLoadingState.Done)
                {
                    MessengerHelper.Send(SelectedCatalog);
                    oldCatalog = SelectedCatalog;
                }
                
            }
            // This checks the selection, so a failed load keeps the panel open.
            if (SelectedCatalog != null && SelectedCatalog.State != CatalogLoadingState.Error)
                SettingsVisibility = Visibility.Collapsed;
        }
        #endregion

        #region Commands
        public CommandHelper<object> CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new CommandHelper<object>(ExecuteCancel));
            }
        }

        /// <summary>
        /// Unsaved language and price edits are dropped by reloading the file. The catalog
        /// selection is not reverted here; the next Show puts oldCatalog back.
        /// </summary>
        private void ExecuteCancel(object param)
        {
            LoadSettings();
            SettingsVisibility = Visibility.Collapsed;
        }

        #endregion

        #region Commands
        public CommandHelper<object> TestCatalogCommand
        {
            get
            {
                return this._testCatalogCommand ?? (this._testCatalogCommand = new CommandHelper<object>(ExecuteTestCatalog));
            }
        }

        /// <summary>
        /// A load counts as good when CatalogManager.GetCatalog returns without throwing; its
        /// result is not kept. The state is written on the model itself, and on failure the
        /// exception text is shown through ExceptionMessage.
        /// </summary>
        private void ExecuteTestCatalog(object param)
        {
            try
            {
                CatalogManager.Instance.GetCatalog(SelectedCatalog.Name);
                SelectedCatalog.State = CatalogLoadingState.Done;
                ExceptionMessage = string.Empty;
            }
            catch (Exception e)
            {
                SelectedCatalog.State = CatalogLoadingState.Error;
                ExceptionMessage = e.Message;
            }
            // A null name is the INotifyPropertyChanged signal that all properties may have
            // changed, which refreshes SelectedCatalogState after its model changed underneath it.
            OnPropertyChanged(null);
        }


        #endregion

        #region Private Methods
      
        /// <summary>
        /// If SerializeHelper.Load yields null, the defaults of a new SelectorSettings are used.
        /// The object replaces whatever SetSettings supplied.
        /// </summary>
        private void LoadSettings()
        {
            _selectorSettings = SerializeHelper<SelectorSettings>.Load(_fileName);
            if (_selectorSettings == null)
            {
                _selectorSettings = new SelectorSettings();
            }

            // If the saved key is not one of En, Fr or Sp, FirstOrDefault returns a default pair
            // with a null key and image; SaveSettings would then store a null Language, and the
            // next load falls back to En.
            if (_selectorSettings.Language != null)
                SelectedLanguage =
                    Languages.FirstOrDefault(l => l.Key == _selectorSettings.Language);
            else
                SelectedLanguage = Languages.FirstOrDefault(l => l.Key == langEN);

            ShowPrice = _selectorSettings.ShowPrice;
        }
        
        /// <summary>
        /// Nothing is written while _selectorSettings is null, which is the case before any load or
        /// after SetSettings with a type that is not a SelectorSettings, but ChangeCulture is still
        /// called.
        /// </summary>
        private void SaveSettings()
        {
            if (_selectorSettings != null)
            {
                _selectorSettings.Language = SelectedLanguage.Key;
                _selectorSettings.ShowPrice = ShowPrice;
                SerializeHelper<SelectorSettings>.Save(_selectorSettings, _fileName);
            }
            ((App)Application.Current).ChangeCulture();
        }

        /// <summary>
        /// Syncs the list in place rather than rebuilding it, so existing CatalogModel instances
        /// keep their State and references such as oldCatalog and SelectedCatalog stay in the list.
        /// Example: the list holds {A, B} and the manager returns {B, C}. catalogsToRemove starts
        /// as [A, B], B is dropped from it, C is added, then A is removed, leaving {B, C}.
        /// </summary>
        private void GetCatalogs()
        {
            if (CatalogList == null)
            {
                CatalogList = new ObservableCollection<CatalogModel>();
            }

            // The snapshot is taken before any additions, so newly added names are never
            // candidates for removal.
            var catalogsToRemove = CatalogList.Select(c => c.Name).ToList();

            string[] catalogs = CatalogManager.Instance.GetCatalogNames(null);

            foreach (var catalogName in catalogs)
            {
                if (CatalogList.All(c => c.Name != catalogName))
                {
                    CatalogList.Add(new CatalogModel
                    {
                        Name = catalogName,
                    });
                }
                else
                {
                    catalogsToRemove.Remove(catalogName);
                }
            }
            foreach (var catalogToRemove in catalogsToRemove)
            {
                CatalogList.Remove(CatalogList.First(c => c.Name == catalogToRemove));
            }
        }

        /// <summary>
        /// Expects CatalogList to have been filled by GetCatalogs; when it is null, the access
        /// throws and the catch below sends the cannot-load message.
        /// </summary>
        public void LoadLastCatalog()
        {
            try
            {
                // Order of choice: the manager's current catalog name, then the first listed
                // catalog. If the name is set but not found in the list, the selection is left as
                // it is.
                if (ProductSelectorManager.Instance.CurrentCatalogName != null)
                {
                    var lastCatalog =
                        CatalogList.FirstOrDefault(
                            c => c.Name == ProductSelectorManager.Instance.CurrentCatalogName);
                    if (lastCatalog != null)
                        SelectedCatalog = lastCatalog;
                }
                else if (CatalogList.Count > 0)
                {
                    SelectedCatalog = CatalogList[0];
                }
                else
                {
                    // Reached only when no current name is set and the list is empty; the text
                    // comes from the English translation resource.
                    MessengerHelper.Send(new MessageModel
                    {
                        ListMessage =
                            new ObservableCollection<string>
                            {
                                string.Format(Translations_EN.ProductSelector_CANNOT_LOAD_CATALOG,
                                              ProductSelectorManager.Instance.CurrentCatalogName)
                            }
                    });
                }

                // This is the same test-and-send path as ExecuteApply, but with no comparison
                // against oldCatalog, so the chosen catalog is always tested.
                ExecuteTestCatalog(null);
                if (SelectedCatalog.State == CatalogLoadingState.Done)
                {
                    MessengerHelper.Send(SelectedCatalog);
                    oldCatalog = SelectedCatalog;
                }

                OnPropertyChanged(null);
            }
            catch
            {
                // ExecuteTestCatalog catches its own load errors, so this handler covers
                // exceptions raised by the selection and messaging steps around it.
                MessengerHelper.Send(new MessageModel
                {
                    ListMessage =
                        new ObservableCollection<string>
                        {
                            string.Format(Translations_EN.ProductSelector_CANNOT_LOAD_CATALOG,
                                          ProductSelectorManager.Instance.CurrentCatalogName)
                        }
                });
            }
            
        }

        /// <summary>
        /// The 'as' cast gives null for any other ISelectorSettings implementation. The value feeds
        /// SaveSettings and is replaced by the file contents at the next LoadSettings.
        /// </summary>
        public void SetSettings(ISelectorSettings model)
        {
            _selectorSettings = model as SelectorSettings;
        }
        #endregion
    }
}
