/*
 * Keeps one plant data model in memory and links it to the application event bus. The constructor
 * subscribes handlers for new, load, save, update, validate, query and profile or control-unit
 * change events, then creates a default plant. Loading reads the index file, raises an Update and
 * then a Load event for each control unit, gives flagged areas unique names and fixes matching
 * references, and only then replaces Data and broadcasts it. Saving flushes the configuration
 * builder, writes the index file, syncs profiles in the project folder, and raises Update and Save
 * for each control unit before a final Save notification. Several handlers end in
 * RaisePlantUpdate, which refreshes statistics and broadcasts the model as ModelUpdated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Plant
{
    public class PlantModel : ModelBase<PlantDataModel>, IPlantModel
    {
        #region Fields
        
        /// <summary>
        /// Read-only instance fields rather than constants. Load and Save both use this name to
        /// find the index file inside the plant directory, and DefaultFileName returns it.
        /// </summary>
        public readonly string INDEX_FILE_NAME = Constants.PLANT_XML_FILE;
        public readonly string CONTROL_UNIT_DIRECTORY_PREFIX = Constants.CONTROL_UNIT_DIRECTORY_PREFIX;

        public const string EMBEDDED_RESOURCE_DIRECTORY = "Resources";
        public const string EMBEDDED_RESOURCE_SEARCH_PATTERN = "*.xml";

        public const string CLONED_AREA_SUFFIX_FORMAT = " - Copy {0}";
        /// <summary>
        /// Composite format in which {0} receives the counter from GenerateUniqueAreaName. For
        /// example, area "Zone" becomes "Zone 1".
        /// </summary>
        public const string AREA_SUFFIX_FORMAT = " {0}";

        private readonly IEnvironment _env = ApplicationContext.Environment;
        private readonly Dictionary<string, IControlUnit> _controlUnits = new Dictionary<string, IControlUnit>();
        private readonly Dictionary<IControlUnit, IConfigurationStatistics> _statisticsList = new Dictionary<IControlUnit, IConfigurationStatistics>();
        #endregion

        /// <summary>
        /// Each enabler holds one or more patterns that pair an event type and name with a handler,
        /// and most also carry a module name. The enablers are stored in fields and passed to
        /// Subscribe at the end of the constructor.
        /// </summary>
        private EventEnabler _controlUnitUpdatedEvent;
        private EventEnabler _plantProfileUpdatedEvent;
        private EventEnabler _createEvent;
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _validateEvent;       
        private EventEnabler _controlUnitValidatedEvent;
        private EventEnabler _queryEvent;
        private EventEnabler _updateEvent;
        public static readonly ILogger log = ApplicationContext.Logger;

        #region Constructor
        /// <summary>
        /// Subscribes every handler first and then builds a default plant, so Data is set by the
        /// time the constructor returns.
        /// </summary>
        public PlantModel()
        {
            // Two patterns route the same "New" action to OnNewPlant, one for each module name.
            _createEvent = new EventEnabler(
                new EventPattern(EventType.Action, "New", OnNewPlant, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(EventType.Action, "New", OnNewPlant, Constants.ConfigurationBuilder_MODULE_NAME));

            _loadEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Load", OnLoadPlant, Constants.PSxBuilder_MODULE_NAME));

            // The Save action is accepted under both the PSxBuilder and the Converter module
            // names.
            _saveEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Save", OnSavePlant, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(EventType.Action, "Save", OnSavePlant, Constants.Converter_MODULE_NAME));

            _updateEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Update", OnUpdatePlant, Constants.Converter_MODULE_NAME));

            _validateEvent = new EventEnabler(
               new EventPattern(EventType.Action, "ValidateModel", OnValidatePlant, Constants.PSxBuilder_MODULE_NAME));

            // Uses the same name as the validate request above, but the Notification type keeps it
            // separate from the Action pattern.
            _controlUnitValidatedEvent = new EventEnabler(
                new EventPattern(EventType.Notification, "ValidateModel", OnControlUnitValidated, Constants.ControlUnitConfiguration_MODULE_NAME));

            // The only pattern here that has no module name.
            _queryEvent = new EventEnabler(new EventPattern(EventType.Query, "CurrentModel", OnQueryModel));

            _plantProfileUpdatedEvent =
                new EventEnabler(new EventPattern(EventType.Action, "Update", OnPlantProfileUpdated,
                    Constants.ProductCatalog_MODULE_NAME));

            _controlUnitUpdatedEvent =
                new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated", OnControlUnitUpdated,
                    Constants.ControlUnitConfiguration_MODULE_NAME));

            ApplicationContext.EventManager.Subscribe(_createEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_updateEvent);
            ApplicationContext.EventManager.Subscribe(_validateEvent);
            ApplicationContext.EventManager.Subscribe(_controlUnitValidatedEvent);
            ApplicationContext.EventManager.Subscribe(_queryEvent);
            ApplicationContext.EventManager.Subscribe(_plantProfileUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_controlUnitUpdatedEvent);
            // Called directly with a null event. OnNewPlant ignores its arguments, so this is
            // enough to create the plant without raising anything.
            OnNewPlant(null);
        }

        private void OnQueryModel(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Answers the query by raising QueryFeedback, which carries the current plant under
            // the PlantEdition module name.
            ApplicationContext.EventManager.Raise(new Event(EventType.Query, "QueryFeedback", new ModelEventArgs(Data), Constants.PlantEdition_MODULE_NAME));
        }
        #endregion

        private void OnValidatePlant(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Passes the request on as a ValidateModel action with the current plant attached,
            // raised under the PlantEdition module name.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "ValidateModel", new ModelEventArgs(Data), Constants.PlantEdition_MODULE_NAME));
        }

        /// <summary>
        /// Raises a plant update once a control unit has been validated.
        /// </summary>
        /// <param name="theEvent"></param>
        /// <param name="theEventContext"></param>
        private void OnControlUnitValidated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            RaisePlantUpdate();
        }

        private void OnUpdatePlant(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);

            // Events whose arguments are not ModelEventArgs, or that carry no PlantDataModel, are
            // ignored and the current plant is kept.
            ModelEventArgs modelEvent = theEvent.EventArgs as ModelEventArgs;
            if (modelEvent == null) return;

            PlantDataModel plant = modelEvent.GetDataModel<PlantDataModel>();
            if (plant == null) return;

            // Replaces the whole plant with the received instance, then broadcasts it with fresh
            // statistics.
            Data = plant;
            RaisePlantUpdate();
        }

        /// <summary>
        /// As a result of a save event for a DirectoryEventArgs, this event saves the plant,
        /// using the directory specified in the event args for the control units
        /// </summary>
        /// <param name="theEvent"></param>
        /// <param name="theEventContext"></param>
        private void OnSavePlant(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);
            // Events without DirectoryEventArgs, or without a directory, are ignored without
            // logging.
            DirectoryEventArgs dirEvent = theEvent.EventArgs as DirectoryEventArgs;
            if (dirEvent == null) return;
            DirectoryInfo directory = dirEvent.Directory;
            if (directory == null) return;

            // Save receives the absolute path of the directory, not a file path.
            Save(directory.FullName);
        }

        /// <summary>
        /// Load a Plant in memory by loading plant.xml in the directory given by the DirectoryEventArgs
        /// attached to the event
        /// </summary>
        /// <param name="theEvent"></param>
        /// <param name="theEventContext"></param>
        private void OnLoadPlant(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);
            DirectoryEventArgs dirEvent = theEvent.EventArgs as DirectoryEventArgs;
            if (dirEvent == null) return;
            DirectoryInfo directory = dirEvent.Directory;
            if (directory == null) return;

            // Load's result is discarded. On failure the current plant stays in Data.
            Load(directory.FullName);
        }

        /// <summary>
        /// New plant is autonomous and is directly triggered in constructor. 
        /// </summary>
        /// <param name="theEvent"></param>
        /// <param name="theEventContext"></param>
        private void OnNewPlant(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Replaces Data with a new default plant. No ModelUpdated notification is raised here.
            Data = Create();
        }

        private void OnPlantProfileUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);

            ModelEventArgs modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            if (modelEventArgs == null) return;
            // The profile is only checked for presence. Its content is not used; a valid profile
            // only triggers a plant rebroadcast.
            IProfile profile = modelEventArgs.GetDataModel<IProfile>();
            if (profile == null) return;

            RaisePlantUpdate();
        }


        /// <summary>
        /// Dump current plant model on event bus
        /// </summary>
        public void RaisePlantUpdate()
        {
            // Statistics are updated before raising, so listeners get current figures with the
            // model.
            Data.UpdateStatistics();
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(Data),
                Constants.PlantEdition_MODULE_NAME));
        }

        private void OnControlUnitUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            ModelEventArgs modelEvent = theEvent.EventArgs as ModelEventArgs;
            Debug.Assert(modelEvent != null);
            // The control unit is not stored. Its presence only triggers a rebroadcast of the
            // whole plant.
            IControlUnit controlUnit = modelEvent.GetDataModel<IControlUnit>();
            if (controlUnit == null) return;
            RaisePlantUpdate();
        }

        /// <summary>
        /// Exposes Data through the IPlant interface. Save reads the software configuration and
        /// control network profiles through it.
        /// </summary>
        public IPlant DataModel
        {
            get
            {
                return Data;
            }
        }

        #region IPlantModel Members

        /// <summary>
        /// Init plant manager.
        /// </summary>
        /// <param name="configurationFileName"></param>
        /// <returns></returns>
        public bool Init(string configurationFileName)
        {
            // Ignores the file name and always reports success.
            return true;
        }

        /// <summary>
        /// Loading plant from an custom directory
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public bool Load(string dirPath, IPlantOptions options = null)
        {
            Debug.Assert(!string.IsNullOrEmpty(dirPath), "Specified file path is null");

            // Falls back to the default options when the caller passes none.
            if(options == null) options = PlantOptions.GetDefault;
            
            // Each early return logs an error and leaves the current Data unchanged.
            if (!Directory.Exists(dirPath))
            {
                ApplicationContext.Logger.Error("The plant directory '{0}' does not exist.",
                    dirPath);
                return false;
            }
            string combinedPath = Path.Combine(dirPath, INDEX_FILE_NAME);


            if (!File.Exists(combinedPath))
            {
                ApplicationContext.Logger.Error("Unable to load the plant index file '{0}'", combinedPath);
                return false;
            }

            PlantDataModel plantDataModel = null;
            try
            {
                // Any exception while reading or deserializing is caught, logged without its
                // details, and turned into a false result.
                var serializer = new XmlSerializer(typeof(PlantDataModel));
                using (var reader = XmlReader.Create(combinedPath))
                {
                    plantDataModel = (PlantDataModel)serializer.Deserialize(reader);
                }
            }
            catch
            {
                ApplicationContext.Logger.Error("Unable to to deserialize '{0}'", combinedPath);
                return false;
            }
            // Create passes this callback through the constructor. A deserialized model gets it
            // here, so changes inside the model call back into RaisePlantUpdate.
            plantDataModel.PlantUpdatedDelegate = OnPlantUpdatedFromDataModel;

            // Incremented only for entries that are processed. The number in the "not a valid
            // name" message is therefore the count of entries loaded so far, not the entry's
            // position: with entries [valid, missing directory, nameless] it logs #1.
            int currentControlUnit = 0;

            foreach (IControlUnitFileInfo controlUnitFileInfo in plantDataModel.ControlUnitManifests)
            {
                if (string.IsNullOrEmpty(controlUnitFileInfo.Name))
                {
                    ApplicationContext.Logger.Error("Control Unit #{0} have not a valid name.", currentControlUnit);
                    continue;
                }

                // Each manifest directory is relative to the plant directory.
                string controlUnitDir = Path.Combine(dirPath, controlUnitFileInfo.Directory);

                if (!Directory.Exists(controlUnitDir))
                {
                    ApplicationContext.Logger.Error("Unable to load the plant because directory '{0}' was not found.", controlUnitDir);
                    continue;
                }

                // For each unit, Update hands the control unit model to listeners before Load
                // points them at its directory. Save raises the same pair in the same order.
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update",
                    new ModelEventArgs(controlUnitFileInfo.ControlUnit),
                    Constants.PlantEdition_MODULE_NAME));

                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load",
                    new DirectoryEventArgs(controlUnitDir),
                    Constants.PlantEdition_MODULE_NAME));

                currentControlUnit++;
            }

            // A second pass, over the control units themselves rather than the manifests. Each
            // area with a non-null ErroneousName gets a new unique name, and drops and bus masters
            // in the old configuration that used the erroneous name are pointed at the new one.
            foreach (IControlUnit controlUnit in plantDataModel.ControlUnits)
            {
                if (controlUnit.AutomaticConfiguration == null) continue;
                foreach (IAreaConfiguration area in controlUnit.AutomaticConfiguration.Areas)
                {
                    if(area.ErroneousName != null)
                    {
                        // Example: for area Name "Zone" with "Zone 1" already present, i=1
                        // collides and i=2 is free, so "Zone 2" is returned and set as AreaName.
                        string newName = GenerateUniqueAreaName(area, controlUnit.AutomaticConfiguration, AREA_SUFFIX_FORMAT);
                        area.AreaName = newName;

                        // This continue only moves to the next area. Its new name is kept even
                        // when there is no old configuration to fix.
                        if (controlUnit.OldConfiguration == null) continue;

                        if (controlUnit.OldConfiguration.Bus != null)
                        {
                            foreach (IConfBus conf_bus in controlUnit.OldConfiguration.Bus)
                            {
                                if(conf_bus.Drop == null) continue;
                                foreach (IConfDrop conf_drop in conf_bus.Drop)
                                {
                                    // Ordinal string equality against the erroneous name. Only
                                    // exact matches are renamed.
                                    if (conf_drop.AreaName == area.ErroneousName) conf_drop.AreaName = newName;
                                }
                            }
                        }

                        if (controlUnit.OldConfiguration.NetworkBus != null)
                        {

                            foreach (IConfNetworkBus networkBus in controlUnit.OldConfiguration.NetworkBus.BusList)
                            {
                                // Bus masters are checked for null first, and only matching ones
                                // are renamed.
                                if(networkBus.BusMaster != null && networkBus.BusMaster.AreaName == area.ErroneousName)
                                {
                                    networkBus.BusMaster.AreaName = newName;
                                }
                            }
                        }
                    }
                }
            }

            if (options.ImportProjectProfilesInUserWorkspace)
            {
            }

            // Data is replaced only after all control-unit events and renames are done, then
            // broadcast once.
            Data = plantDataModel;
            RaisePlantUpdate();

            return true;
        }

        /// <summary>
        /// Despite its name, filePath is the plant directory. The index file and the control-unit
        /// subdirectories are written inside it.
        /// </summary>
        public bool Save(string filePath)
        {
            Debug.Assert(!string.IsNullOrEmpty(filePath), "Specified file path is null");
            Debug.Assert(Data != null, "Plant model not created yet");

            //If a project is already loaded, we do a simulation of project closing to save the editors' data in there respective model.
            IControlUnit currentCU = ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentControlUnit;
            if(currentCU != null)
                ConfigurationBuilder.ConfigurationBuilder.Instance.ApplyModifications(false);

            string directoryName = filePath;

            // Serializing the plant into its index file
            string projectFullName = Path.Combine(directoryName, INDEX_FILE_NAME);

            try
            {
                // The version is stamped onto Data before writing. It stays set even if
                // serialization fails.
                Data.Version = Constants.XML_VERSION_02_00;
                var serializer = new XmlSerializer(typeof(PlantDataModel));
                using (var writer = XmlWriter.Create(projectFullName, new XmlWriterSettings() { Indent = true }))
                {
                    serializer.Serialize(writer, Data);
                }
            }
            catch (Exception ex)
            {
                // Logs the inner exception's message when there is one, because XmlSerializer
                // wraps the underlying error. Returning here skips profile syncing and all
                // control-unit saves.
                ApplicationContext.Logger.Error(("Unable to serialize " + INDEX_FILE_NAME), true, ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                return false;
            }

            List<IProfile> usedProfileList = new List<IProfile>();
            bool usedProfileListComplete = true;
            ProfileManager profileManagerInstance = ProfileManager.Instance;
            // Collecting, copying and deleting profiles each have their own try block. A failure
            // in one step is logged at debug level, and the later steps and the control unit
            // saves still run, but no project profile is deleted when collecting failed.
            try
            {
                // Storing current user profile in project folder
                if (DataModel.SoftwareConfiguration.Profile != null)
                    usedProfileList.Add(DataModel.SoftwareConfiguration.Profile);
                // The control network profile is collected the same way as the software
                // configuration profile. Either may be absent.
                if (DataModel.ControlNetwork.Profile != null)
                    usedProfileList.Add(DataModel.ControlNetwork.Profile);
                foreach (IControlUnit cu in Data.ControlUnits)
                {
                    if (cu.OldConfiguration != null && cu.OldConfiguration.NetworkBus != null && cu.OldConfiguration.NetworkBus.BusList != null)
                    {
                        foreach (IConfNetworkBus networkBus in cu.OldConfiguration.NetworkBus.BusList)
                        {
                            // Device profiles are looked up by name in every writable location,
                            // and failed lookups (null) are dropped. The same profile may be added
                            // several times, and each entry is saved again.
                            usedProfileList.AddRange(
                                networkBus.DeviceList.DeviceList.Select(dev => profileManagerInstance.GetProfile(dev.ProfileName, "Device", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)).Where(dev => dev != null));
                            // A bus infrastructure profile is looked up under the "Network"
                            // category. Only a profile that is found is added.
                            if (networkBus.InfraProfile != null)
                            {
                                IProfile prof = profileManagerInstance.GetProfile(networkBus.InfraProfile.ProfileName, "Network", false,
                                    ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
                                if (prof != null)
                                    usedProfileList.Add(prof);
                            }
                        }
                    }
                }
            }
            catch
            {
                usedProfileListComplete = false;
                ApplicationContext.Logger.Debug("Error while retrieving profile list in use from current project");
            }

            try
            {
                foreach (IProfile prof in usedProfileList)
                {
                    // Copies each used profile into the project folder. An exception stops the
                    // remaining copies in this loop only.
                    profileManagerInstance.SaveToProjectFolder(prof);
                }
            }
            catch
            {
                ApplicationContext.Logger.Debug("Error while saving profile list of current project in project folder");
            }

            // Deleting unused profiles from project folder
            List<IProfile> projectProfileList = profileManagerInstance.GetProfileList("", true, ProfileLocationEnum.PROJECT_LOCATION);
            try
            {
                // Matching is by Name. Example: the project folder holds A, B and C and the used
                // list holds A and C, so only B is deleted. If collecting failed, nothing is
                // deleted.
                List<IProfile> toDelete = usedProfileListComplete
                    ? projectProfileList.Where(p => !usedProfileList.Any(used => used != null && used.Name == p.Name)). ToList()
                    : new List<IProfile>();
                foreach (IProfile prof in toDelete)
                {
                    profileManagerInstance.DeleteFromProject(prof);
                }
                // Refreshing the profile file list
                projectProfileList = profileManagerInstance.GetProfileList("", true, ProfileLocationEnum.PROJECT_LOCATION);
            }
            catch
            {
                ApplicationContext.Logger.Debug("Error while deleting/updating profile list of current project in project folder");
            }

            // Each control unit is saved into its manifest directory under filePath, using the
            // same Update-then-action pair as Load.
            foreach (IControlUnitFileInfo controlUnitFileInfo in Data.ControlUnitManifests)
            {
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update",
                    new ModelEventArgs(controlUnitFileInfo.ControlUnit),
                    Constants.PlantEdition_MODULE_NAME));

                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save",
                    new DirectoryEventArgs(Path.Combine(filePath, controlUnitFileInfo.Directory)),
                    Constants.PlantEdition_MODULE_NAME));
            }

            // Raised after every control-unit save request, carrying the whole plant.
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "Save",
                new ModelEventArgs(Data), Constants.PlantEdition_MODULE_NAME));

            // Selects again the control unit that was current before saving, so the editor returns
            // to it.
            if (currentCU != null)
                ConfigurationBuilder.ConfigurationBuilder.Instance.SelectControlUnit(currentCU);

            return true;
        }

        public bool Generate(string fileName)
        {
            // No generation takes place. Always reports success.
            return true;
        }

        public override string DefaultFileName
        {
            get
            {
                return INDEX_FILE_NAME;
            }
        }

        #endregion
        
        /// <summary>
        /// Handed to every PlantDataModel as its update callback, so model-side changes reach the
        /// event bus as ModelUpdated.
        /// </summary>
        private void OnPlantUpdatedFromDataModel()
        {
            RaisePlantUpdate();
        }

        public PlantDataModel Create()
        {
            // The new plant gets the update callback and the default name prefix, and nothing else
            // is initialised here.
            return new PlantDataModel(OnPlantUpdatedFromDataModel)
            {
                Name = Constants.DEFAULT_PLANT_NAME_PREFIX

            };
        }

        /// <summary>
        /// Counts up from 1 and never returns the bare name. Candidates are compared with each
        /// area's Name, and the area itself is among them. The suffix must contain {0}: without it
        /// every candidate is the same, and one collision would repeat forever.
        /// </summary>
        public static string GenerateUniqueAreaName(IAreaConfiguration area, IControlUnitConfiguration configuration, string suffix = " {0}")
        {
            int i = 0;
            string uniqueName;
            do
            {
                i++;
                uniqueName = area.Name + String.Format(suffix, i);
            } while (configuration.Areas.Count(candidate => candidate.Name == uniqueName) > 0);
            return uniqueName;
        }
    }
}
