/*
 * Keeps one control unit's data model in step with the application's event bus. It listens for
 * Load, Save, Update and ValidateModel actions from the plant-edition and other modules and
 * re-raises each one under the control-unit-configuration module name, doing its own file work
 * first. On load it reads the generated XAF file, if present, into the last generated topology; on
 * save it writes that topology back out as the same file. Two flags record whether the
 * automatic-configuration and control-unit-edition modules have each saved or reported an update
 * since the last Load, Save or Update, and a combined ModelUpdated notification goes out only once
 * both are set. The New and Copy services replace the held data and raise New or Duplicate while a
 * blocking flag holds back that combined notification; Copy then restores the previous data.
 */
using System.IO;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    /// <summary>
    /// The held IControlUnit is read and written through the explicit
    /// IModel&lt;IControlUnit&gt;.Data property, so every access below casts this to that
    /// interface; handlers and services either replace that one object or change its parts.
    /// </summary>
    public class ControlUnitModel : ModelBase<IControlUnit>
    {
        /// <summary>
        /// Shared by all instances and used only to convert between the ConfigurationV3 layout and
        /// ControlUnitDataModel when the XAF file is read or written.
        /// </summary>
        private static ConfigurationBuilder _confBuilder = PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;

        // N.B. do not modify "Control unit" into a resourcefile loaded text
        // because this "Control unit" name must be the same in every locale
        public const string DEFAULT_CONTROL_UNIT_NAME_PREFIX = "Control unit";

        // N.B. do not modify "Copy of" into a resourcefile loaded text
        // because this "Copy of" name must be the same in every locale
        public const string DEFAULT_CONTROL_UNIT_COPY_NAME_PREFIX = "Copy of";

        #region private fields
        /// <summary>
        /// Set when the automatic-configuration module reports a save or a ModelUpdated; cleared by
        /// Load, Save and Update so each of those starts a new round of waiting for both modules.
        /// </summary>
        bool automaticConfigurationAlreadyUpdated;
        /// <summary>
        /// Same role as the flag above, for reports from the control-unit-edition module.
        /// </summary>
        bool controlUnitEditionAlreadyUpdated;
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _updateEvent;
        private EventEnabler _savedEvent;
        private EventEnabler _loadedEvent;
        private EventEnabler _autoConfSavedEvent;
        private EventEnabler _controlUnitEditionSavedEvent;
        private EventEnabler _validateEvent;
        private EventEnabler _automaticConfigurationUpdatedEvent;
        private EventEnabler _controlUnitEditionUpdatedEvent;
        /// <summary>
        /// True only for the span of the New or Duplicate raise inside New and Copy; while set,
        /// ModelUpdated notifications still store their data in Data but do not call
        /// RaiseControlUnitUpdatedEvent.
        /// </summary>
        private bool _blockRaiseEventToPlant;
        #endregion

        /// <summary>
        /// No default file name is used; loading and saving work from the directory carried by
        /// DirectoryEventArgs instead.
        /// </summary>
        public override string DefaultFileName
        {
            get 
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts with an empty ControlUnitDataModel and subscribes eight enablers on the shared
        /// EventManager; an enabler can hold several patterns, so one handler serves several source
        /// modules, as OnUpdate does for three.
        /// </summary>
        public ControlUnitModel()
        {
            (this as IModel<IControlUnit>).Data = new ControlUnitDataModel();
            _loadEvent = new EventEnabler(new EventPattern(EventType.Action, "Load", OnLoadControlUnit, MELSALIO.PSxBuilder.Resources.Constants.PlantEdition_MODULE_NAME), new EventPattern(EventType.Action, "Load", OnLoadControlUnit, MELSALIO.PSxBuilder.Resources.Constants.ConfigurationBuilder_MODULE_NAME));
            _saveEvent = new EventEnabler(new EventPattern(EventType.Action, "Save", OnSaveControlUnit, MELSALIO.PSxBuilder.Resources.Constants.PlantEdition_MODULE_NAME), new EventPattern(EventType.Action, "Save", OnSaveControlUnit, MELSALIO.PSxBuilder.Resources.Constants.ConfigurationBuilder_MODULE_NAME));


            // These Save notifications from the automatic-configuration and control-unit-edition
            // modules only set the matching flag; their handlers raise nothing themselves.
            _autoConfSavedEvent = new EventEnabler(new EventPattern(EventType.Notification, "Save", OnAutomaticConfigurationSaved, MELSALIO.PSxBuilder.Resources.Constants.AutoConfiguration_MODULE_NAME));
            _controlUnitEditionSavedEvent = new EventEnabler(new EventPattern(EventType.Notification, "Save", OnControlUnitEditionSaved, MELSALIO.PSxBuilder.Resources.Constants.ControlUnitEdition_MODULE_NAME));


            _updateEvent = new EventEnabler(new EventPattern(EventType.Action, "Update", OnUpdate, MELSALIO.PSxBuilder.Resources.Constants.PlantEdition_MODULE_NAME), new EventPattern(EventType.Action, "Update", OnUpdate, MELSALIO.PSxBuilder.Resources.Constants.ControlUnitEdition_MODULE_NAME), new EventPattern(EventType.Action, "Update", OnUpdate, MELSALIO.PSxBuilder.Resources.Constants.ConfigurationBuilder_MODULE_NAME));
            _validateEvent = new EventEnabler(new EventPattern(EventType.Action, "ValidateModel", OnValidate, MELSALIO.PSxBuilder.Resources.Constants.PlantEdition_MODULE_NAME));
            

            // The ModelUpdated notifications from these two modules carry the pieces that the
            // handlers store into Data before checking both flags.
            _automaticConfigurationUpdatedEvent = new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated", OnAutomaticConfigurationUpdate, PSxBuilder.Resources.Constants.AutoConfiguration_MODULE_NAME));
            _controlUnitEditionUpdatedEvent = new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated", OnControlUnitEditionUpdate, PSxBuilder.Resources.Constants.ControlUnitEdition_MODULE_NAME));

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
        /// Method RaiseControlUnitUpdatedEvent : raise the event to indicate that the control unit has been updated.
        /// This event is raised when the automatic configuration and the control unit edition have been updated.
        /// </summary>
        private void RaiseControlUnitUpdatedEvent()
        { 
            // Sends the whole current data model, not only the part that changed, so listeners
            // receive the automatic configuration and the old configuration together.
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs((this as IModel<IControlUnit>).Data as IDataModel), Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
        }
        private void OnValidate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Turns the incoming action into a notification under this module's name, passing the
            // original event arguments on unchanged.
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ValidateModel", theEvent.EventArgs, Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
        }
        private void OnUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // The incoming data model replaces the held one outright; the flags are then cleared
            // so the combined ModelUpdated waits for fresh reports from both modules before it
            // fires again.
            ModelEventArgs args = theEvent.EventArgs as ModelEventArgs;
            (this as IModel<IControlUnit>).Data = args.GetDataModel<IControlUnit>();

            automaticConfigurationAlreadyUpdated = false;
            controlUnitEditionAlreadyUpdated = false;
          
            // The forwarded Update carries the newly held Data wrapped in a new ModelEventArgs.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", new ModelEventArgs((this as IModel<IControlUnit>).Data as IDataModel), Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        private void OnLoadControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Events whose arguments are not DirectoryEventArgs are dropped without being
            // forwarded.
            if (!(theEvent.EventArgs is DirectoryEventArgs))
            {
                return;
            }

            DirectoryEventArgs args = (DirectoryEventArgs)theEvent.EventArgs;

            // Clearing here means reports gathered before the load cannot combine with reports
            // that arrive after it.
            automaticConfigurationAlreadyUpdated = false;
            controlUnitEditionAlreadyUpdated = false;

            // Load legacy file
            string generatedXAFFile = Path.Combine(args.Directory.FullName, MELSALIO.PSxBuilder.Resources.Constants.GENERATED_XAF_FILE_NAME);
            // Only when the directory has a generated XAF file is the last generated topology
            // rebuilt; otherwise it keeps whatever value it had before the load.
            if (File.Exists(generatedXAFFile))
            {
                ConfigurationModel modelOldSchemaVersion = new ConfigurationModel();
                modelOldSchemaVersion.Load(generatedXAFFile);
                (this as IModel<IControlUnit>).Data.LastGeneratedTopology = new ControlUnitDataModel();
                // The loaded older-schema configuration is merged into a freshly created
                // ControlUnitDataModel, so in this branch the topology starts from an empty model
                // rather than adding to a previous one.
                _confBuilder.MergeOldConfigurationWithNewControlUnitFormat((ConfigurationV3)(object)modelOldSchemaVersion.Conf, (ControlUnitDataModel)(this as IModel<IControlUnit>).Data.LastGeneratedTopology);
            }
            
            // Forwarded after the merge, so the Load action goes on with the topology already in
            // place, using the same directory arguments.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load", args, Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
       }

        private void OnSaveControlUnit(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            if (!(theEvent.EventArgs is DirectoryEventArgs))
            {
                return;
            }

            DirectoryEventArgs args = (DirectoryEventArgs)theEvent.EventArgs;
            // The directory is created when missing so the XAF file below can be written into it.
            if (!args.Directory.Exists)
            {
                args.Directory.Create();
            }

            automaticConfigurationAlreadyUpdated = false;
            controlUnitEditionAlreadyUpdated = false;

            // For the moment, keep generating XAF file
            if ((this as IModel<IControlUnit>).Data.LastGeneratedTopology != null)
            {
                // When the topology is null this whole block is skipped, so nothing is deleted or
                // written and an earlier XAF file in the directory stays as it was.
                string generatedXAFFile = Path.Combine(args.Directory.FullName, MELSALIO.PSxBuilder.Resources.Constants.GENERATED_XAF_FILE_NAME);
                if (File.Exists(generatedXAFFile))
                {
                    File.Delete(generatedXAFFile);
                }
                
                // The topology is converted by merging it into an empty ConfigurationV3, the
                // reverse direction of the load path.
                ConfigurationModel modelOldSchemaVersion = new ConfigurationModel()
                {
                    Conf = _confBuilder.MergeOldConfigurationWithNewControlUnitFormat(new ConfigurationV3(), (ControlUnitDataModel)(this as IModel<IControlUnit>).Data.LastGeneratedTopology),
                };
                modelOldSchemaVersion.Save(generatedXAFFile);

            }
            // Save is forwarded whether or not an XAF file was written.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save", args, Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
        }

        private void OnControlUnitEditionSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Only the flag is set; the combined notification is not raised here, but the next
            // unblocked ModelUpdated from the automatic-configuration module will raise it.
            controlUnitEditionAlreadyUpdated = true;
        }

        private void OnAutomaticConfigurationSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Mirrors the edition handler: only the automatic-configuration flag is set and
            // nothing is raised.
            automaticConfigurationAlreadyUpdated = true;
        }

        /// <summary>
        /// This method is call when auto configuration is updated by the filter : 
        /// Event show model update.
        /// </summary>
        /// <param name="theEvent"></param>
        /// <param name="eventContext"></param>
        private void OnAutomaticConfigurationUpdate(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            // The automatic-configuration part of Data is overwritten with the reported model
            // before the flags are checked.
            ModelEventArgs args = theEvent.EventArgs as ModelEventArgs;
            (this as IModel<IControlUnit>).Data.AutomaticConfiguration = args.GetDataModel<IControlUnitConfiguration>();
            automaticConfigurationAlreadyUpdated = true;
            // Flags are not cleared after raising, so once both are set every later ModelUpdated
            // from either module raises again until Load, Save or Update resets them. Example:
            // after Update both are false; an automatic-configuration report gives (true, false)
            // and nothing is raised; a control-unit-edition report then gives (true, true) and the
            // notification goes out.
            if (automaticConfigurationAlreadyUpdated && controlUnitEditionAlreadyUpdated && !_blockRaiseEventToPlant)
            {
                RaiseControlUnitUpdatedEvent();
            }
        }
        private void OnControlUnitEditionUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            ModelEventArgs args = theEvent.EventArgs as ModelEventArgs;
            (this as IModel<IControlUnit>).Data.OldConfiguration = args.GetDataModel<ILegacyConfiguration>();
            controlUnitEditionAlreadyUpdated = true;
            // Same gate as the automatic-configuration handler, after storing the reported
            // configuration as OldConfiguration.
            if (automaticConfigurationAlreadyUpdated && controlUnitEditionAlreadyUpdated && !_blockRaiseEventToPlant)
            {
                RaiseControlUnitUpdatedEvent();
            }
        }


        #region Service methods
        public bool CheckName(string name)
        {
            // Only null and empty strings are rejected; whitespace-only names and names already in
            // use pass.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            return true;
        }

        public bool Rename(IControlUnit controlUnit, string newName)
        {
            if (!CheckName(newName))
            {
                // On an invalid name an error is logged, false is returned and the control unit
                // keeps its old name.
                ApplicationContext.Logger.Error("'{0}' is not a valid control unit name.", true, controlUnit.Name, newName);
                return false;
            }

            // The change is made on the object passed in, which need not be the held Data.
            controlUnit.Name = newName;
            return true;
        }

        public IControlUnit New(string name, IControlUnitConfiguration automaticConfiguration = null, ConfigurationV3 generatedControlUnit = null)
        {
            CheckName(name);
            (this as IModel<IControlUnit>).Data = new ControlUnitDataModel
                                                  {
                                                      Name = name
                                                  };

            // Without a given automatic configuration a New action with no arguments is raised;
            // the blocking flag is set only around that raise, so ModelUpdated reports handled
            // during it update Data without sending the combined notification.
            if (automaticConfiguration == null)
            {
                _blockRaiseEventToPlant = true;
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "New", null, Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
                _blockRaiseEventToPlant = false;
            }

            // A given automatic configuration is stored directly and no New action is raised.
            if (automaticConfiguration != null)
            {
                (this as IModel<IControlUnit>).Data.AutomaticConfiguration = automaticConfiguration;
            }

            (this as IModel<IControlUnit>).Data.OldConfiguration = generatedControlUnit;
            (this as IModel<IControlUnit>).Data.LastGeneratedTopology = null;

            // The returned object stays as the held Data; its OldConfiguration is
            // generatedControlUnit, null included, and its last generated topology is cleared.
            return (this as IModel<IControlUnit>).Data;
        }

        public IControlUnit Copy(string name, IControlUnit source)
        {
            // Builds a copy of source while using the held Data as a scratch model, then puts the
            // previous Data back, so the held reference is the same before and after Copy.
            CheckName(name);

            // prepare a backup in case source is from this plant
            IControlUnit backup = (this as IModel<IControlUnit>).Data;


            (this as IModel<IControlUnit>).Data = new ControlUnitDataModel
                                            {
                                                Name = name,
                                                Comment = source.Comment
                                            };

            // Workaround the Data property problem :
            // plantEdition will catch the raised events then it will alter
            // (this as IModel<IControlUnit>).Data. which is wrong because at this moment, (this as IModel<IControlUnit>).Data is partially filled
            _blockRaiseEventToPlant = true;
            // Listeners receive source's automatic configuration; if a ModelUpdated from the
            // automatic-configuration module is handled during this raise,
            // OnAutomaticConfigurationUpdate stores it on the scratch Data, and the block keeps
            // that from sending the combined notification.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Duplicate", new ModelEventArgs(source.AutomaticConfiguration), Resources.Constants.ControlUnitConfiguration_MODULE_NAME));
            _blockRaiseEventToPlant = false;


            // Whatever the scratch Data holds after the raise becomes the copy's automatic
            // configuration; if it is null, the New call below raises a New action as well.
            IControlUnitConfiguration automaticConfiguration = (this as IModel<IControlUnit>).Data.AutomaticConfiguration;
            // The old configuration is copied level by level: new bus, drop, rack, module, island,
            // segment and STB module objects with their scalar fields copied, while accessory
            // objects are added by reference and stay shared with source.
            ConfigurationV3 conf  = (ConfigurationV3)(object)source.OldConfiguration;
            ConfigurationV3 copy = new ConfigurationV3();
            // When source has no old configuration the copy is an empty ConfigurationV3 whose Bus
            // list is not set here.
            if (conf != null)
            {

                copy.Bus = new System.Collections.Generic.List<IConfBus>();
                copy.Type = conf.Type;
                copy.Version = conf.Version;
                copy.IsAccessoriesAlreadyEdited=conf.IsAccessoriesAlreadyEdited;
                copy.FileHash = conf.FileHash;

                foreach (IConfBus bus in conf.Bus)
                {
                    // One Conf_Bus is used through both the STB and the Mxx interfaces; both child
                    // lists start empty so the drop and island loops can append to them.
                    IConfBus pbus = new Conf_Bus();
                    (pbus as IConfBusSTB).Island = new System.Collections.Generic.List<IConfIsland>();
                    (pbus as IConfBusMxx).Drop = new System.Collections.Generic.List<IConfDrop>();

                    (pbus as IConfBusMxx).Num = (bus as IConfBusMxx).Num;
                    (pbus as IConfBusMxx).Name = (bus as IConfBusMxx).Name;
                    (pbus as IConfBusMxx).Type = (bus as IConfBusMxx).Type;
                    (pbus as IConfBusMxx).HeadPos = (bus as IConfBusMxx).HeadPos;


                    // Drops are skipped when the source bus has none; each copied drop, rack and
                    // module gets its own new list, so adding to the copy never changes source's
                    // lists.
                    if ((bus as IConfBusMxx).Drop != null)
                    {
                        foreach (IConfDrop drop in (bus as IConfBusMxx).Drop)
                        {
                            Conf_Drop pdrop = new Conf_Drop
                            {
                                Rack = new System.Collections.Generic.List<IConfRack>(),
                                AreaName = drop.AreaName,
                                Num = drop.Num,
                                Type = drop.Type,
                            };


                            foreach (IConfRack rack in drop.Rack)
                            {
                                Conf_Rack prack = new Conf_Rack
                                {
                                    Module = new System.Collections.Generic.List<IConfModule>(),
                                    Num = rack.Num,
                                    Pos = rack.Pos,
                                    Ref = rack.Ref,
                                    Size = rack.Size,
                                    Description = rack.Description,
                                    Accessories = new System.Collections.Generic.List<IConfAccessory>(),
                                };
                                foreach (IConfAccessory accessory in rack.Accessories)
                                {
                                    prack.Accessories.Add(accessory);
                                }
                                

                                foreach (IConfModule slot in ((IConfRackV3)rack).Module)
                                {                                   
                                    IConfModule pslot = new Conf_Module();
                                    pslot.Pos = slot.Pos;
                                    pslot.Ref = slot.Ref;
                                    pslot.Size = slot.Size;
                                    pslot.Description = slot.Description;
                                    pslot.Accessories = new System.Collections.Generic.List<IConfAccessory>();
                                    foreach (IConfAccessory accessory in slot.Accessories)
                                    {
                                        pslot.Accessories.Add(accessory);
                                    }

                                    prack.Module.Add(pslot);
                                }
                                pdrop.Rack.Add(prack);
                            }
                            (pbus as IConfBusMxx).Drop.Add(pdrop);
                        }
                    }


                    // Islands, segments and STB modules follow the same pattern: new objects,
                    // scalar fields copied, fresh lists and shared accessories.
                    foreach (IConfIsland island in (bus as IConfBusSTB).Island)
                    {
                        IConfIsland pisland = new Conf_Island();
                        pisland.Segment = new System.Collections.Generic.List<IConfSegment>();

                        pisland.AreaName = island.AreaName;
                        pisland.IslandKey = island.IslandKey;
                        pisland.Length = island.Length;
                        pisland.NbModulesConfigured = island.NbModulesConfigured;

                        foreach (IConfSegment segment in island.Segment)
                        {
                            IConfSegment psegment = new Conf_Segment();
                            psegment.Module = new System.Collections.Generic.List<IConfSTBModule>();

                            psegment.Index = segment.Index;
                            psegment.Length = segment.Length;
                            psegment.NbAuxPowerSupply = segment.NbAuxPowerSupply;
                            psegment.Accessories = new System.Collections.Generic.List<IConfAccessory>();
                            foreach (IConfAccessory accessory in segment.Accessories)
                            {
                                psegment.Accessories.Add(accessory);
                            }

                            foreach (IConfSTBModule module in segment.Module)
                            {
                                IConfSTBModule pmodule = new Conf_STB_Module();

                                pmodule.Description = module.Description;
                                pmodule.Pos = module.Pos;
                                pmodule.Ref = module.Ref;
                                pmodule.Accessories = new System.Collections.Generic.List<IConfAccessory>();
                                foreach (IConfAccessory accessory in module.Accessories)
                                {
                                    pmodule.Accessories.Add(accessory);
                                }

                                psegment.Module.Add(pmodule);
                            }

                            pisland.Segment.Add(psegment);
                        }

                        (pbus as IConfBusSTB).Island.Add(pisland);
                    }

                    copy.Bus.Add(pbus);
                }

                // The network bus section is copied only when both it and its bus list exist;
                // otherwise copy.NetworkBus stays unset.
                if (conf.NetworkBus != null && conf.NetworkBus.BusList != null)
                {
                    copy.NetworkBus = new Conf_ListNetworkBus
                    {
                        BusList = new System.Collections.Generic.List<IConfNetworkBus>(),
                    };

                    foreach (IConfNetworkBus networkBus in conf.NetworkBus.BusList)
                    {
                        Conf_NetworkBus networkBusCopy = new Conf_NetworkBus
                        {
                            EnumType = networkBus.EnumType,
                            Name = networkBus.Name,
                            Type = networkBus.Type,
                        };

                        
                        // The bus master keeps its kind: a gateway master becomes a new
                        // Conf_NetworkGatewayBusMaster carrying its BusName, any other becomes a
                        // plain Conf_NetworkBusMaster, and the common fields below are then copied
                        // onto either.
                        if (networkBus.BusMaster != null)
                        {
                            if (networkBus.BusMaster is IConfNetworkGatewayBusMaster)
                            {
                                Conf_NetworkGatewayBusMaster gatewayBusMaster = new Conf_NetworkGatewayBusMaster();
                                gatewayBusMaster.BusName = (networkBus.BusMaster as IConfNetworkGatewayBusMaster).BusName;
                                networkBusCopy.BusMaster = gatewayBusMaster;
                            }
                            else
                            {
                                networkBusCopy.BusMaster = new Conf_NetworkBusMaster();
                            }
                            
                            networkBusCopy.BusMaster.AreaName = networkBus.BusMaster.AreaName;
                            networkBusCopy.BusMaster.Bus = networkBus.BusMaster.Bus;
                            networkBusCopy.BusMaster.BusType = networkBus.BusMaster.BusType;
                            networkBusCopy.BusMaster.DisplayModuleName = networkBus.BusMaster.DisplayModuleName;
                            networkBusCopy.BusMaster.Drop = networkBus.BusMaster.Drop;
                            networkBusCopy.BusMaster.ModuleReference = networkBus.BusMaster.ModuleReference;
                            networkBusCopy.BusMaster.Pos = networkBus.BusMaster.Pos;
                            networkBusCopy.BusMaster.Rack = networkBus.BusMaster.Rack;
                        }

                        // Device packages are rebuilt from ProfileName and Quantity only, and only
                        // when both the device list and its inner list exist.
                        if (networkBus.DeviceList != null && networkBus.DeviceList.DeviceList != null)
                        {
                            networkBusCopy.DeviceList = new Conf_PackageList()
                            {
                                DeviceList = new System.Collections.Generic.List<IConfPackage>(),
                            };

                            foreach (IConfPackage package in networkBus.DeviceList.DeviceList)
                            {
                                Conf_Package packageCopy = new Conf_Package
                                {
                                    ProfileName = package.ProfileName,
                                    Quantity = package.Quantity,
                                };

                                networkBusCopy.DeviceList.DeviceList.Add(packageCopy);
                            }
                        }

                        if (networkBus.InfraProfile != null)
                        {
                            networkBusCopy.InfraProfile = new Conf_Package
                            {
                                ProfileName = networkBus.InfraProfile.ProfileName,
                                Quantity = networkBus.InfraProfile.Quantity,
                            };
                        }

                        copy.NetworkBus.BusList.Add(networkBusCopy);
                    }
                }

            }

            // New builds the result into the held Data with the copied configuration, which is why
            // the backup has to be restored afterwards.
            IControlUnit answer = New(name, automaticConfiguration, copy);
            
            // Comment is set again because New starts from a model holding only the name.
            answer.Comment = source.Comment;
            (this as IModel<IControlUnit>).Data = backup;
            // Data points back at the backup by now, so the returned unit is not the held model.
            return answer;
        }
        #endregion
    }
}
