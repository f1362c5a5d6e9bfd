/*
 * Keeps one control unit configuration model in step with application events. Handlers for New,
 * Load, Save, Duplicate and Update actions aimed at the control unit configuration module change
 * or read Data, then raise a ModelUpdated or Save notification under the auto configuration module
 * name; Save is also answered from the configuration builder module. Loading reads a fixed file
 * name inside the directory carried by the event, falls back to a fresh model if the load fails,
 * and adds a "Local" area when none exists. Copy builds a new configuration in three passes over
 * the areas: duplicate and fill them with propagation off, apply the dependent-field constraints,
 * then switch propagation back on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration
{
    public class AutomaticConfigurationModel : ModelBase<ControlUnitConfigurationModel>
    {
        private PACCatalog _catalog;
        private readonly EventEnabler _createEvent;
        private readonly EventEnabler _loadEvent;
        private readonly EventEnabler _saveEvent;
        private readonly EventEnabler _copyEvent;
        private readonly EventEnabler _updateEvent;

        /// <summary>
        /// Fixed at 2, whatever data has been loaded.
        /// </summary>
        public override int CurrentMajorVersion
        {
            get { return 2; }
        }

        /// <summary>
        /// Each handler is wrapped in an EventEnabler and subscribed at once, so the model reacts
        /// to events as soon as it is constructed. The Save enabler carries two patterns, so the
        /// same handler answers a Save action from either module.
        /// </summary>
        public AutomaticConfigurationModel()
        {
            _catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            _createEvent = new EventEnabler(new EventPattern(EventType.Action, "New", OnNewAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME));
            _loadEvent = new EventEnabler(new EventPattern(EventType.Action, "Load", OnLoadAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME));

            _saveEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Save", OnSaveAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME),
                new EventPattern(EventType.Action, "Save", OnSaveAutomaticConfiguration, Constants.ConfigurationBuilder_MODULE_NAME));

            _copyEvent = new EventEnabler(new EventPattern(EventType.Action, "Duplicate", OnCopyAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME));

            _updateEvent = new EventEnabler(new EventPattern(EventType.Action, "Update", OnUpdate, Constants.ControlUnitConfiguration_MODULE_NAME));

            ApplicationContext.EventManager.Subscribe(_createEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_copyEvent);
            ApplicationContext.EventManager.Subscribe(_updateEvent);
        }

        ~AutomaticConfigurationModel()
        {
            ApplicationContext.EventManager.Unsubscribe(_createEvent);
            ApplicationContext.EventManager.Unsubscribe(_loadEvent);
            ApplicationContext.EventManager.Unsubscribe(_saveEvent);
            ApplicationContext.EventManager.Unsubscribe(_copyEvent);
            ApplicationContext.EventManager.Unsubscribe(_updateEvent);
        }

        public override string DefaultFileName
        {
            get { return Constants.AutoConfiguration_DEFAULT_XML_FILE; }
        }

        private void OnNewAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            // New replaces Data before the notification, so listeners receive the fresh model
            // rather than the previous one.
            New();

			RaiseModelUpdatedEvent(Data);
        }

        private void OnLoadAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            var directoryEvent = theEvent.EventArgs as DirectoryEventArgs;
            // Events whose arguments are not DirectoryEventArgs are ignored, and no notification
            // is raised.
            if (directoryEvent == null)
                return;
            // Only the directory comes from the event; the file name inside it is always the same
            // constant.
            var fileEvent = new FileEventArgs(Path.Combine(directoryEvent.Directory.FullName, Constants.AutoConfiguration_XAC_FILE));
            // When the load fails, Data is replaced by a fresh model from New, so the handler goes
            // on with a usable configuration instead of stopping.
            if (!Load(fileEvent).IsOperationSuccessful)
            {
                New();
            }
            // A successful load can still yield a configuration with no areas. In that case a
            // "Local" area is created from the catalog, so this handler never announces a model
            // with an empty area list.
            if (!Data.Areas.Any())
            {
                // Create some default local area
                IAreaConfiguration local = CatalogManager.Instance.GetCatalog<PACCatalog>().CreateArea("Local", Data);
                Data.AddArea(local, true);
            }
            RaiseModelUpdatedEvent(Data);
        }

        private void OnSaveAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            var directoryEvent = theEvent.EventArgs as DirectoryEventArgs;
            if (directoryEvent == null)
                return;
            var fileEvent = new FileEventArgs(Path.Combine(directoryEvent.Directory.FullName, Constants.AutoConfiguration_XAC_FILE));
            Save(fileEvent);

            // The notification is raised under the auto configuration module name with Data
            // attached, so listeners on that module learn that a save took place.
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "Save", new ModelEventArgs(Data), Constants.AutoConfiguration_MODULE_NAME));
        }

        private void OnCopyAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            var eventArgs = theEvent.EventArgs as ModelEventArgs;
            // Callers must send ModelEventArgs; the assertion checks this only in debug builds.
            Debug.Assert(eventArgs != null);
            // The duplicate is only announced in a ModelUpdated notification. Data is left
            // unchanged, so the copy is not the model this instance manages.
            var newConfiguration = Copy(eventArgs.GetDataModel<IControlUnitConfiguration>());
            ApplicationContext.EventManager.Raise(
                new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(newConfiguration), Constants.AutoConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Every update notification from this class uses the name "ModelUpdated" and the auto
        /// configuration module, so listeners can filter on those two values.
        /// </summary>
        private void RaiseModelUpdatedEvent(IControlUnitConfiguration model)
        {
            ApplicationContext.EventManager.Raise(
                new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(model), Constants.AutoConfiguration_MODULE_NAME));
        }

        private void OnUpdate(IEvent theEvent, IEventContextEventArgs context)
        {
            Debug.Assert(theEvent != null);
            var eventArgs = theEvent.EventArgs as ModelEventArgs;
            // Without ModelEventArgs, the current Data is announced again unchanged.
            if (eventArgs == null)
            {
                RaiseModelUpdatedEvent(Data);
                return;
            }
            var model = eventArgs.Data;
            // A model that is not an IControlUnit is ignored, and no notification is raised.
            if (!(model is IControlUnit))
                return;
            var controlUnit = model as IControlUnit;
            var configuration = controlUnit.AutomaticConfiguration as ControlUnitConfigurationModel;
            // Data becomes the unit's own automatic configuration object, so later edits through
            // this model act on that unit's configuration.
            Data = configuration;
            RaiseModelUpdatedEvent(Data);
        }

        private void OnValidate(IEvent theEvent, IEventContextEventArgs context)
        {
            Debug.Assert(theEvent != null);
            var eventArgs = theEvent.EventArgs as ModelEventArgs;
            IControlUnitConfiguration model;
            if (eventArgs == null)
                model = Data;
            else
                model = (IControlUnitConfiguration) eventArgs.Data;

            // If local area does not allow creating remote areas, remove all remote areas
            var area = model.Areas.OfType<ILocalAreaConfiguration>().SingleOrDefault();
            if (area != null)
            {
                if(!area.CanCreateRemoteArea)
                {
                    var remoteAreas = model.Areas.OfType<IRemoteAreaConfiguration>().ToArray();
                    foreach (var remoteArea in remoteAreas)
                    {
                        model.RemoveArea(remoteArea);
                    }
                }
            }

            RaiseModelUpdatedEvent(model);
        }

        public override Interface.Application.IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            var result = base.Load(fileInfo);

            // The static serialization state is reset after every load, whether it succeeded or
            // not, before the result is returned.
            ControlUnitConfigurationModel.ResetSerializationState();

            return result;
        }

        public void New()
        {
            // The model is built with true here and with false in Copy. Filling must come after
            // this assignment, because GetLocalArea is read from the new Data.
            Data = new ControlUnitConfigurationModel(true);

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            catalog.FillAreaFromFullFieldAssociationList(Data.GetLocalArea(), Data);
        }

        public ControlUnitConfigurationModel Copy(IControlUnitConfiguration source)
        {
            // The source must not be null; the assertion checks this only in debug builds.
            Debug.Assert(source != null);

            ControlUnitConfigurationModel copy = new ControlUnitConfigurationModel(false);

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            foreach (var area in source.Areas)
            {
                // Each copied area keeps its source name, unlike DuplicateArea, which makes a new
                // unique name.
                IAreaConfiguration myArea = CopyConfigurationArea(area, area.AreaName);
                catalog.FillAreaFromFullFieldAssociationList(myArea, copy);
                // Field-change propagation is switched off while areas are being filled and added,
                // and is turned back on only after the constraint pass.
                myArea.PropagateFieldChanges = false;
                copy.AddArea(myArea, false);
            }

            // Second pass on areas to enforce constraints
            foreach (IAreaConfiguration myArea in copy.Areas)
            {
                // This runs only once every area has been added, so dependent fields are computed
                // against the complete set of areas in the copy.
                catalog.UpdateAreaDependentFields(myArea, copy, true);
            }

            // Enable propagations
            foreach (IAreaConfiguration myArea in copy.Areas)
            {
                myArea.PropagateFieldChanges = true;
            }
            // The CPU is copied from the source last, after all areas are in place.
            copy.CPU = source.CPU;

            return copy;
        }

        public IAreaConfiguration DuplicateArea(IAreaConfiguration area)
        {
            // The name is made unique against the areas in Data using the " - Copy {0}" pattern.
            // The returned area is not added to Data; the caller has to add it.
            string newName = PlantModel.GenerateUniqueAreaName(area, Data, " - Copy {0}");
            return CopyConfigurationArea(area, newName);
        }

        public IAreaConfiguration CopyConfigurationArea(IAreaConfiguration area, string newName)
        {
            // Duplicate makes the copy itself; only the name is overwritten afterwards.
            var newArea = area.Duplicate();
            newArea.AreaName = newName;

            return newArea;
        }

        protected override Interface.Application.IOperationResult InternalOpen(string fileName = null)
        {
            return base.InternalOpen(fileName);
        }
    }
}
