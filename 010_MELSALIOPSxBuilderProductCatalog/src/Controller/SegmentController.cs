/*
 * Rule-statement handlers, matched by their text patterns, build the module and accessory packages
 * for the segment held in Scope and for the module pools linked to it. Each handler resets some
 * shared Context entries and runs the nested proceed callback, which fills them with a channel
 * count, a reference list, a current reference or filters. The handler then reads them back to
 * size, create or copy packages. Module pools are kept in a dictionary in the Context keyed by
 * pool name. CreateModulePool registers a pool and links it to the segment, GenerateModule adds
 * packages to the current pool, and the copy handlers move single units from a pool into the
 * segment's own package list. Copying therefore needs a pool linked to the segment or set in the
 * Context beforehand.
 */
using Ancestry.Daisy.Statements;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    /// <summary>
    /// Using, CreateModule, CreateAccessory and CreateModulePool swallow exceptions and return
    /// true. GenerateModule, GenerateAccessory and the copy handlers log the error and return
    /// false.
    /// </summary>
    public class SegmentController : GenerationControllerBase<ISegment>
    {
        #region Using

        /// <summary>
        /// Verifie that all modules contained in the scope are used by the selected inputs/outputs
        /// </summary>
        /// <param name="id"></param>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches("Using Module")]
        public bool Using(int id, Func<IModulePackage, bool> proceed)
        {
            try
            {
                // All returns true for an empty package list, so a segment with no modules passes;
                // an exception thrown by the callback also counts as passing.
                return Scope.ModulePackageList.All(proceed);                
            }
            catch
            {
                return true;
            }
        }

        #endregion

        #region GenerateModule

        /// <summary>
        /// Picks the next module size for a remaining channel count from a list sorted largest
        /// first. It returns the largest module if that fits at least once, otherwise the smallest
        /// module big enough to hold everything left. With channel numbers 16, 8 and 4, a remaining
        /// 20 gives 16 and a remaining 6 gives 8. A count of zero or less gives the smallest
        /// module, and ElementAt(0) throws on an empty list.
        /// </summary>
        private TopologyModuleDataModel GetSmallestFit(int remaingCount, IEnumerable<TopologyModuleDataModel> descendingList)
        {
            TopologyModuleDataModel DescendingFirst = descendingList.ElementAt(0);
            if (DescendingFirst != null && DescendingFirst.ChannelNumber <= remaingCount)
            {
                return DescendingFirst;
            }

            // Reversing puts the list smallest first, so this finds the smallest module still
            // covering the count; when the first test failed because the largest module is bigger,
            // that module itself matches here.
            return descendingList.Reverse().FirstOrDefault(m => m.ChannelNumber >= remaingCount);
        }

        /// <summary>
        /// genere les seans a partir d'une liste de reference passée en contexte
        /// </summary>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches("Generate Module")]
        public bool GenerateModule(Func<IModulePackage, bool> proceed)
        {
            try
            {
                // These entries are reset before proceed so the nested statements start with a
                // zero channel count, an empty reference list and no chosen reference; all three
                // are read back afterward.
                Context[CONTEXT_CHANNEL_COUNT] = 0;
                Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                Context[CONTEXT_CURRENT_REFERENCE] = null;
                var currentCategoryGroup = Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);
                var currentCategory = Context.Get<ICategoryConfiguration>(CONTEXT_CURRENT_CATEGORY);
                var topo = new TopologyModuleDataModel();
                // This package wraps a blank topology module and carries the current group and
                // category; it is only handed to the nested statements and is not stored in any
                // list here.
                var modulePackage = new ModulePackageDataModel()
                {
                    CategoryGroup = currentCategoryGroup.Name,
                    Category = currentCategory.Name,
                    Object = topo
                };
                proceed(modulePackage);
                int ChannelCount = Context.Get<int>(CONTEXT_CHANNEL_COUNT);
                int reservedDigitalChannel = 0;
                int digitalReserve = Context.Get<int>(CONTEXT_DIGITAL_CHANNEL_RESERVE);
                if (digitalReserve != 0)
                {
                    // The reserve is a percentage of the channel count, rounded to nearest with
                    // midpoints going to even: 30 channels at 20 % gives 6, while 25 channels at
                    // 10 % gives 2.5, which rounds to 2.
                    reservedDigitalChannel = (int)System.Math.Round(ChannelCount * digitalReserve / 100f);
                }
                int reservedAnalogChannel = 0;
                int analogReserve = Context.Get<int>(CONTEXT_ANALOGIC_CHANNEL_RESERVE);
                if (analogReserve != 0)
                {
                    reservedAnalogChannel = (int)System.Math.Round(ChannelCount * analogReserve / 100f);
                }
                var references = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);
                // The pool may be absent; then packages are still sized but not stored in any
                // pool.
                ModulePoolDataModel currentModulePool = Context[CONTEXT_CURRENT_MODULE_POOL] as ModulePoolDataModel;
                var area = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
                var segment = Context.Get<ISegment>(CONTEXT_CURRENT_SEGMENT);
                var quantity = Context.Get<int>(CONTEXT_CURRENT_QUANTITY);

                // Nested counts by area id, category group name, category name and segment id,
                // then module reference; automatic mode adds the channels each chosen reference
                // covers.
                var channelCountByArea = Context.Get<CountByReferenceBySegmentByCategoryByGroupByArea>(CONTEXT_OUTPUT_CHANNEL_COUNTS);
                // There are three modes. Automatic selection picks module sizes to cover the
                // channels. Otherwise, with a channel count, every listed reference is sized to
                // cover it alone; with no channel count, the single current reference is added
                // with the context quantity. The cast throws if the flag is missing, which leads
                // to the catch and a false result.
                if ((bool)Context[CONTEXT_USING_AUTOMATIC_SELECTION])
                {
                    var list = references.Select(reference => new TopologyModuleDataModel(reference)).ToList();
                    string moduleKind = Context.Get<string>(CONTEXT_CURRENT_MODULE_KIND);
                    // Candidates are narrowed to modules whose Kind property equals the current
                    // module kind; when none match, every reference is kept instead.
                    var candidates = list.Where(m =>
                    {
                        var kind = m.Module.PropertyList.Find(p => p.Name == "Kind");
                        return kind != null && kind.Value == moduleKind;
                    }).ToList();
                    if (candidates.Any())
                    {
                        list = candidates.ToList();
                    }

                    // Largest first, as GetSmallestFit expects; list[0] below throws on an empty
                    // reference list, which makes the method return false.
                    list = list.OrderByDescending(mod => mod.ChannelNumber).ToList();

                    // Only the largest module's type decides which reserve is added, so the whole
                    // list is treated as digital or analog on the strength of that one module.
                    bool isDigital = list[0].Module.Type == "DIGITAL_INPUT" ||
                    list[0].Module.Type == "DIGITAL_OUTPUT";
                    bool isAnalogic = list[0].Module.Type == "ANALOG_INPUT" ||
                    list[0].Module.Type == "ANALOG_OUTPUT";
                    // Example: 30 channels with a 20 % digital reserve on digital modules gives 36
                    // channels to cover.
                    var packageChannelCountLeft = ChannelCount +
                        (isDigital ? reservedDigitalChannel : 0) +
                        (isAnalogic ? reservedAnalogChannel : 0);
                    // Modules are visited largest first, and only the one GetSmallestFit picks for
                    // the current remainder is used. With 16, 8 and 4 channel modules and 36 to
                    // cover, 16 is taken twice leaving 4. Then 8 is skipped because the pick is
                    // now 4, and 4 is taken once.
                    foreach (TopologyModuleDataModel module in list)
                    {
                        if (GetSmallestFit(packageChannelCountLeft, list) == module)
                        {
                            IModulePackage existingPackage = null;
                            var alreadyPresent = false;
                            if (currentModulePool != null &&
                                currentModulePool.ModulePackageList.Any(mod => mod.Module.Reference == module.Reference))
                            {
                                existingPackage = currentModulePool.ModulePackageList.First(mod => mod.Module.Reference == module.Reference);
                                alreadyPresent = true;
                            }
                            if (existingPackage == null)
                            {
                                existingPackage = new ModulePackageDataModel()
                                {
                                    Reference = module.Reference
                                };
                            }

                            // The remainder may already be negative here; C# division and
                            // remainder truncate toward zero, so -2 against a 4 channel module
                            // gives 0 modules and remainder -2, which reaches the break below.
                            int moduleCount = packageChannelCountLeft / module.ChannelNumber;
                            int remainChannel = packageChannelCountLeft % module.ChannelNumber;
                            // One more unit of this size is taken when the leftover exceeds the
                            // next smaller module, instead of filling it with smaller ones. With
                            // 30 to cover and modules of 16 and 8, one module leaves 14, which is
                            // more than 8. Two modules are then taken and the count drops to -2.
                            if (moduleCount != 0 && packageChannelCountLeft > 0 && remainChannel > 0 &&
                                module != list.Last() && remainChannel > list[list.IndexOf(module) + 1].ChannelNumber)
                            {
                                moduleCount++;
                            }
                            else if (moduleCount == 0 && packageChannelCountLeft > 0 && remainChannel > 0)
                            {
                                // A module bigger than what is left is still taken once to cover
                                // the rest.
                                moduleCount = 1;
                            }

                            // The count can only be zero here when nothing is left to cover, so
                            // the loop ends.
                            if (moduleCount <= 0)
                            {
                                break;
                            }

                            // Quantities add up, so a reference already in the pool grows instead
                            // of appearing twice.
                            existingPackage.Quantity += moduleCount;
                            if (currentModulePool != null)
                            {
                                if (!alreadyPresent)
                                {
                                    currentModulePool.ModulePackageList.Add(existingPackage);
                                }
                            }

                            // The remainder goes negative when an extra unit was taken; the spare
                            // channels then make every later pick yield zero modules.
                            packageChannelCountLeft -= moduleCount * module.ChannelNumber;
                            var currentCategoryConfiguration = Context.Get<ICategoryConfiguration>(CONTEXT_CURRENT_CATEGORY);
                            var currentCategoryGroupConfiguration = Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);
                            var referenceCountBySegment =
                                channelCountByArea[area.Id][currentCategoryGroupConfiguration.Name][currentCategoryConfiguration.Name][segment.Id];
                            // When the count went negative, only the channels still needed are
                            // recorded: with 30 left, two 16 channel modules take it to -2, so 30
                            // is added rather than 32.
                            var channelAdded = packageChannelCountLeft >= 0 ? (moduleCount * module.ChannelNumber) : ((packageChannelCountLeft + (moduleCount * module.ChannelNumber)));
                            // Counts for the same reference add up across calls for the same area,
                            // group, category and segment.
                            if (referenceCountBySegment.ContainsKey(module.Reference) == false)
                            {
                                referenceCountBySegment[module.Reference] = channelAdded;
                            }
                            else
                            {
                                referenceCountBySegment[module.Reference] += channelAdded;
                            }
                        }
                    }
                }
                else if (ChannelCount != 0)
                {
                    // Each reference is sized against the full channel count by itself, so two
                    // listed references each get enough modules for all channels.
                    foreach (var reference in references)
                    {
                        IModulePackage existingPackage = null;
                        bool alreadyPresent = false;
                        if (currentModulePool != null &&
                            currentModulePool.ModulePackageList.Any(mod => mod.Module.Reference == reference))
                        {
                            existingPackage = currentModulePool.ModulePackageList.First(mod => mod.Module.Reference == reference);
                            alreadyPresent = true;
                        }
                        if (existingPackage == null)
                        {
                            existingPackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = currentCategoryGroup.Name,
                                Category = currentCategory.Name,
                                Reference = reference
                            };
                        }

                        var isDigital = existingPackage.Module.Type == "DIGITAL_INPUT" ||
                            existingPackage.Module.Type == "DIGITAL_OUTPUT";
                        var isAnalogic = existingPackage.Module.Type == "ANALOG_INPUT" ||
                            existingPackage.Module.Type == "ANALOG_OUTPUT";
                        // The reserve is added to a per-reference count, so each reference is
                        // sized against the base channel count plus its own reserve.
                        var referenceChannelCount = ChannelCount + (isDigital ? reservedDigitalChannel : 0) + (isAnalogic ? reservedAnalogChannel : 0);
                        var genericChannelCount = existingPackage.Module.ChannelNumber;
                        // A module with zero channels would divide by zero; it is logged and
                        // treated as one channel per module, so its quantity equals the channel
                        // count.
                        if (genericChannelCount == 0)
                        {
                            ApplicationContext.Logger.Error($"Module {existingPackage.Module.Reference} has no channel number value set");
                            genericChannelCount = 1;
                        }
                        // Ceiling division: 36 channels on 16 channel modules gives 2, plus 1 for
                        // the remainder, so 3 modules.
                        existingPackage.Quantity += (referenceChannelCount / genericChannelCount) +
                                                    ((referenceChannelCount % genericChannelCount == 0) ? 0 : 1);

                        var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                        var product = catalog.GetProductFromReference<ISTBModule>(reference);
                        // For a product of type KIT_EXTENSION_CANOPEN, a device package is
                        // attached whose quantity is the channel count including reserve.
                        if (product.Type == "KIT_EXTENSION_CANOPEN")
                        {
                            existingPackage.AssociatedDeviceList.Add(new ProductPackage()
                            {
                                Quantity = referenceChannelCount
                            });
                        }

                        if (currentModulePool != null)
                        {
                            if (!alreadyPresent)
                            {
                                currentModulePool.ModulePackageList.Add(existingPackage);
                            }
                        }
                    }
                }
                else
                {
                    // With no channel count, only the single reference chosen by the nested
                    // statements is used; when none was chosen, nothing is added.
                    var currentReference = Context.Get<string>(CONTEXT_CURRENT_REFERENCE);
                    if (currentReference != null)
                    {
                        IModulePackage existingPackage = null;
                        bool alreadyPresent = false;
                        if (currentModulePool != null &&
                            currentModulePool.ModulePackageList.Any(mod => mod.Module.Reference == currentReference))
                        {
                            existingPackage = currentModulePool.ModulePackageList.First(mod => mod.Module.Reference == currentReference);
                            alreadyPresent = true;
                        }
                        if (existingPackage == null)
                        {
                            // The context quantity applies only to a new package; a package
                            // already in the pool keeps its quantity.
                            existingPackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = currentCategoryGroup.Name,
                                Category = currentCategory.Name,
                                Reference = currentReference,
                                Quantity = quantity
                            };
                        }
                        if (currentModulePool != null)
                        {
                            if (!alreadyPresent)
                            {
                                currentModulePool.ModulePackageList.Add(existingPackage);
                            }
                        }
                    }
                }

                // The pool is stored again under its name, so later handlers reading the pool list
                // find this instance.
                if (currentModulePool != null)
                {
                    Context.Get<Dictionary<string, ModulePoolDataModel>>(CONTEXT_MODULE_POOL_LIST)[currentModulePool.Name] =
                        currentModulePool;
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a missing context entry or an empty reference list, is
                // logged and reported as false.
                ApplicationContext.Logger.Error($"Module generation failed: {ex.Message}");
                return false;
            }

            return true;
        }

        #endregion

        #region GenerateAccessory

        /// <summary>
        /// Genere les accessoires a partir d'une liste de reference passée en contexte (valable uniquement pour la generation d'un ccpa)
        /// </summary>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches("Generate Accessory")]
        public bool GenerateAccessory(Func<ISegment, bool> proceed)
        {
            try
            {
                // The accessory list has to be in the context already; new accessories are
                // appended to it, and earlier ones stay.
                var accessoryPackageList = Context.Get<List<IAccessoryPackage>>(CONTEXT_ACCESSORY_LIST);
                Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                Context[CONTEXT_CURRENT_REFERENCE] = null;
                proceed(Scope);
                var references = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);

                // Each collected reference becomes its own accessory with quantity 1, so a
                // reference listed twice gives two entries.
                accessoryPackageList.AddRange(references.Select(reference => new AccessoryPackageDataModel() { Reference = reference, Quantity = 1 }));
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error($"Accessory generation failed: {ex.Message}");
                return false;
            }
            return true;
        }

        #endregion

        #region CreateModule

        /// <summary>
        /// Creation d'un package
        /// </summary>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches("Create Module")]
        public bool CreateModule(Func<IModulePackage, bool> proceed)
        {
            try
            {

                var module = new TopologyModuleDataModel();
                var modulePackage = new ModulePackageDataModel() { Object = module, Quantity = 1 };
                // The package is added to the segment before proceed so the nested statements can
                // see it. It stays there even if they throw, since the catch still returns true.
                Scope.ModulePackageList.Add(modulePackage);
                proceed(modulePackage);
                // Reference, group and category are read after the nested statements set them; a
                // reference that is absent or not a string leaves it null.
                module.Reference = Context[CONTEXT_CURRENT_REFERENCE] as string;
                modulePackage.CategoryGroup = Context.Get<string>(CONTEXT_CURRENT_CATEGORY_GROUP);
                modulePackage.Category = Context.Get<string>(CONTEXT_CURRENT_CATEGORY);

                return true;
            }
            catch
            {
                return true;
            }
        }

        #endregion

        #region CreateAccessory

        /// <summary>
        /// Cree les accessoires à partir d'une liste de reference passée en contexte (valable uniquement pour la generation d'un ccpa)
        /// </summary>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches("Create Accessory")]
        public bool CreateAccessory(Func<ISegment, bool> proceed)
        {
            try
            {
                // When the segment has no list, a new list is created and attached to Scope, so
                // the added accessories are kept on it.
                var accessoryPackageList = Scope.AccessoryPackageListDataModel;
                if (accessoryPackageList == null)
                {
                    accessoryPackageList = new List<IAccessoryPackage>();
                    Scope.AccessoryPackageListDataModel = accessoryPackageList;
                }
                else
                {
                    // An existing list is emptied, so each run replaces the segment's accessories
                    // instead of adding to them.
                    accessoryPackageList.Clear();
                }
                Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                Context[CONTEXT_CURRENT_REFERENCE] = null;
                // Like GenerateAccessory, except that the accessories go onto the segment itself
                // and failures are swallowed with a true result.
                proceed(Scope);
                var references = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);

                accessoryPackageList.AddRange(references.Select(reference => new AccessoryPackageDataModel() { Reference = reference, Quantity = 1 }));
            }
            catch
            {
            }
            return true;
        }
        #endregion

        #region CreateModulePool

        [Matches("Create ModulePool 'Area(\\d+).Island(\\d+).Segment(\\d+)'")]
        public bool CreateModulePool(int areaId, int islandId, int segmentId, Func<IModulePool, bool> proceed = null)
        {
            try
            {
                // The name is built from the area, island and segment numbers captured by the
                // statement pattern.
                var modulePoolName = string.Format(FORMAT_MODULE_POOL_NAME_FOR_SEGMENT, areaId, islandId, segmentId);
                var modulePool = new ModulePoolDataModel() { Name = modulePoolName };
                Scope.AssociatedModulePool = modulePool;
                Dictionary<string, ModulePoolDataModel> modulePoolList;

                // The pool list is created on first use. A context value of another type gives
                // null through the as cast, so the pool is linked to the segment but not listed.
                if (!Context.ContainsKey(CONTEXT_MODULE_POOL_LIST) ||
                    Context[CONTEXT_MODULE_POOL_LIST] == null)
                {
                    modulePoolList = new Dictionary<string, ModulePoolDataModel>();
                }
                else
                {
                    modulePoolList = Context[CONTEXT_MODULE_POOL_LIST] as Dictionary<string, ModulePoolDataModel>;
                }

                if (modulePoolList != null)
                {
                    // A pool with the same name is replaced, so the list always holds the pool
                    // the scope is linked to.
                    modulePoolList[modulePoolName] = modulePool;
                    Context[CONTEXT_MODULE_POOL_LIST] = modulePoolList;                    
                }

                // Without nested statements, the empty pool is only linked and registered.
                if (proceed == null)
                {
                    return true;
                }

                proceed(modulePool);
                // After the nested statements fill the pool, it is stored again under its name in
                // whatever pool list is then in the context.
                Context.Get<Dictionary<string, ModulePoolDataModel>>(CONTEXT_MODULE_POOL_LIST)[modulePool.Name] = modulePool;

                return true;

            }
            catch
            {
                return true;
            }
        }

        #endregion

        #region Copy modules

        /// <summary>
        /// Moves single units from a module pool into the segment's package list. Nested statements
        /// may set a reference list, a type list and a pool in the context. These are cleared
        /// first, so a null filter means no filtering and a null pool means the segment's own pool.
        /// A maxNumber of -1 means no limit; any other value caps the units copied across all
        /// packages together.
        /// </summary>
        private bool CopyModules(Func<ISegment, bool> proceed, int maxNumber = -1)
        {
            try
            {
                var listToRemove = new List<IModulePackage>();
                var listToUpdate = new Dictionary<IModulePackage, int>();
                Context[CONTEXT_TYPE_LIST] = null;
                Context[CONTEXT_REFERENCE_LIST] = null;
                Context[CONTEXT_CURRENT_MODULE_POOL] = null;
                var modulePool = Scope.AssociatedModulePool;
                proceed(Scope);

                if (Context[CONTEXT_CURRENT_MODULE_POOL] != null)
                {
                    modulePool = Context.Get<ModulePoolDataModel>(CONTEXT_CURRENT_MODULE_POOL);
                }

                var references = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);
                var types = Context.Get<List<string>>(CONTEXT_TYPE_LIST);
                var quantity = 0;

                // quantity is the budget left, shared by every package in the loop.
                if (maxNumber != -1)
                {
                    quantity = maxNumber;
                }

                // A package is copied only when it passes each filter that is set: its reference
                // is in the reference list and its type is in the type list.
                foreach (var package in modulePool.ModulePackageList)
                {
                    bool copy = true;

                    if (references != null)
                    {
                        if (!references.Any(reference => reference == package.Module.Reference))
                        {
                            copy = false;
                        }
                    }

                    if (types != null)
                    {
                        if (!types.Any(type => type == package.Module.Type))
                        {
                            copy = false;
                        }
                    }

                    if (copy)
                    {
                        int number = package.Quantity;

                        // The budget counter is decreased before each copy, and copying stops once
                        // it drops below zero. With maxNumber 3 and a package of 5, three copies
                        // leave the counter at 0, and the fourth turn makes it -1 and stops, so
                        // the source keeps 2. The counter then stays negative, so later packages
                        // copy nothing, and a maxNumber of 0 copies nothing at all.
                        for (int i = 0; i < package.Quantity; i++)
                        {
                            if (maxNumber != -1 && quantity >= 0)
                            {
                                quantity--;
                            }

                            if (maxNumber != -1 && quantity < 0)
                            {
                                break;
                            }

                            // Each unit becomes its own package of quantity 1; the accessory,
                            // device and option lists are new lists holding the same items as the
                            // source.
                            var newPackage = new ModulePackageDataModel()
                            {
                                CategoryGroup = package.CategoryGroup,
                                Category = package.Category,
                                Reference = package.Module.Reference,
                                Quantity = 1,
                                AssociatedAccessoryList = new List<Interface.Plant.IAccessoryPackage>(package.AssociatedAccessoryList),
                                AssociatedDeviceList = package.AssociatedDeviceList.Count != 0 ? new List<Interface.Product.IProductPackage>(package.AssociatedDeviceList) : new List<Interface.Product.IProductPackage>(),
                                AssociatedOptionList = new List<Interface.Plant.IOptionPackage>(package.AssociatedOptionList)
                            };
                            Scope.ModulePackageList.Add(newPackage);
                            number--;
                        }

                        // A fully copied package is removed from the pool, and a partly copied one
                        // keeps the units left. A matching package with quantity 0 is removed too.
                        if (number == 0)
                        {
                            listToRemove.Add(package);
                        }
                        else
                        {
                            listToUpdate[package] = number;
                        }
                    }
                }

                // Removals and updates wait until after the loop, so the pool's list is not
                // changed while it is being enumerated.
                foreach (var package in listToRemove)
                {
                    // Removal uses the pool the packages were copied from, which may have been
                    // picked through the context.
                    modulePool.ModulePackageList.Remove(package);
                }

                foreach (var package in listToUpdate.Keys)
                {
                    package.Quantity = listToUpdate[package];
                }
            }
            catch (Exception ex)
            {
                // This is also reached when no pool is linked to the segment and none was set in
                // the context.
                ApplicationContext.Logger.Error($"Module copy failed: {ex.Message}");
                return false;
            }

            return true;
        }

        #region Copy X modules

        /// <summary>
        /// Copie les modules du pool a la categorie associé (segment)
        /// </summary>
        /// <param name="quantity"></param>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches(@"Copy (\d+) Module")]
        public bool CopyXModules(int quantity, Func<ISegment, bool> proceed)
        {
            // The captured count is the copy limit; the pattern only takes digits, so it is never
            // -1.
            return CopyModules(proceed, quantity);
        }

        #endregion

        #region Copy all module

        /// <summary>
        /// Copie les modules du pool a la categorie associé (segment)
        /// </summary>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches("Copy all Module")]
        public bool CopyAllModules(Func<ISegment, bool> proceed)
        {
            // No limit is passed, so every matching unit is moved out of the pool.
            return CopyModules(proceed);
        }

        #endregion

        #endregion Copy modules
    }
}
