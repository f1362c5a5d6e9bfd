/*
 * Handles a "Generate Category" statement. It looks up the named category for the current area in
 * the product catalog, adds a duplicate of it to the current category group and makes it the
 * current category in the shared Context. It then gives the category a fresh output channel
 * counter and runs the nested steps through proceed with the current island.
 */
using Ancestry.Daisy.Statements;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;
using System;
using System.Xml.XPath;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
  public class IslandCategoryGroupController : GenerationControllerBase<IIslandCategoryGroupConfiguration>
  {
    private readonly PACCatalog _catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

    /// <summary>
    /// The quoted text captured by the pattern arrives as key.
    /// </summary>
    [Matches(@"Generate Category '([\/\w\s-_;,.#]*)'")]
    public Boolean GenerateCategory(String key, Func<IIsland, Boolean> proceed)
    {
      // Every exception from lookup or the next steps is logged, and the method then reports
      // no match.
      try
      {
        IAreaConfiguration areaConfiguration = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
        ICategoryGroupConfiguration categoryGroupConfiguration = Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);
        CategoryMetaModel categoryMetaModel = _catalog.GetCategoryMetaModelFrom(areaConfiguration.Name, key);
        ICategoryConfiguration categoryConfiguration = categoryMetaModel.Duplicate();
        categoryGroupConfiguration.AddCategory(categoryConfiguration);

        // These are set before proceed runs, so the nested steps see this category as current and
        // automatic selection as off.
        Context[CONTEXT_USING_AUTOMATIC_SELECTION] = false;
        Context[CONTEXT_CURRENT_CATEGORY] = categoryConfiguration;

        // If the context entry is not an IIsland, island is null and proceed still receives it.
        IIsland island = Context[CONTEXT_CURRENT_ISLAND] as IIsland;

        Context[CONTEXT_CURRENT_MODULE_KIND] = null;

        CountByReferenceBySegmentByCategoryByGroupByArea counterArea = Context.Get<CountByReferenceBySegmentByCategoryByGroupByArea>(CONTEXT_OUTPUT_CHANNEL_COUNTS);
        CountByReferenceBySegmentByCategory counterCategoryGroup = counterArea[areaConfiguration.Id][categoryGroupConfiguration.Name];
        counterCategoryGroup[categoryConfiguration.Name] = new CountByReferenceBySegment();

        // The result of proceed is ignored, and true is returned whenever no exception is thrown.
        proceed(island);
      }
      catch (Exception ex)
      {
        MELSALIO.Common.Utilities.ApplicationContext.Logger.Error($"Category {key} generation failed: {ex.Message}");
        return false;
      }
      return true;
    }
  }
}
