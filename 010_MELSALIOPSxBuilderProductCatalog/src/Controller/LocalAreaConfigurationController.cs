using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.Common.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    /// <summary>
    /// Handles rules scoped to a local area configuration: category group generation, CPU reference
    /// and the duplicate-content flag.
    /// </summary>
    public class LocalAreaConfigurationController : GenerationControllerBase<ILocalAreaConfiguration>
    {

        private readonly PACCatalog _catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

        #region RegExp : Ids and Reference
        /// <summary>
        /// The CPU reference to set the current CPU
        /// </summary>
        public const string WITH_CPU_REFERENCE = "With CpuReference '([a-zA-Z0-9]+)'";

        public const string DUPLICATE_AREA_CONTENT = "Duplicate Area Content";
        #endregion


        /// <summary>
        /// Allow to access to a DCG
        /// </summary>
        /// <param name="key">category group reference or name</param>
        [Matches(@"Generate CategoryGroup '([\/\w\s-_;,.#]*)'")]
        public bool GenerateCategoryGroup(string key, Func<IDropCategoryGroupConfiguration, bool> proceed)
        {
            try
            {

                var cgMetaModel = _catalog.GetCategoryGroupMetaModelFrom(key);
			    // Works on a duplicate of the catalog meta model, so changes made by nested rules
			    // do not touch the catalog entry.
			    var cgs = cgMetaModel.Duplicate();
			    var dropCgs = cgs as IDropCategoryGroupConfiguration;
			    if (dropCgs == null)
			        return false;

				//Get current area configuration
				var area = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
				area.AddCategoryGroup(cgs);
				// Set before proceed so that nested category rules see this group as the current
				// one.
				Context[CONTEXT_CURRENT_CATEGORY_GROUP] = cgs;
		        
		        // The duplicate is known to be a drop category group at this point.
		        proceed(dropCgs);
            }
            catch
            {
                //Do nothing
            }

            return true;
        }


        /// <summary>
        /// Set the current CPU Reference for the current area configuration
        /// </summary>
        [Matches(WITH_CPU_REFERENCE)]
        public bool WithCpuReference(string cpu)
        {
            Context[CONTEXT_CPU_REFERENCE] = cpu;
            return true;
        }

        /// <summary>
        /// By default, a new area customized content is not populated with content from
        /// an existing one
        /// </summary>
        [Matches(DUPLICATE_AREA_CONTENT)]
        public bool DuplicateAreaContent()
        {
            // Only sets the flag; no rule shown here clears it again.
            Context[CONTEXT_DUPLICATE_AREA_CONTENT] = true;
            return true;
        }
    }
}
