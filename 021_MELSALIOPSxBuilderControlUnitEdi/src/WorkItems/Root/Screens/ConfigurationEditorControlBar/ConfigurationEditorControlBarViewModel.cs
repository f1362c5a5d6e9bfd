/*
 * Drives the control bar above the configuration editor grid. It offers commands to create, import
 * or edit a control-unit configuration in the external editor run by the ConfigurationBuilder
 * singleton (the "Unity" states), and shows a status text derived from that editor's state. It
 * also holds the global/location grid view switch and the selected accessory profile. Most state
 * lives in the shared ConfBuilder, so getters read it live, and a one-second DispatcherTimer
 * re-raises ConfEdtStatus so bindings follow state changes. Create and import run through popup
 * view models, with the global "CanCloseSizer" flag held false while a popup is open.
 * AnalyzeAndGenerateConfiguration merges the editor's XAF file with the PSx one, then decides, by
 * comparing file hashes, whether autoconfiguration changes are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    /// <summary>
    /// Derives from LegacyViewModelBase and fills in its LoadDataModel/SaveDataModel pair; the
    /// loaded model is used only to subscribe to auto-configuration load notifications.
    /// </summary>
    public class ConfigurationEditorControlBarViewModel : LegacyViewModelBase
    {
        public const string _REF_SUPPLY = "BMXCPS";
        public const string DEVICE_REF_CPU_340 = "BMXP34";
        public const string DEVICE_REF_CPU_580 = "BMEP58";

        #region OPEN_EVENTS

        public delegate void TriggerSaveHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised with null EventArgs from inside the Task.Run body of
        /// EditConfigurationCommandExecute, so subscribers run on a thread-pool thread, before the
        /// control unit is written to disk.
        /// </summary>
        public event TriggerSaveHandler OnTriggerSaveHandler;

        public delegate void TriggerAccessoryConfigurationEditorListUpdateHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised only by GetSelectedAccessoryConfigurationEditorList, just before
        /// OpenAccessoryConfigurationEditor is called.
        /// </summary>
        public event TriggerAccessoryConfigurationEditorListUpdateHandler OnTriggerAccessoryConfigurationEditorListUpdate;

        public delegate void TriggerAccessoryGenerationHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised from two places: the edit command's background save, right after the save event,
        /// and ConfirmAccessoryConfigurationEdition.
        /// </summary>
        public event TriggerAccessoryGenerationHandler OnTriggerAccessoryGeneration;

        public delegate void TriggerGridViewChangeHandler(object sender, bool isLocationView);
        /// <summary>
        /// The bool passed is IsLocationView after the change; both view setters raise it only when
        /// the backing flag actually flips.
        /// </summary>
        public event TriggerGridViewChangeHandler OnGridViewChanged;

        public delegate void TriggerAccessorySelectionChangeHandler(object sender, IProfile profile);
        /// <summary>
        /// Raised only by the SelectedAccessoryProfile setter, and only for a non-null profile that
        /// is a different reference from the current one.
        /// </summary>
        public event TriggerAccessorySelectionChangeHandler OnAccessorySelectionChanged;


        #endregion

        #region EVENT_HANDLERS
        private ISelectorSettings _accessorySelectorSettings;

        public ISelectorSettings AccessorySelectorSettings
        {
            get { return _accessorySelectorSettings; }
        }


        /// <summary>
        /// Both popup view models are created once in the constructor and reused for every opening;
        /// their Confirm/Cancel handlers are attached per opening and detached again in whichever
        /// handler fires.
        /// </summary>
        private CreateConfigurationViewModel createConfigurationViewModel;
        private ImportConfigurationViewModel importConfigurationViewModel;

        /// <summary>
        /// Shared key-value store; this class only writes the "CanCloseSizer" flag into it, false
        /// while a popup is open and true after it closes.
        /// </summary>
        private GlobalData _globalData = GlobalData.GetInstance();
        /// <summary>
        /// The "as" cast leaves this null if the environment is not a BuilderEnvironment; it is
        /// only read inside the try block of AnalyzeAndGenerateConfiguration, whose catch would log
        /// the resulting exception.
        /// </summary>
        private BuilderEnvironment _environment = ApplicationContext.Environment as BuilderEnvironment;
        /// <summary>
        /// Set true when accessory edition is confirmed and reset false when the model reports an
        /// auto-configuration load or the user keeps modifications; it decides whether
        /// AnalyzeAndGenerateConfiguration asks the user or silently clears errors.
        /// </summary>
        private bool _IsAccessoriesGenerated = false;

        /// <summary>
        /// Singleton holding the current plant, control unit, accessory profile and editor state;
        /// almost every property and command here reads or changes it directly.
        /// </summary>
        private ConfigurationBuilder.ConfigurationBuilder ConfBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;

        private GenericRelayCommand<object> _editConfigurationCommand;
        private GenericRelayCommand<object> _importConfigurationCommand;
        private GenericRelayCommand<object> _createConfigurationCommand;

        /// <summary>
        /// Kept as a field so the timer started in the constructor stays referenced; it ticks every
        /// second to refresh ConfEdtStatus.
        /// </summary>
        private DispatcherTimer checkUnityOpenTimer;

        private IProductSelectorManager _productSelectorManager;

        #endregion

        #region CONSTRUCTOR

        public ConfigurationEditorControlBarViewModel(ICustomEventManagerProperties eventManager)
        {
            _EventManager = eventManager;

            _ProfileManagerInstance = ProfileManager.Instance;

            // The settings come from Copy() on the manager's defaults and then get four
            // permissions overridden: package quantity and package deletion are locked, while
            // sub-package quantity and deletion stay editable.
            _accessorySelectorSettings = ProductSelectorManager.Instance.GetDefaultSettings().Copy();
            _accessorySelectorSettings.CanEditPackageQuantity = false;
            _accessorySelectorSettings.CanEditSubPackageQuantity = true;
            _accessorySelectorSettings.CanDeletePackage = false;
            _accessorySelectorSettings.CanDeleteSubPackage = true;

            createConfigurationViewModel = new CreateConfigurationViewModel();
            importConfigurationViewModel = new ImportConfigurationViewModel();

            IsAccessoryCorrectlyInitialized = true;
            // Overrides the field initializer (true), so a fresh instance starts in global view
            // until LoadDataModel switches to location view.
            this._isGroupingOn = false;

            // Started here, so ConfEdtStatus is refreshed once per second from construction on; a
            // DispatcherTimer ticks on the dispatcher of the thread that created it.
            StartTimerToCheckUnity();

            // The profile lives in ConfBuilder and may already be set before this view model
            // exists, so bound views are told to read it now.
            OnPropertyChanged("SelectedAccessoryProfile");
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Closes any project open in the editor, subscribes to the model's auto-configuration
        /// event when the model is a ConfigurationEditorModel (other model types just skip the
        /// subscription), switches to location view and refreshes every binding.
        /// </summary>
        public override void LoadDataModel(LegacyOldModelBase oldModel)
        {
            // Has no effect unless the editor reports it is ready to use; see UnityCloseProject.
            UnityCloseProject();

            ConfigurationEditorModel configurationEditorModel = oldModel as ConfigurationEditorModel;
            if (configurationEditorModel != null)
            {
                // The handler resets _IsAccessoriesGenerated whenever the model reports that an
                // auto-configuration was loaded.
                configurationEditorModel.Subscribe(
                    new ConfigurationEditorModel.TriggerConfigurationEditorModelLoadAutoConfGenerated(this.OnLoadAutoconfGenerated));
            }

            // Right after construction _isGroupingOn is false, so this assignment flips it and
            // raises OnGridViewChanged with true; if already in location view nothing is raised.
            IsLocationView = true;
            AllPropertiesChanged();
        }

        /// <summary>
        /// Writes nothing back into the model; the state this bar edits is kept in ConfBuilder.
        /// </summary>
        public override void SaveDataModel(ref LegacyOldModelBase oldModel)
        {
        }

        #endregion

        #region COMMANDS


        public GenericRelayCommand<object> EditConfigurationCommand
        {
            get
            {
                // Each command is created on first access and cached; its CanExecute lambda calls
                // the matching Can... method each time it is queried, so it reflects the live
                // ConfBuilder state.
                return _editConfigurationCommand ?? (_editConfigurationCommand = new GenericRelayCommand<object>(param => EditConfigurationCommandExecute(param), param => CanEditConfiguration()));
            }
        }

        public GenericRelayCommand<object> ImportConfigurationCommand
        {
            get
            {
                return _importConfigurationCommand ?? (_importConfigurationCommand = new GenericRelayCommand<object>(param => ImportConfigurationCommandExecute(param), param => CanImportExistingConfiguration()));
            }
        }

        public GenericRelayCommand<object> CreateConfigurationCommand
        {
            get
            {
                return _createConfigurationCommand ?? (_createConfigurationCommand = new GenericRelayCommand<object>(param => CreateConfigurationCommandExecute(param), param => CanCreateNewConfiguration()));
            }
        }
        #endregion


        #region ACCESSORY_PROFILE

        public string EditionForControlUnitX
        {
            get
            {
                // Falls back to the UNKOWN translation when no control unit is current;
                // UpdateControlUnitName re-raises this property after the unit changes.
                return string.Format(Translations_EN.USE_UNITY_FOR_CONTROL_UNIT_X, (ConfBuilder.CurrentControlUnit != null ? ConfBuilder.CurrentControlUnit.Name : Translations_EN.UNKOWN));
            }
        }

        public string DefaultAccessoryProfileName
        {
            get
            {
                return Translations_EN.ControlUnitEdition_DEFAULT_PROFILE_NAME;
            }
        }

        private ProfileManager _ProfileManagerInstance;
        private GenericRelayCommand<object> _createAccessoryProfileCommand;
        private GenericRelayCommand<object> _editAccessoryProfileCommand;
        private GenericRelayCommand<object> _removeAccessoryProfileCommand;

        public IProfile SelectedAccessoryProfile
        {
            get
            {
                // No backing field: reads and writes go straight to ConfBuilder.AccessoryProfile,
                // so every view model sharing the builder sees the same selection.
                return ConfBuilder.AccessoryProfile;
            }

            set
            {
                // A null value is ignored, so a failed profile lookup in UpdateAccessoryProfile
                // keeps the current profile.
                if (value == null)
                {
                    return;
                }
                // On interface-typed operands != is reference equality, so re-assigning the same
                // instance changes nothing and raises no event; this setter never raises
                // PropertyChanged itself.
                if (value != ConfBuilder.AccessoryProfile)
                {
                    ConfBuilder.AccessoryProfile = value;

                    if (OnAccessorySelectionChanged != null)
                    {
                        OnAccessorySelectionChanged(this, value);
                    }
                }
            }
        }

        private IProfile _editedProfile;

       #endregion

        #region SHOW_WIN_OBJECTS

        public bool IsUnityUsed
        {
            get
            {
                // Read from the builder options on every get, with no caching here.
                return ConfBuilder.GetOptions().IsUnityUsed;
            }
        }

        public string ConfEdtStatus
        {
            get
            {
                // Checked before the state switch, so a disabled editor always shows
                // UNITY_NOT_USED whatever UnityState holds.
                if (!ConfBuilder.GetOptions().IsUnityUsed)
                {
                    return Translations_EN.UNITY_NOT_USED;
                }
                switch (ConfBuilder.UnityState)
                {
                    case UNITY_STATE.UNITY_NOT_INITIALIZED:
                    case UNITY_STATE.EXITING:
                    case UNITY_STATE.UNITY_INITIALIZING:
                    case UNITY_STATE.UNITY_WAITING_FOR_START:
                        return "Unity is not initialized";
                    case UNITY_STATE.UNITY_IN_ERROR:
                        return "Unity is in error state";
                    case UNITY_STATE.UNITY_NOT_INSTALLED:
                        return "Unity is not installed";
                    case UNITY_STATE.NO_PROJECT_OPENED:
                        return "No project is opened in Unity";
                    case UNITY_STATE.CREATING_PROJECT:
                        return "Creating project in Unity...";
                    case UNITY_STATE.IMPORTING_PROJECT:
                        return "Opening project in Unity...";
                    case UNITY_STATE.PROJECT_OPENED:
                        {
                            // Only PROJECT_OPENED looks at the analyze state: PASSED and FAILED
                            // have their own texts, and any other analyze state gives "Project not
                            // analyzed".
                            if (ConfBuilder.ProjectAnalyzeState.State == PROJECT_ANALYZE_STATE.PROJECT_ANALYZE_PASSED)
                            {
                                return "Project analyze completed successfully";
                            }
                            else if (ConfBuilder.ProjectAnalyzeState.State == PROJECT_ANALYZE_STATE.PROJECT_ANALYZE_FAILED)
                            {
                                return "Project has some errors or warnings...";
                            }

                            return "Project not analyzed";
                        }
                    case UNITY_STATE.EDITING_PROJECT:
                        return "Project is currently edited with Unity";

                    case UNITY_STATE.ANALYZING_PROJECT:
                    case UNITY_STATE.UPDATING_CONFIGURATION:
                        return "Project analyze pending...";
                    default:
                        return "Unknown state";
                }
            }
        }
        public string AnalyzeStatus
        {
            get
            {
                return "To be fixed";
            }
        }

        #endregion

        #region GROUPING_OPTIONS

        /// <summary>
        /// Determines if the global view of configuration editor grid is selected
        /// </summary>
        /// <value><c>true</c> if global view; otherwise, <c>false</c>.</value>
        public bool IsGlobalView
        {
            get
            {
                return (!_isGroupingOn);
            }
            set
            {
                // true means location view; for example, with _isGroupingOn true, setting
                // IsGlobalView to true clears it and notifies both properties, while setting
                // IsGlobalView to false changes nothing because the bar is already in location
                // view.
                if (value == _isGroupingOn)
                {
                    _isGroupingOn = !value;
                    // Both view properties are read from one flag, so each change is announced for
                    // both.
                    OnPropertyChanged("IsGlobalView");
                    OnPropertyChanged("IsLocationView");

                    if (OnGridViewChanged != null)
                    {
                        // Passes IsLocationView, which is false after this branch, so listeners
                        // always get the location-view state.
                        OnGridViewChanged(this, IsLocationView);
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the location view of configuration editor grid is selected
        /// </summary>
        /// <value><c>true</c> if location view; otherwise, <c>false</c>.</value>
        public bool IsLocationView
        {
            get
            {
                return _isGroupingOn;
            }
            set
            {
                if (value != _isGroupingOn)
                {
                    // Changes only when the value differs, so repeated assignments of the same
                    // value raise no notifications or events.
                    _isGroupingOn = value;
                    OnPropertyChanged("IsGlobalView");
                    OnPropertyChanged("IsLocationView");

                    if (OnGridViewChanged != null)
                    {
                        OnGridViewChanged(this, IsLocationView);
                    }
                }
            }
        }

        /// <summary>
        /// Single backing flag for both view properties; true means location view.
        /// </summary>
        private bool _isGroupingOn = true;

        public ICommand ToggleGroupingCommand
        {
            // Unlike the cached commands above, each get builds a new command instance, and none
            // is given a CanExecute predicate.
            get { return new GenericRelayCommand<object>(ToggleGrouping); }
        }

        private void ToggleGrouping(object parameter)
        {
            // Goes through the IsLocationView setter so both property notifications and
            // OnGridViewChanged fire.
            this.IsLocationView = !this.IsLocationView;
        }

        #endregion

        #region INIT

        /// <summary>
        /// Gets or sets a value indicating whether this instance is accessory list correctly initialized or not.
        /// </summary>
        /// <value><c>true</c> if this instance is accessory list correctly initialized; otherwise, <c>false</c>.</value>
        public bool IsAccessoryCorrectlyInitialized { get; set; }

        #endregion

        #region INTERACTION_WITH_UNITY

        private bool CanEditConfiguration()
        {
            // Editing needs all three: an editor ready to use, a current control unit, and an
            // OldConfiguration on that unit.
            return ConfBuilder.IsUnityReadyToUse
                && ConfBuilder.CurrentControlUnit!=null
                && ConfBuilder.CurrentControlUnit.OldConfiguration!=null;
        }

        /// <summary>
        /// async void: the navigation popup is shown on the calling thread, then the save, the
        /// open-and-wait and showing the frame run inside Task.Run on a thread-pool thread, and the
        /// popup is hidden from within that task.
        /// </summary>
        private async void EditConfigurationCommandExecute(object param)
        {
            NavigationService.Instance.ShowNavigationPopup();

            await Task.Run(()=>
            {
            // The save runs only when a plant is also current, in this order: save event,
            // accessory generation event, then SaveControlUnit writes OldConfiguration to the
            // RawGeneratedFile path.
            if (ConfBuilder.CurrentControlUnit != null
                && ConfBuilder.CurrentControlUnit.OldConfiguration != null
                && ConfBuilder.CurrentPlant != null)
            {
                //Save
                if (OnTriggerSaveHandler != null)
                {
                    OnTriggerSaveHandler(this, null);
                }

                //Save AccessoryConfigurationEditorList before exiting the control unit editor
                if (OnTriggerAccessoryGeneration != null)
                {
                    OnTriggerAccessoryGeneration(this, null);
                }

                ConfBuilder.SaveControlUnit(ConfBuilder.CurrentControlUnitFileInfo.RawGeneratedFile, ConfBuilder.CurrentControlUnit.OldConfiguration);
            }

            //if Unity is not yet opened, just Open the file
            if (ConfBuilder.IsUnityProjectAlreadyOpened == false)
            {
                // Opens the project with a null argument, then polls every 500 ms while the state
                // is IMPORTING_PROJECT or ANALYZING_PROJECT; this blocks only the worker thread,
                // and the loop ends only when the state leaves those two values.
                ConfBuilder.OpenProjectInUnity(null);
                while ((ConfBuilder.UnityState == UNITY_STATE.IMPORTING_PROJECT) || (ConfBuilder.UnityState == UNITY_STATE.ANALYZING_PROJECT))
                {
                    Thread.Sleep(500);
                }
            }

            // Reached whether or not the save or open ran, so the frame is shown once an existing
            // project is detected too.
            ShowConfigurationEditorControl(true);
                NavigationService.Instance.HideNavigationPopup();
            });
        }

        #region CONFIG CREATE
        private bool CanCreateNewConfiguration()
        {
            // Creation and import share this condition: only editor readiness is checked, with no
            // control unit required.
            return ConfBuilder.IsUnityReadyToUse;
        }

        private void CreateConfigurationCommandExecute(object param)
        {
            OpenCreateConfigurationPopupWindow();
        }
        private void OpenCreateConfigurationPopupWindow()
        {
           // Set false before the popup opens and set back to true by whichever of Confirm or
           // Cancel fires.
           _globalData.Add("CanCloseSizer", false);
            // Handlers are attached per opening and both are removed in each handler; removal with
            // a new delegate works because delegates compare equal on target and method, so
            // reopening never stacks subscriptions.
            createConfigurationViewModel.OnConfirm += new CreateConfigurationViewModel.ConfirmHandler(this.ConfirmConfigurationCreation);
            createConfigurationViewModel.OnCancel += new CreateConfigurationViewModel.CancelHandler(this.CancelConfigurationCreation);
            createConfigurationViewModel.OpenPopupWindow();

        }

        private void CancelConfigurationCreation(object sender, EventArgs e)
        {
            createConfigurationViewModel.OnConfirm -= new CreateConfigurationViewModel.ConfirmHandler(this.ConfirmConfigurationCreation);
            createConfigurationViewModel.OnCancel -= new CreateConfigurationViewModel.CancelHandler(this.CancelConfigurationCreation);
            _globalData.Add("CanCloseSizer", true);
        }

        private void ConfirmConfigurationCreation(object sender, EventArgs e)
        {
            createConfigurationViewModel.OnConfirm -= new CreateConfigurationViewModel.ConfirmHandler(this.ConfirmConfigurationCreation);
            createConfigurationViewModel.OnCancel -= new CreateConfigurationViewModel.CancelHandler(this.CancelConfigurationCreation);
            CreateNewConfiguration();
            _globalData.Add("CanCloseSizer", true);
        }

        private void CreateNewConfiguration()
        {

            // With no project open the user sees OK/Cancel; with one open a loss warning is
            // appended and Yes/No is used, so either OK or Yes proceeds.
            MessageBoxResult result = MessageBoxResult.OK;
            MessageBoxButton button = MessageBoxButton.OKCancel;
            string message = Translations_EN.ControlUnitEdition_MSG_CONFIRM_CREATE_ACTION;
            if (ConfBuilder.IsUnityProjectAlreadyOpened)
            {
                message = message + " " + Translations_EN.ControlUnitEdition_MSG_CONFIRM_LOOSE_CURR_CONF_QUESTION;
                button = MessageBoxButton.YesNo;
            }
            result = MessageBox.Show(message, Translations_EN.ControlUnitEdition_MSG_CONFIRM_CREATE_TITLE, button);

            if ((MessageBoxResult.OK == result) || (MessageBoxResult.Yes == result))
            {
                NavigationService.Instance.WaitingCursor();
                // Starts true, so when no CPU is selected the warning is shown and the frame is
                // still shown afterward, since creation was not attempted and so did not fail.
                bool success = true;

                // The current project is hidden and closed before creation, so it is lost once the
                // user has confirmed.
                UnityCloseProject();

                if (createConfigurationViewModel.SelectedCPU == null)
                {
                    MessageBox.Show(Translations_EN.MSG_CREATE_CPU_NOT_SELECTED);
                }
                else
                {
                    //Clean event before creating a new project (to remove SwitchCPUSpareID)
                    ApplicationContext.EventManager.ClearAllEvents();

                    // Creation uses the Reference of the CPU picked in the popup; its result
                    // decides between showing the frame and the error box.
                    success = ConfBuilder.CreateNewProjectInUnity(createConfigurationViewModel.SelectedCPU.Reference);
                    // A null property name tells bindings that every property may have changed.
                    OnPropertyChanged(null);
                }

                OnPropertyChanged("ConfEdtStatus");

                if (success == true)
                {
                    ShowConfigurationEditorControl(true);
                }
                else
                {
                    MessageBox.Show(Translations_EN.ControlUnitEdition_MSG_CREATE_NOT_PERFORMED, Translations_EN.ControlUnitEdition_MSG_CREATE_ERROR_TITLE);
                }
                NavigationService.Instance.RestoreCursor();
            }
        }
        private bool CanImportExistingConfiguration()
        {
            return ConfBuilder.IsUnityReadyToUse;
        }

        private void ImportConfigurationCommandExecute(object param)
        {
            OpenImportExistingConfiguration();

        }

        #endregion CONFIG CREATE
        #region CONFIG_IMPORT
        private void OpenImportExistingConfiguration()
        {
            _globalData.Add("CanCloseSizer", false);
            importConfigurationViewModel.OnConfirm += new ImportConfigurationViewModel.ConfirmHandler(this.ConfirmImportExistingConfiguration);
            importConfigurationViewModel.OnCancel += new ImportConfigurationViewModel.CancelHandler(this.CancelImportExistingConfiguration);
            importConfigurationViewModel.OpenPopupWindow();
        }
        private void ConfirmImportExistingConfiguration(object sender, EventArgs e)
        {
            importConfigurationViewModel.OnConfirm -= new ImportConfigurationViewModel.ConfirmHandler(this.ConfirmImportExistingConfiguration);
            importConfigurationViewModel.OnCancel -= new ImportConfigurationViewModel.CancelHandler(this.CancelImportExistingConfiguration);
            ImportExistingConfigurationInUnity();
            _globalData.Add("CanCloseSizer", true);
        }

        private void CancelImportExistingConfiguration(object sender, EventArgs e)
        {
            importConfigurationViewModel.OnConfirm -= new ImportConfigurationViewModel.ConfirmHandler(this.ConfirmImportExistingConfiguration);
            importConfigurationViewModel.OnCancel -= new ImportConfigurationViewModel.CancelHandler(this.CancelImportExistingConfiguration);
            _globalData.Add("CanCloseSizer", true);
        }

        private void ImportExistingConfigurationInUnity()
        {
            // Null and empty paths are rejected before the existence check; nothing is closed or
            // imported unless the file exists.
            if ((importConfigurationViewModel.FileToImport == null)||(importConfigurationViewModel.FileToImport.Length == 0))
            {
                MessageBox.Show(Translations_EN.ControlUnitEdition_MSG_IMPORT_NO_FILE);
            }
            else
            {
                if (!File.Exists(importConfigurationViewModel.FileToImport))
                {
                    MessageBox.Show(Translations_EN.ControlUnitEdition_MSG_IMPORT_FILE_NOT_EXIST);
                }
                else
                {
                    NavigationService.Instance.WaitingCursor();
                    // The open project is closed only after the path is validated, so a bad path
                    // leaves the current project untouched.
                    UnityCloseProject();

                    bool success = ConfBuilder.ImportUnityProject(importConfigurationViewModel.FileToImport);
                    // Raised right after the import returns because the import changes UnityState.
                    OnPropertyChanged("ConfEdtStatus");

                    if (success == false)
                    {
                        MessageBox.Show(Translations_EN.ControlUnitEdition_MSG_IMPORT_NOT_PERFORMED, Translations_EN.ControlUnitEdition_MSG_IMPORT_ERROR_TITLE);
                    }
                    else
                    {
                        ShowConfigurationEditorControl(true);
                    }
                    NavigationService.Instance.RestoreCursor();
                }
            }
        }

        #endregion

        #region ACCESSORY_CONFIGURATION
        /// <summary>
        /// Raises the list-update event first so subscribers can refresh the accessory list, then
        /// opens the editor.
        /// </summary>
        private void GetSelectedAccessoryConfigurationEditorList()
        {

            if (OnTriggerAccessoryConfigurationEditorListUpdate != null)
            {
                OnTriggerAccessoryConfigurationEditorListUpdate(this, null);
            }
            OpenAccessoryConfigurationEditor();
        }

        public void OpenAccessoryConfigurationEditor()
        {
        }

        /// <summary>
        /// Raises generation, reopens the sizer and marks accessories as generated, so the next
        /// AnalyzeAndGenerateConfiguration asks before keeping changed autoconfiguration.
        /// </summary>
        private void ConfirmAccessoryConfigurationEdition(object sender, EventArgs e)
        {
            if (OnTriggerAccessoryGeneration != null)
            {
                OnTriggerAccessoryGeneration(this, null);
            }
            _globalData.Add("CanCloseSizer", true);

            _IsAccessoriesGenerated = true;

        }

        private void CancelAccessoryConfigurationEdition(object sender, EventArgs e)
        {
            _globalData.Add("CanCloseSizer", true);
        }

        public void UpdateAccessoryProfileList(IProfile profile)
        {
            // The profile argument is not used; the current selection is reloaded by name instead.
            UpdateAccessoryProfile();
        }

        public void UpdateAccessoryProfile()
        {
            if (SelectedAccessoryProfile != null)
            {
                // Reloads the selected profile by name from the control-unit profile location
                // under "PACAccessories"; a null result is ignored by the setter, and the same
                // instance raises no selection event.
                SelectedAccessoryProfile = ProfileManager.Instance.GetProfile(SelectedAccessoryProfile.Name, "PACAccessories", false, ProfileLocationEnum.CTRL_UNIT_PROFILE);
            }
            // Raised every time, because the setter itself never notifies.
            OnPropertyChanged("SelectedAccessoryProfile");
        }


        #endregion
        #region ACCESSORY_GEN_PROCESS
        /// <summary>
        /// Clears two error groups, merges the XAF files, then compares the autoconfiguration file
        /// with its temporary copy to decide whether modifications are kept; the waiting cursor is
        /// restored even when an exception is caught.
        /// </summary>
        public void AnalyzeAndGenerateConfiguration()
        {
            NavigationService.Instance.WaitingCursor();

            try
            {
                IErrorManager errorManager = ErrorManagement.GetInstance();
                //cleanUp Error messageBox
                errorManager.CleanErrorsFromFunction(MELSALIO.PSxBuilder.Utilities.Properties.Resources.EXPERT_MODE_FUNCTION);
                errorManager.CleanErrorsFromFunction(MELSALIO.PSxBuilder.Utilities.Properties.Resources.GENERIC_FUNCTION);

                // Constant true, so the check below always passes once the temporary file exists.
                bool shouldRestoreConfiguration = true;

                OnPropertyChanged(null);

                // The XAF merge runs before the autoconfiguration files are compared.
                MergeXAFFile();

                string unityAutoconfigurationFile =
                    Path.Combine(_environment.ProjectFolder, _environment.Retrieve(Constants.EVENT_MANAGER_NAME, BuilderEnvironment.LegacyFileCategory.AutoconfigurationFile));
                string unityModifiedAutoconfigurationFile =
                    Path.Combine(_environment.ProjectFolder, _environment.Retrieve(Constants.EVENT_MANAGER_NAME, BuilderEnvironment.LegacyFileCategory.AutoconfigurationModifiedFile));

                // Lives in TmpProjectFolder with a "Tmp_" prefix on the same file name; a
                // retrieved name X gives TmpProjectFolder\Tmp_X.
                string autoConfigTmpFile =
                    _environment.TmpProjectFolder + "\\" + "Tmp_" + _environment.Retrieve(Constants.EVENT_MANAGER_NAME, BuilderEnvironment.LegacyFileCategory.AutoconfigurationFile);

                // Outcomes: no temporary file means the autoconfiguration is copied over the
                // modified file; equal hashes do nothing; different hashes either ask the user
                // (accessories generated) or only clear auto-configuration errors.
                if (File.Exists(autoConfigTmpFile))
                {
                    if (shouldRestoreConfiguration == true)
                    {
                        if (HashFile.Hash(unityAutoconfigurationFile) != HashFile.Hash(autoConfigTmpFile))
                        {
                            if (_IsAccessoriesGenerated)
                            {
                                //User change something so ask if he want to keep it or not
                                MessageBoxButton button = MessageBoxButton.YesNo;
                                MessageBoxResult result = MessageBox.Show(Translations_EN.ControlUnitEdition_MSG_CONFIRM_CONF_MODIFIED, Translations_EN.ControlUnitEdition_MSG_CONFIRM_CONF_MODIFIED_TITLE, button);
                                // Yes keeps the changes: errors are cleared, the file is copied
                                // and the generated flag is reset; No calls
                                // RestoreCurrentConfiguration.
                                if (MessageBoxResult.Yes == result)
                                {
                                    errorManager.CleanErrorsFromFunction(MELSALIO.PSxBuilder.Utilities.Properties.Resources.AUTO_CONFIGURATION_FUNCTION);

                                    // Overwrite is true, so an existing modified file is replaced.
                                    File.Copy(unityAutoconfigurationFile, unityModifiedAutoconfigurationFile, true);
                                    _IsAccessoriesGenerated = false;
                                }
                                else
                                {
                                    RestoreCurrentConfiguration();
                                }
                            }
                            else
                            {//if we don't have generate anything we don't want to display the mesagebox
                                errorManager.CleanErrorsFromFunction(MELSALIO.PSxBuilder.Utilities.Properties.Resources.AUTO_CONFIGURATION_FUNCTION);

                            }
                        }
                    }
                }
                else
                {
                    File.Copy(unityAutoconfigurationFile, unityModifiedAutoconfigurationFile, true);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the exception is swallowed and the notifications and
                // cursor restore below still run.
                ApplicationContext.Logger.Error("ConfigurationEditorControlBarViewModel::AnalyzeAndGenerateConfiguration : Error catched : " + ex.Message);
            }
            OnPropertyChanged(null);

            NavigationService.Instance.RestoreCursor();
        }


        #endregion
        #region EXIT_UNITY

        public void Exit()
        {
        }


        private bool ShowConfigurationEditorControl(bool bShow)
        {
            // Returns the builder's result; the callers in this class do not use it, but the
            // status text is refreshed either way.
            bool bRetVal = ConfBuilder.ShowUnityFrame(bShow);
            OnPropertyChanged("ConfEdtStatus");
            return bRetVal;
        }

        #endregion EXIT_UNITY

        #region XAF

        /// <summary>
        /// Does nothing unless the editor's XAF file exists; otherwise it loads it, removes TSX
        /// racks, copies area names and PMXNOW0300 devices from the PSx file (or sets default area
        /// names), and saves back to the same path.
        /// </summary>
        private void MergeXAFFile()
        {

            // Load file generated by unity (5rst step of Unity import)
            string mergeUnityXAFFile = ConfBuilder.CurrentControlUnitFileInfo.UnityEditionFile;
            string mergePsxXAFFile = ConfBuilder.CurrentControlUnitFileInfo.RawGeneratedFile;
            if (File.Exists(mergeUnityXAFFile))
            {
                ConfigurationEditorGridModel UnityXAF = new ConfigurationEditorGridModel();

                UnityXAF.Load(mergeUnityXAFFile);

                // The file is loaded twice and only the second result is checked; false is only
                // logged at debug level, and the merge goes on with what was loaded.
                bool res = UnityXAF.Load(mergeUnityXAFFile);
                if (!res)
                {
                    ApplicationContext.Logger.Debug("ConfigurationEditorControlBarViewModel::MergeXAFFile : Previous LogError is normal because Load Unitpro.xaf generated by Unity");
                }

                // The version is overwritten before the model is saved back.
                UnityXAF.Root.Version = "02.00";
                //Remove line to TSX in state generated by unity
                foreach (IConfBus unityBus in UnityXAF.Root.Bus)
                {
                    foreach (IConfDrop unityDrop in unityBus.Drop)
                    {
                        // Walks racks from the last index down so removing one does not shift the
                        // racks still to be visited.
                        for (int i = unityDrop.Rack.Count - 1; i >= 0; i--)
                        {
                            IConfRack unityRack = unityDrop.Rack.ElementAt(i);
                            // string.Contains is ordinal and case-sensitive, so only racks whose
                            // Ref contains upper-case "TSX" are removed.
                            if (unityRack.Ref.Contains("TSX"))
                            {
                                unityDrop.Rack.Remove(unityRack); ;
                            }
                            else
                            {
                                if (unityBus.Num.Equals("0") && unityRack.Num.Equals("0"))
                                {
                                    IConfModule cpu = unityRack.Module.FirstOrDefault(p => p.Pos.Equals("0"));
                                }

                            }
                        }
                    }

                }

                // Copy description for devices from generated file by PSx
                if (File.Exists(mergePsxXAFFile))
                {
                    //Open desciption file generated by PSx
                    ConfigurationEditorGridModel PsxXAF = new ConfigurationEditorGridModel();
                    PsxXAF.Load(mergePsxXAFFile);

                    // Reused across iterations and reset where each lookup starts.
                    IConfBus unityBus= null;
                    IConfDrop unityDrop = null;
                    IConfRack librairyRack = null;

                    //we can have a problem because local bus = 0 and remote = 1 not for new autoconfig
                    foreach (IConfBus autoConfigBus in PsxXAF.Root.Bus)
                    {
                        // Buses are matched by Num string equality; a PSx bus with no editor
                        // counterpart is skipped entirely.
                        unityBus = UnityXAF.Root.Bus.FirstOrDefault(p => p.Num.Equals(autoConfigBus.Num));
                        if (unityBus != null)
                        {
                            // Bus "0" counts as local; its drops are handled as one area.
                            bool isLocalBus = (unityBus.Num != null) && unityBus.Num.Equals("0");
                            foreach (IConfDrop autoConfigDrop in autoConfigBus.Drop)
                            {
                                //only one drop with area name set
                                if (autoConfigDrop.AreaName != null)
                                {
                                    //we search the area name from the equivalent ConfDrop in the UnityXAF
                                    if (isLocalBus)
                                    {
                                        //we set all drops in the corresponding drop in UnityXaf to the  areName
                                        foreach (IConfDrop unityDropFromBus in unityBus.Drop)
                                        {
                                            // On the local bus every editor drop takes the PSx
                                            // area name; on other buses only the drop with the
                                            // same Num does. For example, PSx bus "1" drop "2"
                                            // with area A sets A only on editor bus "1" drop "2".
                                            unityDropFromBus.AreaName = autoConfigDrop.AreaName;
                                        }
                                    }
                                    else
                                    {
                                        unityDrop = unityBus.Drop.FirstOrDefault(p => p.Num.Equals(autoConfigDrop.Num));
                                        if (unityDrop != null)
                                        {
                                            unityDrop.AreaName = autoConfigDrop.AreaName;
                                        }
                                    }
                                }

                                //we get all racks and test it
                                foreach (IConfRack autoConfigRack in autoConfigDrop.Rack)
                                {
                                    foreach (IConfModule autoConfigDevice in autoConfigRack.Module)
                                    {
                                        // Replace strips the spaces, so the reference compared is
                                        // "PMXNOW0300".
                                        if (autoConfigDevice.Ref.Equals("PMX NOW 0300".Replace(" ","")))
                                        {

                                            librairyRack = null;
                                            if (autoConfigDrop.Num != null)
                                            {
                                                // With a drop Num the target rack is looked up in
                                                // that drop only; without one, the first drop in the
                                                // bus holding a rack with the same Num is used.
                                                unityDrop = unityBus.Drop.FirstOrDefault(p => p.Num.Equals(autoConfigDrop.Num));
                                                if (unityDrop != null)
                                                {
                                                    librairyRack = unityDrop.Rack.FirstOrDefault(p=>p.Num.Equals(autoConfigRack.Num));
                                                }
                                            }
                                            else
                                            {
                                                foreach (IConfDrop dropFromBus in unityBus.Drop)
                                                {
                                                    librairyRack = dropFromBus.Rack.FirstOrDefault(p => p.Num.Equals(autoConfigRack.Num));
                                                    if (librairyRack != null)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            //we get the modules and test if it existe in the libraryRack
                                            if (librairyRack != null)
                                            {
                                                 // The cast throws if the rack is not an IConfRackV2;
                                                 // that exception reaches the catch in
                                                 // AnalyzeAndGenerateConfiguration, and then the file
                                                 // is not saved.
                                                 List<IConfModule> unityDeviceLibrairy=((IConfRackV2)librairyRack).Device;
                                                //We check if we already have the device
                                                if (unityDeviceLibrairy.Count(p => p.Pos.Equals(autoConfigDevice.Pos)) == 0)
                                                {//if not we add it
                                                    ((IConfRackV2)librairyRack).Device.Add(autoConfigDevice);

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {

                    foreach (IConfBus unityBus in UnityXAF.Root.Bus)
                    {

                        foreach (IConfDrop unityDrop in unityBus.Drop)
                        {
                            // Without a PSx file, drops on bus "0" get the local area name and
                            // every other drop gets the remote one.
                            unityDrop.AreaName = unityBus.Num.Equals("0") ? Translations_EN.ControlUnitEdition_LOCAL_AREA : Translations_EN.ControlUnitEdition_REMOTE_AREA;
                        }
                    }
                }
                InitDescriptionDevice(UnityXAF);
                // Saves over the editor's file in place, so later loads see the merged content.
                UnityXAF.Save(mergeUnityXAFFile);
            }
        }

        private void InitDescriptionDevice(ConfigurationEditorGridModel UnityXAF)
        {

        }
        #endregion

        #region UNITY_TOOLS

        private void UnityCloseProject()
        {
            // Nothing is done unless the editor is ready; the frame is hidden before the project
            // is closed.
            if (ConfBuilder.IsUnityReadyToUse)
            {
                if (ConfBuilder.IsUnityFrameVisible)
                {
                    ConfBuilder.ShowUnityFrame(false);
                }
                if (ConfBuilder.IsUnityProjectAlreadyOpened)
                {
                    ConfBuilder.CloseUnityProject();
                }
            }
        }

        private void SaveCurrentConfiguration()
        {

        }

        private void RestoreCurrentConfiguration()
        {

        }

        private void OnLoadAutoconfGenerated(object sender, EventArgs e)
        {
            // A fresh auto-configuration counts as not user-generated, so the next analyze will
            // not ask about keeping changes.
            _IsAccessoriesGenerated = false;
        }

        #endregion

        #region UNITY_TIMER
        void OnUnityStateUpdated(object sender, EventArgs e)
        {
            OnPropertyChanged(null);
        }

        private void StartTimerToCheckUnity()
        {
            checkUnityOpenTimer = new DispatcherTimer();
            checkUnityOpenTimer.Tick += new EventHandler(TimerCheckUnityTask);
            // The TimeSpan arguments are days, hours, minutes and seconds, giving one tick per
            // second.
            checkUnityOpenTimer.Interval = new TimeSpan(0, 0, 0, 1);
            checkUnityOpenTimer.Start();
        }


        /// <summary>
        /// Method TimerCheckUnityTask
        /// Task to treat by the timer in background to check Unity is well opened
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void TimerCheckUnityTask(object sender, EventArgs e)
        {
            // Invoke blocks until the notification has run on the application dispatcher; when the
            // tick is already on that thread, it runs directly.
            Application.Current.Dispatcher.Invoke((Action)
                delegate()
                {
                    OnPropertyChanged("ConfEdtStatus");
                });

        }

        internal void UpdateControlUnitName()
        {
            // Internal hook to refresh the title text after the current control unit changes in
            // ConfBuilder.
            OnPropertyChanged("EditionForControlUnitX");
        }


        #endregion
        #endregion

    }
}
