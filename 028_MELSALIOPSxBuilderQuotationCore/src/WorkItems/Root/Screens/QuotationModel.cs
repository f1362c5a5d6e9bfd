/*
 * Listens for model-updated notifications from the plant edition module, rebuilds the received
 * plant into an item hierarchy, and re-broadcasts it as an Update action for the quotation module.
 * The constructor subscribes, so the instance keeps reacting for as long as the event manager
 * holds that subscription.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;
using System;
using System.Timers;
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens
{
    public class QuotationModel:ModelView
    {
        #region fields
        private readonly MELSALIO.Common.Utilities.EventEnabler _plantUpdatedEvent;
        bool _ignoreUpdate;
        #endregion fields

        public QuotationModel()
        {
            _plantUpdatedEvent = new MELSALIO.Common.Utilities.EventEnabler(
                new MELSALIO.Common.Utilities.EventPattern(MELSALIO.Common.Interface.Event.EventType.Notification, "ModelUpdated", OnPlantUpdated, MELSALIO.PSxBuilder.Resources.Constants.PlantEdition_MODULE_NAME));

            Common.Utilities.ApplicationContext.EventManager.Subscribe(_plantUpdatedEvent);
        }
        void OnPlantUpdated(Common.Interface.Event.IEvent theEvent, Common.Interface.EventArgs.IEventContextEventArgs eventContext)
        {
            // When this flag is true the notification is dropped and no Update action is raised.
            if (_ignoreUpdate)
            {
                return;
            }
            // These are hard casts: event args that are not IModelEventArgs, or data that is not
            // an IPlant, throw InvalidCastException here.
            IModelEventArgs ModelEventArgs = (IModelEventArgs)theEvent.EventArgs;
            IPlant plant = (IPlant)ModelEventArgs.Data;
            Quotation.Core.WorkItems.Root.Screens.ItemHierarchyModel ItemHierarchyModel = new ItemHierarchyModel();
            IItem plantItem = ItemHierarchyModel.BuildHierarchy(plant);
            ModelEventArgs Args = new ModelEventArgs(plantItem);

            Common.Utilities.ApplicationContext.EventManager.Raise(
                new Common.Utilities.Event(Common.Interface.Event.EventType.Action, "Update", Args, Constants.Quotation_MODULE_NAME));
        }
    }
}
