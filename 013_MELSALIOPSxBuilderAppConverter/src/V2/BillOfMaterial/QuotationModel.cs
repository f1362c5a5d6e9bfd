/*
 * Keeps the quotation view in step with edits made elsewhere by listening for two "ModelUpdated"
 * notifications. A plant update from plant edition triggers a fresh ItemHierarchyModel build,
 * whose result is raised as an "Update" action for the quotation module. A bill-of-material update
 * re-raises the current plant and control unit to their own modules. _ignoreUpdate is set around
 * those re-raises so that OnPlantUpdated returns early if it runs during them.
 */
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial
{
    public class QuotationModel : ModelView
    {
		private EventEnabler _plantUpdatedEvent;
		private EventEnabler _billOfMaterialUpdatedEvent;
		/// <summary>
		/// True only while OnBillOfMaterialUpdated is raising its own events.
		/// </summary>
		private bool _ignoreUpdate = false;

		public QuotationModel()
		{

			_plantUpdatedEvent = new EventEnabler(new IEventPattern[] 
			{	new EventPattern(EventType.Notification, "ModelUpdated", OnPlantUpdated, Constants.PlantEdition_MODULE_NAME),
			});

			_billOfMaterialUpdatedEvent = new EventEnabler(new IEventPattern[]
			{	new EventPattern(EventType.Notification, "ModelUpdated", OnBillOfMaterialUpdated, Constants.BillOfMaterial_MODULE_NAME),
			});

			// Plant and bill of material updates are both subscribed in this constructor.
			ApplicationContext.EventManager.Subscribe(_plantUpdatedEvent);
			ApplicationContext.EventManager.Subscribe(_billOfMaterialUpdatedEvent);
		}


		private void OnPlantUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
		{
			if (_ignoreUpdate)
				return;

			// Debug.Assert is compiled out of release builds, where the casts below are the only
			// type check and throw on other data.
			Debug.Assert(theEvent != null);
			Debug.Assert(theEvent.EventArgs != null);
			Debug.Assert(theEvent.EventArgs is IModelEventArgs);
			IModelEventArgs eventArgs = (IModelEventArgs)theEvent.EventArgs;
			Debug.Assert(eventArgs.Data != null);
			Debug.Assert(eventArgs.Data is IPlant);
			IPlant plant = (IPlant)eventArgs.Data;

			// A new ItemHierarchyModel is created on each plant update, so no tree state is kept
			// between updates.
			ItemHierarchyModel itemHierarchyModel = new ItemHierarchyModel();
			var model = itemHierarchyModel.BuildHierarchy(plant);
			ModelEventArgs modelEventArgs = new ModelEventArgs(model);
			ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", modelEventArgs, Constants.Quotation_MODULE_NAME));
		}

		private void OnBillOfMaterialUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
		{
			// Suppresses a rebuild if OnPlantUpdated is called during the plant notification
			// raised below.
			_ignoreUpdate = true;

			// Null current plant or control unit skips that event, and neither case is an error.
			if (ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentPlant != null)
				ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentPlant), Constants.PlantEdition_MODULE_NAME));
			if (ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentControlUnit != null)
				ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", new ModelEventArgs(ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentControlUnit), Constants.ControlUnitConfiguration_MODULE_NAME));
			_ignoreUpdate = false;
		}
    }
}
