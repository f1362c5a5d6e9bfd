/*
 * Keeps the grid model for control-unit configuration editing and handles four action events on
 * the control-unit configuration module: "New", "Load", "Save" and "Update". Load and Save use a
 * fixed file name inside the directory carried by the event. After a load, a new or an update, it
 * sends a "ModelUpdated" notification with the grid's Root to the control-unit editing module. A
 * successful save sends a "Save" notification instead.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using CFG = MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;
using MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;
using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class ConfigurationEditorModel : LegacyOldModelBase
    {
        #region Member Data
        private string _EventManagerName;
        private EventEnabler _createEvent;
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _controlUnitUpdateEvent;
        ConfigurationEditorGridModel _configurationEditorGridModel;
        private CFG.ConfigurationBuilder _confBuilder = CFG.ConfigurationBuilder.Instance;
        private IEnvironment _environment = ApplicationContext.Environment;
        /// <summary>
        /// The logger is read from ApplicationContext once, when the object is constructed, and
        /// Load and Save report their exceptions through it.
        /// </summary>
        private ILogger _log = ApplicationContext.Logger;
        #endregion

        public delegate void TriggerConfigurationEditorModelLoadAutoConfGenerated(Object sender, System.EventArgs e);

        public ConfigurationEditorModel(string EventManagerName)
        {

            // Each pattern binds one action name and the control-unit configuration module name to
            // one of the handlers below.
            _createEvent = new EventEnabler(new EventPattern(
                EventType.Action,
                "New",
                OnNewControlUnit,
                Constants.ControlUnitConfiguration_MODULE_NAME));

            _loadEvent = new EventEnabler(new EventPattern(
                EventType.Action,
                "Load",
                OnLoadControlUnit,
                Constants.ControlUnitConfiguration_MODULE_NAME));

            _saveEvent = new EventEnabler(new EventPattern(
                EventType.Action,
                "Save",
                OnSaveControlUnit,
                Constants.ControlUnitConfiguration_MODULE_NAME));

            _controlUnitUpdateEvent = new EventEnabler(new EventPattern(
               EventType.Action,
               "Update",
               OnControlUnitUpdate,
               Constants.ControlUnitConfiguration_MODULE_NAME));

            // Subscription happens in the constructor, but the handlers use the grid model that
            // only Init creates, so Init should run before any of these actions is raised.
            ApplicationContext.EventManager.Subscribe(_createEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_controlUnitUpdateEvent);

            _EventManagerName = EventManagerName;
        }
		
		/// <summary>
		/// Expects DirectoryEventArgs and saves to Constants.EDITED_XAF_FILE_NAME inside that
		/// directory. When Save returns false it returns early, so the "Save" notification is
		/// raised only after a save that succeeded.
		/// </summary>
		private void OnSaveControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
			DirectoryEventArgs args = theEvent.EventArgs as DirectoryEventArgs;
            // Debug.Assert is compiled out of release builds, so there a missing
            // DirectoryEventArgs surfaces as a NullReferenceException on the next line.
            Debug.Assert(args != null);
			
			FileEventArgs fileArgs = new FileEventArgs(Path.Combine(args.Directory.FullName, Constants.EDITED_XAF_FILE_NAME));
			if (!Save(fileArgs.File.FullName))
				return;
			
			// Notify to configuration editor that a save happened
            ApplicationContext.EventManager.Raise(new Event(
                EventType.Notification,
                "Save",
                new ModelEventArgs(ConfigurationEditorGridModelProperty.Root),
                Constants.ControlUnitEdition_MODULE_NAME));
        }

        /// <summary>
        /// A load that fails or throws falls back to New, which clears Root, and "ModelUpdated" is
        /// raised in either case. A missing file does not count as a failure: Load returns true and
        /// the current grid contents stay as they were.
        /// </summary>
        private void OnLoadControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
			bool loaded = false;
			
			DirectoryEventArgs args = theEvent.EventArgs as DirectoryEventArgs;
            Debug.Assert(args != null);
			
			FileEventArgs fileArgs = new FileEventArgs(Path.Combine(args.Directory.FullName, Constants.EDITED_XAF_FILE_NAME));
            loaded = Load(fileArgs.File.FullName);
			
			if (loaded == false)
			{
				New();				
			}
			
			RaiseModelUpdatedEvent(ConfigurationEditorGridModelProperty.Root);
          }
       
        /// <summary>
        /// Clears the configuration, and the editing module then receives a null Root in the
        /// "ModelUpdated" notification.
        /// </summary>
        private void OnNewControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            New();
			RaiseModelUpdatedEvent(ConfigurationEditorGridModelProperty.Root);
        }

        /// <summary>
        /// Notifications go to the ControlUnitEdition module, not to the configuration module whose
        /// actions this class subscribes to.
        /// </summary>
        private void RaiseModelUpdatedEvent(ILegacyConfiguration data)
        {
            // Notify to configuration editor
            ApplicationContext.EventManager.Raise(new Event(
                EventType.Notification,
                "ModelUpdated",
                new ModelEventArgs(data),
                Constants.ControlUnitEdition_MODULE_NAME));
        }

        /// <summary>
        /// Shows the OldConfiguration of the control unit carried in the event. The casts are
        /// direct, so in release builds, where the asserts are removed, args of any other type
        /// throw InvalidCastException.
        /// </summary>
        private void OnControlUnitUpdate(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            Debug.Assert(theEvent != null);
            Debug.Assert(theEvent.EventArgs != null);
            Debug.Assert(theEvent.EventArgs is IModelEventArgs);

            IModelEventArgs modelEventArgs = (IModelEventArgs)theEvent.EventArgs;
            Debug.Assert(modelEventArgs.Data != null);
            Debug.Assert(modelEventArgs.Data is IControlUnit);

            IControlUnit cu = (IControlUnit)modelEventArgs.Data;

            // Assign the configuration
            ConfigurationEditorGridModelProperty.Root = cu.OldConfiguration;
			
			RaiseModelUpdatedEvent(ConfigurationEditorGridModelProperty.Root);
		}
		
		/// <summary>
		/// Only Root is reset; the grid model object is kept, and it has to exist already, which
		/// means Init must have run.
		/// </summary>
		private void New()
		{
			ConfigurationEditorGridModelProperty.Root = null;
		}
        public void Subscribe(TriggerConfigurationEditorModelLoadAutoConfGenerated function)
        {
        }

        public void UnSubscribe(TriggerConfigurationEditorModelLoadAutoConfGenerated function)
        {
        }

        /// <summary>
        /// fileName is not used here. The method creates a fresh grid model initialised with an
        /// empty string, and its result depends only on whether a catalog named "PACCatalog" is
        /// found.
        /// </summary>
        public override bool Init(string fileName)
        {
            ConfigurationEditorGridModelProperty = new ConfigurationEditorGridModel();
			ConfigurationEditorGridModelProperty.Init("");

            return CatalogManager.Instance.GetCatalog("PACCatalog") != null;
        }

        /// <summary>
        /// Returns true without reading anything when there is no grid model or the file does not
        /// exist. Any exception is logged and returned as false.
        /// </summary>
        public override bool Load(string fileName)
        {
            bool result = true;
            try
            {
                if (ConfigurationEditorGridModelProperty != null)
                    if (File.Exists(fileName))
                        result = ConfigurationEditorGridModelProperty.Load(fileName);
            }
            catch (Exception exc)
            {
                _log.Error("Configuration editor load error:" + exc.Message);
                return false;
            }
			
            return result;
        }

        /// <summary>
        /// Any exception from the grid model's Save, including a null grid model before Init, is
        /// logged and returned as false.
        /// </summary>
        public override bool Save(string fileName)
        {
            try
            {
                ConfigurationEditorGridModelProperty.Save(fileName);
            }
            catch (Exception exc)
            {
                _log.Error("Configuration editor save error:" + exc.Message);
                return false;
            }

            return true;
        }

        #region Properties

        public ConfigurationEditorGridModel ConfigurationEditorGridModelProperty
        { get { return _configurationEditorGridModel; } set { _configurationEditorGridModel = value; } }

        #endregion
    }
}
