/*
 * Keeps the bill of materials in step with other modules through the application event manager.
 * The constructor subscribes handlers for load, save and update actions, and for project and plant
 * notifications. Loading reads the BOM file from a directory and keeps the project information and
 * plant that arrived earlier through events. It then loads prices, discounts and the setup model,
 * and announces the new root item. An update replaces the item tree with an incoming root after
 * copying over manually added items, spare counts and the global discount rate. Saving writes the
 * setup and the BOM file, then raises a Save notification carrying the whole data model.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers;

namespace MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial
{
    public class BOMModel : ModelBase<BOMDataModel>
    {
        #region Constructeur
        /// <summary>
        /// Constructeur du modèle des devis
        /// </summary>
        public BOMModel()
        {
            // Data is assigned before any handler is subscribed, because every handler reads Data.
            Data = new BOMDataModel();

            _loadEvent = new EventEnabler(
                  new EventPattern(EventType.Action, "Load", OnLoad
                      , Constants.PSxBuilder_MODULE_NAME)
              );
            // The same Save action from two different modules is routed to OnSave.
            _saveEvent = new EventEnabler(
                  new EventPattern(EventType.Action, "Save", OnSave
                      , Constants.PSxBuilder_MODULE_NAME)
                    , new EventPattern(EventType.Action, "Save", OnSave
                      , Constants.Converter_MODULE_NAME)
            );

            _updateEvent = new EventEnabler(
                  new EventPattern(EventType.Action, "Update", OnUpdateQuotationModel
                      , Constants.Quotation_MODULE_NAME)
              );

            _projectInfoUpdatedEvent = new EventEnabler(
                new EventPattern(EventType.Notification, "ModelUpdated",
                    OnProjectInformationUpdated
                    , Constants.ProjectInformation_MODULE_NAME)
            );
            // Query feedback from the project information module goes to the same handler as its
            // ModelUpdated notification. A reply to the CurrentModel query raised in
            // GetProjectInformation therefore updates Data.ProjectInformation the same way.
            _projectInfoQueryFeedback = new EventEnabler(
                new EventPattern(EventType.Query, "QueryFeedback",
                    OnProjectInformationUpdated
                    , Constants.ProjectInformation_MODULE_NAME)
            );
            _statsUpdatedEvent = new EventEnabler(
                    new EventPattern(EventType.Notification, "ModelUpdated",
                        OnPlantStatisticsUpdated
                        , Constants.PlantEdition_MODULE_NAME)
                );

            // Each instance subscribes all six handlers as soon as it is constructed.
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_updateEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoQueryFeedback);
            ApplicationContext.EventManager.Subscribe(_statsUpdatedEvent);

            // OnLoad and OnSave both use the setup model; OnLoad falls back to default setup data
            // when loading it fails.
            _setupModel = new BillOfMaterialSetupModel();
        }

        private void OnPlantStatisticsUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);
            Debug.Assert(theEvent.EventArgs != null);
            Debug.Assert(theEvent.EventArgs is IModelEventArgs);

            var args = (IModelEventArgs)theEvent.EventArgs;
            Debug.Assert(args.Data is IPlant);
            // A null payload leaves the previously stored plant in place.
            if (args.Data == null) return;
            Data.Plant = (IPlant)args.Data;
        }
        #endregion

        #region Private Methods
        // Notifies other BC that the current model has been updated
        private void ModelUpdated()
        {
            // Listeners receive only the root item of the tree, not the whole data model.
            var args = new ModelEventArgs(Data.RootItem);
            ApplicationContext.EventManager.Raise(
                new Utilities.Event.Event(EventType.Notification, "ModelUpdated", args, Constants.BillOfMaterial_MODULE_NAME)
            );
        }
        // Retrieves the current project information
        public IProjectInformation GetProjectInformation()
        {
            // The returned value reflects the query's answer only if the feedback has been handled
            // by the time Raise returns. Otherwise the last value stored by
            // OnProjectInformationUpdated is returned.
            ApplicationContext.EventManager.Raise(
                new Utilities.Event.Event(EventType.Query, "CurrentModel", null, Constants.BillOfMaterial_MODULE_NAME)
            );
            return Data.ProjectInformation;
        }
        // Called when the Project Information BC has its current model updated
        private void OnProjectInformationUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            Debug.Assert(theEvent != null);
            var args = theEvent.EventArgs as ModelEventArgs;
            // Events without ModelEventArgs, or without project information in them, are ignored
            // and the previous value is kept.
            if (args == null) return;
            var projInfo = args.GetDataModel<IProjectInformation>();
            if (projInfo == null) return;
            Data.ProjectInformation = projInfo;
        }
        // Loads a quotation (eventually creates it)
        private void OnLoad(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            Debug.Assert(theEvent != null);
            var dirArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (dirArgs == null) return;

            DirectoryInfo directory = dirArgs.Directory;
            if(directory == null) return;

            // The project information and plant are received through events, not from the file.
            // They are kept here and reassigned after Load so they survive the dispose and reload.
            var previousInfo = Data.ProjectInformation;
            var previousPlant = Data.Plant;

            if (Data != null)
            {
                // Dispose old data
                Data.Dispose();
            }
            // Create data handler and load/create quotation
            Load(new FileEventArgs(Path.Combine(directory.FullName,Constants.BOM_XML_OUTPUT_FILE)));
            Data.ProjectInformation = previousInfo;
            Data.Plant = previousPlant;

            // Loads the prices in the machines.
            Data.LoadPricing(FILE_TYPE.PRICE_FILE);

            // The discount file is loaded only when the loaded data has no positive global rate.
            // For example, a rate of 0 triggers loading it through the PriceManager singleton,
            // while a rate of 5 skips it.
            if (Data.GlobalDiscountRate <= 0)
            {
                PriceManager.Instance.LoadPricing(FILE_TYPE.DISCOUNT_FILE);
            }

            if (!_setupModel.Load().IsOperationSuccessful)
            {
                // On failure the setup data is replaced by the defaults of a freshly constructed
                // setup model.
                _setupModel.Data = new BillOfMaterialSetupModel().Data;
            }

            // Listeners are notified only after the data, pricing and setup are all in place.
            ModelUpdated();
        }

        private void OnUpdateQuotationModel(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            Debug.Assert(theEvent != null);
            Debug.Assert(theEvent.EventArgs != null);
            Debug.Assert(theEvent.EventArgs is IModelEventArgs);

            var args = (IModelEventArgs)theEvent.EventArgs;
            Debug.Assert(args.Data is IItem);

            // User data is copied out before ClearItems erases it. These are independent copies
            // that InsertPreviousUserData consumes by removing each entry it places.
            var previousManualItems = Data.GetAdditionnalItems().ToList();
            var previousSpares = Data.GetSpareCounts().ToDictionary(pair => pair.Key, pair => pair.Value);

            var root = (IItem) args.Data;

            // The merge runs on the incoming tree before it is added, so AddItem receives a tree
            // that already carries the user data.
            InsertPreviousUserData(root, previousManualItems, previousSpares, Data.GlobalDiscountRate);

            // Erase current data
            Data.ClearItems();
            Data.AddItem(root, null);

            ModelUpdated();
        }

        // Saves the quotation
        private void OnSave(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            Debug.Assert(theEvent != null);
            var dirArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (dirArgs == null) return;

            DirectoryInfo directory = dirArgs.Directory;
            if (directory == null) return;

            // The setup model is saved even when there is no data model to save.
            _setupModel.Save();

            if (Data != null)
            {
                Save(new FileEventArgs(Path.Combine(directory.FullName,Constants.BOM_XML_OUTPUT_FILE)));

                // Unlike ModelUpdated, this notification carries the whole data model.
                ApplicationContext.EventManager.Raise(
                    new Utilities.Event.Event(EventType.Notification, "Save", new ModelEventArgs(Data), Constants.BillOfMaterial_MODULE_NAME)
                    );
            }
        }

        // Insert matching element in tree
        private void InsertPreviousUserData(IItem currentItem, IList<IAdditionnalItem> manualItems, IDictionary<string, int> spares, int globalDiscount)
        {
            // Manual items whose Location is null never match and stay in the list. The query is
            // lazy and is evaluated by Any, AddItems and ToArray.
            var toInsert =
                manualItems.Where(
                    item =>
                        item.Location != null &&
                        item.Location == currentItem.Location);

            if (toInsert.Any())
            {
                currentItem.AddItems(toInsert);
                // ToArray materialises the matches first, because removing from manualItems while
                // enumerating a query over it would fail. Each manual item is therefore placed at
                // most once: on the first node, in depth-first order, whose Location matches.
                foreach (var item in toInsert.ToArray()) manualItems.Remove(item);
            }

            // Nodes lacking a full location or a reference keep their current Spare value.
            if (!string.IsNullOrEmpty(currentItem.FullLocation) && !string.IsNullOrEmpty(currentItem.Reference))
            {
                // The key joins location and reference with a plus sign. For example, FullLocation
                // "A1" and Reference "R7" give "A1+R7".
                string key = currentItem.FullLocation + "+" + currentItem.Reference;
                var value = 0;
                // When the key is absent, TryGetValue leaves value at 0, so the node's Spare is
                // reset to 0. A found entry is removed so it is applied to only one node.
                if (spares.TryGetValue(key, out value)) spares.Remove(key);
                currentItem.Spare = value;
            }

            // The same global rate is written to every node, whatever discount the incoming tree
            // carried, and the recursion then walks all children.
            currentItem.DiscountRate = globalDiscount;
            foreach (var item in currentItem.Items) InsertPreviousUserData(item, manualItems, spares, globalDiscount);
        }
#endregion

        #region Private Variables
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _updateEvent;
        private EventEnabler _projectInfoUpdatedEvent;
        private EventEnabler _projectInfoQueryFeedback;
        private EventEnabler _statsUpdatedEvent;

        private BillOfMaterialSetupModel _setupModel;
#endregion

        #region Properties
        // Returns the current version of the bom xml
        public override int CurrentMajorVersion
        {
            // The major version of the BOM XML format that this model writes.
            get { return 3; }
        }

        public override string DefaultFileName
        {
            get { return Constants.BOM_XML_OUTPUT_FILE; }
        }

        // Gets the templates
        public BillOfMaterialSetupModel SetupModel
        {
            get { return _setupModel; }
        }
#endregion
    }
}
