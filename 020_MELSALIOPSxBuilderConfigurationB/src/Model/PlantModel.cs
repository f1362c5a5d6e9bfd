/*
 * PlantModel holds the current plant data model and connects it to the application's event bus.
 * The constructor builds event enablers for actions, notifications and a query, subscribes them,
 * and starts with a fresh plant. Load reads the plant index XML from a directory and raises a pair
 * of events for each control unit manifest. It then renames areas flagged as erroneous, copies
 * each new name into the legacy bus drops and bus masters, installs the plant and broadcasts it.
 * Save writes the index, syncs the profiles in use to the project folder and raises save events
 * per control unit. Most handlers end in RaisePlantUpdate, which refreshes statistics and
 * announces ModelUpdated with the current data.
 */
namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model {
    using ProfileManager = MELSALIO.PSxBuilder.ProductCatalog.Core.ProfileManager;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using AreaConfiguration = MELSALIO.PSxBuilder.Interface.Catalog.IAreaConfiguration;
    using BusMxx = MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfBusMxx;
    using ControlUnitConfiguration = MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.IControlUnitConfiguration;
    using HierStationDrop = MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfDrop;
    using IControlUnit = MELSALIO.PSxBuilder.Interface.Plant.IControlUnit;
    using IControlUnitFileInfo = MELSALIO.PSxBuilder.Interface.Plant.IControlUnitFileInfo;
    using IDataModel = MELSALIO.Common.Interface.Model.IDataModel;
    using IEvent = MELSALIO.Common.Interface.Event.IEvent;
    using IEventArgs = MELSALIO.Common.Interface.EventArgs.IEventArgs;
    using IEventContextEventArgs = MELSALIO.Common.Interface.EventArgs.IEventContextEventArgs;
    using IEventEnabler = MELSALIO.Common.Interface.Event.IEventEnabler;
    using IEventPattern = MELSALIO.Common.Interface.Event.IEventPattern;
    using IModel = MELSALIO.Common.Interface.Model.IModel<MELSALIO.PSxBuilder.ProductCatalog.Plant.PlantDataModel>;
    using IPlant = MELSALIO.PSxBuilder.Interface.Plant.IPlant;
    using IPlantModel = MELSALIO.PSxBuilder.Interface.Plant.IPlantModel;
    using IPlantOptions = MELSALIO.PSxBuilder.Interface.Plant.IPlantOptions;
    using IProfile = MELSALIO.PSxBuilder.Interface.Product.IProfile;
    using NetworkBus = MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfNetworkBus;
    using OnEventDelegate = MELSALIO.Common.Interface.Event.OnEventDelegate;
    using PlantDataModel = MELSALIO.PSxBuilder.ProductCatalog.Plant.PlantDataModel;
    using PlantOptions = MELSALIO.PSxBuilder.ProductCatalog.Plant.PlantOptions;
    using PlantUpdatedDelegate = MELSALIO.PSxBuilder.Interface.Plant.PlantUpdatedDelegate;
    using Profile = MELSALIO.PSxBuilder.ProductCatalog.Product.Profile;
    using ProfileLocationEnum = MELSALIO.PSxBuilder.Interface.Manager.Enum.ProfileLocationEnum;
    using ProfilePackage = MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfPackage;
    using ProjectContent = MELSALIO.Common.Resources.BillOfMaterial.Constants;
    using Event = MELSALIO.Common.Utilities.Event;
    using DirectoryEventArgs = MELSALIO.Common.Utilities.DirectoryEventArgs;
    using Constants = MELSALIO.PSxBuilder.Resources.Constants;
    using EventEnabler = MELSALIO.Common.Utilities.EventEnabler;
    using EventManager = MELSALIO.Common.Utilities.ApplicationContext;
    using EventPattern = MELSALIO.Common.Utilities.EventPattern;
    using ModelEventArgs = MELSALIO.Common.Utilities.EventArgs.ModelEventArgs;

    /// <summary>
    ///   Defines the <see cref="PlantModel" />.
    /// </summary>
    public class PlantModel :
        MELSALIO.Common.Utilities.ModelBase<PlantDataModel>, IPlantModel {
        /// <summary>
        ///   Gets the default instance of the <see cref="ConfigurationBuilder" />.
        /// </summary>
        public static readonly ConfigurationBuilder Builder = ConfigurationBuilder.Instance;

        /// <summary>
        ///   Gets the default logger of the <see cref="ConfigurationBuilder" />.
        /// </summary>
        public static readonly MELSALIO.Common.Interface.Application.ILogger log = EventManager.Logger;

        /// <summary>
        ///   Defines the CLONED_AREA_SUFFIX_FORMAT.
        /// </summary>
        public const string CLONED_AREA_SUFFIX_FORMAT = " - Copy {0}";

        /// <summary>
        ///   Defines the AREA_SUFFIX_FORMAT.
        /// </summary>
        public const string AREA_SUFFIX_FORMAT = " {0}";

        /// <summary>
        ///   Defines the EMBEDDED_RESOURCE_DIRECTORY.
        /// </summary>
        public const string EMBEDDED_RESOURCE_DIRECTORY = "Resources";

        /// <summary>
        ///   Defines the EMBEDDED_RESOURCE_SEARCH_PATTERN.
        /// </summary>
        public const string EMBEDDED_RESOURCE_SEARCH_PATTERN = "*.xml";

        /// <summary>
        ///   Defines the INDEX_FILE_NAME.
        /// </summary>
        public readonly string INDEX_FILE_NAME;

        /// <summary>
        ///   Defines the CONTROL_UNIT_DIRECTORY_PREFIX.
        /// </summary>
        public readonly string CONTROL_UNIT_DIRECTORY_PREFIX;

        /// <summary>
        ///   Defines the plant count.
        /// </summary>
        private static int _plantCount = 0;

        /// <summary>
        ///   Defines the <see cref="MELSALIO.Common.Interface.Application.IEnvironment" />.
        /// </summary>
        private MELSALIO.Common.Interface.Application.IEnvironment _env = EventManager.Environment;

        /// <summary>
        ///   Defines the _lastLoadedAutomaticConfiguration.
        /// </summary>
        private ControlUnitConfiguration _lastLoadedAutomaticConfiguration = null;

        /// <summary>
        ///   Control unit associated by name.
        /// </summary>
        private Dictionary<string, IControlUnit> _controlUnits = new Dictionary<string, IControlUnit>();

        /// <summary>
        ///   Control unit statistics list.
        /// </summary>
        private Dictionary<IControlUnit, MELSALIO.PSxBuilder.Interface.Plant.IConfigurationStatistics> _statisticsList =
            new Dictionary<IControlUnit, MELSALIO.PSxBuilder.Interface.Plant.IConfigurationStatistics>();

        /// <summary>
        ///   Defines the _controlUnitUpdatedEvent.
        /// </summary>
        private EventEnabler _controlUnitUpdatedEvent;

        /// <summary>
        ///   Defines the _plantProfileUpdatedEvent.
        /// </summary>
        private EventEnabler _plantProfileUpdatedEvent;

        /// <summary>
        ///   Defines the _createEvent.
        /// </summary>
        private EventEnabler _createEvent;

        /// <summary>
        ///   Defines the _loadEvent.
        /// </summary>
        private EventEnabler _loadEvent;

        /// <summary>
        ///   Defines the _saveEvent.
        /// </summary>
        private EventEnabler _saveEvent;

        /// <summary>
        ///   Defines the _validateEvent.
        /// </summary>
        private EventEnabler _validateEvent;

        /// <summary>
        ///   Defines the _controlUnitValidatedEvent.
        /// </summary>
        private EventEnabler _controlUnitValidatedEvent;

        /// <summary>
        ///   Defines the _queryEvent.
        /// </summary>
        private EventEnabler _queryEvent;

        /// <summary>
        ///   Defines the _updateEvent.
        /// </summary>
        private EventEnabler _updateEvent;

        /// <summary>
        ///   Initializes a new instance of the <see cref="PlantModel" /> class.
        /// </summary>
        public PlantModel() {
            // Initialize fields
            INDEX_FILE_NAME = Resources.Constants.PLANT_XML_FILE;
            // These two readonly names come from the resource constants and are set once here.
            // Load and Save combine INDEX_FILE_NAME with the plant directory to locate the index,
            // and DefaultFileName reports it too.
            CONTROL_UNIT_DIRECTORY_PREFIX = Resources.Constants.CONTROL_UNIT_DIRECTORY_PREFIX;

            // Each EventEnabler groups one or more patterns, and every pattern pairs an event type
            // and name with the handler to run. Most also carry a module name. "New" is registered
            // twice, once for each of two module names, and both registrations call OnNewPlant.
            _createEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "New", this.OnNewPlant, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "New", this.OnNewPlant, Constants.ConfigurationBuilder_MODULE_NAME),
            });

            _loadEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "Load", this.OnLoadPlant, Constants.PSxBuilder_MODULE_NAME),
            });

            _saveEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "Save", this.OnSavePlant, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "Save", this.OnSavePlant, Constants.Converter_MODULE_NAME),
            });

            // Two unrelated triggers share this enabler: an "Update" action that replaces the
            // whole plant, and a "ModelUpdated" notification that OnPriceUpdated uses only as a
            // signal to refresh.
            _updateEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "Update", this.OnUpdatePlant, Constants.Converter_MODULE_NAME),
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Notification, "ModelUpdated", this.OnPriceUpdated, ProjectContent.Common_Utilities_MODULE_NAME),
            });

            _validateEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "ValidateModel", this.OnValidatePlant, Constants.PSxBuilder_MODULE_NAME),
            });

            // The same event name, "ValidateModel", is used with a different type here:
            // OnValidatePlant answers the action, while this enabler listens for the notification
            // under the control unit configuration module name.
            _controlUnitValidatedEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Notification, "ValidateModel", this.OnControlUnitValidated, Constants.ControlUnitConfiguration_MODULE_NAME),
            });

            // Unlike the other patterns, this query pattern is built without a module name
            // argument.
            _queryEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Query, "CurrentModel", this.OnQueryModel),
            });

            _plantProfileUpdatedEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Action, "Update", this.OnPlantProfileUpdated, Constants.ProductCatalog_MODULE_NAME),
            });

            _controlUnitUpdatedEvent = new EventEnabler(new IEventPattern[] {
                new EventPattern(MELSALIO.Common.Interface.Event.EventType.Notification, "ModelUpdated", this.OnControlUnitUpdated, Constants.ControlUnitConfiguration_MODULE_NAME),
            });

            // All nine enablers are registered with the shared event manager of ApplicationContext
            // before the initial plant is created.
            EventManager.EventManager.Subscribe(_createEvent);
            EventManager.EventManager.Subscribe(_loadEvent);
            EventManager.EventManager.Subscribe(_saveEvent);
            EventManager.EventManager.Subscribe(_updateEvent);
            EventManager.EventManager.Subscribe(_validateEvent);
            EventManager.EventManager.Subscribe(_controlUnitValidatedEvent);
            EventManager.EventManager.Subscribe(_queryEvent);
            EventManager.EventManager.Subscribe(_plantProfileUpdatedEvent);
            EventManager.EventManager.Subscribe(_controlUnitUpdatedEvent);

            // The parameters are passed as null, which OnNewPlant can take because it never reads
            // them. After this call Data holds a fresh plant, which RaisePlantUpdate needs because
            // it dereferences Data. No ModelUpdated notification is raised for this first plant.
            this.OnNewPlant(null, null);
        }

        /// <summary>
        ///   Executes the price list "ModelUpdated" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="IEvent" />.</param>
        private void OnPriceUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // The as cast yields null for any other argument type, and the handler then returns
            // without doing anything.
            ModelEventArgs modelEventArgs = theEvent.EventArgs as ModelEventArgs;

            if (modelEventArgs == null) {
                return;
            }

            // The price list payload is only checked for presence and is not stored. A non-null
            // price list data model is enough to trigger a plant refresh and broadcast.
            MELSALIO.Common.ProductCatalog.PriceManagement.PriceListDataModel dataModel = modelEventArgs.GetDataModel<MELSALIO.Common.ProductCatalog.PriceManagement.PriceListDataModel>();

            if (dataModel == null) {
                return;
            }

            RaisePlantUpdate();
        }

        /// <summary>
        ///   Executes the "QueryModel" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnQueryModel(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // The query is answered by raising a separate Query event named "QueryFeedback" that
            // carries the current plant data under the plant edition module name.
            EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Query, "QueryFeedback", new ModelEventArgs(((IModel)this).Data), Constants.PlantEdition_MODULE_NAME));
        }

        /// <summary>
        ///   Executes the "ValidatePlant" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnValidatePlant(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // The validation request is forwarded as a "ValidateModel" action carrying the current
            // plant data. The matching "ValidateModel" notification comes back through
            // OnControlUnitValidated.
            EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Action, "ValidateModel", new ModelEventArgs(((IModel)this).Data), Constants.PlantEdition_MODULE_NAME));
        }

        /// <summary>
        ///   Executes the "ValidateControlUnit" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnControlUnitValidated(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // The event content is not inspected: any matching notification refreshes statistics
            // and rebroadcasts the plant.
            RaisePlantUpdate();
        }

        /// <summary>
        ///   Executes the "SetPlant" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnUpdatePlant(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // Both the argument type and the payload must be present. Otherwise the current plant
            // is kept and nothing is raised.
            ModelEventArgs modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            if (modelEventArgs == null) {
                return;
            }
            // The received data model replaces the whole current plant rather than being merged
            // into it.
            PlantDataModel dataModel = modelEventArgs.GetDataModel<PlantDataModel>();
            if (dataModel == null) {
                return;
            }

            ((IModel)this).Data = dataModel;

            // Broadcasting after the swap lets listeners see the new plant with freshly computed
            // statistics.
            RaisePlantUpdate();
        }

        /// <summary>
        ///   Executes the "Save" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnSavePlant(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // Only DirectoryEventArgs are accepted, and a missing directory is ignored as well.
            // The bool that Save returns is discarded here, so a failed save is visible only
            // through the log.
            DirectoryEventArgs archiveDirectoryEventArgs = theEvent.EventArgs as DirectoryEventArgs;

            if (archiveDirectoryEventArgs == null) {
                return;
            }

            DirectoryInfo rootDirectory = archiveDirectoryEventArgs.Directory;

            if (rootDirectory == null) {
                return;
            }

            this.Save(rootDirectory.FullName);
        }

        /// <summary>
        ///   Executes the "Load" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnLoadPlant(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // This mirrors OnSavePlant. The directory's full path goes to Load, and Load's result
            // is discarded.
            DirectoryEventArgs archiveDirectoryEventArgs = theEvent.EventArgs as DirectoryEventArgs;

            if (archiveDirectoryEventArgs == null) {
                return;
            }

            DirectoryInfo rootDirectory = archiveDirectoryEventArgs.Directory;

            if (rootDirectory == null) {
                return;
            }

            this.Load(rootDirectory.FullName);
        }

        /// <summary>
        ///   Executes the "New" event handler.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        private void OnNewPlant(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            ((IModel)this).Data = this.Create();
        }

        /// <summary>
        ///   Executes the profile "Update" event handler.
        /// </summary>
        /// <param name="theEvent">The theEvent<see cref="Event" />.</param>
        private void OnPlantProfileUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
            // The profile itself is not used. A non-null IProfile payload only triggers the plant
            // refresh.
            ModelEventArgs modelEventArgs = theEvent.EventArgs as ModelEventArgs;

            if (modelEventArgs == null) {
                return;
            }

            IProfile profile = modelEventArgs.GetDataModel<IProfile>();

            if (profile == null) {
                return;
            }

            RaisePlantUpdate();
        }

        /// <summary>
        ///   Gets the <see cref="IPlant" />.
        /// </summary>
        public IPlant DataModel {
            get {
                // This exposes the same object as Data, typed as IPlant. Save reads
                // SoftwareConfiguration and ControlNetwork through it.
                return ((IModel)this).Data;
            }
        }

        /// <summary>
        ///   The RaisePlantUpdate.
        /// </summary>
        public void RaisePlantUpdate() {
            ((IModel)this).Data.UpdateStatistics();

            // UpdateStatistics runs before the event is raised, so any listener that reads
            // statistics from the payload sees the updated values.
            EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Notification, "ModelUpdated", new ModelEventArgs(((IModel)this).Data), Constants.PlantEdition_MODULE_NAME));
        }

        /// <summary>
        ///   The method is executed when the "ModelUpdated" event is raised for the <see cref="ControlUnitConfiguration" />. Raises the plant update.
        /// </summary>
        /// <param name="theEvent">The <see cref="Event" />.</param>
        /// <param name="eventContext">The <see cref="T:IEventContextEventArgs" />.</param>
        private void OnControlUnitUpdated(IEvent theEvent, IEventContextEventArgs eventContext) {
            // Only a payload that resolves to an IControlUnit leads to a refresh. Any other
            // payload returns quietly.
            ModelEventArgs modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            IControlUnit controlUnit = modelEventArgs.GetDataModel<IControlUnit>();

            if (controlUnit == null) {
                return;
            }

            RaisePlantUpdate();
        }

        /// <summary>
        ///   The Init.
        /// </summary>
        /// <param name="configurationFileName">The configurationFileName<see cref="string" />.</param>
        /// <returns>The <see cref="bool" />.</returns>
        public bool Init(string configurationFileName) {
            // The file name is ignored and the result is always true.
            return true;
        }

        /// <summary>
        ///   The Load.
        /// </summary>
        /// <param name="dirPath">The filePath<see cref="string" />.</param>
        /// <returns>The <see cref="bool" />.</returns>
        public bool Load(string dirPath, IPlantOptions options = null) {
            if (options == null) {
                options = PlantOptions.GetDefault;
            }

            // On a missing directory or index file, the method logs and returns false and leaves
            // the current plant in place.
            if (!Directory.Exists(dirPath)) {
                EventManager.Logger.Error("The plant directory '{0}' does not exist.", dirPath);

                return false;
            }

            string indexFile = Path.Combine(dirPath, INDEX_FILE_NAME);

            if (!File.Exists(indexFile)) {
                EventManager.Logger.Error("Unable to load the plant index file '{0}'", indexFile);
                return false;
            }

            PlantDataModel plant = null;

            // The bare catch covers reader creation and deserialization failures alike. It returns
            // false before anything is raised or replaced, so the current plant survives a bad
            // index file.
            try {
                XmlSerializer plantDataModelSerializer = new XmlSerializer(typeof(PlantDataModel));

                using (XmlReader plantDataModelReader = XmlReader.Create(indexFile)) {
                    plant = (PlantDataModel)plantDataModelSerializer.Deserialize(plantDataModelReader);
                }
            }
            catch {
                EventManager.Logger.Error("Unable to to deserialize '{0}'", indexFile);
                return false;
            }

            // A deserialized model arrives without the change callback that Create supplies
            // through its constructor, so the callback is attached here. Changes to the data model
            // then reach RaisePlantUpdate.
            plant.PlantUpdatedDelegate = new PlantUpdatedDelegate(this.OnPlantUpdatedFromDataModel);

            // The count goes up only for manifests that were dispatched, so the number in the "no
            // valid name" message is how many had been dispatched before it. For example, if the
            // first manifest is dispatched and the second has no name, the message says #1.
            int controlUnitCount = 0;

            foreach (IControlUnitFileInfo manifest in plant.ControlUnitManifests) {
                if (string.IsNullOrEmpty(manifest.Name)) {
                    EventManager.Logger.Error("Control Unit #{0} have not a valid name.", controlUnitCount);

                    continue;
                }

                // Manifest directories are relative to the plant directory, and a manifest whose
                // directory is missing is logged and skipped.
                string manifestDirectoryPath = Path.Combine(dirPath, manifest.Directory);

                if (!Directory.Exists(manifestDirectoryPath)) {
                    EventManager.Logger.Error("Unable to load the plant because directory '{0}' was not found.", manifestDirectoryPath);

                    continue;
                }

                // For each manifest, an "Update" carrying its control unit is raised before a
                // "Load" carrying its directory path. Save raises the same kind of pair in the
                // same order.
                EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Action, "Update", new ModelEventArgs(manifest.ControlUnit), Constants.PlantEdition_MODULE_NAME));
                EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Action, "Load", new DirectoryEventArgs(manifestDirectoryPath), Constants.PlantEdition_MODULE_NAME));

                controlUnitCount++;
            }

            // This second pass walks plant.ControlUnits rather than the manifests. Control units
            // without an automatic configuration have no areas to check.
            foreach (IControlUnit controlUnit in plant.ControlUnits) {
                if (controlUnit.AutomaticConfiguration == null) {
                    continue;
                }

                foreach (AreaConfiguration area in controlUnit.AutomaticConfiguration.Areas) {
                    // A non-null ErroneousName marks an area to rename. The new name is built from
                    // area.Name with the " {0}" suffix and stored in AreaName.
                    if (area.ErroneousName != null) {

                        // Unique new area name
                        string newAreaName = GenerateUniqueAreaName(area, controlUnit.AutomaticConfiguration, AREA_SUFFIX_FORMAT);
                        area.AreaName = newAreaName;
                        // Without an old configuration, the rename alone is kept and the loop
                        // moves on to the next area.
                        if (controlUnit.OldConfiguration == null) {
                            continue;
                        }

                        if (controlUnit.OldConfiguration.Bus != null) {
                            // Update all bus that are in the error area
                            foreach (BusMxx bus in controlUnit.OldConfiguration.Bus) {
                                if (bus.Drop == null) {
                                    continue;
                                }

                                foreach (HierStationDrop drop in bus.Drop) {
                                    // Drops are matched by exact string equality with the
                                    // erroneous name, so only drops that carried that exact name
                                    // follow the rename.
                                    if (drop.AreaName == area.ErroneousName) {
                                        drop.AreaName = newAreaName;
                                    }
                                }
                            }
                        }
                        if (controlUnit.OldConfiguration.NetworkBus != null) {
                            // Update all bus that are in the error area
                            foreach (NetworkBus bus in controlUnit.OldConfiguration.NetworkBus.BusList) {
                                // Network bus masters get the same rename when their area name
                                // equals the erroneous one. A null BusMaster is skipped.
                                if (bus.BusMaster != null && bus.BusMaster.AreaName == area.ErroneousName) {
                                    bus.BusMaster.AreaName = newAreaName;
                                }
                            }
                        }
                    }
                }
            }

            ((IModel)this).Data = plant;

            // The plant is installed only after every manifest event and area rename, so this
            // broadcast carries the fully fixed model.
            RaisePlantUpdate();

            return true;
        }

        /// <summary>
        ///   The Save.
        /// </summary>
        /// <param name="filePath">The filePath<see cref="string" />.</param>
        /// <returns>The <see cref="bool" />.</returns>
        public bool Save(string filePath) {
            // The current control unit is captured first so it can be selected again at the end.
            // ApplyModifications runs before the index is serialized, so whatever it applies is in
            // the written file.
            IControlUnit currentControlUnit = ConfigurationBuilder.Instance.CurrentControlUnit;

            if (currentControlUnit != null) {
                ConfigurationBuilder.Instance.ApplyModifications(false);
            }

            // The index file is written into filePath, which is also the base for the control unit
            // directories.
            string indexFile = Path.Combine(filePath, INDEX_FILE_NAME);

            // The version is stamped on the live data before serializing, and it stays stamped
            // even if writing then fails.
            try {
                ((IModel)this).Data.Version = Resources.Constants.XML_VERSION_02_00;

                XmlSerializer plantDataModelSerializer = new XmlSerializer(typeof(PlantDataModel));

                // XmlWriter.Create replaces an existing index file, and Indent makes the output
                // readable. The index is written before any profile or control unit work.
                using (XmlWriter plantDataModelWriter = XmlWriter.Create(indexFile, new XmlWriterSettings { Indent = true })) {
                    plantDataModelSerializer.Serialize(plantDataModelWriter, ((IModel)this).Data);
                }
            }
            catch (Exception ex) {
                // The inner exception's message is preferred when there is one. Returning here
                // means no profile syncing and no control unit save events happen.
                EventManager.Logger.Error("Unable to serialize " + INDEX_FILE_NAME, true, ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                return false;
            }

            // Retrieve profile list in use
            List<IProfile> usedProfileList = new List<IProfile>();
            // This flag guards the deletion step below. It stays true only when the whole
            // collection block finishes without an exception.
            bool usedProfileListComplete = true;
            ProfileManager profileManagerInstance = ProfileManager.Instance;

            // Any exception while collecting profiles is swallowed. The list then holds only the
            // profiles gathered before the failure; they are still copied below, but no project
            // profile is deleted.
            try {
                // * Get accessory profils
                if (ConfigurationBuilder.Instance.AccessoryProfile != null) {
                    // The accessory, software configuration and control network profiles are added
                    // when present. A null SoftwareConfiguration or ControlNetwork throws a
                    // NullReferenceException, which lands in the catch below.
                    usedProfileList.Add(ConfigurationBuilder.Instance.AccessoryProfile);
                }

                // * Get server profild
                if (this.DataModel.SoftwareConfiguration.Profile != null) {
                    usedProfileList.Add(this.DataModel.SoftwareConfiguration.Profile);
                }

                // * Get network profil
                if (this.DataModel.ControlNetwork.Profile != null) {
                    usedProfileList.Add(this.DataModel.ControlNetwork.Profile);
                }

                foreach (IControlUnit controlUnit in ((IModel)this).Data.ControlUnits) {

                    // * Get device profiles
                    if (controlUnit.OldConfiguration != null && controlUnit.OldConfiguration.NetworkBus != null && controlUnit.OldConfiguration.NetworkBus.BusList != null) {
                        foreach (NetworkBus bus in controlUnit.OldConfiguration.NetworkBus.BusList) {
                            if (bus.DeviceList != null) {
                                // Each device's profile is looked up by name in the "Device"
                                // category on the file system, and lookups that return null are
                                // dropped. The same profile may be added more than once.
                                usedProfileList.AddRange(from ProfilePackage dev in bus.DeviceList.DeviceList
                                                         select profileManagerInstance.GetProfile(dev.ProfileName, "Device", false, ProfileLocationEnum.FileSystem)
                                    into dev
                                                         where dev != null
                                                         select dev);
                                if (bus.InfraProfile != null) {
                                    // A bus's infrastructure profile is looked up the same way in
                                    // the "Network" category.
                                    IProfile infraProfile = profileManagerInstance.GetProfile(bus.InfraProfile.ProfileName, "Network", false, ProfileLocationEnum.FileSystem);
                                    if (infraProfile != null) {
                                        usedProfileList.Add(infraProfile);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch {
                // On failure, the profiles gathered so far are kept and still copied to the
                // project folder, but marking the list incomplete prevents any deletion.
                usedProfileListComplete = false;
                EventManager.Logger.Debug("Error while retrieving profile list in use from current project");
            }

            // Save profiles to project folder
            try {
                // The try wraps the whole loop, so one failing SaveToProjectFolder stops the
                // copying of the remaining profiles.
                foreach (IProfile profile in usedProfileList) {
                    profileManagerInstance.SaveToProjectFolder(profile);
                }
            }
            catch {
                EventManager.Logger.Debug("Error while saving profile list of current project in project folder");
            }

            // The project's profile list is taken after the copies, so profiles copied just now
            // are part of it.
            List<IProfile> iProfiles = profileManagerInstance.GetProfileList("");

            try {
                // A profile counts as unused when no used profile has the same Name. For example,
                // with project profiles A, B and C and used profiles A and C, only B is deleted.
                // Duplicates in the used list change nothing. An incomplete collection yields an
                // empty list, so nothing is deleted.
                List<IProfile> unusedProfiles = usedProfileListComplete
                    ? iProfiles.Where(p => !usedProfileList.Any(used => used != null && used.Name == p.Name)).ToList()
                    : new List<IProfile>();
                foreach (IProfile profile in unusedProfiles) {
                    profileManagerInstance.DeleteFromProject(profile);
                }

                iProfiles = profileManagerInstance.GetProfileList("");
            }
            catch {
                EventManager.Logger.Debug("Error while deleting/updating profile list of current project in project folder");
            }

            // Each manifest gets an "Update" with its control unit, then a "Save" with filePath
            // combined with its directory. These events are raised even when the profile steps
            // failed.
            foreach (IControlUnitFileInfo manifest in ((IModel)this).Data.ControlUnitManifests) {
                EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Action, "Update", new ModelEventArgs(manifest.ControlUnit), Constants.PlantEdition_MODULE_NAME));
                EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Action, "Save", new DirectoryEventArgs(Path.Combine(filePath, manifest.Directory)), Constants.PlantEdition_MODULE_NAME));
            }

            // A single "Save" notification with the plant data follows after every control unit
            // has been asked to save.
            EventManager.EventManager.Raise(new Event(MELSALIO.Common.Interface.Event.EventType.Notification, "Save", new ModelEventArgs(((IModel)this).Data), Constants.PlantEdition_MODULE_NAME));

            // Kept current control unit
            if (currentControlUnit != null) {
                // Selecting the control unit captured at the start restores it after the
                // per-manifest Update events.
                ConfigurationBuilder.Instance.SelectControlUnit(currentControlUnit);
            }

            return true;
        }

        /// <summary>
        ///   The Generate.
        /// </summary>
        /// <param name="fileName">The fileName<see cref="string" />.</param>
        /// <returns>The <see cref="bool" />.</returns>
        public bool Generate(string fileName) {
            // The file name is ignored and the result is always true.
            return true;
        }

        #region ModelBase Member

        /// <summary>
        ///   Gets the DefaultFileName.
        /// </summary>
        public override string DefaultFileName {
            // The base class gets the same index file name that Load and Save use.
            get { return INDEX_FILE_NAME; }
        }

        /// <summary>
        ///   Execute the OnChangeDelegate delegate placeholder.
        /// </summary>
        private void OnPlantUpdatedFromDataModel() {
            // Create and Load hand this method to the data model as its PlantUpdatedDelegate, so
            // changes reported by the model refresh statistics and rebroadcast.
            this.RaisePlantUpdate();
        }

        #endregion ModelBase Member

        /// <summary>
        ///   The Create.
        /// </summary>
        /// <returns>The <see cref="PlantDataModel" />.</returns>
        public PlantDataModel Create() {
            // Create only builds the model, with the change callback and the default name prefix.
            // OnNewPlant is what installs it as Data.
            return new PlantDataModel(new PlantUpdatedDelegate(this.OnPlantUpdatedFromDataModel)) {
                Name = Resources.Constants.DEFAULT_PLANT_NAME_PREFIX,
            };
        }

        /// <summary>
        ///   The GenerateUniqueAreaName.
        /// </summary>
        /// <param name="area">The area<see cref="AreaConfiguration" />.</param>
        /// <param name="suffix">The suffix<see cref="string" />.</param>
        /// <returns>The <see cref="string" />.</returns>
        public static string GenerateUniqueAreaName(AreaConfiguration area, ControlUnitConfiguration configuration, string suffix = AREA_SUFFIX_FORMAT) {
            // Unique new area name
            string uniqueName;
            // The suffix index starts at 1 and grows until no area in the configuration has the
            // candidate Name. The integer is formatted with the current culture. For example, area
            // "Zone" with " {0}" tries "Zone 1", and if that is taken, returns "Zone 2". The " -
            // Copy {0}" format would give "Zone - Copy 1". The loop ends because the configuration
            // holds a finite number of areas.
            int suffixId = 0;

            do {
                suffixId++;
                uniqueName = area.Name + string.Format(CultureInfo.CurrentCulture, suffix, suffixId);
            }
            while (configuration.Areas.Count(candidate => candidate.Name == uniqueName) != 0);

            return uniqueName;
        }
    }
}
