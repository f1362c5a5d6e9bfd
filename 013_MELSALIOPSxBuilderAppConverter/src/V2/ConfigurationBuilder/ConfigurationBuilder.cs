/*
 * Builds and tracks legacy configuration data for the control unit selected in the loaded project.
 * A single lazily created instance subscribes to model-update notifications to remember the
 * current project, and loads from the catalog the modules that can act as bus masters. Selecting a
 * control unit clears and rebuilds a map from bus-master positions found in that unit's old
 * configuration to the network buses already configured for them, then raises an update event;
 * deselecting raises a validation event for the outgoing unit first. A separate merge path writes
 * the local, remote and distributed areas of a control unit model into a legacy configuration as
 * buses, drops, racks, islands and segments. That path shares a bus cache and a drop counter,
 * which it resets at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder
{
    /// <summary>
    /// This class builds a new pure configuration by assigning Product from a list to a slot of the conbfiguration
    /// </summary>
    public class ConfigurationBuilder
    {
        #region Private Consts +++
        /// <summary>
        /// Bus name used for distributed areas; GetBus gives it bus number 3.
        /// </summary>
        private const string DISTRIBUTED_BUS_NAME = "BusDistributed";

        private const string CATEGORY_AREA_NAME = "AreaName";

        private const string CATEGORY_NETWORK_INTERFACE = "NetworkInterface";

        private const string CATEGORY_POWERSUPPLY = "PowerSupply";

        public const string CATEGORY_SEGMENT_CABLE_LENGTH = "CableLength";

        private const string KIND_PDM_STANDARD = "Standard";

        private const string KIND_PDM_BASIC = "Basic";

        private const string BOS_REFERENCE = "STBXBE1300K";

        private const string EOS_REFERENCE = "STBXBE1100K";

        private const string NIM_INTERFACE_RESEAU = "NIM_INTERFACE_RESEAU";

        private const string KIT_AUX_POWER_SUPPLY = "KIT_AUX_POWER_SUPPLY";

        private const string KIT_EXTENSION_CANOPEN = "KIT_EXTENSION_CANOPEN";

        private const string POWER_SUPPLY_PDM = "POWER_SUPPLY_PDM";

        private const string BUS_TERMINATOR = "BUS_TERMINATOR";

        private const string KIT_EXTENSION_EOS = "KIT_EXTENSION_EOS";

        public const string CONFIGURATOR_STB = "CONFIGURATOR_STB";

        public const string BUS_TYPE_ETHERNET = "Ethernet";
        public const string BUS_TYPE_MODBUS = "Modbus";
        #endregion

        #region Private members



        /// <summary>
        /// Keys describe a bus-master position (area, bus, drop, rack, position, module reference,
        /// bus type). Values are the configured network bus linked to that master, or null when
        /// none exists yet. Duplicate keys are detected by comparing these fields, so the check
        /// does not rely on the key type's equality. The map is cleared each time a control unit is
        /// selected.
        /// </summary>
        private Dictionary<IConfNetworkBusMaster, IConfNetworkBus> _dictionaryBusMasterBus;

        /// <summary>
        /// Kept as fields so the subscriptions made in the constructor refer to these same objects.
        /// </summary>
        private EventEnabler _projectUpdatedEvent;
        private EventEnabler _projectSavedEvent;
        #endregion


        #region Singleton +++
        /// <summary>
        /// Created on first access to Instance; the lock object guards that creation.
        /// </summary>
        private static ConfigurationBuilder _instance = null;

        private static object _instanceLock = new object();
        #endregion

        private readonly List<string> LIST_OF_CONFIGURABLE_MODULE = new List<string>
        {
            "DIGITAL_INPUT",
            "DIGITAL_OUTPUT",
            "ANALOG_INPUT",
            "ANALOG_OUTPUT",
            "EXPERT_MODULE"
        };

        /// <summary>
        /// Stays null until Init runs. Init then replaces it with an empty list before touching the
        /// catalog, so a missing catalog or a failure leaves an empty list.
        /// </summary>
        private IEnumerable<IMXXModule> _BusMasterModuleListInCatalog = null;

        /// <summary>
        /// Next drop number handed out by GetDrop; ResetDropCount sets it back to 0.
        /// </summary>
        private int currentDropCount = 0;

        /// <summary>
        /// Bus cache used during a merge, so each bus name yields a single bus object per merge
        /// call.
        /// </summary>
        private List<IConfBus> ConfBusList = new List<IConfBus>();

        private List<IConfDrop> ConfDropList = new List<IConfDrop>();

        /// <summary>
        /// Set only by OnProjectUpdated; CurrentPlant reads the plant from it.
        /// </summary>
        private IProject _project = null;
        #region Constructor
        /// <summary>
        /// <see cref="ConfigurationBuilder"/> constructor
        /// </summary>
        private ConfigurationBuilder()
        {
            // Starts empty; SelectControlUnit fills it through the rebuild step.
            _dictionaryBusMasterBus = new Dictionary<IConfNetworkBusMaster, IConfNetworkBus>();

            // Routes "ModelUpdated" notifications to OnProjectUpdated, which captures the project.
            _projectUpdatedEvent = new EventEnabler(new IEventPattern[]
                {new EventPattern(EventType.Notification, "ModelUpdated", OnProjectUpdated, Constants.PSxBuilder_MODULE_NAME) });

            _projectSavedEvent = new EventEnabler(new IEventPattern[]
                {new EventPattern(EventType.Notification, "Save", OnProjectSaved, Constants.PSxBuilder_MODULE_NAME) });

            // Subscribing here means the instance receives notifications from its first access
            // onward. As a singleton, it subscribes only once.
            ApplicationContext.EventManager.Subscribe(_projectUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_projectSavedEvent);
        }
        /// <summary>
        /// <see cref="OnProjectSaved(IEvent, IEventContextEventArgs)"/> event listener
        /// </summary>
        /// <param name="theEvent">Type: <see cref="IEvent"/></param>
        /// <param name="theEventContext">Type: <see cref="IEventContextEventArgs"/></param>
        private void OnProjectSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {

        }
        /// <summary>
        /// <see cref="OnProjectUpdated(IEvent, IEventContextEventArgs)"/> event listener
        /// </summary>
        /// <param name="theEvent">Type: <see cref="IEvent"/></param>
        /// <param name="theEventContext">Type: <see cref="IEventContextEventArgs"/></param>
        private void OnProjectUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Events whose arguments are not ModelEventArgs, or carry no IProject, are ignored,
            // and the previous project is kept.
            System.Diagnostics.Debug.Assert(theEvent != null);
            var data = theEvent.EventArgs as ModelEventArgs;
            if (data == null)
                return;

            var project = data.GetDataModel<IProject>();
            if (project == null)
                return;
            // Replacing the project changes CurrentPlant. The current control-unit file info is
            // not touched here.
            this._project = project;

        }
        
        #endregion


        /// <summary>
        /// The constructor and Init both run inside the lock before the instance is published. A
        /// thread waiting on the lock therefore gets an initialised instance. Init's result is not
        /// checked, so a missing catalog still yields an instance, with an empty bus-master list.
        /// </summary>
        public static ConfigurationBuilder Instance
        {
            get 
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ConfigurationBuilder();
                        _instance.Init();
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Gets the current control unit.
        /// </summary>
        /// <value>
        /// The current control unit.<see cref="IControlUnit"/>
        /// </value>
        public IControlUnit CurrentControlUnit
        {
            get
            {
                // The unit is derived from the stored file info, so it is null whenever no
                // manifest matched at selection time.
                return CurrentControlUnitFileInfo != null ? CurrentControlUnitFileInfo.ControlUnit : null;
            }
            private set
            {
                // The setter looks up the manifest holding the given unit; null or a unit absent
                // from the plant leaves no current file info, so CurrentControlUnit then reads
                // back null. With no project loaded there is no current file info either.
                CurrentControlUnitFileInfo = CurrentPlant != null ? CurrentPlant.ControlUnitManifests.FirstOrDefault(c => c.ControlUnit == value) : null;
            }
        }

        /// <summary>
        /// Backing field for CurrentControlUnitFileInfo; written only through the
        /// CurrentControlUnit setter.
        /// </summary>
        private IControlUnitFileInfo _currentControlUnitFileInfo = null;
        
        /// <summary>
        /// Gets the current control unit.
        /// </summary>
        /// <value>
        /// The current control unit.<see cref="IControlUnit"/>
        /// </value>
        public IControlUnitFileInfo CurrentControlUnitFileInfo
        {
            get { return _currentControlUnitFileInfo; }
            private set { _currentControlUnitFileInfo = value; }
        }

        /// <summary>
        /// Gets the configuration model of the CU related to the current product.
        /// This configuration model is an instance of <see cref="ILegacyConfiguration"/> or <see cref="null"/> 
        /// if no CU is selected at this time.
        /// </summary>
        /// <value>
        /// The <see cref="ILegacyConfiguration"/> instance
        /// </value>
        public ILegacyConfiguration ControlUnitDataModel
        {
            get
            {
                // Any exception while reading the old configuration returns null, so callers treat
                // a failure the same as having no selection.
                try
                {
                    if (CurrentControlUnit != null)
                        return CurrentControlUnit.OldConfiguration;
                    return null;
                }
                catch
                { 
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the current automatic configuration.
        /// </summary>
        /// <value>
        /// The current automatic configuration.
        /// </value>
        public IControlUnitConfiguration CurrentAutomaticConfiguration
        {
            get
            {
                // As with ControlUnitDataModel, a failure while reading returns null rather than
                // propagating.
                try
                {
                    if (CurrentControlUnit != null)
                        return CurrentControlUnit.AutomaticConfiguration;
                    return null;
                }
                catch
                { 
                    return null;
                }
            }
        }


        /// <summary>
        /// Provide instance of the current <see cref="IPlant"/> from the currently opened and loaded <see cref="IProject"/> if any.
        /// </summary>
        public IPlant CurrentPlant
        {
            get
            {
                // Null while no project has been received through a model-update notification.
                return this._project != null ? this._project.Plant : null;
            }
        }


        /// <summary>
        /// Launch
        /// </summary>
        public bool Init(string filePath = null)
        {
            ///load the PacCatalog
            try
            {
                // Assigned before the catalog lookup so later lookups never see null after Init
                // has run.
                _BusMasterModuleListInCatalog = new List<IMXXModule>();
                // The as-cast yields null when the catalog is missing or is of another type; Init
                // then returns false.
                var PACCatalog = (CatalogManager.Instance.GetCatalog("PACCatalog")) as PACCatalog;
                if (PACCatalog == null)
                    return false;//stop

                ///extract the list of BusMaster module from the pac catalog
                var allModules = PACCatalog.ObjectList.Where(obj => obj is IMXXModule);

                // Keeps modules of the three communication-capable types whose IsModbus or
                // IsIOScanning property is "yes". For example, a CPU_MODULE with IsIOScanning "no"
                // and IsModbus "yes" is kept, while one with both set to "no" is dropped.
                _BusMasterModuleListInCatalog = allModules.Cast<IMXXModule>().Where(
                    mod => (mod.Type == "MODBUS_GATEWAY_COMMUNICATION_MODULE" && (mod.GetPropertyValue("IsModbus") == "yes" || mod.GetPropertyValue("IsIOScanning") == "yes"))
                    || (mod.Type == "ETHERNET_COMMUNICATION_MODULE" && (mod.GetPropertyValue("IsModbus") == "yes" || mod.GetPropertyValue("IsIOScanning") == "yes"))
                    || (mod.Type == "CPU_MODULE" && (mod.GetPropertyValue("IsModbus") == "yes" || mod.GetPropertyValue("IsIOScanning") == "yes"))
                            ).ToList();

                //We don't set the default CU

            }
            catch { }
            // Also returns true when an exception was swallowed above, leaving the list empty.
            return true;

        }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Should not block the complete system")]
        public async void ApplyModifications(bool deselectControlUnit = true)
        {
            // Deselection runs on a thread-pool task, and control returns to the caller at this
            // await, so it may complete after the call returns. With deselectControlUnit false,
            // nothing is done.
            await Task.Run(() =>
            {
                if (deselectControlUnit)
                    SelectControlUnit(null);
            });
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Should not block the complete system")]
        public async void CancelModifications()
        {
            // Unconditionally deselects on a thread-pool task, so the "ValidateModel" event fires
            // whenever a unit was selected.
            await Task.Run(() => { SelectControlUnit(null); });
        }
        
/// <summary>
        /// Selects the control unit.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        /// <param name="eventArgs">Configuration impact event args</param>
        public bool SelectControlUnit(IControlUnit controlUnit, IConfigurationImpactEventArgs eventArgs = null)
        {
            // Deselecting while a unit is selected raises "ValidateModel" for the outgoing unit
            // before the selection is cleared.
            if (controlUnit == null && CurrentControlUnit != null)
            {
                
                ApplicationContext.EventManager.Raise(new MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event.Event(EventType.Action, "ValidateModel", new ModelEventArgs(CurrentControlUnit),
                    Constants.PlantEdition_MODULE_NAME));

            }

            //Available through "CurrentAutomaticConfiguration" and "CurrentControlUnit" properties
            CurrentControlUnit = controlUnit;
            // On deselection the bus-master map is not cleared and no "Update" event is raised.
            if (controlUnit == null)
                return true;

            // Clears entries from the previous unit before the rebuild, so the map reflects only
            // the newly selected unit.
            ResetBusMasterModulesFromCurrentConfiguration();

            // Relies on the selection just made: the rebuild reads the unit's old configuration
            // through ControlUnitDataModel. A unit missing from the plant reads back null there,
            // so the rebuild returns without adding anything.
            UpdateBusMasterModulesFromCurrentControlUnitAndAssociateThemToBus();


            // Raised even when the unit was not found in the plant and nothing was rebuilt.
            ApplicationContext.EventManager.Raise(new MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event.Event(EventType.Action, "Update",
               new ModelEventArgs(controlUnit), Constants.PlantEdition_MODULE_NAME));

            // Always returns true, whatever the outcome of the lookup.
            return true;
        }
        #region ConfigurationBuilder

        /// <summary>
        /// Dec 2012 : Bakcward compatibility requirements
        /// </summary>
        private void ResetDropCount()
        {
            // Called at the start of a merge so drop numbering restarts at 0.
            currentDropCount = 0;
        }

        private IConfDrop GetDrop(string dropName)
        {
            // Post-increment: the first drop after a reset gets "0", the next "1". Numbering
            // continues across all buses within one merge.
            return new Conf_Drop { AreaName = dropName, Num = (currentDropCount++).ToString() };
        }

        /// <summary>
        /// Dec 2012 : Bakcward compatibility requirements
        /// </summary>
        private void ResetBusList()
        {
            this.ConfBusList.Clear();
        }

        /// <summary>
        /// Dec 2012 : Bakcward compatibility requirements
        /// </summary>
        /// <param name="busName"></param>
        /// <returns></returns>
        private IConfBus GetBus(string busName)
        {
            // Returns the bus cached under this name, so repeated areas of one kind share a bus.
            var bus = this.ConfBusList.FirstOrDefault(b => b.Name == busName);

            if (bus != null)
                return bus;

            var busNum = 0;
            // Both local bus names map to 0, the remote bus to 2 and the distributed bus to 3; any
            // other name also gets 0.
            switch (busName)
            {
                case "XBusMicro Basic":
                    busNum = 0;
                    break;
                case "XBusM580":
                    busNum = 0;
                    break;
                case "BusRIODIO":
                    busNum = 2;
                    break;
                case DISTRIBUTED_BUS_NAME:
                    busNum = 3;
                    break;
                default:
                    break;
            }
            bus = new Conf_Bus { Name = busName, Num = busNum.ToString() }; ;
            // Cached so later calls with the same name during this merge return this object.
            this.ConfBusList.Add(bus);
            return bus;
        }


        /// <summary>
        /// Writes one drop per entry of the area. Each rack is numbered by its index in the drop's
        /// rack list, and power supplies are listed ahead of slot modules.
        /// </summary>
        private void PopulateBusFromDropArea(IDropArea area, IConfBus bus)
        {
            foreach (var d in area.DropList)
            {
                var drop = GetDrop(d.AreaName);
                bus.Drop.Add(drop);

                foreach (var r in d.RackList)
                {
                    // IndexOf returns the first matching index, so a rack numbered here gets its
                    // position in the list.
                    var rack = new Conf_Rack { Num = d.RackList.IndexOf(r).ToString(), Description = r.Rack.ShortDescription, Ref = r.Rack.Reference };


                    // A rack counts as ruggedized when its package reference equals the rack's
                    // ruggedized reference, and that marks the whole drop.
                    if (r.Reference == r.Rack.RuggedizedReference)
                    {
                        rack.RuggedizedReference = r.Reference;
                        drop.UseRuggedizedHardware = true;
                    }
                    drop.Rack.Add(rack);

                    //Power Supply should go first
                    var psModule = r.ModulePackageList.FirstOrDefault(mp => mp.Module.Type == "POWER_SUPPLY_MODULE");

                    // Starts at minus the number of power-supply packages, so power supplies take
                    // negative positions. For example, two power supplies get "-2" and "-1".
                    var psDecalage = -r.ModulePackageList.Count(mp => mp.Module.Type == "POWER_SUPPLY_MODULE");//start slot index <0

                    if (psModule != null && psModule.Module != null)
                    {
                        for (int i = 0; i < r.ModulePackageList.Count(mp => mp.Module.Type == "POWER_SUPPLY_MODULE"); i++)
                        {
                            // Each entry is built from the first power-supply package found in the
                            // rack.
                            var module = new Conf_Module { Ref = psModule.Module.Reference, Description = psModule.Module.ShortDescription, Pos = psDecalage.ToString() };
                            if (psModule.Module.RuggedizedReference == psModule.Reference)
                                module.RuggedizedReference = psModule.Module.RuggedizedReference;
                            rack.Module.Add(module);
                            psDecalage++;
                        }
                    }

                    // Empty slots are skipped; a module's position is the slot's Position.
                    foreach (var s in r.SlotList)
                    {
                        var pack = s.AssociatedModule;
                        if (pack == null)
                            continue;

                        var module = new Conf_Module { Ref = pack.Reference.Split('.').FirstOrDefault(), Description = pack.Module.ShortDescription, Pos = s.Position.ToString() };

                        module.Ref = pack.Module.Reference;

                        // A ruggedized module also marks its drop as using ruggedized hardware.
                        if (pack.Reference == pack.Module.RuggedizedReference)
                        {
                            module.RuggedizedReference = pack.Reference;
                            drop.UseRuggedizedHardware = true;
                        }

                        // Accessories are only created when the package has at least one;
                        // otherwise the property is left as the module object set it.
                        if (pack.AssociatedAccessoryList != null && pack.AssociatedAccessoryList.Count != 0)
                        {
                            module.Accessories = new List<IConfAccessory>();
                            foreach (var acc in pack.AssociatedAccessoryList)
                                module.Accessories.Add(new Conf_Accessory { Ref = acc.Accessory.Reference, Quantity = acc.Quantity, Description = acc.Accessory.ShortDescription, Type = "Accessory" });
                        }

                        rack.Module.Add(module);

                        psDecalage += pack.Module.SlotNumber;
                    }
                }
                // Null products are skipped. Each product adds one entry per unit of Quantity: a
                // quantity of 3 adds three entries, and zero or a negative quantity adds none.
                foreach (var product in d.MiscProductList)
                {
                    if (product == null)
                        continue;

                    for (var i = 0; i < product.Quantity; i++)
                    {
                        drop.ProductList.Add(new Conf_Item_With_Accessory { Ref = product.Reference, Description = product.Object.ShortDescription });
                    }
                }
            }
        }

        /// <summary>
        /// Modifies the given legacy configuration in place and returns it. Buses come from the
        /// per-call cache, and drops are numbered from 0 for each call.
        /// </summary>
        public ILegacyConfiguration MergeOldConfigurationWithNewControlUnitFormat(ConfigurationV3 legacyConfiguration, ControlUnitDataModel controlUnit, bool doNotMergeLocalRemote = false)
        {
            ResetBusList();
            ResetDropCount();
            foreach (var area in controlUnit.PartialAreaListDataModel)
            {
                // When doNotMergeLocalRemote is true, only distributed areas are merged.
                if (area is ILocalArea && !doNotMergeLocalRemote)
                {
                    var local = (area as ILocalArea);
                    // Family "M340" maps to "XBusMicro Basic"; any other family maps to
                    // "XBusM580".
                    var newBus = GetBus(local.Cpu.Family == "M340" ? "XBusMicro Basic" : "XBusM580");
                    // Interface operands make != a reference comparison. The cached bus is
                    // therefore added only once, even when several areas resolve to it.
                    if (legacyConfiguration.Bus.All(b => b != newBus))
                        legacyConfiguration.Bus.Add(newBus);

                    PopulateBusFromDropArea(local, newBus);
                }

                if (area is IRemoteArea && !doNotMergeLocalRemote)
                {
                    var remote = (area as IRemoteArea);
                    // Every remote area shares the single "BusRIODIO" bus, with its drops numbered
                    // after those already created in this merge.
                    var newBus = GetBus("BusRIODIO");
                    if (legacyConfiguration.Bus.All(b => b != newBus))
                        legacyConfiguration.Bus.Add(newBus);

                    PopulateBusFromDropArea(remote, newBus);
                }

                if (area is IDistributedArea)
                {
                    var distributed = (area as IDistributedArea);
                    // The bus is added to the configuration only once, as for the local and remote
                    // buses.
                    var newBus = GetBus(DISTRIBUTED_BUS_NAME);

                    if (legacyConfiguration.Bus.All(b => b != newBus))
                        legacyConfiguration.Bus.Add(newBus);

                    foreach (var island in distributed.IslandList)
                    {
                        // Each island is keyed by the distributed area's Id and copies the
                        // island's configured-module count and length statistics.
                        var il = new Conf_Island { AreaName = island.AreaName, IslandKey = distributed.Id, NbModulesConfigured = island.Statistics.NbModulesConfigured, Length = island.Statistics.Length };
                        newBus.Island.Add(il);
                        foreach (var segment in island.SegmentList)
                        {
                            var segm = new Conf_Segment { Index = segment.Id };
                            il.Segment.Add(segm);
                            // Module positions restart at 0 in each segment and follow the package
                            // order.
                            var pos = 0;
                            foreach (var module in segment.ModulePackageList)
                            {
                                // Keeps only the part of the reference before the first '.', so
                                // "X.Y" becomes "X", and a reference without a dot is kept whole.
                                var mod = new Conf_STB_Module { Ref = module.Module.Reference.Split('.').FirstOrDefault(), Description = module.Module.ShortDescription, Pos = pos.ToString() };
                                if (module.AssociatedAccessoryList != null && module.AssociatedAccessoryList.Count != 0)
                                {
                                    mod.Accessories = new List<IConfAccessory>();
                                    foreach (var acc in module.AssociatedAccessoryList)
                                        mod.Accessories.Add(new Conf_Accessory { Ref = acc.Accessory.Reference, Quantity = acc.Quantity, Description = acc.Accessory.ShortDescription, Type = "Accessory" });
                                }
                                segm.Module.Add(mod);
                                pos++;
                            }
                        }
                    }
                }
            }
            return legacyConfiguration;
        }

        #region BusMasters and BusNetworks

        /// <summary>
        /// Returns null when there is no old configuration or network-bus section. A missing bus
        /// list is created and stored in that configuration, so callers receive a list they can
        /// change in place.
        /// </summary>
        public List<IConfNetworkBus> NetworkBusList
        {
            get
            {

                if (ControlUnitDataModel == null || ControlUnitDataModel.NetworkBus == null)
                    return null;

                if (ControlUnitDataModel.NetworkBus.BusList == null)
                    ControlUnitDataModel.NetworkBus.BusList = new List<IConfNetworkBus>();

                return ControlUnitDataModel.NetworkBus.BusList;

            }
        }

        /// <summary>
        /// Walks bus, drop, rack and module in the selected unit's old configuration, skipping null
        /// collections. For each catalog bus master, it adds one map entry per bus type the module
        /// supports.
        /// </summary>
        private void UpdateBusMasterModulesFromCurrentControlUnitAndAssociateThemToBus()
        {
            if (ControlUnitDataModel == null || ControlUnitDataModel.Bus == null || ControlUnitDataModel.Bus.Count == 0)
                return;

            foreach (Conf_Bus bus in ControlUnitDataModel.Bus)
            {
                if (bus.Drop == null)
                    continue;
                foreach (Conf_Drop drop in bus.Drop)
                {
                    if (drop.Rack == null)
                        continue;
                    foreach (Conf_Rack rack in drop.Rack)
                    {
                        if (rack.Module == null)
                            continue;
                        foreach (Conf_Module module in rack.Module)
                        {
                            IMXXModule busMasterModule = null;
                            List<BusTypeEnum> busTypeSubList;
                            // Null only when Init has not run; every module is then skipped.
                            if (_BusMasterModuleListInCatalog == null)
                                continue;

                            // A module is taken only when its reference is a catalog bus master
                            // and no existing key has the same position and reference. An empty
                            // drop in a key matches drop "0".
                            if (_BusMasterModuleListInCatalog.Any(mod => mod.Reference == module.Ref)
                                && !_dictionaryBusMasterBus.Keys.Any(k => k.ModuleReference == module.Ref && k.Bus == bus.Num
                                    && (string.IsNullOrEmpty(k.Drop) ? "0" == drop.Num : k.Drop == drop.Num) &&
                                    k.Rack == rack.Num && k.Pos == module.Pos
                                    && k.AreaName == drop.AreaName
                                ))
                            {
                                // An exception for one module moves on to the next. Entries
                                // already added for that module remain.
                                try
                                {
                                    busMasterModule = _BusMasterModuleListInCatalog.FirstOrDefault(mod => mod.Reference == module.Ref);

                                    busTypeSubList = new List<BusTypeEnum>();

                                    // The first bus type is Ethernet for Ethernet modules and for
                                    // CPUs with I/O scanning, and Modbus otherwise.
                                    busTypeSubList.Add((busMasterModule.Type == "ETHERNET_COMMUNICATION_MODULE"
                                        || (busMasterModule.Type == "CPU_MODULE" && busMasterModule.GetPropertyValue("IsIOScanning") == "yes")) ? BusTypeEnum.Ethernet : BusTypeEnum.Modbus);

                                    // A CPU with both flags gets two entries. IsIOScanning and
                                    // IsModbus both "yes" give [Ethernet, Modbus]; IsIOScanning
                                    // "no" with IsModbus "yes" gives [Modbus], since the Contains
                                    // check prevents a second Modbus.
                                    if (busMasterModule.Type == "CPU_MODULE" && busMasterModule.GetPropertyValue("IsModbus") == "yes" && !busTypeSubList.Contains(BusTypeEnum.Modbus))
                                        busTypeSubList.Add(BusTypeEnum.Modbus);

                                    foreach (BusTypeEnum busType in busTypeSubList)
                                    {
                                        // Looks for an already configured network bus whose master
                                        // matches this position, reference and bus type, with the
                                        // same empty-drop rule as above.
                                        if (NetworkBusList != null && NetworkBusList.Any(b =>
                                        b.BusMaster.AreaName == drop.AreaName && b.BusMaster.Bus == bus.Num
                                         && (string.IsNullOrEmpty(b.BusMaster.Drop) ? "0" == drop.Num : b.BusMaster.Drop == drop.Num) &&
                                        b.BusMaster.Rack == rack.Num && b.BusMaster.Pos == module.Pos
                                        && b.BusMaster.ModuleReference == module.Ref && b.BusMaster.BusType == busType))
                                        {
                                            var bus_configured_linked_with_busmaster = NetworkBusList.FirstOrDefault(b =>
                                           b.BusMaster.AreaName == drop.AreaName && b.BusMaster.Bus == bus.Num
                                            && (string.IsNullOrEmpty(b.BusMaster.Drop) ? "0" == drop.Num : b.BusMaster.Drop == drop.Num) &&
                                           b.BusMaster.Rack == rack.Num && b.BusMaster.Pos == module.Pos
                                           && b.BusMaster.ModuleReference == module.Ref && b.BusMaster.BusType == busType);

                                            // The key is the configured bus's own BusMaster
                                            // object, so the map points at objects stored in the
                                            // configuration. When no such bus exists, a new master
                                            // is keyed to null to mark a master with no bus yet.
                                            _dictionaryBusMasterBus[bus_configured_linked_with_busmaster.BusMaster] = bus_configured_linked_with_busmaster;
                                        }
                                        else
                                            _dictionaryBusMasterBus[new Conf_NetworkBusMaster(false)
                    {
                        AreaName = drop.AreaName,
                        Bus = bus.Num,
                        Drop = drop.Num,
                        Rack = rack.Num,
                        Pos = module.Pos,
                        ModuleReference = module.Ref,
                        BusType = busType
                    }] = null;
                                    }
                                }

                                catch { continue; }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Called before each rebuild so keys from a previously selected unit do not block or
        /// duplicate new entries.
        /// </summary>
        private void ResetBusMasterModulesFromCurrentConfiguration()
        {
            _dictionaryBusMasterBus.Clear();
        }
        #endregion

    }
}
