/*
 * Builds a rack package's contents by running nested statement blocks and collecting what those
 * blocks leave in shared context slots. Each generating method resets its context slots first,
 * calls the delegate on the rack, then reads the slots back: reference lists become accessories
 * with quantity one, and reference, type and pool selections decide which module pool entries are
 * split into single-unit module packages on the rack. Copied units are taken out of the pool by
 * lowering or removing its entries. Exceptions inside these methods are swallowed and the
 * statement still reports success.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ancestry.Daisy.Statements;

    using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
    using MELSALIO.PSxBuilder.ProductCatalog.Plant;
    using MELSALIO.PSxBuilder.Interface.Plant;
    using System.Linq.Expressions;

    public class RackController : GenerationControllerBase<IRackPackage>
    {
        [Matches("Using Module")]
        public bool Using(int id, Func<IModulePackage, bool> proceed)
        {
            try
            {
                // All stops at the first module package for which the delegate returns false, and
                // that false is returned.
                return this.Scope.ModulePackageList.All(proceed);
            }
            catch
            {
            }

            // Reached only after an exception, which is ignored.
            return true;
        }

        [Matches("Generate Accessory")]
        public bool GenerateAccessory(Func<IRackPackage, bool> proceed)
        {
            try
            {
                // The accessory list already in the context is appended to rather than replaced.
                List<IAccessoryPackage> associatedAccessoryList = this.Context.Get<List<IAccessoryPackage>>(CONTEXT_ACCESSORY_LIST);

                // Cleared so only references added by the nested block are collected.
                this.Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                this.Context[CONTEXT_CURRENT_REFERENCE] = null;

                proceed(this.Scope);

                var referenceList = this.Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);

                // Each collected reference becomes its own accessory with quantity 1, so a
                // repeated reference yields repeated entries.
                associatedAccessoryList.AddRange(referenceList.Select(reference => new AccessoryPackageDataModel() 
                {
                    Reference = reference, 
                    Quantity = 1
                }));
            }
            catch
            {
            }

            return true;
        }

        [Matches("Create Accessory")]
        public bool CreateAccessory(Func<IRackPackage, bool> proceed)
        {
            try
            {
                if (this.Scope.AccessoryPackageListDataModel == null)
                {
                    this.Scope.AccessoryPackageListDataModel = new List<IAccessoryPackage>();
                }
                else
                {
                    // The rack's accessory list is rebuilt from scratch on every call.
                    this.Scope.AccessoryPackageListDataModel.Clear();
                }

                // The outer reference slots are saved so a block nested inside another generation
                // step can restore them afterwards; if an exception occurs before the restore, the
                // replaced values stay in the context.
                var currentReferenceList = this.Context[CONTEXT_REFERENCE_LIST];
                var currentReference = this.Context[CONTEXT_CURRENT_REFERENCE];
                this.Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                this.Context[CONTEXT_CURRENT_REFERENCE] = null;

                proceed(this.Scope);

                var referenceList = this.Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);

                foreach (var reference in referenceList)
                {
                    AccessoryPackageDataModel package = new AccessoryPackageDataModel();
                    package.Reference = reference;
                    package.Quantity = 1;
                    this.Scope.AccessoryPackageListDataModel.Add(package);
                }

                this.Context[CONTEXT_REFERENCE_LIST] = currentReferenceList;
                this.Context[CONTEXT_CURRENT_REFERENCE] = currentReference;
            }
            catch
            {
            }

            return true;
        }

        private bool CopyModules(Func<IRackPackage, bool> proceed, int maxNumber = -1)
        {
            try
            {
                var modulePackagesToRemove = new List<IModulePackage>();
                var remainingQuantityByPackage = new Dictionary<IModulePackage, int>();

                // Null in these slots means no filter; the nested block may fill them to restrict
                // by reference, by module type, or to pick another pool.
                this.Context[CONTEXT_TYPE_LIST] = null;
                this.Context[CONTEXT_REFERENCE_LIST] = null;
                this.Context[CONTEXT_CURRENT_MODULE_POOL] = null;

                var modulePool = this.Scope.AssociatedModulePool;

                proceed(this.Scope);

                if (this.Context[CONTEXT_CURRENT_MODULE_POOL] != null)
                {
                    modulePool = this.Context.Get<ModulePoolDataModel>(CONTEXT_CURRENT_MODULE_POOL);
                }

                var referenceList = this.Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);
                var typeList = this.Context.Get<List<string>>(CONTEXT_TYPE_LIST);

                int moduleNumber = 0;

                // maxNumber of -1 means no limit; otherwise the counter caps copies across all
                // packages together.
                if (maxNumber != -1)
                {
                    moduleNumber = maxNumber;
                }

                foreach (var package in modulePool.ModulePackageList)
                {
                    bool isValid = false;

                    if (referenceList == null || referenceList.Any(reference => reference == package.Reference))
                    {
                        if (typeList == null || typeList.Any(type => type == package.Module.Type))
                        {
                            isValid = true;
                        }
                    }

                    if (isValid)
                    {
                        int quantityLeft = package.Quantity;

                        for (int i = 0; i < package.Quantity; i++)
                        {
                            // Trace for maxNumber 2 and a package of quantity 3: the counter goes
                            // 2→1 and 1→0 with a copy each time, then 0→-1 breaks, leaving
                            // quantityLeft 1. Any later package then breaks at once because the
                            // counter stays at -1. A maxNumber of 0 copies nothing.
                            if (maxNumber != -1 && moduleNumber >= 0)
                            {
                                moduleNumber--;
                            }

                            if (maxNumber != -1 && moduleNumber < 0)
                            {
                                break;
                            }

                            ModulePackageDataModel newPackage = new ModulePackageDataModel();
                            newPackage.CategoryGroup = package.CategoryGroup;
                            newPackage.Category = package.Category;
                            newPackage.Reference = package.Reference;
                            newPackage.Quantity = 1;

                            // Each unit gets its own new lists, but the accessory and option
                            // entries in them are the same objects as in the pool package.
                            newPackage.AssociatedAccessoryList = new List<IAccessoryPackage>(package.AssociatedAccessoryList);
                            newPackage.AssociatedOptionList = new List<IOptionPackage>(package.AssociatedOptionList);

                            this.Scope.ModulePackageList.Add(newPackage);

                            quantityLeft--;
                        }

                        // delete all modules from modulePool
                        if (quantityLeft == 0)
                        {
                            modulePackagesToRemove.Add(package);
                        }
                        // update the modulePool qty package
                        else
                        {
                            remainingQuantityByPackage[package] = quantityLeft;
                        }
                    }
                }

                // Removals and quantity updates wait until the loop over the pool has finished, so
                // the pool is not changed while it is being enumerated.
                foreach (var package in modulePackagesToRemove)
                {
                    modulePool.ModulePackageList.Remove(package);
                }

                foreach (var package in remainingQuantityByPackage.Keys)
                {
                    package.Quantity = remainingQuantityByPackage[package];
                }
            }
            catch
            {
            }

            return true;
        }

        [Matches("Copy (\\d+) Module")]
        public bool CopyXModules(int quantity, Func<IRackPackage, bool> proceed)
        {
            // "Copy 3 Module" captures 3 as the cap on copied units.
            return this.CopyModules(proceed, quantity);
        }

        [Matches("Copy all Module")]
        public bool CopyAllModules(Func<IRackPackage, bool> proceed)
        {
            // Uses the default -1, copying every matching unit.
            return this.CopyModules(proceed);
        }
    }
}
