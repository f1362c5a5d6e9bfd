/*
 * Handles the rule statement that generates a category group: the quoted key picks a
 * category-group meta model from the PAC catalog, and its duplicate is attached to the area
 * configuration already stored in the context. The group also becomes the context's current
 * category group and gets a fresh output-channel count table before nested statements run through
 * proceed. The area must be in the context under CONTEXT_CURRENT_AREA_CONFIGURATION before this
 * statement runs.
 */
using System;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;
using MELSALIO.PSxBuilder.Resources;
using System.ComponentModel.Composition;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class DistributedAreaConfigurationController : GenerationControllerBase<IDistributedAreaConfiguration>
    {

        /// <summary>
        /// Fetched from the catalog manager singleton when the controller is constructed.
        /// </summary>
        private readonly PACCatalog _catalog = Common.ProductCatalog.Catalog.CatalogManager.Instance.GetCatalog<PACCatalog>();

        /// <summary>
        /// DistributedAreaController uses this index, so every Create Island statement works on the
        /// first island.
        /// </summary>
        public const int DEFAULT_ISLAND_INDEX = 0;

        [MatchesAttribute("Generate CategoryGroup '([\\/\\w\\s-_;,.#]*)'")]
        public bool GenerateCategoryGroup(string key, Func<IIslandCategoryGroupConfiguration, bool> proceed)
        {
            CategoryGroupMetaModel meta;
            ICategoryGroupConfiguration categoryGroup;
            IAreaConfiguration currentAreaConfiguration;

            try
            {
                meta = _catalog.GetCategoryGroupMetaModelFrom(key);
                // The duplicate, not the catalog's meta model itself, is what gets attached to the
                // area and handed on.
                categoryGroup = meta.Duplicate();
                currentAreaConfiguration = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
                currentAreaConfiguration.AddCategoryGroup(categoryGroup);
                Context[CONTEXT_CURRENT_CATEGORY_GROUP] = categoryGroup;

                var outputChannelCounts = Context.Get<CountByReferenceBySegmentByCategoryByGroupByArea>(CONTEXT_OUTPUT_CHANNEL_COUNTS);
                outputChannelCounts[currentAreaConfiguration.Id][categoryGroup.Name] = new CountByReferenceBySegmentByCategory();

                proceed((IIslandCategoryGroupConfiguration)categoryGroup);
            }
            catch { }

            // Returns true whether or not a step above threw, and proceed's result is ignored;
            // steps done before a throw, such as adding the group to the area, stay in place.
            return true;
        }

    }

}
