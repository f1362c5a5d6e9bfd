/*
 * Drives a grid with one column per network bus of the current control unit and three fixed rows:
 * bus master, device profile list and network infrastructure. DeviceBusConfigurationViewModel
 * holds the bus columns in Buses and the rows in BusElementList. Each DeviceBusRowViewModel maps a
 * DeviceBusViewModel to the cell view model that the column shows in that row. The add and
 * duplicate commands create the bus model through BusConfigurationModel and register it in the
 * ConfigurationBuilder before putting the column in the grid through AddBus. A "ModelUpdated"
 * notification from the control unit edition module rebuilds every column on the UI thread. A
 * change to any bus master's CommunicationMaster makes every bus master refresh.
 */
namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    using MELSALIO.Common.Interface;
    using MELSALIO.Common.Interface.Application;
    using MELSALIO.Common.Interface.Event;
    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.ConfigurationBuilder;
    using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
    using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
    using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
    using MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel;
    using MELSALIO.PSxBuilder.Interface.Plant;
    using MELSALIO.PSxBuilder.Interface.Plant.Enum;
    using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
    using MELSALIO.PSxBuilder.Interface.Plant.Validation;
    using MELSALIO.PSxBuilder.Resources;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Owns the bus columns and the three grid rows, and keeps the BusesEthernet binding in step
    /// with changes to the bus list and to bus names.
    /// </summary>
    public class DeviceBusConfigurationViewModel : GenericViewModel<IConfListNetworkBus>
    {
        #region ATTRIBUTES

        /// <summary>
        /// Row labels read from Translations_EN in the constructor; Init uses them as the names of
        /// the three rows.
        /// </summary>
        private readonly string BUS_MASTER;
        private readonly string DEVICE_PROFILE_LIST;
        private readonly string NETWORK_INFRASTRUCTURE;

        private static ILogger logger = ApplicationContext.Logger;
        /// <summary>
        /// Filled lazily by the Configuration getter; BusEditionForControlUnitX reads this field
        /// directly, so Configuration has to be read first, which Init does.
        /// </summary>
        private ConfigurationBuilder _configuration;

        /// <summary>
        /// Add new bus command
        /// </summary>
        private GenericRelayCommand<object> _addNewBusCommand;

        /// <summary>
        /// Remove bus command
        /// </summary>
        private GenericRelayCommand<DeviceBusViewModel> _removeBusCommand;

        /// <summary>
        /// Duplicate bus command
        /// </summary>
        private GenericRelayCommand<DeviceBusViewModel> _duplicateBusCommand;

        /// <summary>
        /// Listener of the event that notify that the model was updated and the screen should be reloaded
        /// </summary>
        private readonly EventEnabler _controlUnitUpdateEvent;

        /// <summary>
        /// These indices must match the order in which Init adds the rows; AddBus relies on them to
        /// pick the right row for each cell.
        /// </summary>
        private const int BUS_MASTER_ROW_INDEX = 0;
        private const int DEVICE_PROFILE_LIST_ROW_INDEX = 1;
        private const int NETWORK_INFRASTRUCTURE_ROW_INDEX = 2;

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// The labels are assigned before Init because Init builds the rows from them; the event
        /// subscription is registered before the first load.
        /// </summary>
        public DeviceBusConfigurationViewModel()
        {
            this.BUS_MASTER = Translations_EN.BUS_MASTER;
            this.DEVICE_PROFILE_LIST = Translations_EN.DEVICE_PROFILE_LIST;
            this.NETWORK_INFRASTRUCTURE = Translations_EN.NETWORK_INFRASTRUCTURE;

            // One pattern: a Notification named "ModelUpdated" from the control unit edition
            // module, which calls OnControlUnitChanged.
            this._controlUnitUpdateEvent = new EventEnabler(new IEventPattern[]
            {
                // Subscribe to ControlUnit updated event 
                // If it is raised, the model is new so the screen should be reloaded
                new EventPattern(EventType.Notification, "ModelUpdated", OnControlUnitChanged, Resources.Constants.ControlUnitEdition_MODULE_NAME)
            });
            ApplicationContext.EventManager.Subscribe(this._controlUnitUpdateEvent);

            Init();
        }

        #endregion

        #region PROPERTIES

        public string BusEditionForControlUnitX
        {
            get
            {
                // Falls back to the UNKOWN translation when there is no current control unit, e.g.
                // before any unit is loaded.
                return string.Format(Translations_EN.DEVICE_BUS_EDITION_FOR_CONTROL_UNIT_X, this._configuration.CurrentControlUnit != null ? this._configuration.CurrentControlUnit.Name : Translations_EN.UNKOWN);
            }
        }

        public IConfigurationBuilder Configuration
        {
            get
            {
                if (this._configuration == null)
                {
                    this._configuration = ConfigurationBuilder.Instance;
                }

                return this._configuration;
            }
        }

        public ObservableCollection<DeviceBusViewModel> Buses { get; set; }
        public ObservableCollection<DeviceBusRowViewModel> BusElementList { get; set; }

        public List<DeviceBusViewModel> BusesEthernet
        {
            get
            {
                if (this.Buses != null)
                {
                    // Each read builds a new filtered list, so bindings only see changes when
                    // "BusesEthernet" is raised, as it is on collection changes and on bus
                    // renames.
                    return this.Buses.Where(b => b.BusType == BusTypeEnum.Ethernet).ToList();
                }
                else
                {
                    logger.Debug("BusConfigurationViewModel.BusesEthernet.get: Buses == null");
                    return new List<DeviceBusViewModel>();
                }
            }
        }

        #region COMMANDS

        /// <summary>
        /// Gets the AddNewBus Command
        /// </summary>
        public GenericRelayCommand<object> AddNewBusCommand
        {
            get
            {
                // Created on first access and reused afterwards; the command can run only while a
                // bus list model is attached.
                return this._addNewBusCommand ?? (this._addNewBusCommand = new GenericRelayCommand<object>(
                    param => AddNewBusCommandExecute(param),
                    param => this.Model != null));
            }
        }

        /// <summary>
        /// Add new bus command definition
        /// </summary>
        /// <param name="param">Type of the new bus to add as a string</param>
        private void AddNewBusCommandExecute(object param)
        {
            // The parameter must be the exact, case-sensitive name of a BusTypeEnum member such as
            // "Ethernet". The parse runs outside the try, so a bad name is not caught by the
            // handler below.
            BusTypeEnum busType = (BusTypeEnum)Enum.Parse(typeof(BusTypeEnum), param as String);

            try
            {
                // The new bus model is created against the attached list and registered in the
                // configuration before the column is added to the grid.
                DeviceBusViewModel theNewBus = new DeviceBusViewModel(this,
                    BusConfigurationModel.CreateNewNetworkBus(this.Model, busType));

                this.Configuration.AddNetworkBus(Model, theNewBus.Model);

                AddBus(theNewBus, false);

                // All bus masters refresh after the new column is added, the same refresh that
                // BusMaster_PropertyChanged runs.
                foreach (DeviceBusViewModel bus in this.Buses)
                {
                    bus.BusMaster.Update();
                }
            }
            catch
            {
                // Any exception from creation, registration or AddBus lands here and is only
                // logged, so the command itself does not throw.
                logger.Error("Impossible to create a new Bus of that type, all type of module already used.");
            }
        }

        /// <summary>
        /// Gets the Remove Bus command
        /// </summary>
        public GenericRelayCommand<DeviceBusViewModel> RemoveBusCommand
        {
            get
            {
                // Requires an attached model and at least one column.
                return this._removeBusCommand ?? (this._removeBusCommand = new GenericRelayCommand<DeviceBusViewModel>(
                    param => RemoveBusCommandExecute(param),
                    param => this.Model != null && this.Buses.Count > 0));
            }
        }

        /// <summary>
        /// Remove bus command definition
        /// </summary>
        /// <param name="param">Bus to remove</param>
        private void RemoveBusCommandExecute(DeviceBusViewModel param)
        {
            if (param == null)
            {
                logger.Debug("BusConfigurationViewModel.RemoveBusCommandExecute: Try to remove a BusViewModel null from list.");
                return;
            }

            // Only an explicit No aborts; with YesNo buttons, Yes is the only other result.
            MessageBoxResult result = MessageBox.Show(Translations_EN.CONFIRM_BUS_DELETION, Translations_EN.DELETION_CONFIRMATION, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No)
            {
                return;
            }

            // The handlers are detached first, so the column being removed no longer triggers
            // BusesEthernet or bus master refreshes.
            param.PropertyChanged -= Bus_PropertyChanged;
            param.BusMaster.PropertyChanged -= BusMaster_PropertyChanged;

            // Delete busmaster if needed
            if (param.BusMaster.Model == null)
            {
                // In this case the method stops after detaching the handlers; the bus stays in
                // Buses and in the configuration.
                logger.Debug("BusConfigurationViewModel.RemoveBusCommandExecute: BusMaster of the bus is null.");
                return;
            }

            // delete bus master
            this.Configuration.DictionnaryBusMasterBus[param.BusMaster.Model] = null;

            // delete bus
            this.Configuration.DeleteNetworkBus(this.Model, param.Model);
            // The bus master entry is cleared and the bus deleted from the configuration before
            // the column leaves Buses; the removal raises CollectionChanged, which refreshes
            // BusesEthernet.
            this.Buses.Remove(param);
            // The removed column's network cell leaves the shared events, or it stays alive.
            param.BusInfrastructure?.ReleaseSharedEvents();
            // Reuses the CommunicationMaster branch of the handler so the remaining bus masters
            // refresh after the removal.
            BusMaster_PropertyChanged(this, new PropertyChangedEventArgs("CommunicationMaster"));
        }

        /// <summary>
        /// Gets the DuplicateBus Command
        /// </summary>
        public GenericRelayCommand<DeviceBusViewModel> DuplicateBusCommand
        {
            get
            {
                return this._duplicateBusCommand ?? (this._duplicateBusCommand = new GenericRelayCommand<DeviceBusViewModel>(
                    param => DuplicateBusCommandExecute(param),
                    param => this.Model != null));
            }
        }

        /// <summary>
        /// Duplicate bus command definition
        /// </summary>
        /// <param name="param">Bus to duplicate</param>
        private void DuplicateBusCommandExecute(DeviceBusViewModel param)
        {
            // The parameter must not be null, because its Parent and Model are read without a
            // check; the copy takes its parent from the source column.
            DeviceBusViewModel duplicate = new DeviceBusViewModel(param.Parent, BusConfigurationModel.DuplicateNetworkBus(this.Model, param.Model));

            this.Configuration.AddNetworkBus(Model, duplicate.Model);

            // Unlike AddNewBusCommandExecute, there is no refresh of the other bus masters here.
            AddBus(duplicate);

            if (duplicate.BusType != BusTypeEnum.Ethernet)
            {
                // Only for non-Ethernet buses whose master sits in the "Gateway" area, the copy's
                // master takes the source master's bus name.
                if (duplicate.BusMaster.LocatedArea == "Gateway")
                {
                    duplicate.BusMaster.BusName = param.BusMaster.BusName;
                }
            }
        }

        #endregion

        #endregion

        #region METHODS

        private void Buses_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RaisePropertyChanged("BusesEthernet");
        }

        /// <summary>
        /// Only renames matter here, since BusesEthernet lists buses by name.
        /// </summary>
        private void Bus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                this.RaisePropertyChanged("BusesEthernet");
            }
        }

        /// <summary>
        /// Any other bus master property change is ignored.
        /// </summary>
        private void BusMaster_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CommunicationMaster")
            {
                foreach (DeviceBusViewModel bus in this.Buses)
                {
                    bus.BusMaster.Update();
                }
            }
        }

        /// <summary>
        /// Rebuilds all columns from the model's BusList in list order. A bus whose BusMaster is
        /// null makes the DeviceBusViewModel constructor throw, which ends the loop at that bus.
        /// </summary>
        protected override void OnModelAttached(IConfListNetworkBus model)
        {
            base.OnModelAttached(model);

            this.Buses.Clear();

            foreach (IConfNetworkBus bus in model.BusList)
            {
                DeviceBusViewModel networkBus = new DeviceBusViewModel(this, bus);
                AddBus(networkBus, true);
            }
        }

        private void OnControlUnitChanged(IEvent theEvent, Common.Interface.EventArgs.IEventContextEventArgs theEventContext = null)
        {
            // The event can arrive off the UI thread. Invoke runs the rebuild synchronously on the
            // dispatcher, because Buses is bound to the view.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The discarded columns' network cells leave the shared events, or they stay alive.
                foreach (DeviceBusViewModel bus in this.Buses)
                {
                    bus.BusInfrastructure?.ReleaseSharedEvents();
                }

                // create new buses
                this.Buses.Clear();

                // Raised before the null check, so the view shows an empty grid even when no
                // control unit data model is loaded.
                this.RaisePropertyChanged(nameof(Buses));
                if (ConfigurationBuilder.Instance.ControlUnitDataModel == null)
                {
                    return;
                }

                // The new network bus list is attached first; the title is raised afterwards
                // because the current control unit it names may have changed.
                this.AttachModel(ConfigurationBuilder.Instance.ControlUnitDataModel.NetworkBus);
                this.RaisePropertyChanged(nameof(BusEditionForControlUnitX));
            }));
        }
        
        #endregion

        #region Private Method

        /// <summary>
        /// Builds the empty bus collection and the three rows in the order the ROW_INDEX constants
        /// expect. Any exception is logged and swallowed, which can leave later collections null.
        /// </summary>
        private void Init()
        {
            try
            {
                this.Buses = new ObservableCollection<DeviceBusViewModel>();
                this.Buses.CollectionChanged += new NotifyCollectionChangedEventHandler(Buses_CollectionChanged);

                this.BusElementList = new ObservableCollection<DeviceBusRowViewModel>();
                this.BusElementList.Add(new DeviceBusRowViewModel(this.BUS_MASTER));
                this.BusElementList.Add(new DeviceBusRowViewModel(this.DEVICE_PROFILE_LIST));
                this.BusElementList.Add(new DeviceBusRowViewModel(this.NETWORK_INFRASTRUCTURE));

                // Reading Configuration here also fills _configuration, which
                // BusEditionForControlUnitX reads directly.
                int busMasterCount = this.Configuration.DictionnaryBusMasterBus.Count();
            }
            catch
            {
                logger.Error("Error in BusConfiguration initilisation.");
            }
        }

        /// <summary>
        /// Add a new bus at the end to the bus list
        /// </summary>
        /// <param name="bus">deviceBus to add to Buses.Children.</param>
        public void AddBus(DeviceBusViewModel bus, bool isLoaded = false)
        {
            // Adding to Buses raises CollectionChanged and so BusesEthernet. The row dictionaries
            // are keyed by the column instance, so adding the same instance twice makes
            // Dictionary.Add throw ArgumentException.
            this.Buses.Add(bus);

            this.BusElementList[BUS_MASTER_ROW_INDEX         ].Data.Add(bus, bus.BusMaster);
            this.BusElementList[DEVICE_PROFILE_LIST_ROW_INDEX].Data.Add(bus, bus.DeviceProfilList);
            this.BusElementList[NETWORK_INFRASTRUCTURE_ROW_INDEX].Data.Add(bus, bus.BusInfrastructure);

            bus.PropertyChanged += new PropertyChangedEventHandler(Bus_PropertyChanged);

            // The master is checked only after its cell is stored, so a null master is kept in the
            // bus master row as a null cell.
            if (bus.BusMaster == null)
            {
                logger.Debug("BusConfigurationViewModel.AddBus: the bus' busmaster is null");
            }
            else
            {
                bus.BusMaster.PropertyChanged += new PropertyChangedEventHandler(BusMaster_PropertyChanged);
            }
        }

        internal void UpdateNetworkInfrastructureProfile(string profileName)
        {
            // The summary is refreshed only for Ethernet buses whose selected profile has that
            // name.
            foreach (DeviceBusViewModel bus in this.Buses)
            {
                // Every Ethernet bus needs a non-null BusInfrastructure with a selected profile
                // here, or the name comparison throws NullReferenceException.
                if (bus.BusType == BusTypeEnum.Ethernet && bus.BusInfrastructure.SelectedNetworkProfile.Name == profileName)
                {
                    // Update elements_interface of the group
                    bus.BusInfrastructure.UpdateNetworkProfileSummary();
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// One grid row: a display name plus a map from each bus column to the cell view model shown
    /// where that row and column meet.
    /// </summary>
    public class DeviceBusRowViewModel : ObservableObject
    {
        public Dictionary<DeviceBusViewModel, ObservableObject> Data { get; set; }
        public string Name { get; set; }

        public DeviceBusRowViewModel(string name)
        {
            this.Name = name;
            this.Data = new Dictionary<DeviceBusViewModel, ObservableObject>();
        }

        public object GetViewModelFrom(object columnViewModel)
        {
            // A non-DeviceBusViewModel argument throws InvalidCastException; a null argument
            // passes the cast, but ContainsKey then throws ArgumentNullException.
            DeviceBusViewModel deviceBus = (DeviceBusViewModel)columnViewModel;
            if (!this.Data.ContainsKey(deviceBus))
            {
                // A column with no entry in this row, e.g. one added without AddBus, yields a null
                // cell.
                return null;
            }
            return this.Data[deviceBus];
        }

    }

    #region BUS VIEW MODEL

    /// <summary>
    /// One bus column: it wraps an IConfNetworkBus, builds the bus master, device list and
    /// infrastructure cell view models from it, and reports validation errors through
    /// IDataErrorInfo.
    /// </summary>
    public class DeviceBusViewModel : ChildViewModel<IConfNetworkBus, DeviceBusConfigurationViewModel>, IDataErrorInfo
    {
        #region ATTRIBUTES
        private static ILogger logger = ApplicationContext.Logger;
        private BusMasterViewModel _busMaster;
        private DeviceListViewModel _deviceProfilList;
        private NetworkInfrastructureViewModel _busInfrastructure;

        #endregion

        #region CTOR

        public DeviceBusViewModel(DeviceBusConfigurationViewModel parent, IConfNetworkBus model)
        {
            // The parent is attached before the model, because OnModelAttached reaches the
            // configuration through Parent.
            AttachParent(parent);

            if (model != null)
            {
                AttachModel(model);
            }
            else
            {
                // A null model is replaced by a new Conf_NetworkBus, so OnModelAttached always
                // runs on some model.
                AttachModel(new Conf_NetworkBus());
            }
        }

        #endregion

        #region PROPERTY

        public IConfigurationBuilder Configuration
        {
            get
            {
                return Parent.Configuration;
            }
        }

        /// <summary>
        /// With no model, the getter returns an empty string and the setter returns without raising
        /// PropertyChanged. Otherwise the rename goes through the configuration together with the
        /// parent's bus list.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Model == null)
                {
                    logger.Debug("BusViewModel.Name.get: Model is null");
                    return "";
                }

                return this.Model.Name;
            }

            set
            {
                if (this.Model == null)
                {
                    logger.Debug("Can't rename that bus, name is empty");
                    return;
                }
                else
                {
                    this.Configuration.RenameBus(Parent.Model, this.Model, value);
                }

                this.RaisePropertyChanged("Name");
            }
        }

        public BusTypeEnum BusType
        {
            get
            {
                if (this.Model == null)
                {
                    logger.Debug("BusViewModel.BusType.get: Model is null");
                    // With no model, the bus is reported as Ethernet, so it shows up in
                    // BusesEthernet.
                    return BusTypeEnum.Ethernet;
                }

                return this.Model.EnumType;
            }
        }

        public BusMasterViewModel BusMaster
        {
            get { return this._busMaster; }
            
            // Unlike the other two cell setters, this one stores the value without touching the
            // configuration.
            set
            {
                this._busMaster = value;
                RaisePropertyChanged("BusMaster");
            }
        }

        public DeviceListViewModel DeviceProfilList
        {
            get { return this._deviceProfilList; }
            set
            {
                this._deviceProfilList = value;

                // Si nouvelle valeur et model pas null, le model prend null
                // (cas utilisé pour réinitialisé la list.
                if (this.Model != null && value == null)
                {
                    // Only a null value reaches the configuration, where it clears the bus's
                    // device list; a non-null value is only stored here.
                    this.Configuration.UpdateDeviceList(Model, (IConfPackageList)null);
                }
                RaisePropertyChanged("DeviceProfilList");
            }
        }

        

        public NetworkInfrastructureViewModel BusInfrastructure
        {
            get
            {
                return this._busInfrastructure;
            }
            set
            {
                this._busInfrastructure = value;
                if (this.Model != null && value == null)
                {
                    // As with DeviceProfilList, only null is pushed to the configuration, where it
                    // clears the infrastructure profile.
                    this.Configuration.UpdateInfraProfile(Model, null);
                }
                RaisePropertyChanged("BusInfrastructure");
            }
        }

        #endregion PROPERTY

        #region METHOD

        /// <summary>
        /// Existing cell view models are re-pointed at the new model; missing ones are written to
        /// the backing fields, which skips the setters' PropertyChanged and configuration calls.
        /// </summary>
        protected override void OnModelAttached(IConfNetworkBus model)
        {
            base.OnModelAttached(model);

            // BusMaster could not be unattached, if not, the module are deleted too.
            if (model.BusMaster == null)
            {
                // ERROR! BusMaster is necessary
                throw new Exception();
            }

            if (model.BusMaster != null)
            {
                if (BusMaster != null)
                {
                    // On a re-attach, the existing bus master view model is re-pointed instead of
                    // being replaced, so handlers subscribed by AddBus stay attached.
                    BusMaster.CommunicationMaster = model.BusMaster;
                }
                else
                {
                    this._busMaster = new BusMasterViewModel(this, model.BusMaster);
                }

                // The bus is recorded only under a non-gateway master that is already a key in the
                // dictionary; no new key is added here.
                if (!(model.BusMaster is Conf_NetworkGatewayBusMaster) && this.Configuration.DictionnaryBusMasterBus.ContainsKey(model.BusMaster))
                {
                    // attach bus master
                    this.Configuration.DictionnaryBusMasterBus[model.BusMaster] = model;
                }
            }

            // A null DeviceList or InfraProfile leaves that cell null, and AddBus then stores null
            // in the matching row.
            if (model.DeviceList != null)
            {
                if (this.DeviceProfilList != null)
                {
                    this.DeviceProfilList.AttachModel(model.DeviceList);
                }
                else
                {
                    this._deviceProfilList = new DeviceListViewModel(this, model.DeviceList);
                }
            }

            if (model.InfraProfile != null)
            {
                if (this.BusInfrastructure != null)
                {
                    this.BusInfrastructure.AttachModel(model.InfraProfile);
                }
                else
                {
                    this._busInfrastructure = new NetworkInfrastructureViewModel(this, model.InfraProfile);
                }
            }
        }

        /// <summary>
        /// Returns an error message for "Name" or "BusMaster" and an empty string for anything
        /// valid or for any other property.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                IBusValidationError error = new BusValidationError();
                switch (propertyName)
                {
                    case ("Name"):
                        // The name is checked for uniqueness against the parent's whole bus list.
                        error = BusConfigurationModel.ValidateUniqueBusName(this.Parent.Model, Name);
                        if (error.Result == false)
                        {
                            return error.Messages;
                        }
                        break;

                    case ("BusMaster"):
                        if (BusMaster != null)
                        {
                            // The bus master's own Validate decides; its Messages text is shown
                            // only when Result is false.
                            error = BusMaster.Validate();
                            if (error.Result == false)
                            {
                                return error.Messages;
                            }
                        }
                        else
                        {
                            return "Bus master is not set. Please assign one or add a communication module.";
                        }

                        break;


                    default:
                        break;
                }

                return string.Empty;
            }
        }

        public string Error
        {
            get
            {
                // "Value" matches no case in the indexer, so Error always returns an empty string
                // and errors are reported only per property.
                return this["Value"];
            }
        }

        #endregion METHOD
    }
    #endregion
}
