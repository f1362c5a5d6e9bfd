/*
 * Keeps the current control unit configuration in `Data` and updates it in response to
 * application-wide action events: create, load, save, duplicate and update. The constructor
 * registers one event enabler per action with the event manager. Each handler changes or reads
 * `Data`, then raises a notification, mostly "ModelUpdated" with the affected model under the
 * AutoConfiguration module name. Load and save build the file path from the directory carried in
 * `DirectoryEventArgs` plus a fixed file name. `Copy` rebuilds a configuration area by area
 * through the `PACCatalog`, and turns field-change propagation off until every area exists and its
 * dependent fields are updated.
 */
using System;
using System.IO;
using System.Linq;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.ViewModel
{
    public class AutomaticConfigurationModel : ModelBase<ControlUnitConfigurationModel>
    {
        #region Private member(s)

        /// <summary>
        /// Enablers are kept as fields so the same instances passed to Subscribe can be passed to
        /// Unsubscribe in the finalizer.
        /// </summary>
        private readonly EventEnabler _createEvent;
        private readonly EventEnabler _loadEvent;
        private readonly EventEnabler _saveEvent;
        private readonly EventEnabler _copyEvent;
        private readonly EventEnabler _updateEvent;
        private readonly EventEnabler _validateEvent;

        private PACCatalog _catalog;

        #endregion

        /// <summary>
        /// Major version number 2 reported to the ModelBase.
        /// </summary>
        public override int CurrentMajorVersion { get { return 2; } }

        public AutomaticConfigurationModel()
        {
            // The catalog is fetched once here, but the other methods ask CatalogManager for the
            // PACCatalog again on each call.
            _catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            _createEvent = new EventEnabler(
                new EventPattern(EventType.Action, "New", OnNewAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME));
            _loadEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Load", OnLoadAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME));
            // Two patterns share one handler, so a "Save" action from either the
            // ControlUnitConfiguration module or the ConfigurationBuilder module saves this model.
            _saveEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Save", OnSaveAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME),
                new EventPattern(EventType.Action, "Save", OnSaveAutomaticConfiguration, Constants.ConfigurationBuilder_MODULE_NAME));
            _copyEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Duplicate", OnCopyAutomaticConfiguration, Constants.ControlUnitConfiguration_MODULE_NAME));
            _updateEvent = new EventEnabler(new EventPattern(EventType.Action, "Update", OnUpdate, Constants.ControlUnitConfiguration_MODULE_NAME));

            // Handlers become live as soon as an instance is constructed.
            ApplicationContext.EventManager.Subscribe(_createEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_copyEvent);
            ApplicationContext.EventManager.Subscribe(_updateEvent);
        }

        /// <summary>
        /// Unsubscription runs only when the garbage collector finalizes the instance, so the
        /// handlers stay registered until then.
        /// </summary>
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

        /// <summary>
        /// Handles the  Create autoconfiguration request
        /// </summary>
        /// <param name="theEvent">The request as a event.</param>
        /// <param name="context">The request context.</param>
        void OnNewAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            // `Data` is replaced before the notification, so listeners receive the freshly built
            // model.
            New();
            RaiseModelUpdatedEvent(Data);
        }

        /// <summary>
        /// Handles the Load project request 
        /// </summary>
        /// <param name="theEvent">The request as a event.</param>
        /// <param name="context">The request context.</param>
        void OnLoadAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            // The `as` cast gives null for any other argument type, and the handler then returns
            // without touching `Data`.
            DirectoryEventArgs content = theEvent.EventArgs as DirectoryEventArgs;

            //Exit function not applicable (ex. Local migration ...)
            if (content == null)
            {
                return;
            }

            // Load reads from the same directory-plus-fixed-name path that the save handler writes
            // to.
            var fileEventArgs = new FileEventArgs(Path.Combine(content.Directory.FullName, Constants.AutoConfiguration_XAC_FILE));
            // When loading fails, a fresh model replaces whatever `Data` held, so the steps below
            // always have a model to work on.
            if (!Load(fileEventArgs).IsOperationSuccessful)
            {
                New();
            }

            // if new AC has no areas, create it a default local area
            if (!Data.Areas.Any())
            {
                // A loaded or new model with an empty area list gets one area named "Local" from
                // the catalog before it is published.
                IAreaConfiguration localArea = CatalogManager.Instance.GetCatalog<PACCatalog>().CreateArea("Local", Data);
                Data.AddArea(localArea, true);
            }

            // Listeners are notified in every path past the null check: successful load, fallback
            // to New, and added default area.
            RaiseModelUpdatedEvent(Data);
        }

        /// <summary>
        /// Handles the save project request
        /// </summary>
        /// <param name="theEvent">The request as a event.</param>
        /// <param name="context">he request context.</param>
        void OnSaveAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            DirectoryEventArgs content = theEvent.EventArgs as DirectoryEventArgs;

            //Exit function not applicable (ex. Local migration ...)
            if (content == null)
            {
                return;
            }

            // The path is built the same way as in the load handler, so a save followed by a load
            // on the same directory round-trips.
            var fileEventArgs = new FileEventArgs(Path.Combine(content.Directory.FullName, Constants.AutoConfiguration_XAC_FILE));
            // The result of Save is not inspected, so the "Save" notification below is raised
            // whatever the outcome.
            Save(fileEventArgs);
            ApplicationContext.EventManager.Raise(
                new Event(EventType.Notification,
                          "Save",
                          new ModelEventArgs(Data),
                          Constants.AutoConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Handles Copy automatic configuration request
        /// </summary>
        /// <param name="theEvent">The request as a event.</param>
        /// <param name="context">he request context.</param>
        private void OnCopyAutomaticConfiguration(IEvent theEvent, IEventContextEventArgs context)
        {
            ModelEventArgs content = theEvent.EventArgs as ModelEventArgs;

            // The copy is only published as "ModelUpdated"; `Data` itself is left as it was.
            ControlUnitConfigurationModel copy = Copy(content.GetDataModel<IControlUnitConfiguration>());
            ApplicationContext.EventManager.Raise(
               new Event(EventType.Notification,
                         "ModelUpdated",
                         new ModelEventArgs(copy),
                         Constants.AutoConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Shared by the handlers so that every update is announced with the same event type, name
        /// and module.
        /// </summary>
        void RaiseModelUpdatedEvent(IControlUnitConfiguration model)
        {
            ApplicationContext.EventManager.Raise(
                           new Event(EventType.Notification,
                                     "ModelUpdated",
                                     new ModelEventArgs(model),
                                     Constants.AutoConfiguration_MODULE_NAME));
        }

        void OnUpdate(IEvent theEvent, IEventContextEventArgs context)
        {
            ModelEventArgs content = theEvent.EventArgs as ModelEventArgs;

            // For layout changes, data is unchanged
            if (content == null)
            {
                // Null arguments mean a layout change: the unchanged `Data` is announced again.
                RaiseModelUpdatedEvent(Data);
                return;
            }

            // For plant config changes, use plant model view config
            IDataModel dataModel = content.Data;
            if (!(dataModel is IControlUnit))
            {
                // Models other than an IControlUnit are ignored and no notification is sent.
                return;
            }

            var controlUnit = dataModel as IControlUnit;
            var model = controlUnit.AutomaticConfiguration as ControlUnitConfigurationModel;
            // `Data` is taken from the control unit's AutomaticConfiguration, cast to the concrete
            // model type.
            Data = model;

            RaiseModelUpdatedEvent(Data);
        }

        /// <summary>
        /// Validates either the model carried in the event or, without arguments, `Data`, by
        /// dropping remote areas that the local area does not allow.
        /// </summary>
        void OnValidate(IEvent theEvent, IEventContextEventArgs context)
        {
            ModelEventArgs content = theEvent.EventArgs as ModelEventArgs;
            IControlUnitConfiguration model;
            if (content == null)
            {
                model = Data;
            }
            else
            {
                model = content.Data as IControlUnitConfiguration;
            }

            // SingleOrDefault returns null when there is no local area and throws when there is
            // more than one.
            ILocalAreaConfiguration localArea = model.Areas.OfType<ILocalAreaConfiguration>().SingleOrDefault();
            if (localArea != null && !localArea.CanCreateRemoteArea)
            {
                // The remote areas are copied into an array first, because removing them while
                // enumerating Areas directly would modify the collection being iterated.
                var remoteAreaList = model.Areas.OfType<IRemoteAreaConfiguration>().ToArray();
                foreach (IRemoteAreaConfiguration remoteArea in remoteAreaList)
                {
                    model.RemoveArea(remoteArea);
                }
            }

            RaiseModelUpdatedEvent(model);
        }

        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            IOperationResult result = base.Load(fileInfo);
            // Serialization state is reset after every load, whether or not it succeeded.
            ControlUnitConfigurationModel.ResetSerializationState();
            return result;
        }

        /// <summary>
        /// Creates a new control unit configuration model
        /// </summary>
        public void New()
        {
            // A new model is built with `true` and its local area is then filled from the
            // catalog's full field association list.
            Data = new ControlUnitConfigurationModel(true);
            var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            catalog.FillAreaFromFullFieldAssociationList(Data.GetLocalArea(), Data);
        }

        /// <summary>
        /// Creates a deep copy of a control unit configuration
        /// </summary>
        /// <param name="source">The control unit configuration to copy</param>
        public ControlUnitConfigurationModel Copy(IControlUnitConfiguration source)
        {
            // Areas are first copied, filled and added with propagation off, so a field change in
            // one area does not spread to areas that do not yet exist. For example, with two
            // source areas, both are added before any UpdateAreaDependentFields call runs.
            var copy = new ControlUnitConfigurationModel(false);
            var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            foreach (IAreaConfiguration sourceArea in source.Areas)
            {
                IAreaConfiguration copiedArea = CopyConfigurationArea(sourceArea, sourceArea.AreaName);
                catalog.FillAreaFromFullFieldAssociationList(copiedArea, copy);
                copiedArea.PropagateFieldChanges = false;
                copy.AddArea(copiedArea, false);
            }

            // Dependent fields are updated only once every area is in the copy, so each update
            // sees the complete area set.
            foreach (IAreaConfiguration area in copy.Areas)
            {
                catalog.UpdateAreaDependentFields(area, copy, true);
            }

            // Propagation is switched back on for each area only after all dependent fields are
            // settled.
            foreach (IAreaConfiguration area in copy.Areas)
            {
                area.PropagateFieldChanges = true;
            }            

            // The CPU is assigned after the areas, and the source's value is used as-is.
            copy.CPU = source.CPU;

            return copy;
        }

        /// <summary>
        /// Creates a valid copy of an area
        /// </summary>
        /// <param name="area">The area to copy</param>
        public IAreaConfiguration DuplicateArea(IAreaConfiguration area)
        {
            // The " - Copy {0}" pattern produces a name that is unique among the areas of `Data`.
            // The returned area is not added to `Data`; the caller must add it.
            string newName = PlantModel.GenerateUniqueAreaName(area, Data, " - Copy {0}");
            return CopyConfigurationArea(area, newName);
        }

        /// <summary>
        /// Creates a duplicate of an area with the given name
        /// </summary>
        public IAreaConfiguration CopyConfigurationArea(IAreaConfiguration area, string newName)
        {
            // The area's Duplicate provides the copy, and only its name is changed afterwards.
            IAreaConfiguration copy = area.Duplicate();
            copy.AreaName = newName;
            return copy;
        }

        /// <summary>
        /// Loads a file from the specified path
        /// </summary>
        /// <param name="fileName">The path from which to load the file</param>
        protected override IOperationResult InternalOpen(string fileName = null)
        {
            // Forwards to the base open without any extra steps.
            return base.InternalOpen(fileName);
        }
    }
}
