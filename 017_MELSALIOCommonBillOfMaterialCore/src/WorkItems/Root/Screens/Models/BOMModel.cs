/*
 * Keeps the bill-of-material data in step with other modules through the application event
 * manager, whose handlers are all subscribed in the constructor. Loading replaces Data from the
 * XML file in a given directory, keeps the project information and plant already received, then
 * loads prices and setup and announces ModelUpdated. A quotation update rebuilds the item tree
 * from the incoming item. It first reattaches manual items and spare counts from the old tree and
 * applies the global discount. Saving writes the setup model and the XML file, then raises a Save
 * notification.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.ProductCatalog.PriceManagement;
using MELSALIO.Common.Resources;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Plant;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    public class BOMModel : ModelBase<BOMDataModel>
    {
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _updateEvent;
        private EventEnabler _projectInfoUpdatedEvent;
        private EventEnabler _projectInfoQueryFeedback;
        private EventEnabler _statsUpdatedEvent;

        private BillOfMaterialSetupModel _setupModel;

        public BOMModel()
        {
            Data = new BOMDataModel();

            _loadEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Load", OnLoad, Common.Resources.Constants.PSxBuilder_MODULE_NAME)
            );

            // Save is answered for the same action from two modules, so this enabler carries two
            // patterns with one handler.
            _saveEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Save", OnSave, Common.Resources.Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(EventType.Action, "Save", OnSave, Common.Resources.Constants.Converter_MODULE_NAME)
            );

            _updateEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Update", OnUpdateQuotationModel, Common.Resources.Constants.Quotation_MODULE_NAME)
            );

            _projectInfoUpdatedEvent = new EventEnabler(
                new EventPattern(EventType.Notification, "ModelUpdated", OnProjectInformationUpdated, Common.Resources.Constants.ProjectInformation_MODULE_NAME)
            );

            // A query feedback is handled exactly like the ModelUpdated notification, so either
            // event refreshes Data.ProjectInformation.
            _projectInfoQueryFeedback = new EventEnabler(
                new EventPattern(EventType.Query, "QueryFeedback", OnProjectInformationUpdated, Common.Resources.Constants.ProjectInformation_MODULE_NAME)
            );

            _statsUpdatedEvent = new EventEnabler(
                new EventPattern(EventType.Notification, "ModelUpdated", OnPlantStatisticsUpdated, Common.Resources.BillOfMaterial.Constants.PlantEdition_MODULE_NAME)
            );

            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_updateEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoQueryFeedback);
            ApplicationContext.EventManager.Subscribe(_statsUpdatedEvent);

            _setupModel = new BillOfMaterialSetupModel();
        }

        /// <summary>
        /// A null payload keeps the current plant. The casts throw if the args are not
        /// IModelEventArgs or the data is not an IPlant.
        /// </summary>
        private void OnPlantStatisticsUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            IModelEventArgs eventArgs = (IModelEventArgs)theEvent.EventArgs;

            if (eventArgs.Data == null)
                return;

            Data.Plant = (IPlant)eventArgs.Data;
        }

        /// <summary>
        /// Broadcasts only the root item, not the whole data model, under the BillOfMaterial module
        /// name.
        /// </summary>
        private void ModelUpdated()
        {
            ModelEventArgs eventArgs = new ModelEventArgs(Data.RootItem);
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated", eventArgs, Common.Resources.BillOfMaterial.Constants.BillOfMaterial_MODULE_NAME));
        }

        /// <summary>
        /// Returns whatever Data.ProjectInformation holds after the CurrentModel query is raised.
        /// That value is set by OnProjectInformationUpdated when project information arrives.
        /// </summary>
        public IProjectInformation GetProjectInformation()
        {
            ApplicationContext.EventManager.Raise(new Event(EventType.Query, "CurrentModel", null, Common.Resources.BillOfMaterial.Constants.BillOfMaterial_MODULE_NAME));
            return Data.ProjectInformation;
        }

        /// <summary>
        /// Events without ModelEventArgs or without project information leave the current value
        /// untouched.
        /// </summary>
        private void OnProjectInformationUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            ModelEventArgs modelEvent = theEvent.EventArgs as ModelEventArgs;

            if (modelEvent == null)
            {
                return;
            }

            IProjectInformation info = modelEvent.GetDataModel<IProjectInformation>();

            if (info == null)
            {
                return;
            }

            Data.ProjectInformation = info;
        }

        private void OnLoad(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            DirectoryEventArgs fileEventArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (fileEventArgs == null)
                return;

            DirectoryInfo directory = fileEventArgs.Directory;
            if (directory == null)
                return;

            // These two values come from the event handlers rather than from this load. They are
            // read before Load replaces Data and put back afterwards.
            IProjectInformation projInfo = Data.ProjectInformation;
            IPlant plant = Data.Plant;

            if (Data != null)
                Data.Dispose();

            // Reads the fixed BOM file name inside the given directory, the same name OnSave
            // writes and DefaultFileName reports.
            Load(new FileEventArgs(Path.Combine(directory.FullName, Common.Resources.BillOfMaterial.Constants.XML_OUTPUT_FILE)));
            Data.ProjectInformation = projInfo;
            Data.Plant = plant;


            Data.LoadPrices(FILE_TYPE.PRICE_FILE);


            // A discount of zero or less means no rate came from the file, so the default discount
            // list is loaded.
            if(Data.GlobalDiscountRate <= 0)
            {
                PriceManager.Instance.LoadPricing(FILE_TYPE.DISCOUNT_FILE);
            }


            // If the setup cannot be loaded, the default data of a fresh setup model is used
            // instead.
            if (_setupModel.Load().IsOperationSuccessful == false)
                _setupModel.Data = new BillOfMaterialSetupModel().Data;

            ModelUpdated();
        }

        /// <summary>
        /// Manual items and spare counts are copied out of the current tree with ToList and
        /// ToDictionary. The copies survive ClearItems and are consumed as InsertPreviousUserData
        /// matches them to nodes of the new item.
        /// </summary>
        private void OnUpdateQuotationModel(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            IModelEventArgs eventArgs = (IModelEventArgs)theEvent.EventArgs;

            List<IAdditionnalItem> manualItems = Data.GetAdditionnalItems().ToList();
            Dictionary<string, int> spareCounts = Data.GetSpareCounts().ToDictionary(pair => pair.Key, pair => pair.Value);

            IItem item = (IItem)eventArgs.Data;
            // The quotation's items carry references only; the price list gives their list prices.
            Data.UpdatePrices(item);
            InsertPreviousUserData(item, manualItems, spareCounts, Data.GlobalDiscountRate);
            Data.ClearItems();
            Data.AddItem(item);
            ModelUpdated();
        }

        private void OnSave(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            DirectoryEventArgs fileEventArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (fileEventArgs == null)
                return;

            DirectoryInfo directory = fileEventArgs.Directory;
            if (directory == null)
                return;

            // The setup is saved even when Data is null. Only the BOM file and the Save
            // notification depend on Data.
            _setupModel.Save();

            if (Data != null)
            {
                Save(new FileEventArgs(Path.Combine(directory.FullName, Common.Resources.BillOfMaterial.Constants.XML_OUTPUT_FILE)));

                ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "Save", new ModelEventArgs(Data), Common.Resources.BillOfMaterial.Constants.BillOfMaterial_MODULE_NAME));
            }

        }

        /// <summary>
        /// Walks the new tree depth first. Manual items whose non-null Location equals a node's
        /// Location become that node's children and leave the shared list. Each is therefore
        /// attached at the first matching node only, and the recursion below then visits it as
        /// well.
        /// </summary>
        private void InsertPreviousUserData(IItem currentItem, IList<IAdditionnalItem> manualItems, IDictionary<string, int> spares, int globalDiscount)
        {
            var items = manualItems.Where(item => item.Location != null && item.Location == currentItem.Location);

            if (items.Any())
            {
                ((IParent<IItem>)currentItem).AddItems(items);

                // ToArray snapshots the lazy query first, so items are not removed from the list
                // while it is being enumerated.
                foreach (var item in items.ToArray())
                {
                    manualItems.Remove(item);
                }
            }

            if (!string.IsNullOrEmpty(currentItem.FullLocation) && !string.IsNullOrEmpty(currentItem.Reference))
            {
                // Example: FullLocation "A1" and Reference "R5" give the key "A1+R5". A matched
                // key is removed, so it is applied once.
                string key = currentItem.FullLocation + "+" + currentItem.Reference;
                int count = 0;

                if (spares.TryGetValue(key, out count))
                {
                    spares.Remove(key);
                }

                // A node with both values but no saved entry gets 0 spares. A node missing either
                // value keeps its spare count.
                currentItem.Spare = count;
            }

            //can be used to affect a global discount in many circumstances
            currentItem.DiscountRate = globalDiscount;

            foreach (var subItem in currentItem.Items)
            {
                InsertPreviousUserData(subItem, manualItems, spares, globalDiscount);
            }
        }



        public override int CurrentMajorVersion
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The same constant OnLoad and OnSave combine with the directory.
        /// </summary>
        public override string DefaultFileName
        {
            get
            {
                return Common.Resources.BillOfMaterial.Constants.XML_OUTPUT_FILE;
            }
        }

        /// <summary>
        /// OnLoad may replace this instance's Data but never the instance itself.
        /// </summary>
        public BillOfMaterialSetupModel SetupModel
        {
            get
            {
                return _setupModel;
            }
        }
    }
}
