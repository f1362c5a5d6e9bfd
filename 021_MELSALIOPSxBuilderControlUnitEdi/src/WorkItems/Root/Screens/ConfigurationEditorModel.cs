/*
 * Holds the configuration editor's grid model and keeps it in step with application-wide events.
 * The constructor subscribes four action handlers (New, Load, Save, Update) for the control unit
 * configuration module. It also registers the editor's file names in the builder environment under
 * the event manager name, and the two file-path properties read them back from there. Load and
 * Update replace or reload the grid model's Root and then raise a ModelUpdated notification. Save
 * writes the grid model to disk and raises a Save notification only when the write succeeds. Init
 * must run before any of these events arrive, because it creates the grid model that the handlers
 * read.
 */
using System;
using System.Linq;

using System.IO;
using System.Windows;

using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens
{
     public class ConfigurationEditorModel :LegacyOldModelBase
    {
        public ConfigurationEditorGridModel ConfigurationEditorGridModelProperty { get; set; }

        #region event section
        /// <summary>
        /// We notify that the accessory selection has changed
        /// </summary>
        public delegate void TriggerConfigurationEditorModelLoadAutoConfGenerated(object sender, EventArgs e);
        public event TriggerConfigurationEditorModelLoadAutoConfGenerated OnConfigurationEditorModelLoadAutoConfGenerated;
        #endregion

        #region private section

        private ConfigurationBuilder.ConfigurationBuilder _confBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;
        /// <summary>
        /// This is a hard cast rather than 'as', so construction throws InvalidCastException if the
        /// application environment is not a BuilderEnvironment.
        /// </summary>
        private BuilderEnvironment _environment = (BuilderEnvironment)ApplicationContext.Environment;
        private GlobalData _globalData = GlobalData.GetInstance();

        private ILogger _log = ApplicationContext.Logger;
        /// <summary>
        /// Set once in the constructor and used as the key when storing this editor's file names in
        /// the environment. The path properties retrieve with the same key.
        /// </summary>
        private string _EventManagerName;
        private EventEnabler _createEvent;
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;

        #region Events field

        /// <summary>
        /// UI and Model Need to share the same configuration
        /// We load the configuration
        /// </summary>
        private EventEnabler _controlUnitUpdateEvent;

        #endregion

        #region Event Section

        /// <summary>
        /// Save the control unit
        /// </summary>
        /// <param name="theEvent"></param>
        private void OnSaveControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Builds the path as the event's directory plus EDITED_XAF_FILE_NAME.
            // OnLoadControlUnit uses the same file name, so a file saved here is the one a later
            // Load on the same directory reads.
            DirectoryEventArgs arg = theEvent.EventArgs as DirectoryEventArgs;
            FileEventArgs file = new FileEventArgs(Path.Combine(arg.Directory.FullName, Constants.EDITED_XAF_FILE_NAME));
                       
            // Save has already logged the error. No Save notification is raised, so listeners only
            // hear about files that were actually written.
            if (!Save(file.File.FullName))
                return;

            //Raise the event to notify the control unit configuration file has been saved.
            
            ApplicationContext.EventManager.Raise(
                new Event(EventType.Notification,
                    "Save",
                    new ModelEventArgs(ConfigurationEditorGridModelProperty.Root),
                    Constants.ControlUnitEdition_MODULE_NAME));

        }

        /// <summary>
        /// Control Unit need to be loaded
        /// </summary>
        /// <param name="theEvent"></param>
        private void OnLoadControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            DirectoryEventArgs arg = theEvent.EventArgs as DirectoryEventArgs;
            FileEventArgs file = new FileEventArgs(Path.Combine(arg.Directory.FullName, Constants.EDITED_XAF_FILE_NAME));
            // Load returns true when the file does not exist or the grid model is missing, and the
            // current Root is then left untouched. Only a load that throws or reports failure
            // resets Root to null through New.
            if (!Load(file.File.FullName))
                New();
            // ModelUpdated is raised in every case, so the view reloads even after a reset to an
            // empty editor.
            RaiseModelUpdatedEvent(ConfigurationEditorGridModelProperty.Root);
        }

        /// <summary>
        /// Control Unit need to be created
        /// </summary>
        /// <param name="theEvent"></param>
        private void OnNewControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            New();
            RaiseModelUpdatedEvent(ConfigurationEditorGridModelProperty.Root);
        }

        /// <summary>
        /// Raise the event for Model Udpated.
        /// </summary>
        /// <param name="data">data need to be assigned to the event</param>
        private void RaiseModelUpdatedEvent(ILegacyConfiguration data)
        {
            ApplicationContext.EventManager.Raise(
                new Event(EventType.Notification,
                    "ModelUpdated",
                    new ModelEventArgs(data),
                    Constants.ControlUnitEdition_MODULE_NAME));

        }


        /// <summary>
        /// Update the model with a control unit data
        /// </summary>
        ///<param name="theEvent">Contains the event informations, the way to filter who is the sender or the section for example</param>
        private void OnControlUnitUpdate(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            IModelEventArgs arg = (IModelEventArgs)theEvent.EventArgs;
            // Both casts are hard casts. Update data that is not an IControlUnit also implementing
            // IControlUnitTopology throws InvalidCastException here. Its legacy OldConfiguration
            // becomes the grid Root.
            IControlUnit cu = (IControlUnit)arg.Data;
            ConfigurationEditorGridModelProperty.Root = ((IControlUnitTopology)cu).OldConfiguration;

            RaiseModelUpdatedEvent(ConfigurationEditorGridModelProperty.Root);
        }

        #endregion Event Section
        #endregion private section

        #region protected section

        /// <summary>
        /// Create an empty config Editor
        /// </summary>
        void New()
        {
            // A null Root stands for an empty editor. The callers raise ModelUpdated; this method
            // does not.
            ConfigurationEditorGridModelProperty.Root = null;
        }

        #endregion protected section

        #region public section

        public ConfigurationEditorModel(string EventManagerName)
        {
            // All four patterns listen for Action events from the control unit configuration
            // module. The notifications this class raises are sent as Notification events under
            // the control unit edition module.
            _createEvent = new EventEnabler(
                new EventPattern(EventType.Action, "New", OnNewControlUnit, Constants.ControlUnitConfiguration_MODULE_NAME));
            _loadEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Load", OnLoadControlUnit, Constants.ControlUnitConfiguration_MODULE_NAME));
            _saveEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Save", OnSaveControlUnit, Constants.ControlUnitConfiguration_MODULE_NAME));
            _controlUnitUpdateEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Update", OnControlUnitUpdate, Constants.ControlUnitConfiguration_MODULE_NAME));

            ApplicationContext.EventManager.Subscribe(_createEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_controlUnitUpdateEvent);

            _EventManagerName = EventManagerName;
            // Registers one file name per category under EventManagerName. AccessoryPreferenceFile
            // later reads the ACCESSORIES_DATABASE entry back with the same key.
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.RESULTS, Constants.ControlUnitEdition_ACCESSORIES_RESULTS);
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.ACCESSORIES_DATABASE, Constants.ControlUnitEdition_XML_FILE);
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.SCHEMA, Constants.ControlUnitEdition_XSD_FILE);
            _environment.Store(EventManagerName, BuilderEnvironment.LegacyFileCategory.RESOURCES, Constants.ControlUnitEdition_RESSOURCE_XML);
            // The default accessories database goes under the derived default name, which
            // DefaultAccessoryPreferenceFile retrieves.
            _environment.Store(_environment.DefaultName(EventManagerName), BuilderEnvironment.LegacyFileCategory.ACCESSORIES_DATABASE, Constants.ControlUnitEdition_DEFAULT_XML_FILE);
        }

        public string AccessoryPreferenceFile
        {
            get
            {
                // Resolved against the project folder. For example, project folder P and
                // registered name N give Path.Combine(P, N).
                return Path.Combine(_environment.ProjectFolder, _environment.Retrieve(_EventManagerName, BuilderEnvironment.LegacyFileCategory.ACCESSORIES_DATABASE));
            }
        }

        public string DefaultAccessoryPreferenceFile
        {
            get
            {
                // The default registered name is resolved against the resources folder instead of the
                // project folder.
                return Path.Combine(_environment.ResourcesPath, _environment.Retrieve(_environment.DefaultName(_EventManagerName), BuilderEnvironment.LegacyFileCategory.ACCESSORIES_DATABASE));
            }
        }

        #endregion

        #region Load & Save methods

        public void Subscribe(TriggerConfigurationEditorModelLoadAutoConfGenerated function)
        {
            this.OnConfigurationEditorModelLoadAutoConfGenerated += function;
        }

        public void UnSubscribe(TriggerConfigurationEditorModelLoadAutoConfGenerated function)
        {
            this.OnConfigurationEditorModelLoadAutoConfGenerated -= function;
        }

        public override bool Init(string fileName)
        {
            // Replaces any previous grid model with a new one initialised with an empty file name.
            ConfigurationEditorGridModelProperty = new ConfigurationEditorGridModel();
            ConfigurationEditorGridModelProperty.Init("");
            // The return value only reports whether the "PACCatalog" catalog is available; the
            // grid model is created either way.
            return MELSALIO.Common.ProductCatalog.Catalog.CatalogManager.Instance.GetCatalog("PACCatalog") != null;
        }

        /// <summary>
        /// Load the configuration from the file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override bool Load(string fileName)
        {
            bool result = true;

            try
            {
                // A missing file is not treated as an error: result stays true and the grid model
                // keeps its current content.
                if (ConfigurationEditorGridModelProperty != null && File.Exists(fileName))
                {
                    result = ConfigurationEditorGridModelProperty.Load(fileName);
                    
                }

            }
            catch (Exception e)
            {
                // Exceptions are logged and reported as false, which makes OnLoadControlUnit fall
                // back to an empty editor.
                _log.Error("Configuration editor load error:" + e.Message);
                return false;
            }
			return result;
        }

        /// <summary>
        /// Write the configuration to the file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override bool Save(string fileName)
        {
            try
            {
                // Any exception from the grid model is logged and turned into false; otherwise the
                // method returns true.
                ConfigurationEditorGridModelProperty.Save(fileName);
            }
            catch (Exception e)
            {
                _log.Error("Configuration editor save error:" + e.Message);
                return false;
				}
            return true;
        }


        #endregion
    }
}
