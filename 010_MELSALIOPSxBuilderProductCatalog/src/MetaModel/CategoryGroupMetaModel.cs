/*
 * Category group definition whose Duplicate builds a fresh CategoryGroupConfigurationModel,
 * passing this definition to the model's constructor.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;


namespace MELSALIO.PSxBuilder.ProductCatalog.MetaModel
{
    public class CategoryGroupMetaModel : MetaModelObjectBase, ICategoryGroupDefinition
    {
        public ICategoryGroupConfiguration Duplicate()
        {
            return new CategoryGroupConfigurationModel(this);
        }
    }
}
