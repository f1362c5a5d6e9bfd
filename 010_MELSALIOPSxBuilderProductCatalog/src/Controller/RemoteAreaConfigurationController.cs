/*
 * Adds category groups to the area configuration currently held in the context. For a quoted key,
 * the catalog's category group meta model is duplicated, the copy is appended to that area and
 * stored as the current category group, and the nested block then runs on it. Failures propagate
 * to the caller.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    using System;

    using Ancestry.Daisy.Statements;

    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
    using MELSALIO.PSxBuilder.Interface.Catalog;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
    using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;

    /// <summary>
    /// The remote area configuration controller.
    /// </summary>
    public class RemoteAreaConfigurationController : GenerationControllerBase<IRemoteAreaConfiguration>
    {
        /// <summary>
        /// Fetched once when the controller is created and reused for every statement.
        /// </summary>
        private readonly PACCatalog _catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

        [Matches("Generate CategoryGroup '([\\/\\w\\s-_;,.#]*)'")]
        public bool GenerateCategoryGroup(string key, Func<IDropCategoryGroupConfiguration, bool> proceed)
        {
            try
            {
                CategoryGroupMetaModel categoryGroupMetaModel = _catalog.GetCategoryGroupMetaModelFrom(key);
                // The duplicate keeps the catalog's meta model from being altered by the area it
                // is added to.
                var categoryGroupConfiguration = categoryGroupMetaModel.Duplicate();

                var areaConfiguration = this.Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
                areaConfiguration.AddCategoryGroup(categoryGroupConfiguration);

                // Stored before the delegate runs so statements inside the block can reach this
                // group through the context.
                this.Context[CONTEXT_CURRENT_CATEGORY_GROUP] = categoryGroupConfiguration;

                // Any exception, including a failed cast or an unknown key, is passed on to the
                // caller.
                proceed((IDropCategoryGroupConfiguration)categoryGroupConfiguration);
            }
            catch
            {
                throw;
            }

            return true;
        }
    }
}
