/*
 * Implements the statement methods a rule engine calls, through the regex patterns on their
 * Matches attributes, to build a drop's hardware list. It fills racks, module pools, module
 * quantities, slot assignments and extra products. Each method that takes a proceed callback first
 * prepares shared state, runs the nested statements through the callback, then reads back what
 * they stored in the shared Context dictionary. Context links the steps: Using Rack publishes the
 * rack's module pool, Generate Module adds packages to that pool, and the pool list in Context
 * maps each pool name to its latest object. A rack must be created before Using Rack or a
 * rack-level pool statement refers to its index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    /// <summary>
    /// Works on one IDrop held in Scope, and on Context values that the base class and other
    /// controllers also read and write.
    /// </summary>
    public class DropController : GenerationControllerBase<IDrop>
    {
        /// <summary>
        /// These pattern strings equal the Matches attributes below; the capture groups line up, in
        /// order, with the parameters of the matching method.
        /// </summary>
        public const string WITH_AREA_NAME = @"With Name '([\/\w\s-_;,.#]*)'";
        public const string CREATE_RACK_X = @"Create Rack (\d+)";
        public const string USING_RACK_X = @"Using Rack (\d+)";
        public const string COPY_PRODUCT = "Copy Product";

        /// <summary>
        /// Returns true even if the rack could not be placed at the requested index; the Reference
        /// is copied from Context only after the nested statements have run.
        /// </summary>
        [Matches(@"Create Rack (\d+)")]
        public bool CreateRack(int rackId, Func<IRackPackage, bool> proceed = null)
        {
            IRackPackage rack = null;

            // A rack is only appended, never inserted, so a new rack sits at index Count and not
            // at rackId. For example, with 2 racks and rackId 5, the rack gets Id 5 at index 2,
            // the count becomes 3, and the debug message below is logged.
            if (rackId >= this.Scope.RackList.Count)
            {
                rack = new RackPackage() { Id = rackId };

                this.Scope.RackList.Add(rack);

                if (rackId >= this.Scope.RackList.Count)
                {
                    ApplicationContext.Logger.Debug("Rack were not correctly created !");
                }
            }

            // When rackId is below the count, the existing rack at that index is reused and only
            // its Reference is changed.
            if (rack == null)
            {
                rack = this.Scope.RackList.ElementAt<IRackPackage>(rackId);
            }

            if (proceed != null)
            {
                proceed(rack);
            }

            // This is read after proceed so that a reference chosen by the nested statements is
            // applied; it is null when none was set.
            rack.Reference = this.Context.Get<string>(DropController.CONTEXT_CURRENT_REFERENCE);

            return true;
        }

        /// <summary>
        /// The new pool becomes the drop's associated pool and is registered by name in the Context
        /// pool list, so later Using and Generate Module statements can find and update it.
        /// </summary>
        [Matches(@"Create ModulePool 'Area(\d+).Drop(\d+)'")]
        public bool CreateModulePoolForDrop(int areaId, int dropId, Func<IModulePool, bool> proceed = null)
        {
            try
            {
                var modulePoolName = string.Format(FORMAT_MODULE_POOL_NAME_FOR_DROP, areaId, dropId);
                var modulePool = new ModulePoolDataModel() { Name = modulePoolName };

                this.Scope.AssociatedModulePool = modulePool;

                Dictionary<string, ModulePoolDataModel> modulePoolList;

                // The list is created lazily. If Context holds some other type under this key, the
                // as-cast yields null and the pool is linked to the drop but not registered.
                if (!this.Context.ContainsKey(DropController.CONTEXT_MODULE_POOL_LIST) || this.Context[DropController.CONTEXT_MODULE_POOL_LIST] == null)
                {
                    modulePoolList = new Dictionary<string, ModulePoolDataModel>();
                }
                else
                {
                    modulePoolList = this.Context[DropController.CONTEXT_MODULE_POOL_LIST] as Dictionary<string, ModulePoolDataModel>;
                }

                if (modulePoolList != null)
                {
                    // A pool with the same name is replaced, so the list always holds the pool
                    // the drop is linked to.
                    modulePoolList[modulePoolName] = modulePool;
                    this.Context[DropController.CONTEXT_MODULE_POOL_LIST] = modulePoolList;
                }

                if (proceed == null)
                {
                    return true;
                }

                proceed(modulePool);

                // Writes the entry again after the nested statements, so the name maps to this
                // pool object even if they stored a different one under the same name.
                this.Context.Get<Dictionary<string, ModulePoolDataModel>>(DropController.CONTEXT_MODULE_POOL_LIST)[modulePool.Name] = modulePool;

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as the drop-level statement, but the pool is attached to the rack at index
        /// rackId instead of to the drop.
        /// </summary>
        [Matches(@"Create ModulePool 'Area(\d+).Drop(\d+).Rack(\d+)'")]
        public bool CreateModulePoolForRack(int areaId, int dropId, int rackId, Func<IModulePool, bool> proceed = null)
        {
            try
            {
                var modulePoolName = string.Format(FORMAT_MODULE_POOL_NAME_FOR_RACK, areaId, dropId, rackId);
                var modulePool = new ModulePoolDataModel() { Name = modulePoolName };

                // The rack must already exist at this index. Otherwise the exception is passed
                // on and no pool is registered.
                this.Scope.RackList[rackId].AssociatedModulePool = modulePool;

                Dictionary<string, ModulePoolDataModel> modulePoolList;

                if (!this.Context.ContainsKey(DropController.CONTEXT_MODULE_POOL_LIST) || this.Context[DropController.CONTEXT_MODULE_POOL_LIST] == null)
                {
                    modulePoolList = new Dictionary<string, ModulePoolDataModel>();
                }
                else
                {
                    modulePoolList = this.Context[DropController.CONTEXT_MODULE_POOL_LIST] as Dictionary<string, ModulePoolDataModel>;
                }

                if (modulePoolList != null)
                {
                    modulePoolList[modulePoolName] = modulePool;
                    this.Context[DropController.CONTEXT_MODULE_POOL_LIST] = modulePoolList;
                }

                if (proceed == null)
                {
                    return true;
                }

                proceed(modulePool);

                // Re-registers the pool after the nested statements, as for the drop-level pool.
                this.Context.Get<Dictionary<string, ModulePoolDataModel>>(DropController.CONTEXT_MODULE_POOL_LIST)[modulePool.Name] = modulePool;

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Expects modules sorted by ChannelNumber from high to low. If the largest module has no
        /// more channels than remain, it is returned; otherwise the smallest module that still
        /// covers the remainder is returned, or null if none does. For example, with modules of 32,
        /// 16 and 8 channels: 40 remaining gives 32, 10 gives 16, and 20 gives 32. The list must
        /// not be empty, because element 0 is always read.
        /// </summary>
        private static TopologyModuleDataModel GetSmallestFit(int remaingCount, IList<TopologyModuleDataModel> descendingList)
        {
            var value = descendingList.ElementAt(0);

            // Enumerable.Reverse is used here because the parameter is typed IList, so the
            // caller's list order is not changed.
            return ((value != null) && (value.ChannelNumber <= remaingCount))
                       ? value
                       : descendingList.Reverse().FirstOrDefault(m => m.ChannelNumber >= remaingCount);
        }

        /// <summary>
        /// The nested statements must store the channel count, the reference list or current
        /// reference, the quantity and the automatic-selection flag in Context. Any exception, such
        /// as a missing selection flag or an empty reference list in automatic mode, is logged and
        /// returns false.
        /// </summary>
        [Matches(@"Generate Module")]
        public bool GenerateModule(Func<IModulePackage, bool> proceed)
        {
            try
            {
                // Init all context variables
                this.Context[CONTEXT_CHANNEL_COUNT] = 0;
                this.Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                this.Context[CONTEXT_CURRENT_REFERENCE] = null;

                // The current category group and category must already be in Context; a null one
                // throws below and makes the statement return false.
                ICategoryGroupConfiguration currentCategoryGroup = this.Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);
                ICategoryConfiguration      currentCategory      = this.Context.Get<ICategoryConfiguration>(CONTEXT_CURRENT_CATEGORY);

                var topologyModule = new TopologyModuleDataModel();

                var package = new ModulePackageDataModel()
                {
                    CategoryGroup = currentCategoryGroup.Name, // Just for retro compatiblity even if this is useless ... :'(
                    Category      = currentCategory.Name,      // Just for retro compatiblity even if this is useless ... :'(
                    Object        = topologyModule
                };

                // After this call the channel count, references and reserve percentages are read
                // back from Context.
                proceed(package);

                // Retrieve all context variables
                var channelCount = this.Context.Get<int>(CONTEXT_CHANNEL_COUNT);
                
                var digitalReserveChannelCount = 0;
                var digitalReservePercentage = this.Context.Get<int>(CONTEXT_DIGITAL_CHANNEL_RESERVE);

                if (digitalReservePercentage != 0)
                {
                    // The reserve is a rounded percentage of the channel count, using default
                    // to-even rounding. For example, 45 channels at 10% gives 4.5, which rounds to
                    // 4.
                    digitalReserveChannelCount = (int) Math.Round((channelCount * digitalReservePercentage) / 100.0F);
                }

                var analogicReserveChannelCount = 0;
                var analogicReservePercentage = this.Context.Get<int>(CONTEXT_ANALOGIC_CHANNEL_RESERVE);

                if (analogicReservePercentage != 0)
                {
                    analogicReserveChannelCount = (int)Math.Round((channelCount * analogicReservePercentage) / 100.0F);
                }

                var groupCount = this.Context.Get<int>(CONTEXT_CURRENT_QUANTITY);
                
                var references = this.Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);

                // Set by Using Rack; when null, the computed packages are not stored in any pool.
                var modulePool = this.Context[CONTEXT_CURRENT_MODULE_POOL] as ModulePoolDataModel;

                // Automagic module selection 
                if ((bool)this.Context[CONTEXT_USING_AUTOMATIC_SELECTION])
                {
                    var optimalList = references.Select(reference => new TopologyModuleDataModel(reference)).ToList();

                    // Sorting from the largest module down lets GetSmallestFit and the loop below
                    // fill channels with big modules first.
                    optimalList = optimalList.OrderByDescending(mod => mod.ChannelNumber).ToList();

                    // Only the largest module's type decides which reserve is added, and only
                    // ANALOGIC_MODULE counts as analog here.
                    var digitalReserveFlag = optimalList[0].Module.Type == "DIGITAL_MODULE";
                    var analogReserveFlag = optimalList[0].Module.Type == "ANALOGIC_MODULE";

                    // Apply reserve
                    var requireChannelCount = channelCount + (digitalReserveFlag ? digitalReserveChannelCount : 0) + (analogReserveFlag ? analogicReserveChannelCount : 0);

                    // Select the most appropriate module according to the number of required slots
                    foreach (var module in optimalList)
                    {
                        // Only the module that GetSmallestFit picks for the current remainder is
                        // used, so several modules may be skipped. For example, with 40 required
                        // and modules of 32, 16 and 8: the 32 is taken once, leaving 8; the 16 is
                        // skipped; the 8 is taken once.
                        if (GetSmallestFit(requireChannelCount, optimalList) == module)
                        {

                            // Check if module-pool already contains current module to return IModulePackage instance instead of creating a new one
                            IModulePackage modulePackage = null;
                            var existingInPoolFlag = false;

                            if (modulePool != null)
                            {
                                // Reusing the package already in the pool makes quantities for the
                                // same reference add up instead of creating duplicate entries.
                                if (modulePool.ModulePackageList.Any(mod => mod.Module.Reference == module.Reference))
                                {
                                    modulePackage = modulePool.ModulePackageList.First(mod => mod.Module.Reference == module.Reference);
                                    existingInPoolFlag = true;
                                }
                            }

                            // Create new module package if not already known from module pool.
                            if (modulePackage == null)
                            {
                                modulePackage = new ModulePackageDataModel()
                                {
                                    CategoryGroup = currentCategoryGroup.Name, // Just for retro compatiblity even if this is useless ... :'(
                                    Category      = currentCategory.Name,      // Just for retro compatiblity even if this is useless ... :'(
                                    Reference     = module.Reference
                                };
                            }

                            // Integer division and remainder of the channels still needed by this
                            // module's channel count.
                            var packageQuantity = requireChannelCount / module.ChannelNumber;
                            var channelRemainder = requireChannelCount % module.ChannelNumber;

                            // One more of the current module is taken when the leftover is larger
                            // than the next smaller module can hold. For example, 60 required with
                            // modules of 32 and 16 gives 1 remainder 28; since 28 > 16 the
                            // quantity becomes 2.
                            if (packageQuantity != 0 && 
                                requireChannelCount > 0 &&
                                channelRemainder > 0 && 
                                module != optimalList.Last() &&
                                channelRemainder > optimalList[optimalList.IndexOf(module) + 1].ChannelNumber)
                            {
                                packageQuantity += 1;
                            }
                            else if (packageQuantity == 0 && requireChannelCount > 0 && channelRemainder > 0)
                            {
                                packageQuantity = 1;
                            }

                            // A remainder at or below zero truncates to a quantity of zero or
                            // less. This happens once earlier modules covered everything, and it
                            // ends the selection.
                            if (packageQuantity <= 0)
                            {
                                break;
                            }

                            modulePackage.Quantity += packageQuantity;

                            // Add solution to pool context if not already added by references
                            if (modulePool != null && !existingInPoolFlag)
                            {
                                modulePool.ModulePackageList.Add(modulePackage);
                            }
                            
                            // Can go negative when a larger module over-covers. For example, 20
                            // required with a 32-channel module leaves -12, and the next matching
                            // module then stops the loop.
                            requireChannelCount = requireChannelCount - (packageQuantity * module.ChannelNumber);
                        }
                    }
                }
                else if (channelCount != 0) // Use references
                {
                    // Every reference is sized for the full channel count on its own; the count is
                    // not split between references.
                    foreach (var reference in references)
                    {
                        // Check if module-pool already contains current module to return IModulePackage instance instead of creating a new one
                        IModulePackage modulePackage = null;
                        var existingInPoolFlag = false;

                        if (modulePool != null)
                        {
                            if (modulePool.ModulePackageList.Any(mod => mod.Module.Reference == reference))
                            {
                                modulePackage = modulePool.ModulePackageList.First(mod => mod.Module.Reference == reference);
                                existingInPoolFlag = true;
                            }
                        }

                        // Construct new module package if not already known from module pool.
                        if (modulePackage == null)
                        {
                            modulePackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = currentCategoryGroup.Name, // Just for retro compatiblity even if this is useless ... :'(
                                Category      = currentCategory.Name,      // Just for retro compatiblity even if this is useless ... :'(
                                Reference     = reference
                            };
                        }

                        var digitalReserveFlag = modulePackage.Module.Type == "DIGITAL_MODULE";
                        var analogReserveFlag = modulePackage.Module.Type == "ANALOGIC_MODULE" || modulePackage.Module.Type == "HART_ANALOGIC_MODULE";

                        // Apply reserve
                        var referenceChannelCount = channelCount + (digitalReserveFlag ? digitalReserveChannelCount : 0)+ (analogReserveFlag ? analogicReserveChannelCount : 0);

                        // A zero channel count is logged and treated as 1, which avoids division
                        // by zero and sizes one module per channel.
                        var moduleChannelCount = modulePackage.Module.ChannelNumber;
                        if (moduleChannelCount == 0)
                        {
                            ApplicationContext.Logger.Error(String.Format("Module {0} has no channel number value set",modulePackage.Module.Reference));
                            moduleChannelCount = 1;
                        }

                        // Ceiling division. For example, 45 channels plus a reserve of 4 gives 49;
                        // with 16-channel modules that is 3 + 1 = 4 modules.
                        modulePackage.Quantity +=
                        (referenceChannelCount / moduleChannelCount) +
                        (referenceChannelCount % moduleChannelCount == 0 ? 0 : 1);

                        // Add solution to pool context if necessary
                        if (modulePool != null && !existingInPoolFlag)
                        {
                            modulePool.ModulePackageList.Add(modulePackage);
                        }
                    }
                }
                else 
                {
                    // CN mode
                    var currentReference = this.Context.Get<string>(CONTEXT_CURRENT_REFERENCE);

                    // With no channel count, the single current reference is used and its quantity
                    // comes straight from Context. A package already in the pool keeps its
                    // quantity unchanged.
                    if (currentReference != null)
                    {
                        IModulePackage modulePackage = null;
                        var existingInPoolFlag = false;

                        if (modulePool != null)
                        {
                            if (modulePool.ModulePackageList.Any(mod => mod.Module.Reference == currentReference))
                            {
                                modulePackage = modulePool.ModulePackageList.First(mod => mod.Module.Reference == currentReference);
                                existingInPoolFlag = true;
                            }
                        }

                        // Construct new module package if not already known from module pool.
                        if (modulePackage == null)
                        {
                            modulePackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = currentCategoryGroup.Name, // Just for retro compatiblity even if this is useless ... :'(
                                Category = currentCategory.Name,      // Just for retro compatiblity even if this is useless ... :'(
                                Reference = currentReference,
                                Quantity = groupCount
                            };
                        }

                        if (modulePool != null && !existingInPoolFlag)
                        {
                            modulePool.ModulePackageList.Add(modulePackage);
                        }
                    }
                }

                // Stores the pool under its name again so the Context list holds the updated
                // object; this requires the list to exist in Context.
                if (modulePool != null)
                {
                    this.Context.Get<Dictionary<string, ModulePoolDataModel>>(CONTEXT_MODULE_POOL_LIST)[modulePool.Name] = modulePool;
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through the return value rather than rethrown, unlike the
                // module-pool statements.
                ApplicationContext.Logger.Error($"Module generation failed: {ex.Message}");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Stores the captured name as the drop's area name and always succeeds.
        /// </summary>
        [Matches(@"With Name '([\/\w\s-_;,.#]*)'")]
        public bool WithAreaName(string name)
        {
            this.Scope.AreaName = name;
            return true;
        }

        [Matches(@"Using Rack (\d+)")]
        public bool Using(int id, Func<IRackPackage, bool> proceed)
        {
            try
            {
                // An index outside the rack list throws here, and the catch below turns that into
                // a false result.
                var rack = this.Scope.RackList.ElementAt<IRackPackage>(id);

                // Publishes the rack and its pool so nested Generate Module statements add their
                // packages to this rack's pool.
                this.Context[CONTEXT_CURRENT_RACK] = rack;
                this.Context[CONTEXT_CURRENT_MODULE_POOL] = rack.AssociatedModulePool;

                var result = proceed(rack);

                // Retrieve first package which must be a cpu or a scanner
                string[] firstModuleList = {"CPU_MODULE", "RIO_DROP_ADAPTOR_MODULE"};

                // Packages are split into three groups: first-slot types, modules needing an
                // Ethernet slot, and all others. Power supplies and first-slot types are left out
                // of the last two. Each package's module must be an IMXXModule, or the cast throws
                // and the statement returns false.
                var firstSlotTypeList = rack.ModulePackageList.Where(mp => firstModuleList.Contains(mp.Module.Type)).ToList();

                // Retrieve ethernet module package list including communication module
                var ethModuleList = rack.ModulePackageList.Where(mp => ((IMXXModule)mp.Module).RequiresEthernetRack && 
                                                                   mp.Module.Type != "POWER_SUPPLY_MODULE" && !firstModuleList.Contains(mp.Module.Type)).ToList();
                // Retrieve all module package
                var moduleList = rack.ModulePackageList.Where(mp => !((IMXXModule)mp.Module).RequiresEthernetRack && 
                                                              mp.Module.Type != "POWER_SUPPLY_MODULE" && !firstModuleList.Contains(mp.Module.Type)).ToList();

                // Counts the slots still taken by the last placed module that spans several slots.
                // The stop check below uses list sizes, not remaining quantities, so exhausted
                // packages leave slots empty instead of ending the loop.
                var rackSlotNumbers = 0;

                // Iterate over all slots
                foreach (var slot in rack.SlotList)
                {
                    // If rack slotNumber is different than 0 this mean that the module associated to this slot is not known.
                    
                    if (rackSlotNumbers != 0)
                    {
                        // Slot is now reserved...
                        slot.AssociatedModule = null; // No module is now allowed is this slot

                        // Slot number decrement
                        rackSlotNumbers--;
                    }
                    else if (slot.AssociatedModule == null)
                    {
                        // No module associated to the current slot
                        // Let's first try to find a not null module package in the list of CPU Package
                        slot.AssociatedModule = firstSlotTypeList.FirstOrDefault(mp => mp.Quantity != 0);
                        // First-slot packages are placed before any other, one unit of Quantity
                        // per slot they occupy.
                        if (slot.AssociatedModule != null && slot.AssociatedModule.Quantity > 0)
                        {
                            slot.AssociatedModule.Quantity--;

                            var slotNumber = slot.AssociatedModule.Module.SlotNumber;

                            // A module spanning N slots marks the next N-1 slots as taken. For
                            // example, a 2-slot module in slot 3 leaves slot 4 empty and slot 5
                            // free.
                            rackSlotNumbers = slotNumber - 1;
                        }
                        else 
                        {
                            // no CPU left...

                            // Let's try to force switch Ethernet or Connectivity modules if there are not CPU anymore...
                            // find if there is some ethernet module packages in the list
                            if (ethModuleList.Count == 0 && moduleList.Count == 0)
                            {
                                // No ethernet or standard module remaining...
                                // Stop right there
                                break;
                            }

                            // Ethernet-capable slots take Ethernet-requiring modules first and
                            // fall back to standard ones; other slots take only standard modules.
                            if (slot.SupportsEthernet)
                            {
                                // EthNt module list
                                slot.AssociatedModule = ethModuleList.FirstOrDefault(mp => mp.Quantity != 0);
                                if (slot.AssociatedModule != null && slot.AssociatedModule.Quantity > 0)
                                {
                                    slot.AssociatedModule.Quantity--;

                                    var slotNumber = slot.AssociatedModule.Module.SlotNumber;

                                    rackSlotNumbers = slotNumber - 1;
                                }
                                else 
                                {
                                    slot.AssociatedModule = moduleList.FirstOrDefault(mp => mp.Quantity != 0);
                                    if (slot.AssociatedModule != null && slot.AssociatedModule.Quantity > 0)
                                    {
                                        slot.AssociatedModule.Quantity--;

                                        var slotNumber = slot.AssociatedModule.Module.SlotNumber;

                                        rackSlotNumbers = slotNumber - 1;
                                    }
                                }
                            }
                            else
                            {
                                // Module list
                                slot.AssociatedModule = moduleList.FirstOrDefault(mp => mp.Quantity != 0);
                                if (slot.AssociatedModule != null && slot.AssociatedModule.Quantity > 0)
                                {
                                    slot.AssociatedModule.Quantity--;

                                    var slotNumber = slot.AssociatedModule.Module.SlotNumber;

                                    rackSlotNumbers = slotNumber - 1;
                                }
                            }
                        }
                    }
                }

                // Set qty for reference generation request and confirm package creation in drop
                // Setting this to 1 means that we want a least one reference for each...
                foreach (var modulePackage in rack.ModulePackageList)
                {

                    // This overwrites the quantities decremented during slot placement, so units
                    // left unplaced are not reflected in Quantity.
                    modulePackage.Quantity = 1;
                }

                return result;
            }
            catch
            {
                return false;
            }
        }

        [Matches(@"Copy Product")]
        public bool CopyProduct(Func<IDrop, bool> proceed)
        {
            // Resets these values so a reference or quantity from an earlier statement is not
            // carried into this product.
            this.Context[CONTEXT_CURRENT_QUANTITY] = 0; 
            this.Context[CONTEXT_REFERENCE_LIST] = null; 
            this.Context[CONTEXT_CURRENT_REFERENCE] = null;

            // The callback's result is ignored; only the reference and quantity it leaves in
            // Context are used.
            proceed(this.Scope);

            var reference     = this.Context.Get<string>(CONTEXT_CURRENT_REFERENCE);
            var productCount  = this.Context.Get<int>(CONTEXT_CURRENT_QUANTITY);
            
            // A quantity of zero, which is the value left when the nested statements set none, is
            // taken as one product.
            if (productCount == 0)
            {
                productCount = 1;
            }
            
            // Check if entry valid
            if (String.IsNullOrEmpty(reference))
            {
                // With no reference, nothing is added but the statement still succeeds.
                return true;
            }
            
            // Add Product Package
            this.Scope.MiscProductList.Add(new ProductPackage()
                {
                    Reference = reference,
                    Quantity  = productCount,
                    Object    = CatalogManager.Instance.GetProductFromReference(reference)
                }
            );

            return true;
        }
    }
}
