/*
 * Builds the accessory and device lists attached to a module package from references that nested
 * rules collect. Each method swaps in an empty reference list and a null current reference in the
 * shared Context and then runs proceed. It turns the collected references into packages of
 * quantity 1, then puts the earlier context values back so an enclosing rule sees its own state
 * again.
 */
using System;
using System.Collections.Generic;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class ModulePackageController : GenerationControllerBase<IModulePackage>
    {

        /// <summary>
        /// Use current selected reference and quantity to add an Accessory
        /// </summary>
        [Matches("Create Accessory")]
        public bool CreateAccessory(Func<IModulePackage, bool> proceed)
        {
            try
            {
                // Accessories from an earlier 'Create Accessory' on this package are discarded, so
                // only the last statement's list remains.
                if (Scope.AssociatedAccessoryList == null)
                {
                    Scope.AssociatedAccessoryList = new List<IAccessoryPackage>();
                }
                else
                {
                    Scope.AssociatedAccessoryList.Clear();
                }
                var previousReferenceList = Context[CONTEXT_REFERENCE_LIST];
                var previousReference = Context[CONTEXT_CURRENT_REFERENCE];
                Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                Context[CONTEXT_CURRENT_REFERENCE] = null;
                proceed(Scope);
                var referenceList = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);
                // Example: if the nested rules add references A and B, the package gets two
                // accessories, each with quantity 1; an empty list yields none.
                foreach (var reference in referenceList)
                {
                    var accessory = new AccessoryPackageDataModel();
                    accessory.Reference = reference;
                    accessory.Quantity = 1;
                    Scope.AssociatedAccessoryList.Add(accessory);
                }
                Context[CONTEXT_REFERENCE_LIST] = previousReferenceList;
                Context[CONTEXT_CURRENT_REFERENCE] = previousReference;
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Use current selected reference and quantity to add a Device
        /// </summary>
        [Matches("Create Device")]
        public bool CreateDevice(Func<IModulePackage, bool> proceed)
        {
            try
            {
                if (Scope.AssociatedDeviceList == null)
                {
                    Scope.AssociatedDeviceList = new List<IProductPackage>();
                }
                else
                {
                    Scope.AssociatedDeviceList.Clear();
                }
                var previousReferenceList = Context[CONTEXT_REFERENCE_LIST];
                var previousReference = Context[CONTEXT_CURRENT_REFERENCE];
                // Quantity is saved but not reset before proceed. The fallback below therefore
                // uses whatever quantity is current, whether a nested rule set it or it was left
                // from the enclosing scope.
                var previousQuantity = Context[CONTEXT_CURRENT_QUANTITY];
                Context[CONTEXT_REFERENCE_LIST] = new List<string>();
                Context[CONTEXT_CURRENT_REFERENCE] = null;
                proceed(Scope);
                var referenceList = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST);
                // There are two outcomes. With collected references, one device is added per
                // reference, each of quantity 1. With none, or a null list, a single device with
                // no reference carries the current quantity: a quantity of 4 gives one device of
                // 4.
                if (referenceList != null && referenceList.Count > 0)
                {
                    foreach (var reference in referenceList)
                    {
                        var product = new ProductPackage();
                        product.Reference = reference;
                        product.Quantity = 1;
                        Scope.AssociatedDeviceList.Add(product);
                    }
                }
                else
                {
                    var product = new ProductPackage();
                    product.Reference = null;
                    product.Quantity = Context.Get<int>(CONTEXT_CURRENT_QUANTITY);
                    Scope.AssociatedDeviceList.Add(product);
                }
                Context[CONTEXT_REFERENCE_LIST] = previousReferenceList;
                Context[CONTEXT_CURRENT_REFERENCE] = previousReference;
                Context[CONTEXT_CURRENT_QUANTITY] = previousQuantity;
            }
            catch
            {
            }
            return true;
        }
    }
}
