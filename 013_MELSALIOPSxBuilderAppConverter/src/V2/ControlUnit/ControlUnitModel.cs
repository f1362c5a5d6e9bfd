/*
 * Holds the working control unit data model and keeps it in step with the plant edition,
 * configuration builder, automatic configuration and control unit edition modules through the
 * application event manager. The constructor subscribes handlers for Load, Save, Update and
 * ValidateModel actions, which mostly reset state and re-raise the same action under the control
 * unit configuration module name. It also subscribes handlers for Save and ModelUpdated
 * notifications from the two sub-modules. Two flags record which sub-module has reported since the
 * last Update, Load or Save; once both have, a ModelUpdated notification carrying Data is raised
 * unless New or Copy has set the block flag. Load and Save convert LastGeneratedTopology from and
 * to the legacy generated file through the shared configuration builder, and Copy deep-copies a
 * source's legacy configuration before building the new unit with New.
 */
using System;
using System.IO;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using EventType = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event.EventType;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    /// <summary>
    /// This class manages the model of the plant.
    /// </summary>
    public class ControlUnitModel : ModelBase<IControlUnit>
    {
        #region Fields and constants, Constructor

        /// <summary>
        /// Prefix for any new control unit's name.
        /// </summary>        
        public const string DEFAULT_CONTROL_UNIT_NAME_PREFIX = "Control unit";

        /// <summary>
        /// Prefix for any duplicated control unit's name.
        /// </summary>        
        public const string DEFAULT_CONTROL_UNIT_COPY_NAME_PREFIX = "Copy of";

        /// <summary>
        /// Each enabler bundles the patterns for one event name and the module names it accepts.
        /// Every one is subscribed in the constructor, and nothing in this class unsubscribes them.
        /// </summary>
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _updateEvent;
        private EventEnabler _autoConfSavedEvent;
        private EventEnabler _controlUnitEditionSavedEvent;
        private EventEnabler _validateEvent;
        private EventEnabler _automaticConfigurationUpdatedEvent;
        private EventEnabler _controlUnitEditionUpdatedEvent;
        /// <summary>
        /// Set only around the New and Duplicate raises in New and Copy. While it is true, the two
        /// ModelUpdated handlers still store their data and set their flags but do not raise the
        /// combined ModelUpdated notification.
        /// </summary>
        private bool _blockRaiseEventToPlant;

        /// <summary>
        /// These two flags form a gate: each is set by its sub-module's Save or ModelUpdated
        /// notification and cleared by the Update, Load and Save actions. Example: after an Update
        /// both are false; an automatic configuration ModelUpdated sets the first but raises
        /// nothing; a later control unit edition ModelUpdated sets the second and raises the
        /// notification, and further updates keep raising until the next reset.
        /// </summary>
        private bool automaticConfigurationAlreadyUpdated = false;
        private bool controlUnitEditionAlreadyUpdated = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlUnitModel()
        {
            // Data starts as an empty data model so Save and the ModelUpdated handlers can read
            // and write its properties before any Update or New has run.
            Data = new ControlUnitDataModel();
            // Load and Save are accepted from both the plant edition and configuration builder
            // modules, with one pattern per source module routed to the same handler.
            _loadEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Action, "Load", OnLoadControlUnit, Constants.PlantEdition_MODULE_NAME),
                    new EventPattern(EventType.Action, "Load", OnLoadControlUnit, Constants.ConfigurationBuilder_MODULE_NAME)
			});
            _saveEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Action, "Save", OnSaveControlUnit, Constants.PlantEdition_MODULE_NAME),
                    new EventPattern(EventType.Action, "Save", OnSaveControlUnit, Constants.ConfigurationBuilder_MODULE_NAME)
			});
            // The two Save notifications carry no data used here; they only mark the matching
            // sub-module as up to date.
            _autoConfSavedEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Notification, "Save", OnAutomaticConfigurationSaved, Constants.AutoConfiguration_MODULE_NAME)
			});
            _controlUnitEditionSavedEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Notification, "Save", OnControlUnitEditionSaved, Constants.ControlUnitEdition_MODULE_NAME)
			});
            // Update is accepted from three sources, the control unit edition module among them,
            // and every one leads to the same handler.
            _updateEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Action, "Update", OnUpdate, Constants.PlantEdition_MODULE_NAME),
                    new EventPattern(EventType.Action, "Update", OnUpdate, Constants.ControlUnitEdition_MODULE_NAME),
					new EventPattern(EventType.Action, "Update", OnUpdate, Constants.ConfigurationBuilder_MODULE_NAME)
			});
            _validateEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Action, "ValidateModel", OnValidate, Constants.PlantEdition_MODULE_NAME)
			});
            // ModelUpdated notifications from the two sub-modules supply the data and set the
            // flags that decide when the combined notification is raised.
            _automaticConfigurationUpdatedEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Notification, "ModelUpdated", OnAutomaticConfigurationUpdate, Constants.AutoConfiguration_MODULE_NAME)
			});
            _controlUnitEditionUpdatedEvent = new EventEnabler(new[]
            {
                    new EventPattern(EventType.Notification, "ModelUpdated", OnControlUnitEditionUpdate, Constants.ControlUnitEdition_MODULE_NAME)
			});

            // The handlers are subscribed in the constructor, so no separate initialisation call
            // is needed before events can reach this model.
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_autoConfSavedEvent);
            ApplicationContext.EventManager.Subscribe(_controlUnitEditionSavedEvent);
            ApplicationContext.EventManager.Subscribe(_updateEvent);
            ApplicationContext.EventManager.Subscribe(_validateEvent);
            ApplicationContext.EventManager.Subscribe(_automaticConfigurationUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_controlUnitEditionUpdatedEvent);
        }

        /// <summary>
        /// Raise event to sub-modules when plant model is updated.
        /// </summary>
        private void RaiseControlUnitUpdatedEvent()
        {
            // Raised under the control unit configuration module name with a ModelEventArgs that
            // wraps the whole Data object, so receivers get the complete updated model.
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(Data), Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Action on event Validate.
        /// </summary>
        /// <param name="theEvent">theEvent</param>
        /// <param name="theEventContext">event context</param>
		private void OnValidate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // The incoming arguments are passed through unchanged; only the event type changes
            // from Action to Notification and the source becomes the control unit configuration
            // module.
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Notification,
                                                           "ValidateModel",
                                                           theEvent.EventArgs,
                                                           Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Action on event Update.
        /// </summary>
        /// <param name="theEvent">theEvent</param>
        /// <param name="theEventContext">event context</param>
		private void OnUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // The arguments are expected to be ModelEventArgs; the assert checks this only in
            // debug builds.
            var modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            Debug.Assert(modelEventArgs != null);

            // The incoming model replaces Data outright, so the AutomaticConfiguration,
            // OldConfiguration and LastGeneratedTopology of the previous object are no longer
            // reachable through Data.
            Data = modelEventArgs.GetDataModel<IControlUnit>();

            // Reset automatic configuration update flag
            automaticConfigurationAlreadyUpdated = false;
            // Both sub-modules must report again after an Update before the combined ModelUpdated
            // notification can be raised.
            controlUnitEditionAlreadyUpdated = false;

            // Events are linked to control unit model update
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Action,
                                                           "Update",
                                                           new ModelEventArgs(Data),
                                                           Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Action on event Load control unit.
        /// </summary>
        /// <param name="theEvent">theEvent</param>
        /// <param name="theEventContext">event context</param>
		private void OnLoadControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            #region Convert Event
            // Arguments of any other type make the handler return without resetting the flags or
            // forwarding the Load.
            var args = theEvent.EventArgs as DirectoryEventArgs;

            if (args == null)
            {
                return;
            }

            #endregion
            // Reset automatic configuration update flag
            automaticConfigurationAlreadyUpdated = false;
            // Load clears the gate as Update does, so both sub-modules must report again for the
            // loaded model.
            controlUnitEditionAlreadyUpdated = false;

            // The generated file is optional; without it LastGeneratedTopology is cleared, and the
            // Load action is still forwarded.
            string hashtableFileName = Path.Combine(args.Directory.FullName, Constants.GENERATED_XAF_FILE_NAME);

            // Convert legacy hashtable integration into new topology format
            if (File.Exists(hashtableFileName))
            {
                // Retrieve hash table
                var legacyHashTableModel = new ControlUnitOld.ConfigurationModel();
                // The legacy file is read into a legacy configuration model whose Conf is then
                // cast to ConfigurationV3 for the builder.
                legacyHashTableModel.Load(hashtableFileName);
                Data.LastGeneratedTopology = new ControlUnitDataModel();
                // The builder fills the freshly created topology object, with false as the last
                // argument as in Save; its return value is not used here.
                _confBuilder.MergeOldConfigurationWithNewControlUnitFormat((ControlUnitOld.ConfigurationV3)legacyHashTableModel.Conf, (ControlUnitDataModel)Data.LastGeneratedTopology,false);
            }
            else
            {
                // With no topology, a later Save skips writing the generated file.
                Data.LastGeneratedTopology = null;
            }

            // Events are linked to control unit model update
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Action,
                                                           "Load",
                                                           args,
                                                           Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Action on event Save control unit.
        /// </summary>
        /// <param name="theEvent">theEvent</param>
        /// <param name="theEventContext">event context</param>
		private void OnSaveControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            #region Convert Event
            // Non-directory arguments end the handler before anything is created, written or
            // forwarded.
            var args = theEvent.EventArgs as DirectoryEventArgs;

            if (args == null)
            {
                return;
            }

            #endregion
            // The target directory is created first so the generated file below can be written
            // into it.
            if (!args.Directory.Exists)
                args.Directory.Create();

            // Reset automatic configuration update flag
            automaticConfigurationAlreadyUpdated = false;
            // Save clears the gate as Load and Update do.
            controlUnitEditionAlreadyUpdated = false;

            // Save values into files

            #region Save generate Xaf file

            if (Data.LastGeneratedTopology != null)
            {
                // The file is written only when a topology exists; otherwise any file already in
                // the directory is left as it is.
                string hashtableFileName = Path.Combine(args.Directory.FullName, Constants.GENERATED_XAF_FILE_NAME);

                // An existing file is deleted before the new one is written.
                if (File.Exists(hashtableFileName))
                    File.Delete(hashtableFileName);

                // Build and save step 2 hash table Xaf file
                var hashModel = new ControlUnitOld.ConfigurationModel()
                {
                    Conf = _confBuilder.MergeOldConfigurationWithNewControlUnitFormat(new ControlUnitOld.ConfigurationV3() , (ControlUnitDataModel)Data.LastGeneratedTopology,false)
                };
                // The same builder call as in Load is used, but with an empty ConfigurationV3, and
                // its return value becomes the Conf that is saved to disk.
                hashModel.Save(hashtableFileName);
            }

            #endregion

            // Events are linked to control unit model update
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Action,
                                                           "Save",
                                                           args,
                                                           Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        /// <summary>
        /// Action on event Control unit edition saved.
        /// </summary>
        /// <param name="theEvent">the event data</param>
        /// <param name="theEventContext">event context</param>
		private void OnControlUnitEditionSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Sets the flag without storing data and without raising the combined notification,
            // even when the other flag is already set; only a later ModelUpdated from either
            // sub-module can raise it.
            controlUnitEditionAlreadyUpdated = true;
        }

        /// <summary>
        /// Action on event Automatic configuration saved.
        /// </summary>
        /// <param name="theEvent">the event data</param>
        /// <param name="theEventContext">event context</param>
		private void OnAutomaticConfigurationSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Marks the automatic configuration as reported, with no data stored and nothing
            // raised, just as the edition Save handler does.
            automaticConfigurationAlreadyUpdated = true;
        }

        /// <summary>
        /// Action on event Automatic configuration updated.
        /// </summary>
        /// <param name="theEvent">theEvent</param>
        /// <param name="eventContext">event context</param>
		private void OnAutomaticConfigurationUpdate(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            // The arguments are expected to be ModelEventArgs; the assert checks this only in
            // debug builds.
            var modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            Debug.Assert(modelEventArgs != null);

            // Only the automatic configuration part of Data is replaced; the rest of the model is
            // kept.
            Data.AutomaticConfiguration = modelEventArgs.GetDataModel<IControlUnitConfiguration>();

            automaticConfigurationAlreadyUpdated = true;

            // The first term is always true at this point, so the raise depends on the edition
            // flag and the block flag.
            if (automaticConfigurationAlreadyUpdated && controlUnitEditionAlreadyUpdated && (!_blockRaiseEventToPlant))
                RaiseControlUnitUpdatedEvent();
        }

        /// <summary>
        /// Action on event control unit edition updated.
        /// </summary>
        /// <param name="theEvent">theEvent</param>
        /// <param name="theEventContext">event context</param>
        private void OnControlUnitEditionUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            var modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            Debug.Assert(modelEventArgs != null);

            // The legacy configuration from the control unit edition module becomes
            // Data.OldConfiguration, the value Copy later reads from a source unit.
            Data.OldConfiguration = modelEventArgs.GetDataModel<Interface.Plant.Legacy.ILegacyConfiguration>();

            controlUnitEditionAlreadyUpdated = true;

            // The edition flag has just been set, so the raise waits only on the automatic
            // configuration flag and the block flag.
            if (automaticConfigurationAlreadyUpdated && controlUnitEditionAlreadyUpdated && (!_blockRaiseEventToPlant))
                RaiseControlUnitUpdatedEvent();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// A name is valid when it is neither null nor empty; whitespace-only names such as a
        /// single space pass.
        /// </summary>
        public bool CheckName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            else return true;
        }

        /// <summary>
        /// Changes only the Name of the given unit and raises no event; on an invalid name it logs
        /// an error and returns false, leaving the old name in place.
        /// </summary>
        public bool Rename(IControlUnit controlUnit, string newName)
        {
            Debug.Assert(newName != null);
            Debug.Assert(controlUnit != null);

            if (!CheckName(newName))
            {
                ApplicationContext.Logger.Error("'{0}' is not a valid control unit name.", true, controlUnit.Name, newName);
                return false;
            }

            // No uniqueness check against other control units is made here.
            controlUnit.Name = newName;
            return true;
        }

        /// <summary>
        /// Manage a new control unit.
        /// </summary>
        /// <param name="name">control unit name</param>
        /// <param name="automaticConfiguration">manage automatic configuration</param>
        /// <param name="generatedControlUnit">manage control unit edition</param>
        /// <returns>control unit</returns>
        public IControlUnit New(string name, IControlUnitConfiguration automaticConfiguration = null , ControlUnitOld.ConfigurationV3 generatedControlUnit = null)
        {
            CheckName(name);
            // The current Data is discarded and a fresh data model becomes the working unit; the
            // object returned at the end is this same instance.
            Data = new ControlUnitDataModel() { Name = name };

            // Ask to plant module to create the automatic configuration needed module
            // Only if the control unit is not built from file
            if (automaticConfiguration == null)
            {
                // With no automatic configuration supplied, the New action asks other modules to
                // create one. For ModelUpdated responses handled before Raise returns, the block
                // flag stops the combined notification while their data still lands in the fresh
                // Data.
                _blockRaiseEventToPlant = true;
                ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Action,
                                                           "New",
                                                           null,
                                                           Constants.ControlUnitConfiguration_MODULE_NAME));
                // The flag is cleared right after the raise so later updates can again raise the
                // combined notification.
                _blockRaiseEventToPlant = false;
            }

            // update control model if we have the informations

            if (automaticConfiguration != null)
                Data.AutomaticConfiguration = automaticConfiguration;

            // OldConfiguration is always overwritten, with null when no generated unit is passed.
            Data.OldConfiguration = generatedControlUnit;

            // Reset last generated topology
            Data.LastGeneratedTopology = null;

            // The returned instance is the working Data, which Copy then swaps back for the unit
            // that was active before.
            return Data;
        }

        /// <summary>
        /// Manage a new control unit.
        /// </summary>
        /// <param name="name">control unit name</param>
        /// <param name="source">source control unit</param>
        /// <returns>new control unit</returns>
        public IControlUnit Copy(string name, IControlUnit source)
        {
            // Copy builds a new unit from a source without leaving it as the working model: Data
            // is swapped to a fresh model for the duplication and restored at the end.
            Debug.Assert(source != null);
            
            CheckName(name);

            // Save last control unit
            var lastControlUnit = Data; // Working control unit = last control unit
            // The fresh model is in place before Duplicate is raised, so any
            // AutomaticConfiguration that ModelUpdated responses store goes to it rather than to
            // the previous unit.
            Data = new ControlUnitDataModel() { Name = name }; // Set working control unit

            _blockRaiseEventToPlant = true;
            // The source's automatic configuration is passed in ModelEventArgs for the receivers
            // to duplicate; as in New, the block flag keeps their responses from raising the
            // combined notification.
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Action,
                                                           "Duplicate",
                                                           new ModelEventArgs(source.AutomaticConfiguration),
                                                           Constants.ControlUnitConfiguration_MODULE_NAME));
            _blockRaiseEventToPlant = false;

            // Whatever automatic configuration the Duplicate handling left in Data is taken over;
            // if it is null, New below raises its own New action to create one.
            var automaticConfiguration = Data.AutomaticConfiguration;
            // The explicit cast accepts a ConfigurationV3 or null, and any other type throws
            // InvalidCastException. A null source leaves generatedControlUnit as an empty
            // ConfigurationV3, which New still stores.
            var sourceConfiguration = (ControlUnitOld.ConfigurationV3)source.OldConfiguration;
            var generatedControlUnit = new ControlUnitOld.ConfigurationV3();
            if (sourceConfiguration !=null)
            {                
                // Every bus, drop, rack, module, island and segment is rebuilt as a new object
                // with new lists, so changing the copy's structure does not change the source's.
                generatedControlUnit.Bus = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfBus>();
                generatedControlUnit.Type = sourceConfiguration.Type;
                generatedControlUnit.Version = sourceConfiguration.Version;
                generatedControlUnit.IsAccessoriesAlreadyEdited = sourceConfiguration.IsAccessoriesAlreadyEdited;
                generatedControlUnit.FileHash = sourceConfiguration.FileHash;
                // Each source bus yields one new bus whose drop and island lists start empty and
                // are filled below.
                foreach (var bus in sourceConfiguration.Bus)
                {
                    var confBus = new ControlUnitOld.Conf_Bus();
                    confBus.Island = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfIsland>();
                    confBus.Drop = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfDrop>();

                    confBus.Num = bus.Num;
                    confBus.Name = bus.Name;
                    confBus.Type = bus.Type;
                    confBus.HeadPos = bus.HeadPos;

                    // A null Drop list on the source bus gives an empty drop list in the copy.
                    if (bus.Drop != null)
                    {
                        foreach (var drop in bus.Drop)
                        {
                            var confDrop = new ControlUnitOld.Conf_Drop();
                            confDrop.Rack = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfRack>();
                            confDrop.AreaName = drop.AreaName;
                            confDrop.Num = drop.Num;
                            confDrop.Type = drop.Type;

                            foreach (var rack in drop.Rack)
                            {
                                var confrack = new ControlUnitOld.Conf_Rack();
                                confrack.Module = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfModule>();
                                confrack.Num = rack.Num;
                                confrack.Pos = rack.Pos;
                                confrack.Ref = rack.Ref;
                                confrack.Size = rack.Size;
                                confrack.Description = rack.Description;
                                confrack.Accessories =
                                    new System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory>();
                                // Accessory objects are added by reference, so only the list is
                                // new; the source and the copy share the same accessory instances.
                                foreach (var accessory in rack.Accessories)
                                {
                                    confrack.Accessories.Add(accessory);
                                }
                                foreach (var module in rack.Module)
                                {
                                    var confmodule = new ControlUnitOld.Conf_Module();

                                    confmodule.Pos = module.Pos;
                                    confmodule.Ref = module.Ref;
                                    confmodule.Size = module.Size;
                                    confmodule.Description = module.Description;

                                    confmodule.Accessories =
                                        new System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory>();
                                    // Module accessories are shared by reference in the same way
                                    // as rack accessories.
                                    foreach (var accessory in module.Accessories)
                                    {
                                        confmodule.Accessories.Add(accessory);
                                    }
                                    confrack.Module.Add(confmodule);
                                }

                                confDrop.Rack.Add(confrack);
                            }
                            confBus.Drop.Add(confDrop);
                        }
                    }

                    // Islands are rebuilt with their segments, and each segment with its STB
                    // modules and accessory list.
                    foreach (var island in bus.Island)
                    {
                        var confisland = new ControlUnitOld.Conf_Island();
                        confisland.Segment = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfSegment>();

                        confisland.AreaName = island.AreaName;
                        confisland.IslandKey = island.IslandKey;
                        confisland.Length = island.Length;
                        confisland.NbModulesConfigured = island.NbModulesConfigured;
                        foreach (var segment in island.Segment)
                        {
                            var confsegment = new ControlUnitOld.Conf_Segment();
                            confsegment.Module = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfSTBModule>();

                            confsegment.Index = segment.Index;
                            confsegment.Length = segment.Length;
                            confsegment.NbAuxPowerSupply = segment.NbAuxPowerSupply;
                            // The segment's accessory list is rebuilt in the copy and holds the
                            // source's segment-level accessories.
                            confsegment.Accessories =
                                new System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory>();
                            foreach (var accessory in segment.Accessories)
                            {
                                confsegment.Accessories.Add(accessory);
                            }
                            foreach (var module in segment.Module)
                            {
                                var confSTBModules = new ControlUnitOld.Conf_STB_Module();
                                confSTBModules.Description = module.Description;
                                confSTBModules.Pos = module.Pos;
                                confSTBModules.Ref = module.Ref;
                                confSTBModules.Accessories = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory>();
                                foreach (var accessory in module.Accessories)
                                {
                                    confSTBModules.Accessories.Add(accessory);
                                }
                                confsegment.Module.Add(confSTBModules);
                            }
                            confisland.Segment.Add(confsegment);
                        }
                        confBus.Island.Add(confisland);
                    }
                    generatedControlUnit.Bus.Add(confBus);
                }

                // network

                if (sourceConfiguration.NetworkBus != null &&
                    sourceConfiguration.NetworkBus.BusList != null)
                {
                    // The network section is copied only when both NetworkBus and its BusList are
                    // present; otherwise the copy keeps whatever NetworkBus a new ConfigurationV3
                    // starts with.
                    generatedControlUnit.NetworkBus = new ControlUnitOld.Conf_ListNetworkBus();
                    generatedControlUnit.NetworkBus.BusList =
                        new System.Collections.Generic.List<Interface.Plant.Legacy.IConfNetworkBus>();

                    foreach (var networkBus in sourceConfiguration.NetworkBus.BusList)
                    {
                        var confNetworkBus = new ControlUnitOld.Conf_NetworkBus();
                        confNetworkBus.EnumType = networkBus.EnumType;
                        confNetworkBus.Name = networkBus.Name;
                        confNetworkBus.Type = networkBus.Type;

                        if (networkBus.BusMaster != null)
                        {
                            // A gateway bus master is rebuilt as the gateway type carrying its
                            // BusName, and any other master becomes a plain bus master; the common
                            // fields below are copied for both kinds.
                            if (networkBus.BusMaster is Interface.Plant.Legacy.IConfNetworkGatewayBusMaster)
                            {
                                // Gateway manage
                                var confbusmaster = new ControlUnitOld.Conf_NetworkGatewayBusMaster();
                                confbusmaster.BusName =
                                    (networkBus.BusMaster as Interface.Plant.Legacy.IConfNetworkGatewayBusMaster).BusName;
                                confNetworkBus.BusMaster = confbusmaster;
                            }
                            else
                            {
                                confNetworkBus.BusMaster = new ControlUnitOld.Conf_NetworkBusMaster();
                            }

                            confNetworkBus.BusMaster.AreaName = networkBus.BusMaster.AreaName;
                            confNetworkBus.BusMaster.Bus = networkBus.BusMaster.Bus;
                            confNetworkBus.BusMaster.BusType = networkBus.BusMaster.BusType;
                            confNetworkBus.BusMaster.DisplayModuleName = networkBus.BusMaster.DisplayModuleName;
                            confNetworkBus.BusMaster.Drop = networkBus.BusMaster.Drop;
                            confNetworkBus.BusMaster.ModuleReference = networkBus.BusMaster.ModuleReference;
                            confNetworkBus.BusMaster.Pos = networkBus.BusMaster.Pos;
                            confNetworkBus.BusMaster.Rack = networkBus.BusMaster.Rack;
                        }

                        // Device packages are rebuilt one by one, copying only profile name and
                        // quantity; when the wrapper or its inner list is missing, DeviceList is
                        // not set here.
                        if (networkBus.DeviceList != null && networkBus.DeviceList.DeviceList != null)
                        {
                            confNetworkBus.DeviceList = new ControlUnitOld.Conf_PackageList();
                            confNetworkBus.DeviceList.DeviceList = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfPackage>();
                            foreach (var package in networkBus.DeviceList.DeviceList)
                            {
                                var confPackage = new ControlUnitOld.Conf_Package();
                                confPackage.ProfileName = package.ProfileName;
                                confPackage.Quantity = package.Quantity;
                                confNetworkBus.DeviceList.DeviceList.Add(confPackage);
                            }
                        }

                        // When present, the infrastructure profile is rebuilt as its own package
                        // object.
                        if (networkBus.InfraProfile != null)
                        {
                            confNetworkBus.InfraProfile = new ControlUnitOld.Conf_Package();
                            confNetworkBus.InfraProfile.ProfileName = networkBus.InfraProfile.ProfileName;
                            confNetworkBus.InfraProfile.Quantity = networkBus.InfraProfile.Quantity;
                        }
                        

                        generatedControlUnit.NetworkBus.BusList.Add(confNetworkBus);
                    }
                }
            }

            // Build control unit
            var duplicatedModel = New(name, automaticConfiguration,generatedControlUnit);

            // Restore last control unit
            Data = lastControlUnit;

            // New made the duplicate the working Data, so Data was set back to the unit active
            // before Copy; the returned duplicate is not the working model afterwards.
            return duplicatedModel;
        }

        #endregion

        #region Properties

        /// <summary>
        /// No default file name is given: the property returns an empty string, and Load and Save
        /// instead locate the generated file in the directory their arguments name.
        /// </summary>
        public override string DefaultFileName
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion
        /// <summary>
        /// The builder comes from its shared Instance and is held in a static field, so every
        /// ControlUnitModel uses the same builder for the Load and Save conversions.
        /// </summary>
        private static ConfigurationBuilder.ConfigurationBuilder _confBuilder = V2.ConfigurationBuilder.ConfigurationBuilder.Instance;
    }
}
