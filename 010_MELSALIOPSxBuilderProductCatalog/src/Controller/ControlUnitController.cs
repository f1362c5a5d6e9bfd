/*
 * Builds rack-based hardware configurations for local, remote and distributed areas in response to
 * matched text statements. Create handlers register area data models in
 * Scope.PartialAreaListDataModel, Using handlers make one area current, and Generate handlers
 * rebuild an area from its configuration. For local and remote areas, the module pool held by the
 * first drop is cut into rack-sized packages, and each rack then gets a power supply, possible
 * Ethernet-rack and performance-adaptor upgrades and extenders before the area is validated
 * against CPU or adaptor limits. Distributed areas are completed segment by segment with extension
 * kits, power supplies and cable accessories, then checked against island limits. State passes
 * through the inherited Context dictionary, which ResetGlobalContext resets to defaults before
 * each area and which the nested statements run by proceed can override; each Generate handler
 * folds its outcome into CONTEXT_GLOBAL_RESULT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Accessory;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    /// <summary>
    /// Statement handlers and the rack-filling algorithm they drive. Handlers that catch an
    /// exception still return true, so the outcome of a generation is read from
    /// CONTEXT_GLOBAL_RESULT rather than from the return value.
    /// </summary>
    public class ControlUnitController : GenerationControllerBase<IControlUnit>
    {
        /// <summary>
        /// Logger taken from the application context when the controller is constructed. The three
        /// Generate handlers write their error lines through it, while other methods fetch
        /// ApplicationContext.Logger again at the call site.
        /// </summary>
        ILogger log = ApplicationContext.Logger;

        /// <summary>
        /// Statement patterns bound through the Matches attributes below. The (\d+) group captures
        /// the area id that arrives as the int parameter of the matching handler, so "Generate
        /// RemoteArea 2" calls GenerateRemoteArea with id 2.
        /// </summary>
        public const string USING_LOCAL_AREA = "Using LocalArea";
        public const string USING_REMOTE_AREA_X = "Using RemoteArea (\\d+)";
        public const string USING_DISTRIBUTED_AREA_X = "Using DistributedArea (\\d+)";
        public const string GENERATE_LOCAL_AREA = "Generate LocalArea";
        public const string GENERATE_REMOTE_AREA_X = "Generate RemoteArea (\\d+)";
        public const string GENERATE_DISTRIBUTED_AREA_X = "Generate DistributedArea (\\d+)";
        /// <summary>
        /// Keys of the dictionary built by CalculatePowerConsumptionByVoltage. Modules supporting
        /// 115 or 220 VAC go under one of the two 110/220V keys according to their IsIsolated flag;
        /// all other modules go under the 24V key.
        /// </summary>
        const string VOLTAGE_24_OR_ANA = "24V";
        const string VOLTAGE_110_220_NON_ISOLATED = "@110/220V";
        const string VOLTAGE_110_220_ISOLATED = "110/220V isolated";

        /// <summary>
        /// Cursor state for the slot-by-slot helpers. CreateNewRack sets _currentRack,
        /// GetNextAvailableSlotFromRack scans it and records the position it returned in
        /// _currentSlot, and the module-pool helpers walk _currentModulePackageList through
        /// _currentModulePackage.
        /// </summary>
        private IRackPackage _currentRack;
        private List<IModulePackage> _currentModulePackageList;
        private IModulePackage _currentModulePackage;
        private int _currentSlot;

        /// <summary>
        /// Adds a local area with Id 0 to the shared area list, then passes it to proceed so nested
        /// statements can fill it, and returns proceed's result. GenerateLocalArea and Using
        /// LocalArea read position 0 of that list, so this must be the first area created. Any
        /// exception, including one thrown inside proceed, is swallowed and reported as true.
        /// </summary>
        [Matches("Create LocalArea")]
        public bool Create(Func<ILocalArea, bool> proceed)
        {
            try
            {
                LocalAreaDataModel localArea = new LocalAreaDataModel() { Id = 0 };
                Scope.PartialAreaListDataModel.Add(localArea);

                return proceed(localArea);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Same as the local variant but with the captured id. GenerateRemoteArea and Using
        /// RemoteArea fetch the area by list position, so the id only resolves to this area when it
        /// equals the number of areas created before it: a local area at position 0, then
        /// RemoteArea 1.
        /// </summary>
        [Matches("Create RemoteArea (\\d+)")]
        public bool Create(int id, Func<IRemoteArea, bool> proceed)
        {
            try
            {
                RemoteAreaDataModel remoteArea = new RemoteAreaDataModel() { Id = id };
                Scope.PartialAreaListDataModel.Add(remoteArea);

                return proceed(remoteArea);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Registers a distributed area under the captured id. As with remote areas, later lookups
        /// by position id only find it when the id matches its place in the shared list.
        /// </summary>
        [Matches("Create DistributedArea (\\d+)")]
        public bool Create(int id, Func<IDistributedArea, bool> proceed)
        {
            try
            {
                DistributedAreaDataModel distributed = new DistributedAreaDataModel() { Id = id };
                Scope.PartialAreaListDataModel.Add(distributed);

                return proceed(distributed);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Catalog resolved once per controller from the CatalogManager singleton and used for rack
        /// lookups and area meta-models. Several methods fetch the same catalog again through
        /// CatalogManager instead of using this field.
        /// </summary>
        private readonly PACCatalog _catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
        /// <summary>
        /// Restores per-area settings to their defaults: no spare slots, not ruggedized, no channel
        /// reserves, extended racks allowed, no duplication, and no external power supply (quantity
        /// 1 if one is set later). The Generate handlers call this before proceed, so values set by
        /// the nested statements during proceed take precedence over these defaults.
        /// </summary>
        private void ResetGlobalContext()
        {
            Context[CONTEXT_GLOBAL_EMPTY_SLOT_COUNT] = 0;
            Context[CONTEXT_IS_RUGGEDIZED] = false;
            Context[CONTEXT_DIGITAL_CHANNEL_RESERVE] = 0;
            Context[CONTEXT_ANALOGIC_CHANNEL_RESERVE] = 0;
            Context[CONTEXT_GLOBAL_EMPTY_SLOT_COUNT] = 0;
            Context[CONTEXT_NO_EXTENDED_RACK] = false;
            Context[CONTEXT_DUPLICATE_AREA_CONTENT] = false;

            Context[CONTEXT_EXTERNAL_POWER_SUPPLY] = null;
            Context[CONTEXT_EXTERNAL_POWER_SUPPLY_QUANTITY] = 1;
        }

        /// <summary>
        /// Appends the CPU chosen by GetCpu to the given rack's pool as a single unit. When the
        /// catalog object is flagged IsHotStandby, the hot-standby link reference stored in the
        /// context is attached as its accessory. Nothing is added when GetCpu returns null.
        /// </summary>
        private void AddCpu(IRackPackage rack)
        {
            IModulePackage cpu = GetCpu();

            if (cpu != null)
            {
                ModulePackageDataModel module = new ModulePackageDataModel()
                {
                    Reference = cpu.Reference,
                    Quantity = 1
                };

                if (cpu.Object != null && cpu.Object.GetPropertyValue<bool>("IsHotStandby"))
                {
                    string accessoryRef = Context.Get<string>(CONTEXT_HSBY_LINK_SELECTION);
                    AccessoryPackageDataModel accesory = new AccessoryPackageDataModel()
                    {
                        Reference = accessoryRef,
                        Quantity = 1
                    };

                    module.AssociatedAccessoryList.Add(accesory);
                }

                rack.AssociatedModulePool.ModulePackageList.Add(module);
            }
        }

        /// <summary>
        /// Lowers the quantity of the first pool entry whose reference matches and whose current
        /// quantity equals quantity. CreateRackModulePools keeps the drop-pool entry's quantity
        /// equal to its remaining quantityToInsert, so matching on quantity finds that entry.
        /// Example: an entry at 5, called with quantity 5 and removedQuantity 3, drops to 2, and
        /// the next call passes 2. If nothing matches, or any exception occurs, the pool is left
        /// unchanged.
        /// </summary>
        private void FindAndChangeModuleQuantity(List<IModulePackage> modulePackageList, string reference, int quantity, int removedQuantity)
        {
            try
            {
                var mod = modulePackageList.FirstOrDefault(mod1 => mod1.Quantity == quantity && mod1.Reference == reference);

                if (mod != null)
                {
                    mod.Quantity -= removedQuantity;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Orders the drop pool before rack filling. For remote areas, modules whose AllowedRack
        /// lacks "LocalExtended" move ahead of those that contain it. For local areas, modules
        /// lacking "RemoteExtended" move ahead, and pairs with a null module compare equal.
        /// List.Sort is not stable, so entries that compare equal may change their relative order.
        /// </summary>
        private void SortModulePoolRegardingTypeOfRackSupported(IDrop drop, bool isRemoteArea)
        {
            if (isRemoteArea)
            {
                drop.AssociatedModulePool.ModulePackageList.Sort((m1, m2) =>
                    ((IMXXModule)m1.Module).AllowedRack.Contains("LocalExtended")
                        ? (((IMXXModule)m2.Module).AllowedRack.Contains("LocalExtended") ? 0 : 1)
                        : (((IMXXModule)m2.Module).AllowedRack.Contains("LocalExtended") ? -1 : 0));
            }
            else
            {
                drop.AssociatedModulePool.ModulePackageList.Sort((m1, m2) =>
                {
                    IMXXModule mxxm1 = (IMXXModule)m1.Module;
                    IMXXModule mxxm2 = (IMXXModule)m2.Module;

                    if (mxxm1 == null || mxxm2 == null)
                        return 0;

                    if (!mxxm1.AllowedRack.Contains("RemoteExtended") && mxxm2.AllowedRack.Contains("RemoteExtended"))
                        return -1;

                    if (mxxm1.AllowedRack.Contains("RemoteExtended") && !mxxm2.AllowedRack.Contains("RemoteExtended"))
                        return 1;

                    return 0;
                });
            }
        }

        /// <summary>
        /// Returns a new single-unit package for the first cached adaptor that meets every
        /// requested flag; a false flag imposes no condition. Example: isRuggedized true with the
        /// other flags false picks the first adaptor that has a ruggedized reference, and the
        /// package uses that ruggedized reference. Returns null when no adaptor matches.
        /// </summary>
        private ModulePackageDataModel GetCraModule(bool isRuggedized = false, bool isPerformanceCra = false, bool requiresEthernetRack = false)
        {
            // The static list is loaded from the catalog on first use and shared by every
            // controller instance. If the catalog returns nothing, the list stays empty and the
            // query runs again on the next call.
            if (_craList.Count == 0)
            {
                PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                _craList = catalog.GetMXXModuleFromType("RIO_DROP_ADAPTOR_MODULE").ToList();
            }

            IMXXModule cra = _craList.FirstOrDefault(cra1 =>
                (isPerformanceCra ? cra1.IsPerformanceCra : true) &&
                (requiresEthernetRack ? cra1.RequiresEthernetRack : true) &&
                (isRuggedized ? !string.IsNullOrEmpty(cra1.RuggedizedReference) : true));

            ModulePackageDataModel craModule = null;

            if (cra != null)
            {
                craModule = new ModulePackageDataModel()
                {
                    Quantity = 1,
                    Reference = isRuggedized ? cra.RuggedizedReference : cra.Reference
                };
            }

            return craModule;
        }

        /// <summary>
        /// Caps how many units of a package the drop can still take, given its treatment unit (the
        /// CPU for local areas, the adaptor for remote areas). With no treatment unit, the full
        /// quantity is allowed. ASI and serial gateway modules are limited by per-unit module
        /// maxima, expert modules by expert channels, and other modules by free Ethernet slots and
        /// by digital or analogic channel maxima; each branch returns as soon as it applies.
        /// </summary>
        private int NumberOfModulesThatCanBeInludedInCurrentDrop(IModulePackage modulePackage, IMXXModule localTreatmentUnit,
            IDrop drop, int numberOfEthernetSlotsRemaining, bool isRemoteArea = false)
        {
            int count = modulePackage.Quantity;

            if (modulePackage == null || modulePackage.Module == null)
                return 0;

            if (localTreatmentUnit == null)
                return count;

            if (modulePackage.Module.Type == "ASI_COMMUNICATION_MODULE")
            {
                // Example: with MaxInRackASIModules 4, 3 modules already in the drop and 2
                // requested, 4 < 5, so 4 - 3 = 1 is allowed. With 4 already present, none are
                // allowed.
                int numberOfModules = Scope.GetNumberOfModulesForDrop(drop, "ASI_COMMUNICATION_MODULE");
                int maxNumberOfModules = localTreatmentUnit.GetPropertyValue<int>("MaxInRackASIModules");

                if (maxNumberOfModules < numberOfModules + count)
                {
                    if (maxNumberOfModules <= numberOfModules)
                        return 0;

                    return maxNumberOfModules - numberOfModules;
                }
                else
                {
                    return count;
                }
            }

            if (modulePackage.Module.Type == "MODBUS_GATEWAY_COMMUNICATION_MODULE")
            {
                // Same capping rule as the ASI branch, applied against MaxSerialModules.
                int numberOfModules = Scope.GetNumberOfModulesForDrop(drop, "MODBUS_GATEWAY_COMMUNICATION_MODULE");
                int maxNumberOfModules = localTreatmentUnit.GetPropertyValue<int>("MaxSerialModules");

                if (maxNumberOfModules < numberOfModules + count)
                {
                    if (maxNumberOfModules <= numberOfModules)
                        return 0;

                    return maxNumberOfModules - numberOfModules;
                }
                else
                {
                    return count;
                }
            }

            if (modulePackage.Module.GetPropertyValue<bool>("IsExpert"))
            {
                int expertChannels = Scope.GetCountExpertChannelsByDrop(drop);

                // A module reporting zero channels is refused here, which also keeps the division
                // below from failing.
                if (modulePackage.Module.ChannelNumber == 0)
                    return 0;

                int maxExpertChannel = localTreatmentUnit.GetPropertyValue<int>("MaxExpertChannels");
                // Channels are compared first, then converted back to modules. Example:
                // MaxExpertChannels 32, 8 channels used, an 8-channel module and 4 requested gives
                // 32 < 8 + 32, so (32 - 8) / 8 = 3 modules are allowed.
                int maxExpertModule = (maxExpertChannel - expertChannels) / modulePackage.Module.ChannelNumber;

                if (maxExpertChannel < expertChannels + count * modulePackage.Module.ChannelNumber)
                {
                    if (maxExpertChannel <= expertChannels)
                        return 0;

                    return maxExpertModule;
                }
                else
                {
                    return count;
                }
            }

            // Modules that need an Ethernet rack can only use the Ethernet-capable slots the
            // caller computed as remaining; 5 requested with 3 such slots gives 3. Module types
            // other than digital and analogic return at the next check.
            if (((IMXXModule)modulePackage.Module).RequiresEthernetRack)
            {
                count = (count > numberOfEthernetSlotsRemaining)
                        ? numberOfEthernetSlotsRemaining
                        : count;
            }

            if (modulePackage.Module.Type != "DIGITAL_MODULE" && modulePackage.Module.Type != "ANALOGIC_MODULE")
                return count;

            // if the lto is a cra leave the counts as is so it cuts of everything
            bool isCra = localTreatmentUnit.Type == "RIO_DROP_ADAPTOR_MODULE";

            if (modulePackage.Module.Type == "DIGITAL_MODULE")
            {
                // If the drop already exceeds the treatment unit's channel limit, nothing more is
                // allowed. For a CPU the failure is raised as an event; for an adaptor it stays
                // silent, because the caller may upgrade to a performance adaptor and ask again.
                IOperationResult result = Scope.IsNumberOfChannelsForDropTooHigh(localTreatmentUnit, drop, "DIGITAL_MODULE");

                if (!result.IsOperationSuccessful)
                {
                    if (!isCra)
                        result.Raise();

                    return 0;
                }
            }

            if (modulePackage.Module.Type == "ANALOGIC_MODULE")
            {
                IOperationResult result = Scope.IsNumberOfChannelsForDropTooHigh(localTreatmentUnit, drop, "ANALOGIC_MODULE");

                if (!result.IsOperationSuccessful)
                {
                    if (!isCra)
                        result.Raise();

                    return 0;
                }
            }

            int channels = 0;
            int maxChannels = 0;

            if (modulePackage.Module.Type == "DIGITAL_MODULE")
            {
                channels = Scope.GetNumberOfChannelsForDrop(drop, "DIGITAL_MODULE");
                maxChannels = localTreatmentUnit.GetPropertyValue<int>("MaxDigitalIO");
            }

            if (modulePackage.Module.Type == "ANALOGIC_MODULE")
            {
                channels = Scope.GetNumberOfChannelsForDrop(drop, "ANALOGIC_MODULE");
                maxChannels = localTreatmentUnit.GetPropertyValue<int>("MaxAnalogicIO");
            }

            // A digital or analogic module without a channel count cannot be sized against the
            // limits, so it is refused with a logged warning. This check also guards the division
            // below.
            if (modulePackage.Module.ChannelNumber == 0)
            {
                ApplicationContext.Logger.Warning(
                  String.Format("The following digital or analogic module {0} has no channel count initialized. Will not be used.",
                  modulePackage.Module.Reference), true);
                return 0;
            }

            // Remaining channel budget expressed in whole modules. Example: MaxDigitalIO 256, 200
            // channels used, 16-channel modules and 5 requested gives (256 - 200) / 16 = 3. So 3
            // are returned and, for a CPU, a warning reports 3 of 5.
            int maxModule = ((maxChannels - channels) / modulePackage.Module.ChannelNumber);

            // in case we have more modules than allowed only part of them is returned
            int returnValue = (maxModule < count) ? maxModule : count;

            if (returnValue < count && !isCra)
            {
                ILogger log = ApplicationContext.Logger;
                log.Warning(string.Format("The following module {0} could be only partially created because IO count supported by CPU or CRA has reached maximum limits {1}. Only {2} out of {3} modules were generated.", modulePackage.Module.Reference, maxChannels, returnValue, count), true);
            }

            return returnValue;
        }

        /// <summary>
        /// Replaces _currentModulePackageList with one quantity-1 package per unit, so a package of
        /// quantity 3 becomes three entries with the same reference. A null input leaves the list
        /// empty rather than null, so the other pool helpers can still iterate it.
        /// </summary>
        private void CreateModulePoolWithModulePackageQuantityOfOne(List<IModulePackage> modulePackageList)
        {
            _currentModulePackageList = new List<IModulePackage>();

            if (modulePackageList == null)
                return;

            foreach (IModulePackage modulePackage in modulePackageList)
            {
                for (int i = 0; i < modulePackage.Quantity; i++)
                {
                    _currentModulePackageList.Add(new ModulePackageDataModel()
                    {
                        Reference = modulePackage.Reference,
                        Quantity = 1
                    });
                }
            }
        }

        /// <summary>
        /// With no current package, this returns the first pool entry. Otherwise it returns the
        /// first entry whose index is below the current one's: that is the list head when the
        /// current entry is past index 0, and null when it is at index 0 or no longer in the list.
        /// The result becomes the new current package.
        /// </summary>
        private IModulePackage GetNextModuleFromModulePool()
        {
            var modulePackage = _currentModulePackageList.FirstOrDefault(mp => _currentModulePackage != null && _currentModulePackageList.IndexOf(_currentModulePackage) > _currentModulePackageList.IndexOf(mp) || _currentModulePackage == null);

            _currentModulePackage = modulePackage == null ? null : modulePackage;

            return _currentModulePackage;
        }

        /// <summary>
        /// True while any package in the single-unit pool still has a non-zero quantity.
        /// </summary>
        private bool AnyModuleCanBeExtracted()
        {
            return _currentModulePackageList.Any(mp => mp.Quantity != 0);
        }

        /// <summary>
        /// Removes the given package from the single-unit pool. Returns false for null and true for
        /// anything else.
        /// </summary>
        private bool ExtractModuleFromModulePool(IModulePackage modulePackage)
        {
            if (modulePackage == null)
                return false;

            _currentModulePackageList.Remove(modulePackage);

            return true;
        }

        /// <summary>
        /// Creates a rack whose Id is the current rack count, so the first rack gets Id 0 and the
        /// main rack selection, and later racks get the extended rack selection. Its pool name is
        /// built from the area name, drop id and rack id. When doNotCreateRack is set and a rack
        /// exists, the last rack is taken instead; an empty drop always gets a new rack. The rack
        /// becomes _currentRack and is appended to drop.RackList.
        /// </summary>
        private IRackPackage CreateNewRack(IDrop drop, bool doNotCreateRack = false)
        {
            if (doNotCreateRack && drop.RackList.Count == 0)
                doNotCreateRack = false;

            IRackPackage rack = null;

            if (doNotCreateRack)
            {
                rack = drop.RackList.Last();
            }
            else
            {
                int rackId = drop.RackList.Count;
                string rackRef = (rackId == 0) ? Context.Get<string>(CONTEXT_MAIN_RACK_SELECTION) : Context.Get<string>(CONTEXT_EXTENDED_RACK_SELECTION);

                rack = new RackPackage() { Id = rackId, AssociatedModulePool = { Name = string.Format(FORMAT_MODULE_POOL_NAME_FOR_RACK, drop.AreaName, drop.Id, rackId) }, Reference = rackRef };
            }

            _currentRack = rack;
            drop.RackList.Add(rack);

            return rack;
        }

        /// <summary>
        /// Takes the first slot of _currentRack that holds no module and whose position differs
        /// from _currentSlot, and remembers its position (-1 when none is left). _currentRack must
        /// have been set by CreateNewRack first.
        /// </summary>
        private ISlot GetNextAvailableSlotFromRack()
        {
            ISlot slot = _currentRack.SlotList.FirstOrDefault(sl => sl.AssociatedModule == null && sl.Position != _currentSlot);

            _currentSlot = (slot != null) ? slot.Position : -1;

            return slot;
        }

        /// <summary>
        /// Places the package in the slot only when the slot exists and is empty, the package
        /// resolves to a module, and an Ethernet-requiring module lands on an Ethernet-capable
        /// slot. Returns whether the package was placed.
        /// </summary>
        private bool AssociateSlotWithModule(ISlot slot, IModulePackage modulePackage)
        {
            IMXXModule module = (IMXXModule)modulePackage.Module;

            if (slot == null || module == null)
                return false;

            if (!slot.SupportsEthernet && module.RequiresEthernetRack)
                return false;

            if (slot.AssociatedModule != null)
                return false;

            slot.AssociatedModule = modulePackage;

            return true;
        }

        /// <summary>
        /// Distributes the drop pool over the drop's first rack and, when allowed, extended racks.
        /// Module types are placed in ModuleOrder order, in chunks sized by what the treatment unit
        /// and rack space allow, and each placed chunk is subtracted from the drop pool. Returns
        /// true and empties the pool when everything was placed; returns false when anything
        /// remains or no more racks may be added. drop.RackList must already hold the first rack.
        /// </summary>
        private bool CreateRackModulePools(IArea area, IDrop drop, bool remoteArea = false)
        {
            string mainRackRef = Context.Get<string>(CONTEXT_MAIN_RACK_SELECTION);
            string extendedRackRef = Context.Get<string>(CONTEXT_EXTENDED_RACK_SELECTION);
            bool extendedRack = true;

            if (Context.ContainsKey(CONTEXT_NO_EXTENDED_RACK))
                extendedRack = !Context.Get<bool>(CONTEXT_NO_EXTENDED_RACK);

            // This context value is the per-rack spare slot count (0 to 3) stored by
            // ExtractAllModulesFromGlobalModulePool; the first rack and every extended rack keep
            // that many slots free.
            int firstRackSpareSlotCount = Context.Get<int>(CONTEXT_RACK_SLOT_NUMBER_PER_RACK);
            int extendedRackSpareSlotCount = firstRackSpareSlotCount;
            int spareSlotPerRack = firstRackSpareSlotCount;
            int dropRackCount = extendedRackSpareSlotCount;
            int dropIndex = 0;

            IModulePackage cpu = GetCpu();
            IMXXModule tu = cpu != null ? (IMXXModule)cpu.Module : null;
            // ethernetSlot and currentEthernetSlot track the next slot position to fill. Remote
            // racks start at 0; local racks start at the CPU's SlotNumber, or at 2 when there is
            // no CPU module.
            int ethernetSlot = remoteArea ? 0 : tu?.SlotNumber ?? 2;
            int currentEthernetSlot = ethernetSlot;

            IRackPackage rack = drop.RackList[dropIndex];
            rack.Reference = mainRackRef;

            // Entries with quantity 0 are left out. The list is then sorted and walked, while
            // FindAndChangeModuleQuantity decrements the matching drop-pool entries.
            List<IModulePackage> list = drop.AssociatedModulePool.ModulePackageList.Where(mod => mod.Quantity != 0).ToList().Copy();

            // sort by type
            list.Sort(
                (m1, m2) =>
                {
                    // The sort key is the module Type parsed into ModuleOrder, ignoring case.
                    // Ethernet communication or switch modules that need an Ethernet rack are
                    // keyed by the numeric string of value 2, which Enum.Parse accepts, so they
                    // follow the CPU and adaptor. A Type missing from ModuleOrder makes Enum.Parse
                    // throw.
                    string m1Type = m1.Module.Type;
                    if ((m1Type == "ETHERNET_COMMUNICATION_MODULE" || m1Type == "ETHERNET_COMMUNICATION_SWITCH_MODULE") &&
                        (m1.Module as IMXXModule).RequiresEthernetRack)
                    {
                        m1Type = ((int)ModuleOrder.ETHERNET_COMMUNICATION_MODULE_REQUIRING_ETHERNET_RACK).ToString();
                    }
                    string m2Type = m2.Module.Type;
                    if ((m2Type == "ETHERNET_COMMUNICATION_MODULE" || m2Type == "ETHERNET_COMMUNICATION_SWITCH_MODULE") &&
                        (m2.Module as IMXXModule).RequiresEthernetRack)
                    {
                        m2Type = ((int)ModuleOrder.ETHERNET_COMMUNICATION_MODULE_REQUIRING_ETHERNET_RACK).ToString();
                    }

                    int m1TypeOrder = (int)Enum.Parse(typeof(ModuleOrder), m1Type, true);
                    int m2TypeOrder = (int)Enum.Parse(typeof(ModuleOrder), m2Type, true);

                    if (m1TypeOrder == m2TypeOrder)
                        return 0;

                    return (m1TypeOrder > m2TypeOrder) ? 1 : -1;
                });

            // The adaptor candidate is fetched for local areas too. Only remote areas put it on
            // the first rack, where it takes a slot, so both slot counters advance by one.
            ModulePackageDataModel craModDataModel = GetCraModule(Context.Get<bool>(CONTEXT_IS_RUGGEDIZED));

            if (remoteArea && dropIndex == 0 && craModDataModel != null)
            {
                rack.AssociatedModulePool.ModulePackageList.Add(craModDataModel);
                ethernetSlot++;
                currentEthernetSlot++;
            }

            foreach (IModulePackage mp in list)
            {
                // Once past the first rack (dropIndex counts racks here), modules not allowed on
                // the current kind of extended rack are skipped and remain in the drop pool.
                if (!((IMXXModule)mp.Module).AllowedRack.Contains("LocalExtended") && !remoteArea && dropIndex >= 1)
                    continue;

                if (!((IMXXModule)mp.Module).AllowedRack.Contains("RemoteExtended") && remoteArea && dropIndex >= 1)
                    continue;

                // Upgrading RackFirst with ethernet when required
                if (rack.Rack.BusXOnlySlots?.Contains(ethernetSlot.ToString()) == true && ((IMXXModule)mp.Module).RequiresEthernetRack)
                {
                    if (dropIndex == 0)
                    {
                        UpgradeToEthernetRackWhenRequired(area, rack, true);

                        if (remoteArea)
                            UpgradeToPerformanceCraWhenRequired(area, drop.RackList[0], true, false);
                    }
                    else
                    {
                        continue;
                    }
                }

                int quantityToInsert = mp.Quantity;

                // Treatment unit whose limits bound this drop: the CPU for local areas, the
                // adaptor otherwise.
                IMXXModule lto = (area is ILocalArea) ? tu : (IMXXModule)craModDataModel.Module;

                while (quantityToInsert > 0)
                {
                    // Ethernet-capable slots left from the current position: rack size minus
                    // position minus the bus-X-only slots at or after it. Example: size 12,
                    // position 4, bus-X-only slots "8" and "9" gives 12 - 4 - 2 = 6. A negative
                    // result, or a position at or beyond the rack's slot count, gives 0; a parse
                    // failure is swallowed and keeps the unadjusted value.
                    int emptyEthernetSlots = rack.Size - currentEthernetSlot;

                    try
                    {
                        int count;
                        if (rack.Rack.BusXOnlySlots != null)
                        {
                            count = rack.Rack.BusXOnlySlots.Count(slotId => int.Parse(slotId) >= currentEthernetSlot);
                        }
                        else
                        {
                            count = 0;
                        }

                        emptyEthernetSlots -= count;
                        if (emptyEthernetSlots < 0 || currentEthernetSlot >= rack.Rack.SlotNumber)
                            emptyEthernetSlots = 0;
                    }
                    catch
                    {

                    }

                    int maxNumberOfModules = NumberOfModulesThatCanBeInludedInCurrentDrop(mp, lto, drop, emptyEthernetSlots, remoteArea);

                    // A zero allowance ends this module on a local area, or when the adaptor is
                    // already a performance one. On a remote area with a standard adaptor, a zero
                    // or partial allowance upgrades the first rack's adaptor to a performance one
                    // and recomputes the allowance against it.
                    if (maxNumberOfModules == 0 || maxNumberOfModules != mp.Quantity) // to fix issue maxNumberOfModules < mp.Quantity so it will not break the loop with continue if more projections than module CRAVN
                    {

                        if ((!remoteArea && maxNumberOfModules == 0) || ((IMXXModule)craModDataModel.Module).IsPerformanceCra && maxNumberOfModules == 0)
                        {
                            break;
                        }
                        else
                        {
                            if (!((IMXXModule)craModDataModel.Module).IsPerformanceCra && remoteArea)
                            {
                                lto = UpgradeToPerformanceCraWhenRequired(area, drop.RackList[0], true, true);
                                maxNumberOfModules = NumberOfModulesThatCanBeInludedInCurrentDrop(mp, lto, drop, emptyEthernetSlots, false);
                            }
                        }
                    }

                    // Ethernet-requiring modules step the slot position over the bus-X-only slots
                    // inside the range they will occupy, so the next free-slot computation starts
                    // past them.
                    if (((IMXXModule)mp.Module).RequiresEthernetRack && maxNumberOfModules != 0)
                    {
                        try
                        {
                            int count;
                            if (rack.Rack.BusXOnlySlots != null)
                            {
                                count = rack.Rack.BusXOnlySlots
                                                    .Count(
                                                        slotId =>
                                                            int.Parse(slotId) >= currentEthernetSlot &&
                                                            int.Parse(slotId) <= currentEthernetSlot + maxNumberOfModules);
                            }
                            else
                            {
                                count = 0;
                            }
                            currentEthernetSlot += count;
                        }
                        catch
                        {

                        }
                    }

                    IModulePackage modulePackage = null;

                    // Slots still usable on this rack after reserving the spare slots.
                    int firstRackSlotsLeft = rack.FreeSlots - spareSlotPerRack;

                    // When the rack reports Empty, a remainder that fits both the free slots and
                    // the allowance is added as a single package.
                    if (rack.FillStatus == RackStatus.Empty)
                    {
                        if (quantityToInsert <= firstRackSlotsLeft && quantityToInsert <= maxNumberOfModules)
                        {
                            modulePackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = mp.CategoryGroup,
                                Category = mp.Category,
                                Quantity = quantityToInsert,
                                Reference = mp.Reference
                            };

                            rack.AssociatedModulePool.ModulePackageList.Add(modulePackage);
                            ethernetSlot += quantityToInsert;
                            currentEthernetSlot += quantityToInsert;
                            FindAndChangeModuleQuantity(drop.AssociatedModulePool.ModulePackageList, mp.Reference, quantityToInsert, quantityToInsert);
                            quantityToInsert -= quantityToInsert;
                            continue;
                        }
                    }

                    // Otherwise the code places as much as both the allowance and the free slots
                    // allow. Example: 3 free slots, 5 left and an allowance of 5 puts 3 on this
                    // rack and carries 2 into the next pass, which recomputes the free slots from
                    // rack.FreeSlots.
                    int slotRequired = (quantityToInsert >= maxNumberOfModules) ? maxNumberOfModules : quantityToInsert;

                    if (firstRackSlotsLeft > 0)
                    {
                        int takenSlots = (slotRequired >= firstRackSlotsLeft) ? firstRackSlotsLeft : slotRequired;

                        modulePackage = new ModulePackageDataModel()
                        {
                            CategoryGroup = mp.CategoryGroup,
                            Category = mp.Category,
                            Quantity = takenSlots,
                            Reference = mp.Reference
                        };

                        rack.AssociatedModulePool.ModulePackageList.Add(modulePackage);
                        ethernetSlot += modulePackage.Quantity;
                        currentEthernetSlot += modulePackage.Quantity;
                        FindAndChangeModuleQuantity(drop.AssociatedModulePool.ModulePackageList, mp.Reference, quantityToInsert, takenSlots);
                        quantityToInsert -= takenSlots;
                    }
                    else
                    {
                        // No room is left on the current rack. Local areas may keep adding
                        // extended racks, remote areas get only one after the first rack, and none
                        // are added when CONTEXT_NO_EXTENDED_RACK is set; otherwise placement
                        // stops and returns false.
                        if ((!remoteArea || remoteArea && dropIndex < 1) && extendedRack)
                        {
                            // Check if extended rack could be used (according to module)

                            if (!((IMXXModule)mp.Module).AllowedRack.Contains("LocalExtended") && !remoteArea || (!((IMXXModule)mp.Module).AllowedRack.Contains("RemoteExtended") && remoteArea))
                                break;

                            rack = new RackPackage()
                            {
                                Id = ++dropIndex,
                                AssociatedModulePool = { Name = string.Format(FORMAT_MODULE_POOL_NAME_FOR_RACK, drop.AreaName, drop.Id, dropIndex) },
                                Reference = extendedRackRef
                            };

                            int originalQuantity = quantityToInsert;
                            int withoutSpareSlot = slotRequired;

                            spareSlotPerRack = extendedRackSpareSlotCount;
                            // The new extended rack takes at most its size minus the spare slots.
                            // Example: size 8, 1 spare slot and 10 required places 7 and leaves 3.
                            // Slot counters restart at the placed count because positions count
                            // from the start of each rack.
                            int availableSlotInExtentedRack = rack.Size - spareSlotPerRack;

                            if (withoutSpareSlot > availableSlotInExtentedRack)
                            {
                                quantityToInsert -= availableSlotInExtentedRack;
                                withoutSpareSlot = availableSlotInExtentedRack;
                            }
                            else
                            {
                                quantityToInsert = 0;
                            }

                            modulePackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = mp.CategoryGroup,
                                Category = mp.Category,
                                Quantity = withoutSpareSlot,
                                Reference = mp.Reference
                            };

                            ethernetSlot = modulePackage.Quantity;
                            currentEthernetSlot = modulePackage.Quantity;
                            rack.AssociatedModulePool.ModulePackageList.Add(modulePackage);
                            FindAndChangeModuleQuantity(drop.AssociatedModulePool.ModulePackageList, mp.Reference, originalQuantity, withoutSpareSlot);
                            // The extended rack becomes the current rack for the following passes
                            // and modules.
                            drop.RackList.Add(rack);
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            // check if modules still needed to be created

            if (drop.AssociatedModulePool.ModulePackageList.Any(m => m.Quantity != 0))
                return false;

            // Every entry is at zero at this point, so clearing removes only exhausted entries.
            drop.AssociatedModulePool.ModulePackageList.Clear();

            return true;
        }

        /// <summary>
        /// Adds a power supply package to the front of the rack's pool. The selected supply
        /// (ruggedized when required) is replaced when the rack's check rejects it, unless it is
        /// redundant and the rack supports dual supplies. Candidates are the catalog supplies
        /// sharing one of its ';'-separated voltages, or all supplies when it lists none. A
        /// redundant setup adds two units; otherwise one.
        /// </summary>
        private void CalculatePowerSupply(IArea area, IRackPackage rack)
        {
            string reference = Context.Get<string>(CONTEXT_POWER_SUPPLY);
            ModulePackageDataModel supplyModule = new ModulePackageDataModel() { Reference = reference, Quantity = 1 };
            bool isRedundant = supplyModule.Module.GetPropertyValue<bool>("IsRedundant") && rack.Rack.GetPropertyValue<bool>("SupportsDualPowerSupply");

            if (Context.Get<bool>(CONTEXT_IS_RUGGEDIZED))
                supplyModule.Reference = supplyModule.Module.RuggedizedReference;

            string[] powerSupplyVoltages = supplyModule.Module.GetPropertyValue("SupportedVoltages")?.Split(';');

            List<IMXXModule> powerSupplyList = powerSupplyVoltages != null
                ? CatalogManager.Instance.GetCatalog<PACCatalog>().GetMXXModuleFromType("POWER_SUPPLY_MODULE").Where(psm => psm.ContainsAnyOfTheseVoltageTypes(powerSupplyVoltages)).ToList()
                : CatalogManager.Instance.GetCatalog<PACCatalog>().GetMXXModuleFromType("POWER_SUPPLY_MODULE");

            // Upgrade power supply when required
            if (!rack.CheckPowerSupply(supplyModule.Module) && !isRedundant)
            {
                IMXXModule powerSupply = null;

                // The first candidate the rack accepts replaces the selection and raises the
                // too-weak event.
                foreach (IMXXModule module in powerSupplyList.Where(rack.CheckPowerSupply))
                {
                    Scope.RaisePowerSupplyTooWeak(area, (IMXXModule)supplyModule.Module, module, true);
                    supplyModule.Reference = module.Reference;
                    powerSupply = module;
                    break;
                }

                // no power supply was "powerfull" enough so use maximum
                if (powerSupply == null)
                {
                    // When no candidate passes, the code keeps the one whose currents are both
                    // strictly above the best found so far, scanning in catalog order. Example: A
                    // (3.3V 1000, 24V 500) then B (1200, 400): A is taken, and B is not, because
                    // its 24V value is lower.
                    int maxPower3V3 = 0;
                    int maxPower24V = 0;

                    // foreach power supply module
                    foreach (IMXXModule module in powerSupplyList)
                    {
                        // if the max for both is higher chage it
                        if (module.MaxCurrent_3_3V > maxPower3V3 && module.MaxCurrent_24V > maxPower24V)
                        {
                            powerSupply = module;
                            maxPower24V = module.MaxCurrent_24V;
                            maxPower3V3 = module.MaxCurrent_3_3V;
                        }
                    }

                    // if there is an entry in the catalog
                    if (powerSupply != null)
                    {
                        // raise the event and put an upgrade
                        Scope.RaisePowerSupplyTooWeak(area, (IMXXModule)supplyModule.Module, powerSupply, true);
                        supplyModule.Reference = powerSupply.Reference;
                    }
                }
            }

            int powerSupply3V3 = ((IMXXModule)supplyModule.Module).MaxCurrent_3_3V;
            int powerSupply24V = ((IMXXModule)supplyModule.Module).MaxCurrent_24V;
            // Load is computed in percent with integer division. Example: 540 of 600 on the 3.3V
            // rail gives 90, which raises the may-be-too-weak event; above 100 on either rail
            // raises the none-powerful-enough event. Supplies reporting zero on either rail skip
            // this check, which also avoids dividing by zero.
            if (powerSupply3V3 != 0 && powerSupply24V != 0)
            {
                int fillRatio3V3 = rack.PowerConsumption3V3 * 100 / powerSupply3V3;
                int fillRatio24V = rack.PowerConsumption24V * 100 / powerSupply24V;

                if (fillRatio3V3 > 100 || fillRatio24V > 100)
                {
                    Scope.RaiseNoPowerSupplyIsPowerfullEnough(area, (IMXXModule)supplyModule.Module, fillRatio3V3, fillRatio24V);
                }
                else if (fillRatio3V3 >= 90 || fillRatio24V >= 90)
                {
                    Scope.RaisePowerSupplyMayBeTooWeak(area, (IMXXModule)supplyModule.Module, fillRatio3V3, fillRatio24V);
                }
            }

            supplyModule.Quantity = isRedundant ? 2 : 1;
            // Index 0 keeps the supply ahead of the modules already in the rack's pool.
            rack.AssociatedModulePool.ModulePackageList.Insert(0, supplyModule);
        }

        /// <summary>
        /// Switches the rack's reference to the smallest catalog Ethernet rack with at least as
        /// many slots. This happens when the rack holds an Ethernet-requiring module or the upgrade
        /// is forced, and the rack is not already an Ethernet rack. No fitting rack means no
        /// change; the ruggedized reference is used when the context asks for it.
        /// </summary>
        private void UpgradeToEthernetRackWhenRequired(IArea area, IRackPackage rack, bool forceUpgrade = false)
        {
            bool hasEthernetModule = rack.AssociatedModulePool.ModulePackageList.Any(m => ((IMXXModule)m.Module).RequiresEthernetRack);

            if ((!hasEthernetModule && !forceUpgrade) || rack.Rack.IsEthernetRack)
                return;

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            IRack newRack = catalog.ObjectList.OfType<IRack>().Where(r => r.IsEthernetRack && r.SlotNumber >= rack.Size).OrderBy(r => r.SlotNumber).FirstOrDefault();

            if (newRack == null)
                return;

            string newRackRef = Context.Get<bool>(CONTEXT_IS_RUGGEDIZED) ? newRack.RuggedizedReference : newRack.Reference;

            Scope.RaiseEthernetRackUpgrade(area, rack.Rack, newRack, true);
            rack.Reference = newRackRef;
        }

        /// <summary>
        /// Finds the rack's adaptor and, when a module needs a performance adaptor or the upgrade
        /// is forced, replaces its reference with the first performance adaptor matching the
        /// ruggedized setting and the rack's Ethernet capability. The event is raised only when
        /// displayMessage is set and the reference actually changes. Returns the rack's adaptor
        /// module, or null when the rack has none.
        /// </summary>
        private IMXXModule UpgradeToPerformanceCraWhenRequired(IArea area, IRackPackage rack, bool forceUpgrade = false, bool displayMessage = true)
        {
            IModulePackage currentCra = rack.AssociatedModulePool.ModulePackageList.FirstOrDefault(mod => ((IMXXModule)mod.Module).Type == "RIO_DROP_ADAPTOR_MODULE");
            bool requiresPerformanceOperation = rack.AssociatedModulePool.ModulePackageList.Any(m => ((IMXXModule)m.Module).RequiresPerformanceCra);

            if (!requiresPerformanceOperation && !forceUpgrade)
                return (IMXXModule)currentCra?.Module;

            IModulePackage cra = GetCraModule(Context.Get<bool>(CONTEXT_IS_RUGGEDIZED), true, rack.Rack.IsEthernetRack);

            if (cra == null)
                return (IMXXModule)currentCra?.Module;

            if (currentCra != null && cra.Reference != currentCra.Reference)
            {
                if (displayMessage)
                    Scope.RaisePerformanceCraUpgrade(area, (IMXXModule)currentCra.Module, (IMXXModule)cra.Module, true);

                currentCra.Reference = cra.Reference;
            }

            return (IMXXModule)currentCra?.Module;
        }

        /// <summary>
        /// Looks up the main and extended rack selections in the catalog, stores their slot counts
        /// in the context and returns the sum. The extended rack counts as 0 when extended racks
        /// are disabled or the rack is not found. Example: a 12-slot main rack and an 8-slot
        /// extended rack give 20.
        /// </summary>
        private int TotalRackFirstAndExtendRackSize()
        {
            string mainRackRef = Context.Get<string>(CONTEXT_MAIN_RACK_SELECTION);
            string extendedRackRef = Context.Get<string>(CONTEXT_EXTENDED_RACK_SELECTION);
            bool extendedRack = true;

            if (Context.ContainsKey(CONTEXT_NO_EXTENDED_RACK))
                extendedRack = !Context.Get<bool>(CONTEXT_NO_EXTENDED_RACK);

            int mainRackSize = 0;
            int extendedRackSize = 0;

            IRack rack = _catalog.GetProductFromReference<IRack>(mainRackRef);

            if (rack != null)
            {
                mainRackSize = rack.SlotNumber;
                Context[CONTEXT_MAIN_RACK_SLOT_NUMBER] = mainRackSize;
            }

            rack = _catalog.GetProductFromReference<IRack>(extendedRackRef);

            if (rack != null)
            {
                if (extendedRack)
                {
                    extendedRackSize = rack.SlotNumber;
                    Context[CONTEXT_EXTENDED_RACK_SLOT_NUMBER] = extendedRackSize;
                }
            }

            return mainRackSize + extendedRackSize;
        }

        /// <summary>
        /// When ruggedized, swaps the main and extended rack selections in the context for their
        /// ruggedized references. It runs before TotalRackFirstAndExtendRackSize and rack filling,
        /// so both read the ruggedized references.
        /// </summary>
        private void TransformRacksToRuggedized()
        {
            if (!Context.Get<bool>(CONTEXT_IS_RUGGEDIZED))
                return;

            string mainRackRef = Context.Get<string>(CONTEXT_MAIN_RACK_SELECTION);
            string extendedRackRef = Context.Get<string>(CONTEXT_EXTENDED_RACK_SELECTION);

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            IRack rack = catalog.GetProductFromReference<IRack>(mainRackRef);

            if (rack != null && mainRackRef != null)
            {
                Context[CONTEXT_MAIN_RACK_SELECTION] = rack.RuggedizedReference;
            }

            rack = catalog.GetProductFromReference<IRack>(extendedRackRef);

            if (rack != null && extendedRackRef != null)
            {
                Context[CONTEXT_EXTENDED_RACK_SELECTION] = rack.RuggedizedReference;
            }
        }

        /// <summary>
        /// When ruggedized, switches each package to its module's ruggedized reference. A module
        /// without one keeps its reference, and a warning is logged.
        /// </summary>
        private void TransformModulesToRuggedized(List<IModulePackage> list)
        {
            if (!Context.Get<bool>(CONTEXT_IS_RUGGEDIZED))
                return;

            foreach (IModulePackage module in list)
            {
                if (module.Module.RuggedizedReference == null)
                {
                    ApplicationContext.Logger.Warning(string.Format("Module {0} has no ruggedized equivalent. Generating has non ruggedized.", module.Module.Reference), true);
                }
                else
                {
                    module.Reference = module.Module.RuggedizedReference;
                }
            }
        }

        /// <summary>
        /// Runs every area check even after one fails, so all violations are raised, and returns
        /// true only when all pass. The rack-count, rack-matching and expert-module checks get the
        /// CPU only for local areas (null otherwise). The digital, analogic and expert-channel
        /// checks take GetCpu's module for every kind of area.
        /// </summary>
        private bool ValidateArea(IArea area)
        {
            bool result = true;
            IModulePackage cpuModulePackage = (area is ILocalArea) ? GetCpu() : null;
            IOperationResult operationResult = null;
            IMXXModule cpu = cpuModulePackage != null ? (IMXXModule)cpuModulePackage.Module : null;

            operationResult = Scope.IsNumberOfRackTooHigh(cpu, area);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            operationResult = Scope.IsThereAnyModulesOnNonMatchingRacks(cpu, area);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            operationResult = Scope.IsThereAnyEthernetModulesOnNonEthernetRacks(area);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            operationResult = Scope.IsNumberOfDigitalChannelsTooHigh((IMXXModule)GetCpu().Module, area, true);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            operationResult = Scope.IsNumberOfAnalogicChannelsTooHigh((IMXXModule)GetCpu().Module, area, true);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            operationResult = Scope.IsNumberOfExpertModulesTooHigh(cpu, area);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            operationResult = Scope.IsNumberOfExpertChannelsTooHigh((IMXXModule)GetCpu().Module, area);
            if (!operationResult.IsOperationSuccessful)
            {
                operationResult.Raise();
            }
            result &= operationResult.IsOperationSuccessful;

            return result;
        }

        /// <summary>
        /// Turns the area's pool, held in its first drop, into racks. It applies ruggedization,
        /// sets the spare slot count and orders the pool, then fills racks and adds power supplies,
        /// upgrades and extenders. Remote areas open further drops sharing the same pool while
        /// modules remain; a local area stops after its first drop. Returns false when any module
        /// could not be placed, after raising an event for each one.
        /// </summary>
        private bool ExtractAllModulesFromGlobalModulePool(IDropArea area)
        {
            int index = 0;
            IDrop drop = area.DropList[index];

            int numberOfModule = drop.AssociatedModulePool.ModulePackageList.Sum(m => m.Quantity);

            int previousModuleSum = -1;
            bool createdAllRacks = false;

            int spareSlotPerRack = Context.Get<int>(CONTEXT_GLOBAL_EMPTY_SLOT_COUNT);

            // default value, used for example when there are no modules
            Context[CONTEXT_RACK_SLOT_NUMBER_PER_RACK] = 0;

            TransformRacksToRuggedized();
            TransformModulesToRuggedized(drop.AssociatedModulePool.ModulePackageList);

            int totalSlotNumber = TotalRackFirstAndExtendRackSize();
            // At most 3 spare slots per rack are honoured. A larger request, such as 5, raises an
            // event and leaves the per-rack spare count at 0.
            int maxSlotSpare = 3;
            if (spareSlotPerRack <= maxSlotSpare)
            {
                Context[CONTEXT_RACK_SLOT_NUMBER_PER_RACK] = spareSlotPerRack;
            }
            else
            {
                Scope.RaiseSpareSlotTooHigh( area, spareSlotPerRack, maxSlotSpare);
            }

            SortModulePoolRegardingTypeOfRackSupported(drop, area is IRemoteArea);

            // The loop stops when all modules were placed or a pass made no progress. Example:
            // with 20 modules, the first drop takes 14 and a new drop opens with 6 left. If that
            // drop places none, the count is again 6, equal to the previous one, and the loop
            // ends.
            while (!createdAllRacks && previousModuleSum != numberOfModule)
            {
                previousModuleSum = numberOfModule;
                createdAllRacks = CreateRackModulePools(area, drop, area is IRemoteArea);

                foreach (IRackPackage rack in drop.RackList)
                {
                    // Every rack in the drop gets a supply on each pass, but only the first rack
                    // is considered for the Ethernet and adaptor upgrades. For remote areas the
                    // adaptor upgrade is forced on an Ethernet first rack, and its event is shown
                    // only when that rack is not Ethernet.
                    CalculatePowerSupply(area, rack);

                    if (drop.RackList.IndexOf(rack) == 0)
                    {
                        UpgradeToEthernetRackWhenRequired(area, rack);

                        if (area is IRemoteArea)
                        {
                            UpgradeToPerformanceCraWhenRequired(area, rack, rack.Rack.IsEthernetRack && drop.RackList.FirstOrDefault() == rack, !rack.Rack.IsEthernetRack);
                        }
                    }
                }

                AddRackExtender(drop);

                if (!createdAllRacks)
                {
                    if (area is ILocalArea)
                        break;

                    // The new drop reuses the previous drop's module pool object, so the leftovers
                    // carry over; its id follows the previous drop's id.
                    drop = new Drop() { AssociatedModulePool = drop.AssociatedModulePool, AreaName = area.Name, Id = ++index };
                    area.DropList.Add(drop);
                    numberOfModule = drop.AssociatedModulePool.ModulePackageList.Sum(m => m.Quantity);
                }
            }

            numberOfModule = drop.AssociatedModulePool.ModulePackageList.Sum(m => m.Quantity);

            if (numberOfModule == 0)
                return true;

            bool result = true;

            // Every leftover entry with a non-zero quantity raises a not-generated event and fails
            // the result.
            foreach (IModulePackage localModule in from m in drop.AssociatedModulePool.ModulePackageList where m.Quantity != 0 select m)
            {
                Scope.RaiseModuleNotGenerated(area, localModule);
                result = false;
            }

            // A remote drop whose single rack holds nothing is removed from the area.
            if (drop.RackList.Count == 1 && drop.RackList[0].AssociatedModulePool.ModulePackageList.Count == 0 && area is IRemoteArea)
                area.DropList.Remove(drop);

            // The last rack is removed when its pool holds a single package; on a rack that went
            // through CalculatePowerSupply, that package is the supply.
            if (drop.RackList.Last().AssociatedModulePool.ModulePackageList.Count == 1)
                drop.RackList.Remove(drop.RackList.Last());

            return result;
        }

        /// <summary>
        /// A single-rack drop gets no extender. Otherwise, racks at even positions get the extender
        /// accessory: racks 0, 1 and 2 get extenders on 0 and 2. One accessory instance is shared
        /// by those racks.
        /// </summary>
        private void AddRackExtender(IDrop drop)
        {
            if (drop.RackList.Count == 1)
                return;

            // select all racks with even index - even index elements could contain extenders
            List<IRackPackage> rackList = drop.RackList.Where(r => drop.RackList.IndexOf(r) % 2 == 0).ToList();
            AccessoryPackageDataModel extender = new AccessoryPackageDataModel() { Reference = "BMXXBE2005", Quantity = 1 };

            foreach (IRackPackage rack in rackList)
            {
                rack.AccessoryPackageListDataModel.Add(extender);
            }
        }

        /// <summary>
        /// Generates the local area at list position 0. It resets the context, lets proceed apply
        /// the nested statements to a fresh configuration, fills the area from the association
        /// list, puts the CPU on the first rack, fills racks and validates. The outcome is ANDed
        /// into CONTEXT_GLOBAL_RESULT and the method returns true, except when position 0 holds no
        /// local area, in which case it returns false without touching the result.
        /// </summary>
        [Matches(GENERATE_LOCAL_AREA)]
        public bool GenerateLocalArea(Func<ILocalAreaConfiguration, bool> proceed)
        {
            bool success = Context.Get<bool>(CONTEXT_GLOBAL_RESULT);

            try
            {
                IAreaDefinition idef = _catalog.GetAreaMetaModelFrom(LOCAL);
                LocalAreaConfigurationModel configuration = new LocalAreaConfigurationModel(idef) { Id = 0 };

                Context[CONTEXT_CURRENT_AREA_CONFIGURATION] = configuration;

                ILocalArea currentLocalArea = Scope.PartialAreaListDataModel[0] as ILocalArea;

                if (currentLocalArea == null)
                {
                    log.Error("Cannot grab local area");
                    return false;
                }

                Context[CONTEXT_CURRENT_GENERATED_AREA] = currentLocalArea;

                ResetGlobalContext();

                proceed(configuration);

                _catalog.FillAreaFromFullFieldAssociationList(configuration, Scope.AutomaticConfiguration);

                // create CPU
                AddCpu(currentLocalArea.DropList[0].RackList[0]);
                success &= ExtractAllModulesFromGlobalModulePool(currentLocalArea);
                success &= ValidateArea(currentLocalArea);

                // Duplication adds a second rack with the same reference and a copy of every
                // package in the first rack's pool.
                if (Context.Get<bool>(CONTEXT_DUPLICATE_AREA_CONTENT))
                {
                    RackPackage secondRack = new RackPackage() { Id = 1, Reference = currentLocalArea.DropList[0].RackList[0].Reference };
                    currentLocalArea.DropList[0].RackList.Add(secondRack);

                    // duplicate the content
                    foreach (IModulePackage module in currentLocalArea.DropList[0].RackList[0].AssociatedModulePool.ModulePackageList)
                    {
                        IModulePackage newModule = module.Copy();
                        currentLocalArea.DropList[0].RackList[1].AssociatedModulePool.ModulePackageList.Add(newModule);
                    }
                }

                // An external supply chosen during proceed is listed as a misc product on the
                // first drop, with the context quantity (1 unless changed).
                string externalPowerSupplyRef = Context.Get<string>(CONTEXT_EXTERNAL_POWER_SUPPLY);

                if (!String.IsNullOrEmpty(externalPowerSupplyRef))
                {
                    currentLocalArea.DropList[0].MiscProductList.Add(new ProductPackage()
                    {
                        Reference = externalPowerSupplyRef,
                        Quantity = Context.Get<int>(CONTEXT_EXTERNAL_POWER_SUPPLY_QUANTITY)
                    });
                }
            }
            catch
            {
                // Any exception, including one from proceed, raises a generic failure event and
                // marks the result false.
                OperationResult.GetBadOperationResult("Cannot generate local area").Raise();
                success = false;
            }

            Context[CONTEXT_GLOBAL_RESULT] = success;

            return true;
        }

        /// <summary>
        /// Same flow as the local area, applied to the remote area at list position id, without a
        /// CPU or duplication. Rack filling may add further drops to this area.
        /// </summary>
        [Matches(GENERATE_REMOTE_AREA_X)]
        public bool GenerateRemoteArea(int id, Func<IRemoteAreaConfiguration, bool> proceed)
        {
            bool success = Context.Get<bool>(CONTEXT_GLOBAL_RESULT);

            try
            {
                IAreaDefinition iDef = _catalog.GetAreaMetaModelFrom(REMOTE);
                RemoteAreaConfigurationModel configuration = new RemoteAreaConfigurationModel(iDef) { Id = id };
                Context[CONTEXT_CURRENT_AREA_CONFIGURATION] = configuration;

                IRemoteArea currentRemoteArea = Scope.PartialAreaListDataModel[id] as IRemoteArea;

                if (currentRemoteArea == null)
                {
                    log.Error("Cannot grab remote area");
                    return false;
                }

                Context[CONTEXT_CURRENT_GENERATED_AREA] = currentRemoteArea;
                ResetGlobalContext();

                proceed(configuration);

                _catalog.FillAreaFromFullFieldAssociationList(configuration, Scope.AutomaticConfiguration);

                success &= ExtractAllModulesFromGlobalModulePool(currentRemoteArea);
                success &= ValidateArea(currentRemoteArea);

                string externalPowerSupplyRef = Context.Get<string>(CONTEXT_EXTERNAL_POWER_SUPPLY);

                if (!String.IsNullOrEmpty(externalPowerSupplyRef))
                {
                    currentRemoteArea.DropList[0].MiscProductList.Add(new ProductPackage()
                    {
                        Reference = externalPowerSupplyRef,
                        Quantity = Context.Get<int>(CONTEXT_EXTERNAL_POWER_SUPPLY_QUANTITY)
                    });
                }
            }
            catch
            {
                OperationResult.GetBadOperationResult($"Cannot generate remote area {id}").Raise();
                success = false;
            }

            Context[CONTEXT_GLOBAL_RESULT] = success;

            return true;
        }

        /// <summary>
        /// Generates the distributed area at list position id. It resets the context, records the
        /// area's first island and a fresh channel-count entry, runs proceed and fills the area,
        /// then completes each island segment with extension kits, power supplies and cable
        /// accessories. Island statistics are recomputed and limits checked; each exceeded limit
        /// raises a warning and sets the result false. Returns true unless the area is missing.
        /// </summary>
        [Matches(GENERATE_DISTRIBUTED_AREA_X)]
        public bool GenerateDistributedArea(int id, Func<IDistributedAreaConfiguration, bool> proceed)
        {
            bool success = Context.Get<bool>(CONTEXT_GLOBAL_RESULT);

            try
            {
                IAreaDefinition idef = _catalog.GetAreaMetaModelFrom(DISTRIBUTED);
                DistributedAreaConfigurationModel configuration = new DistributedAreaConfigurationModel(idef);
                configuration.Id = id;

                IDistributedArea currentDistributedArea = Scope.PartialAreaListDataModel[id] as IDistributedArea;

                if (currentDistributedArea == null)
                {
                    new BuilderEvent("Cannot cast area", null).Raise();
                    return false;
                }

                ResetGlobalContext();

                Context[CONTEXT_CURRENT_ISLAND] = currentDistributedArea.IslandList.FirstOrDefault();
                Context[CONTEXT_CURRENT_AREA_CONFIGURATION] = configuration;
                Context[CONTEXT_GLOBAL_EMPTY_SLOT_COUNT] = 0;

                CountByReferenceBySegmentByCategoryByGroupByArea channelCountByArea = Context.Get<CountByReferenceBySegmentByCategoryByGroupByArea>(CONTEXT_OUTPUT_CHANNEL_COUNTS);
                // The channel counts for this area id start empty on every generation, replacing
                // any earlier entry.
                channelCountByArea[id] = new CountByReferenceBySegmentByCategoryByGroup();

                proceed(configuration);

                _catalog.FillAreaFromFullFieldAssociationList(configuration, Scope.AutomaticConfiguration);

                // modify the island to add bit on bus we have to do the opn for each segment
                IIsland currentIsland = currentDistributedArea.IslandList.FirstOrDefault();

                IList<ISTBModule> powerSupplyModuleList = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("POWER_SUPPLY_PDM");

                foreach (ISegment segment in currentIsland.SegmentList)
                {
                    // bit on bus to create the loop
                    if (currentIsland.SegmentList.IndexOf(segment) > 0)
                    {
                        // Every segment except the first gets a begin-of-segment kit, and every
                        // segment except the last gets an end-of-segment kit, each taken as the
                        // first catalog entry of its type. First throws if the catalog has none.
                        ISTBModule beginOfSegmentKit = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("KIT_EXTENSION_BOS").First();
                        segment.AssociatedModulePool.ModulePackageList.Add(new ModulePackageDataModel() { Reference = beginOfSegmentKit.Reference, Quantity = 1 });
                    }

                    if (segment != currentIsland.SegmentList.Last())
                    {
                        ISTBModule endOfSegmentKit = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("KIT_EXTENSION_EOS").First();
                        segment.AssociatedModulePool.ModulePackageList.Add(new ModulePackageDataModel() { Reference = endOfSegmentKit.Reference, Quantity = 1 });
                    }

                    // We have to handle the power supply

                    int powerConsumptionIO = CalculatePowerConsumptionBalance(segment.AssociatedModulePool);
                    int numberOfAuxPds = 0;

                    // A positive balance is covered by auxiliary supplies, with count =
                    // ceiling(balance / |aux consumption|). Example: 250 with an aux consumption
                    // of -100 gives 2 + 1 = 3 units.
                    if (powerConsumptionIO > 0)
                    {
                        // add Aux pwd to compensate
                        IList<ISTBModule> auxPds = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("KIT_AUX_POWER_SUPPLY");

                        if (auxPds != null && auxPds.Count > 0)
                        {
                            ISTBModule auxPowerSupply = auxPds.FirstOrDefault();

                            numberOfAuxPds = (powerConsumptionIO / Math.Abs(auxPowerSupply.PowerConsumption)) + Convert.ToInt32((powerConsumptionIO % Math.Abs(auxPowerSupply.PowerConsumption) > 0));
                            segment.AssociatedModulePool.ModulePackageList.Add(new ModulePackageDataModel() { Reference = auxPowerSupply.Reference, Quantity = numberOfAuxPds });
                        }
                    }

                    string powerSupplyKind = Context.Get<string>(CONTEXT_POWER_SUPPLY_KIND);
                    var powerSupplyTypeList = powerSupplyModuleList.Where(mod => mod.Kind == powerSupplyKind);

                    // Supplies are taken from the list filtered by the configured kind. A 24 VDC
                    // supply is added for the segment plus one per auxiliary supply. A 110/220 V
                    // supply is added once when any analog or digital IO module in the segment
                    // supports 115 or 220 VAC.
                    if (powerSupplyModuleList != null && powerSupplyModuleList.Count > 0)
                    {
                        // try to find a 24V power supply
                        int quantityToAdd = 1 + numberOfAuxPds;
                        ISTBModule powerSupply24Module = powerSupplyTypeList.FirstOrDefault(mod => mod.IsSupporting24VDC);

                        if (powerSupply24Module != null)
                        {
                            segment.AssociatedModulePool.ModulePackageList.Add(new ModulePackageDataModel() { Reference = powerSupply24Module.Reference, Quantity = quantityToAdd });
                        }

                        // now find a mix 24 / 110 powersupplymodule
                        bool has110or220Module = segment.AssociatedModulePool.ModulePackageList.Any(m =>
                            m.Module is ISTBModule &&
                            (
                                (m.Module as ISTBModule).Type == "ANALOG_INPUT"
                                || (m.Module as ISTBModule).Type == "ANALOG_OUTPUT"
                                || (m.Module as ISTBModule).Type == "DIGITAL_INPUT"
                                || (m.Module as ISTBModule).Type == "DIGITAL_OUTPUT")
                                && ((m.Module as ISTBModule).IsSupporting115VAC || (m.Module as ISTBModule).IsSupporting220VAC)
                            );
                        quantityToAdd = Convert.ToInt32(has110or220Module);

                        // add a 110/220V power supply to the module list if yes
                        ISTBModule powerSupply110_220Module = powerSupplyTypeList.FirstOrDefault(mod => mod.IsSupporting115VAC || mod.IsSupporting220VAC);

                        if (quantityToAdd > 0 && powerSupply110_220Module != null)
                        {
                            segment.AssociatedModulePool.ModulePackageList.Add(new ModulePackageDataModel() { Reference = powerSupply110_220Module.Reference, Quantity = quantityToAdd });
                        }
                    }

                    // set the end of segment; all accessories that are cables are able to ground the island segment

                    ISTBModule EndOfSegmentModule = CatalogManager.Instance.GetCatalog<PACCatalog>().GetSTBModuleFromType("KIT_EXTENSION_EOS").FirstOrDefault();

                    // foreach accessory in segment if they are cables attach them to the end of segment module
                    foreach (IAccessoryPackage accessory in segment.AccessoryPackageListDataModel)
                    {
                        // Cable accessories of the segment are attached to the first pool entry
                        // carrying the end-of-segment kit's reference, and that entry's accessory
                        // list is created when null. The last segment gets no kit above, so its
                        // cables stay unattached unless its pool already holds that kit.
                        if (accessory.Accessory is ICable)
                        {
                            if (segment.AssociatedModulePool.ModulePackageList.Any(mod => EndOfSegmentModule != null && mod.Module.Reference == EndOfSegmentModule.Reference))
                            {
                                IModulePackage module = segment
                                                            .AssociatedModulePool
                                                            .ModulePackageList
                                                            .FirstOrDefault(mod => EndOfSegmentModule != null && mod.Module.Reference == EndOfSegmentModule.Reference);

                                if (module != null)
                                {
                                    module.AssociatedAccessoryList = module.AssociatedAccessoryList ?? new List<IAccessoryPackage>();
                                    module.AssociatedAccessoryList.Add(accessory);
                                }
                            }
                        }
                    }
                }

                // Statistics are recomputed with the argument true after the kits and supplies
                // were added, so the limit checks below see the completed island.
                currentIsland.Statistics = currentIsland.CalculateIslandStatistics(true);

                // Limits: at most 12 CANopen devices, 15 m of length and 32 configured modules.
                // All three are checked, and each one exceeded raises a warning event and fails
                // the result.
                if (currentIsland.Statistics.CanOpenDeviceNumber > 12)
                {
                    new BuilderEvent(
                       string.Format(EventTranslations_EN.ERROR_ID_STB_ISLAND_MAX_CANOPEN_DEVICE, currentIsland.AreaName, 12),
                       new EventContext
                       {
                           ErrorLevel = ErrorLevelEnum.WARNING,
                           Location = new EventLocation
                           {
                               Publisher = this,
                               Description = string.Format("The max number of CAN open device in an island is {0} !", 12),
                               RootCause = currentIsland.Statistics.CanOpenDeviceNumber
                           }
                       }).Raise();

                    success = false;
                }

                if (currentIsland.Statistics.Length > 15f)
                {
                    new BuilderEvent(
                        string.Format(EventTranslations_EN.ERROR_ID_STB_ISLAND_LENGTH_IS_TOO_LONG, currentIsland.AreaName, 15),
                        new EventContext
                        {
                            ErrorLevel = ErrorLevelEnum.WARNING,
                            Location = new EventLocation
                            {
                                Publisher = this,
                                Description = "The length of a segment is too important (max 15 m) !",
                                RootCause = currentIsland.Statistics.Length
                            }
                        }).Raise();

                    success = false;
                }

                if (currentIsland.Statistics.NbModulesConfigured > 32)
                {
                    new BuilderEvent(
                        string.Format(EventTranslations_EN.ERROR_ID_STB_ISLAND_MODULE_NUMBER_IS_TOO_IMPORTANT, currentIsland.AreaName, 32),
                        new EventContext
                        {
                            ErrorLevel = ErrorLevelEnum.WARNING,
                            Location = new EventLocation
                            {
                                Publisher = this,
                                Description = "The number of modules for the island is too important (max 32) !",
                                RootCause = currentIsland.Statistics.NbModulesConfigured
                            }
                        }).Raise();

                    success = false;
                }
            }
            catch
            {
                log.Error("Cannot generate distributed area " + id);
                success = false;
            }

            Context[CONTEXT_GLOBAL_RESULT] = success;

            return true;
        }

        /// <summary>
        /// Sums each package's PowerConsumption times its quantity. Example: 2 × 40 plus 1 × -100
        /// gives -20, which leads to no auxiliary supply.
        /// </summary>
        private int CalculatePowerConsumptionBalance(IModulePool modulePool)
        {
            int powerConsumption = 0;

            foreach (IModulePackage module in modulePool.ModulePackageList)
            {
                powerConsumption += module.PowerConsumption * module.Quantity;
            }

            return powerConsumption;
        }

        /// <summary>
        /// Adds up input plus output consumption times quantity, grouped under the voltage keys
        /// declared above, creating each key on first use. Every package must resolve to an STB
        /// module.
        /// </summary>
        private Dictionary<string, int> CalculatePowerConsumptionByVoltage(IModulePool modulePool)
        {
            Dictionary<string, int> powerConsumptionByVoltage = new Dictionary<string, int>();

            foreach (IModulePackage module in modulePool.ModulePackageList)
            {
                ISTBModule stb = module.Module as ISTBModule;
                int totalPowerConsumption = (stb.ConsumptionInput + stb.ConsumptionOutput) * module.Quantity;

                if (stb.IsSupporting115VAC || stb.IsSupporting220VAC)
                {
                    if (stb.IsIsolated)
                    {
                        if (powerConsumptionByVoltage.ContainsKey(VOLTAGE_110_220_NON_ISOLATED))
                        {
                            powerConsumptionByVoltage[VOLTAGE_110_220_NON_ISOLATED] += totalPowerConsumption;
                        }
                        else
                        {
                            powerConsumptionByVoltage[VOLTAGE_110_220_NON_ISOLATED] = totalPowerConsumption;
                        }
                    }
                    else
                    {
                        if (powerConsumptionByVoltage.ContainsKey(VOLTAGE_110_220_ISOLATED))
                        {
                            powerConsumptionByVoltage[VOLTAGE_110_220_ISOLATED] += totalPowerConsumption;
                        }
                        else
                        {
                            powerConsumptionByVoltage[VOLTAGE_110_220_ISOLATED] = totalPowerConsumption;
                        }
                    }
                }
                else
                {
                    if (powerConsumptionByVoltage.ContainsKey(VOLTAGE_24_OR_ANA))
                    {
                        powerConsumptionByVoltage[VOLTAGE_24_OR_ANA] += totalPowerConsumption;
                    }
                    else
                    {
                        powerConsumptionByVoltage[VOLTAGE_24_OR_ANA] = totalPowerConsumption;
                    }
                }
            }

            return powerConsumptionByVoltage;
        }

        /// <summary>
        /// Makes the area at position 0 the current generated area, runs proceed on it, then sets
        /// the area's Cpu from the first CPU module on its first rack. Errors in that lookup are
        /// ignored and proceed's result is still returned; any other exception yields true.
        /// </summary>
        [Matches(USING_LOCAL_AREA)]
        public bool Using(Func<ILocalArea, bool> proceed)
        {
            try
            {
                // for the first release only have one area else take all
                ILocalArea area = Scope.PartialAreaListDataModel[0] as ILocalArea;
                Context[CONTEXT_CURRENT_GENERATED_AREA] = area;

                bool result = proceed(area);

                try
                {
                    if (area != null)
                    {
                        IModulePackage cpu = area.DropList[0].RackList[0].ModulePackageList.FirstOrDefault(mod => mod.Module.Type == "CPU_MODULE");

                        if (cpu != null)
                        {
                            area.Cpu = cpu.Module as IMXXModule;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return result;
            }
            catch
            {
                return true;
            }
        }

        private readonly IModulePackage _freeSlotModulePackage = new ModulePackageDataModel() { Type = "FREE_SLOT_MODULE" };

        /// <summary>
        /// Makes the area at position id current and runs proceed on it. ElementAt throws past the
        /// end of the list, and the catch turns that into true; a non-remote entry passes null to
        /// proceed.
        /// </summary>
        [Matches(USING_REMOTE_AREA_X)]
        public bool Using(int id, Func<IRemoteArea, bool> proceed)
        {
            try
            {
                IRemoteArea area = Scope.PartialAreaListDataModel.ElementAt(id) as IRemoteArea;
                Context[CONTEXT_CURRENT_GENERATED_AREA] = area;

                return proceed(area);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Works like the remote variant, then refreshes the statistics of the area's first island
        /// with the argument false.
        /// </summary>
        [Matches(USING_DISTRIBUTED_AREA_X)]
        public bool Using(int id, Func<IDistributedArea, bool> proceed)
        {
            try
            {
                IDistributedArea area = Scope.PartialAreaListDataModel.ElementAt(id) as IDistributedArea;
                Context[CONTEXT_CURRENT_GENERATED_AREA] = area;

                bool result = proceed(area);

                IIslandStatistics stats = null;

                if (area != null)
                {
                    stats = area.IslandList[0].CalculateIslandStatistics(false);
                }


                if (stats != null)
                {
                    area.IslandList[0].Statistics = stats;
                }
                return result;
            }
            catch
            {
                return true;
            }
        }

        // Definition of the moduleorder for making certain that the modules are sorted in the correct order
        private enum ModuleOrder
        {
            // cpu needs to be first
            CPU_MODULE = 0,
            // the rest should be mixed up / not matter where they are as long as the cpu is first
            RIO_DROP_ADAPTOR_MODULE = 1,
            // only if it requires an ethernet rack
            ETHERNET_COMMUNICATION_MODULE_REQUIRING_ETHERNET_RACK = 2,
            /// <summary>
            /// CreateRackModulePools places module types in ascending value order, matching Type
            /// strings to these names while ignoring case. Entries with equal values keep no
            /// guaranteed order.
            /// </summary>
            CANOPEN_COMMUNICATION_MODULE = 3,
            ETHERNET_COMMUNICATION_MODULE = 4,
            MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE = 5,
            HART_ANALOGIC_MODULE = 6,
            MODBUS_GATEWAY_COMMUNICATION_MODULE = 7,
            SSI_ENCODER_MODULE = 8,
            WIFI_ETHERNET_COMMUNICATION_MODULE = 9,
            ETHERNET_FIBER_COMMUNICATION_MODULE = 10,
            COUNTING_MODULE = 11,
            ASI_COMMUNICATION_MODULE = 12,
            MOTION_MODULE = 13,
            DIGITAL_MODULE = 14,
            // analogic module needs to be on last place to keep the slots free, when they should be free
            ANALOGIC_MODULE = 15,
        };

        /// <summary>
        /// static list of the catalog's remote drop adaptor modules, loaded on first use
        /// </summary>
        private static List<IMXXModule> _craList = new List<IMXXModule>();
    }
}
