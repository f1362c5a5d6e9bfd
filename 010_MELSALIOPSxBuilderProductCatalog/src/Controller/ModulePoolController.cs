/*
 * Adds module packages to a module pool. 'Create Module' resets the current reference and quantity
 * in the shared Context, lets nested rules set them, then records the package under the current
 * category group and category.
 */
using System;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class ModulePoolController : GenerationControllerBase<IModulePool>
    {

        /// <summary>
        /// Use current selected reference and quantify to add a module
        /// </summary>
        [Matches("Create Module")]
        public bool Create(Func<IModulePackage, bool> proceed)
        {
            try
            {
                var package = new ModulePackageDataModel();
                Context[CONTEXT_CURRENT_QUANTITY] = 1;
                Context[CONTEXT_CURRENT_REFERENCE] = null;
                proceed(package);
                var reference = Context.Get<string>(CONTEXT_CURRENT_REFERENCE);
                // A nested rule must set a reference; without one, the package is dropped and
                // nothing is added.
                if (reference == null)
                {
                    return true;
                }
                package.Reference = reference;
                package.Quantity = Context.Get<int>(CONTEXT_CURRENT_QUANTITY);
                package.CategoryGroup = Context.Get<string>(CONTEXT_CURRENT_CATEGORY_GROUP);
                package.Category = Context.Get<string>(CONTEXT_CURRENT_CATEGORY);
                // Quantity is 1 unless a nested rule changed it.
                Scope.ModulePackageList.Add(package);
                return true;
            }
            catch
            {
            }
            return true;
        }
    }
}
