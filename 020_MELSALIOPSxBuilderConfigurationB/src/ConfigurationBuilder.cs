/*
 * A lazily created singleton that holds the current project, its plant and the selected control
 * unit, keeps the application options, drives Unity through a UnityDriver and publishes
 * configuration events. The constructor loads the options XML, falling back to a copied default
 * file, then gets the Unity driver according to the loaded IsUnityUsed option. It subscribes to
 * the Unity frame-closed event and to the "ModelUpdated" and "Save" notifications. The project
 * arrives only through the "ModelUpdated" handler, and CurrentPlant, the control unit properties
 * and AccessoryProfile are all derived from it. The Unity state properties read the driver's
 * CurrentState directly each time they are queried.
 */
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.ProductCatalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Events;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Event;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.UnityDriver;
using MELSALIO.PSxBuilder.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    /// <summary>
    /// Singleton class container
    /// </summary>
    public partial class ConfigurationBuilder : IConfigurationBuilder, Interface.Event.IEventPublisher
    {
        #region constants
        /// <summary>
        /// The string literals below are fixed keys and references; only the public ones (cable
        /// length category, STB configurator and the Ethernet and Modbus bus types) can be read
        /// outside this class.
        /// </summary>
        private const string DISTRIBUTED_BUS_NAME = "BusDistributed";
        private const string CATEGORY_AREA_NAME = "AreaName";
        private const string CATEGORY_NETWORK_INTERFACE = "NetworkInterface";
        private const string CATEGORY_POWERSUPPLY = "PowerSupply";
        public const string CATEGORY_SEGMENT_CABLE_LENGTH = "CableLength";
        private const string KIND_PDM_STANDARD = "Standard";
        private const string KIND_PDM_BASIC = "Basic";
        private const string BOS_REFERENCE = "STBXBE1300K";
        private const string EOS_REFERENCE = "STBXBE1100K";
        private const string NIM_INTERFACE_RESEAU = "NIM_INTERFACE_RESEAU";
        private const string KIT_AUX_POWER_SUPPLY = "KIT_AUX_POWER_SUPPLY";
        private const string KIT_EXTENSION_CANOPEN = "KIT_EXTENSION_CANOPEN";
        private const string POWER_SUPPLY_PDM = "POWER_SUPPLY_PDM";
        private const string BUS_TERMINATOR = "BUS_TERMINATOR";
        private const string KIT_EXTENSION_EOS = "KIT_EXTENSION_EOS";
        public const string CONFIGURATOR_STB = "CONFIGURATOR_STB";
        public const string BUS_TYPE_ETHERNET = "Ethernet";
        public const string BUS_TYPE_MODBUS = "Modbus";
        #endregion

        #region Fields
        // It is used to open the project with the correct version of Unity
        private readonly string[] SUPPORTED_UNITY_VERSIONS = { "V08_10", "V10_00", "V11_00" };

        /// <summary>
        /// Fixed set of five module kind names; it is a per-instance list, so each builder holds
        /// its own copy.
        /// </summary>
        private readonly List<string> LIST_OF_CONFIGURABLE_MODULE = new List<string>() {
            "DIGITAL_INPUT",
            "DIGITAL_OUTPUT",
            "ANALOG_INPUT",
            "ANALOG_OUTPUT",
            "EXPERT_MODULE"
        };

        #region eventhandler
        /// <summary>
        /// Backing delegates for the five public events; each stays null until a handler is added,
        /// so code raising an event through these fields must check for null first.
        /// </summary>
        private EventHandler<IOperationEventArgs> _opRequested;
        private EventHandler<IConfigurationImpactEventArgs> _configurationChanged;
        private EventHandler<IConfigurationImpactEventArgs> _plantChanged;
        private EventHandler<IOptions> _optionsChanged;
        private EventHandler _generationRequired;
        
        #endregion

        /// <summary>
        /// Exposed read-only through the ErrorManager property.
        /// </summary>
        private IErrorManager _errorManagement;
        private ConfigurationScriptBuilder _scriptBuilder;

        // -- Environment --
        private BuilderEnvironment _env;
        // -- Control Unit data model --
        private ControlUnitModel _controlUnitModel;
        private string _currentPlantFilePath;
        private IProjectInformation _projectInformation;
        /// <summary>
        /// Starts null and is returned as is by UnityOutputFilePath until something assigns it.
        /// </summary>
        private string _UnityOutputFilePath = null;
        private OptionsModel _optionsModel;

        // -- Unity Driver --
        private UnityDriver.UnityDriver _UnityDriver;

        /// <summary>
        /// Maps a network bus master to its bus; the constructor creates it empty.
        /// </summary>
        private Dictionary<IConfNetworkBusMaster, IConfNetworkBus> _dictionaryBusMasterBus;
        
        private IEnumerable<IMXXModule> _BusMasterModuleListInCatalog;

        private int currentDropCount;

        /// <summary>
        /// Both lists are created empty in the constructor, so they are non-null once the instance
        /// exists.
        /// </summary>
        private List<IConfBus> ConfBusList;
        private List<IConfDrop> ConfDropList;
        /// <summary>
        /// Replaced only when a "ModelUpdated" notification carries an IProject; CurrentPlant
        /// returns null while this is null.
        /// </summary>
        private IProject _project;
        /// <summary>
        /// Cache used by the AccessoryProfile getter and setter.
        /// </summary>
        private IProfile _AccessoryProfile;
        #endregion

        #region Event Handlers
        private EventHandler<IConfNetworkBus> PowerSupplyPDMNetworkChanged;
        #endregion

        #region Event Attributes
        // Event that notify the model is updated
        private EventEnabler _plantUpdatedEvent;
        /// <summary>
        /// Of these enablers, only the project-updated and project-saved ones are created and
        /// subscribed by the constructor.
        /// </summary>
        private EventEnabler _projectInfoUpdatedEvent;
        private EventEnabler _billOfMaterialUpdatedEvent;
        private EventEnabler _projectUpdatedEvent;
        private EventEnabler _projectSavedEvent;
        /// <summary>
        /// Set to true by both the save and the model-updated handlers; nothing shown here sets it
        /// back to false.
        /// </summary>
        private bool _projectEventReceived;

        /// <summary>
        /// Guards ManageProject so that a second call while an analysis is running returns without
        /// doing anything.
        /// </summary>
        private bool _UnityAnalyzeIsInProgress;
        #endregion

        #region event definitions
        /// <summary>
        /// Each event's add and remove rebuild the backing delegate; removing a handler that was
        /// never added leaves it unchanged, and removing the last one sets the field back to null.
        /// </summary>
        public event EventHandler<IOperationEventArgs> OperationRequested
        {
            add { _opRequested = (EventHandler<IOperationEventArgs>)Delegate.Combine(_opRequested, value); }
            remove { _opRequested = (EventHandler<IOperationEventArgs>)Delegate.Remove(_opRequested, value); }
        }

        public event EventHandler<IConfigurationImpactEventArgs> ConfigurationChanged
        {
            add { _configurationChanged = (EventHandler<IConfigurationImpactEventArgs>)Delegate.Combine(_configurationChanged, value); }
            remove { _configurationChanged = (EventHandler<IConfigurationImpactEventArgs>)Delegate.Remove(_configurationChanged, value); }
        }

        public event EventHandler<IConfigurationImpactEventArgs> PlantChanged
        {
            add { _plantChanged = (EventHandler<IConfigurationImpactEventArgs>)Delegate.Combine(_plantChanged, value); }
            remove { _plantChanged = (EventHandler<IConfigurationImpactEventArgs>)Delegate.Remove(_plantChanged, value); }
        }

        public event EventHandler<IOptions> OptionsChanged
        {
            add { _optionsChanged = (EventHandler<IOptions>)Delegate.Combine(_optionsChanged, value); }
            remove { _optionsChanged = (EventHandler<IOptions>)Delegate.Remove(_optionsChanged, value); }
        }

        public event EventHandler GenerationRequired
        {
            add { _generationRequired = (EventHandler)Delegate.Combine(_generationRequired, value); }
            remove { _generationRequired = (EventHandler)Delegate.Remove(_generationRequired, value); }
        }

        #endregion

        #region private ctor / dtor
        /// <summary>
        /// Constructor
        /// </summary>
        private ConfigurationBuilder()
        {
            // The cast throws InvalidCastException if the application environment is not a
            // BuilderEnvironment, so construction fails before any options are read.
            this._env = (BuilderEnvironment)ApplicationContext.Environment;
            ConfBusList = new List<IConfBus>();
            ConfDropList = new List<IConfDrop>();
            // No control unit has been selected before, so the previous one starts as null.
            PreviousControlUnit = null;


            // --Inialize Options--
            _optionsModel = new OptionsModel();

            // -- Charging the xml file of options--
            if (!_optionsModel.Load(Path.Combine(_env.SavedApplicationsDirectoryPath, Constants.OPTIONS_XML_FILE)))
            {
                // -- Copying default options file the first time --
                if (!Directory.Exists(_env.SavedApplicationsDirectoryPath))
                {
                    // The directory must exist before File.Copy can write the options file into
                    // it.
                    Directory.CreateDirectory(_env.SavedApplicationsDirectoryPath);
                }
                // Overwrite is true, so an options file that exists but failed to load is replaced
                // by the defaults rather than making the copy throw.
                File.Copy(Path.Combine(_env.ResourcesPath, Constants.DEFAULT_OPTIONS_XML_FILE), Path.Combine(_env.SavedApplicationsDirectoryPath, Constants.OPTIONS_XML_FILE), true);
                // The second Load reads the defaults just copied; its result is not checked.
                _optionsModel.Load(Path.Combine(_env.SavedApplicationsDirectoryPath, Constants.OPTIONS_XML_FILE));
            }

            // The driver is requested only after the options are loaded, because the IsUnityUsed
            // option is passed to GetInstance.
            _UnityDriver = UnityDriver.UnityDriver.GetInstance(_optionsModel.DataModel.IsUnityUsed);
            _dictionaryBusMasterBus = new Dictionary<IConfNetworkBusMaster, IConfNetworkBus>();

            // --Subscribe to unity events--
            _UnityDriver.UnityFrameClosedByUserEvent += ManageProject;

            //subscribing to configurationChanged event in order to update the AutomaticConfiguration module in export xml on saving the project
            _projectUpdatedEvent =
                new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated", OnProjectUpdated, Constants.PSxBuilder_MODULE_NAME));

            // Both patterns are notifications for the PSxBuilder module: "ModelUpdated" goes to
            // OnProjectUpdated and "Save" goes to OnProjectSaved.
            _projectSavedEvent =
                new EventEnabler(new EventPattern(EventType.Notification, "Save", OnProjectSaved, Constants.PSxBuilder_MODULE_NAME));

            // The subscriptions are made last, so the handlers can only run once the options and
            // the Unity driver are already set up.
            ApplicationContext.EventManager.Subscribe(_projectUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_projectSavedEvent);
        }

        private void OnProjectSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Flags the save regardless of the event arguments.
            this._projectEventReceived = true;
        }

        private void OnProjectUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Events whose arguments are not ModelEventArgs, or whose data model is not an
            // IProject, are ignored and leave the flag and the current project untouched.
            var _modelArgs = theEvent.EventArgs as Common.Utilities.EventArgs.ModelEventArgs;
            if (_modelArgs == null)
            {
                return;
            }
            
            var eventProject = _modelArgs.GetDataModel<IProject>();

            if (eventProject == null)
            {
                return;
            }
            this._projectEventReceived = true;

            // Swapping the project changes CurrentPlant, and with it the manifests that the
            // CurrentControlUnit setter searches.
            _project = eventProject;
        }

        /// <summary>
        /// Runs when the user closes the Unity frame; the guard flag is set before
        /// AnalyzeAndExportProject is called, so a nested or repeated call during the analysis
        /// returns at once.
        /// </summary>
        private async void ManageProject(bool sendConfigurationChangedTrigger = false)
        {
            if (this._UnityAnalyzeIsInProgress)
            {
                return;
            }
            this._UnityAnalyzeIsInProgress = true;

            this.AnalyzeAndExportProject(sendConfigurationChangedTrigger);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ConfigurationBuilder()
        {
            // The component is shut down only when Unity is installed and initialized; as a
            // finalizer this runs on the garbage collector's thread at an unpredictable time, not
            // when the last reference is dropped.
            if (_UnityDriver != null && _UnityDriver.CurrentState != UNITY_STATE.UNITY_NOT_INSTALLED
                && _UnityDriver.CurrentState != UNITY_STATE.UNITY_NOT_INITIALIZED)
            {
                _UnityDriver.ExitComponent();
            }
        }
        #endregion

        #region Singleton Instance
        /// <summary>
        /// Accesseur of the Singleton instance
        /// </summary>
        /// <returns>Singleton instance</returns>
        public static ConfigurationBuilder Instance
        {
            get
            {
                // The lock lets only one thread construct the instance; other threads wait until
                // both the constructor and Init have finished before reading it.
                lock (_instanceLock)
                {
                    //Verify if the object of type singleton already exist
                    if (_instance == null)
                    {
                        //Contruct an instance of the SingletonClass the first time whe need it
                        _instance = new ConfigurationBuilder();
                        // _instance is assigned before Init runs and Monitor locks are reentrant,
                        // so code reached from Init on the same thread that reads Instance gets
                        // the object before Init has completed.
                        _instance.Init();
                    }
                }
                return _instance;
            }
        }
        #endregion

        public IErrorManager ErrorManager
        {
            get
            {
                return _errorManagement;
            }
        }
        #region controlUnit
        /// <summary>
        /// Control Unit Model
        /// Should be equal to :
        /// CurrentPlant.MainNetworkBusMaster.LocatedLocation.LocatedTO.ControlUnit
        /// </summary>
        public IControlUnit CurrentControlUnit
        {
            get
            {
                // The control unit is not stored separately; it is always read from the selected
                // manifest.
                if (CurrentControlUnitFileInfo == null)
                    return null;
                else
                    return CurrentControlUnitFileInfo.ControlUnit;
            }
            private set
            {
                // The setter selects the first manifest of the current plant that holds this
                // control unit; if none matches, or there is no plant, the file info becomes null.
                CurrentControlUnitFileInfo = CurrentPlant != null ? CurrentPlant.ControlUnitManifests.FirstOrDefault(c => c.ControlUnit == value) : null;
            }
        }

        /// <summary>
        /// Control Unit Model
        /// Should be equal to :
        /// CurrentPlant.MainNetworkBusMaster.LocatedLocation.LocatedTO.ControlUnit
        /// </summary>
        public IControlUnitFileInfo CurrentControlUnitFileInfo
        {
            // Changed only inside this class, for example through the CurrentControlUnit setter.
            get;
            private set;
        }

        public IControlUnit PreviousControlUnit
        {
            get;
            private set;
        }

        /// <summary>
        /// Data Model containing all the configuration
        /// Should have the same informations displayed in StructureWindowView
        /// </summary>
        public ILegacyConfiguration ControlUnitDataModel
        {
            get
            {
                // Any exception raised while reading is swallowed and turned into null, so callers
                // cannot tell a missing configuration from a failed read.
                try
                {
                    if (CurrentControlUnit == null)
                        return null;
                    else
                        return CurrentControlUnit.OldConfiguration;
                }
                catch { return null; }
            }
        }

        /// <summary>
        /// Should have the same informations displayed in MergedDictionaryView
        /// </summary>
        public IControlUnitConfiguration CurrentAutomaticConfiguration
        {
            get
            {
                // As with ControlUnitDataModel, a failure while reading returns null instead of
                // throwing.
                try
                {
                    if (CurrentControlUnit == null)
                        return null;
                    else
                        return CurrentControlUnit.AutomaticConfiguration;
                }
                catch { return null; }
            }
        }

        public IPlant CurrentPlant
        {
            get
            {
                // Null until a "ModelUpdated" notification has delivered a project.
                if (_project == null)
                {
                    return null;
                }
                return _project.Plant;
            }
        }
        #endregion

        public string UnityOutputFilePath
        {
            get { return this._UnityOutputFilePath; }
        }

        #region Accessory
        /// <summary>
        /// Accessor to Accessori Profile saved in configuration
        /// First level is associated to _CurrentControlUnit
        /// Second level is associated to _optionModel.DataModel.AccessoryProfile
        /// </summary>
        public IProfile AccessoryProfile
        {
            get
            {
                // Example: when the current unit holds a ConfigurationV3 whose
                // AccessoryProfileName is "X", the profile "X" is fetched from the
                // "PACAccessories" category and returned; when the name is empty, or the
                // configuration is another type, the options profile is used instead.
                if (CurrentControlUnit != null && CurrentControlUnit.OldConfiguration != null)
                {
                    // Clearing the cache first means a profile cached for another control unit is
                    // never returned while a unit with a configuration is current.
                    _AccessoryProfile = null;
                    if (CurrentControlUnit.OldConfiguration is ConfigurationV3)
                    {
                        var AccessoryProfileName = (CurrentControlUnit.OldConfiguration as ConfigurationV3).AccessoryProfileName;
                        if (!String.IsNullOrEmpty(AccessoryProfileName))
                        {
                            if (_AccessoryProfile == null || _AccessoryProfile.Name != AccessoryProfileName)
                            {
                                _AccessoryProfile = ProfileManager.Instance.GetProfile(AccessoryProfileName, "PACAccessories");
                            }
                            return _AccessoryProfile;
                        }
                    }
                }
                // Reached with a non-null cache only when there is no current unit or
                // configuration, in which case the profile last set through the setter is
                // returned.
                if (_AccessoryProfile != null)
                {
                    return _AccessoryProfile;
                }
                else if (_optionsModel == null || _optionsModel.DataModel == null)
                {
                    return null;
                }
                else if (_optionsModel.DataModel.AccessoryProfile == null)
                {
                    // Assigning through the property rather than the field runs the setter, which
                    // writes the "no accessory" profile into the options, saves them, and names it
                    // in a ConfigurationV3 if one is current; if the lookup returns null, the
                    // setter does nothing and null is returned below.
                    AccessoryProfile = ProfileManager.Instance.GetProfile(PSxBuilder.Resources.Translations_EN.ControlUnitEdition_ACCESSORIES_SELECT_NO_ACCESSORY, "PACAccessories");
                }
                return _optionsModel.DataModel.AccessoryProfile;
            }
            set
            {
                // The cache and the configuration's profile name are updated only for a non-null
                // profile and a ConfigurationV3.
                if (CurrentControlUnit != null && CurrentControlUnit.OldConfiguration != null && CurrentControlUnit.OldConfiguration is ConfigurationV3 && value != null)
                {
                    _AccessoryProfile = value;
                    (CurrentControlUnit.OldConfiguration as ConfigurationV3).AccessoryProfileName = value.Name;
                }

                // A null value leaves both the options and the configuration unchanged.
                if (value == null)
                    return;

                // The profile is also stored in the options file, so it persists as the fallback
                // for control units without their own profile name.
                var opt = GetOptions();

                if (opt != null)
                {
                    opt.AccessoryProfile = value;
                    SetOptions(opt);
                    SaveOptions();
                }
            }
        }
        #endregion
        #region Unity

        #region InitUnity
        /// <summary>
        /// Initialize the driver of Unity
        /// </summary>
        /// <returns>True if OK</returns>
        public bool InitUnity()
        {
            // Returns false without starting anything when Unity is not used, not installed or
            // already initialized, so false does not by itself mean a failed start.
            bool started = false;

            // The state is logged before it decides whether InitComponent runs.
            ApplicationContext.Logger.Debug("Current UNITY state: " + _UnityDriver.CurrentState.ToString());


            if (this.IsUnityUsed && IsUnityInstalled && !IsUnityInitialized)
                started = _UnityDriver.InitComponent().IsOperationSuccessful;
            return started;
        }

        public bool IsUnityUsed
        {
            get
            {
                // Null-safe: false until the options and their data model are loaded.
                return _optionsModel != null && _optionsModel.DataModel != null && _optionsModel.DataModel.IsUnityUsed;
            }
        }
        public bool IsUnityReadyToUse
        {
            get
            {
                // Ready means enabled in the options and in one of three idle or project states;
                // any analyzing, closing or error state returns false.
                return _optionsModel.DataModel.IsUnityUsed && (this._UnityDriver.CurrentState == UNITY_STATE.NO_PROJECT_OPENED
                    || this._UnityDriver.CurrentState == UNITY_STATE.PROJECT_OPENED
                    || this._UnityDriver.CurrentState == UNITY_STATE.EDITING_PROJECT
                    );
            }
        }
        public bool IsCpuSupportedByUnity
        {
            get
            {
                // Requires a current control unit; the CPU reference read from its legacy
                // configuration must match a Reference in the compatible list exactly.
                string cpuReference = FindCpuReferenceFromConfiguration(CurrentControlUnit.OldConfiguration);
                return GetCompatibleCPUList.Any(c => c.Reference == cpuReference);
            }
        }


        public bool IsUnityInitialized
        {
            get
            {
                // UNITY_NOT_INSTALLED is not among the excluded states and so counts as
                // initialized here, which is why InitUnity also checks IsUnityInstalled.
                return _UnityDriver.CurrentState != UNITY_STATE.UNITY_NOT_INITIALIZED
                    && _UnityDriver.CurrentState != UNITY_STATE.UNITY_IN_ERROR
                    && _UnityDriver.CurrentState != UNITY_STATE.UNITY_WAITING_FOR_START;
            }
        }

        public bool IsUnityProjectAlreadyOpened
        {
            get
            {
                // Any state in which Unity holds a project, including analyzing, closing and
                // importing, counts as already opened.
                return this._UnityDriver.CurrentState == UNITY_STATE.PROJECT_OPENED
                    || this._UnityDriver.CurrentState == UNITY_STATE.EDITING_PROJECT
                    || this._UnityDriver.CurrentState == UNITY_STATE.ANALYZING_PROJECT
                    || this._UnityDriver.CurrentState == UNITY_STATE.PROJECT_OPENED
                    || this._UnityDriver.CurrentState == UNITY_STATE.PROJECT_OPENED
                    || this._UnityDriver.CurrentState == UNITY_STATE.CLOSING_PROJECT
                    || this._UnityDriver.CurrentState == UNITY_STATE.IMPORTING_PROJECT;
            }
        }
        public bool IsUnityInstalled
        {
            get
            {
                return (_UnityDriver.CurrentState != UNITY_STATE.UNITY_NOT_INSTALLED);
            }
        }
        public bool IsUnityVersionSupported
        {
            get
            {
                // Example: with a maximum major version of 13, an installed major version 14 gives
                // false and 13 gives true; a non-numeric constant would make int.Parse throw.
                return IsUnityInstalled   //Check if Unity is istalled
                && !(this._UnityDriver.UnityMajorVersion > int.Parse(Constants.MAX_SUPPORTED_UNITY_MAJOR_VERSION))         //Check if the version of Unity is supported
                ;
            }
        }
        #endregion

        public UNITY_STATE UnityState
        {
            get
            {
                // Read live from the driver on every access; the value is not cached.
                return _UnityDriver.CurrentState;
            }
        }
        public IUnityProjectAnalyzeDetails ProjectAnalyzeState
        {
            get
            {
                // Passed through from the driver unchanged.
                return _UnityDriver.ProjectAnalyzeState;
            }
        }

        public bool IsUnityFrameVisible
        {
            get
            {
                // The frame counts as visible only while a project is being edited.
                return _UnityDriver.CurrentState == UNITY_STATE.EDITING_PROJECT;
            }
        }

        public UNITY_PACKAGE_INSTALLED UnityPackage
        {
            get
            {
                // When Unity is not installed, NO_UNITY is returned without asking the driver for
                // its package.
                if (IsUnityInstalled)
                    return _UnityDriver.UnityPackage;
                else
                    return UNITY_PACKAGE_INSTALLED.NO_UNITY;
            }
        }
        #endregion
    }
}
